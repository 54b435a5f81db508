/*
 * Emote button: it pops in with a staggered scale tween when enabled, and on click it sends its
 * emote for the main player, closes the emote panel and, for the co-op variant, starts co-op
 * targeting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EmoteHandler : MonoBehaviour
{
    public bool IsEmoteButton;
    public bool IsCoopButton;
    public e_EmoteType EmoteType;
    public PanelEmoteGUI PanelEmoteGUI;
    public Button Button;

    private void Awake()
    {
        // Only emote buttons wire their own click, so other uses of this component need their
        // click handling set up elsewhere.
        if (IsEmoteButton)
            Button.onClick.AddListener(ShowEmote);
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.zero;

        // The random delay of 0 to 0.15 s staggers buttons that are enabled together.
        transform.DOScale(Vector3.one, 0.25f).SetDelay(Random.Range(0f,0.15f));
       
    }

    public void ShowEmote()
    {
        if (GameParams.Get.UseTutorial)
        {
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.SelectEmote);
        }
        Debug.Log("EmoteType : " + EmoteType.ToString());
        GameManager.Get.DisplayEmote(GameView.Get.MainPlayerID, EmoteType);
        // Unlike the SelectEmote step above, this tutorial step is sent even when the tutorial is
        // off.
        TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.DisplayEmote);
        PanelEmoteGUI.Hide();
        if (IsCoopButton)
        {
            GameView.Get.HandleCoopTarget();
        }
    }
}
