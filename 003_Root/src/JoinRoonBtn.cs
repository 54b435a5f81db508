/*
 * Joins the game the join panel is currently showing. A private game with no password field
 * assigned opens the password popup instead. Otherwise it hides the popup, fills the lobby panel,
 * swaps the join tab for the lobby with a quarter-second fade, and sends the join request.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using com.zenmerix;

public class JoinRoonBtn : MonoBehaviour {
    public PanelJoinController controller;
    public GameLobbyController gameLobbyController;
    public GameObject joinTab;
    public GameObject gameLobby;

    public GameObject passwordPopup;
    public TMP_InputField password;

    public void JoinRoom()
    {
        IGameDetails gd = controller.GetCurrentGame();

        // The popup opens only when the game is private, no password input field is assigned and a
        // popup exists; the typed text is not checked here.
        if (gd.configuration.@private && password == null && passwordPopup != null)
        {
            passwordPopup.SetActive(true);
        }
        else
        {
            if (passwordPopup != null)
                passwordPopup.SetActive(false);

            gameLobbyController.SetGameInfos(gd);
            joinTab.SetActive(false);
            gameLobby.SetActive(true);

            gameLobby.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);

            // Sends the field's text, or an empty string when no field is assigned.
            controller.JoinDisplayedGame(password != null ? password.text : string.Empty);
        }

        SoundManager.Get.PlaySound(e_Sound.Click);
    }
}
