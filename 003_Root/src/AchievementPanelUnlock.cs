/*
 * Shows a check mark on a panel whenever the achievement chosen in the inspector is recorded as
 * unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanelUnlock : MonoBehaviour
{
    public e_AchievementType AchievementType;
    public Image CheckBox;

    public void Awake()
    {
        CheckBox.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        // Re-evaluated on every enable, so an achievement unlocked while the panel was hidden
        // shows next time.
        CheckBox.gameObject.SetActive(Singleton<DataManager>.Get.IsAchievementAlreadyUnlocked(AchievementType));
    }
}
