/*
 * Each time it is enabled, fills four labels with the player's stored progress counters, each
 * shown against a fixed target, e.g. "12 / 30" for games played.
 */
using UnityEngine;
using TMPro;

public class UpdateAchAmount : MonoBehaviour
{
    public TextMeshProUGUI TextPartie;
    public TextMeshProUGUI TextSolo;
    public TextMeshProUGUI TextOnline;
    public TextMeshProUGUI TextOnlineScore;

    void OnEnable()
    {
        TextPartie.text = DataManager.Get.GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED) + " / 30";
        TextSolo.text = DataManager.Get.GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN) + " / 45";
        TextOnline.text = DataManager.Get.GetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN) + " / 50";
        TextOnlineScore.text = DataManager.Get.GetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE) + " / 1000";
    }
}
