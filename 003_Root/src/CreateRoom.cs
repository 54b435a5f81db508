/*
 * Validates the create-room form read from PanelCreateController, then asks LobbyManager to create
 * the game and switches the lobby buttons into a waiting state. The two GoBack methods leave the
 * lobby game and restore the create or join panel. Each blocking popup disables tab swiping while
 * it is shown, and its close callback re-enables swiping.
 */
using System;
using UnityEngine;
using DG.Tweening;
using com.zenmerix.async;

public class CreateRoom : MonoBehaviour
{
    public LobbyManager manager;
    public PanelCreateController controller;
    public GameObject ButtonDown;
    public GameObject ButtonBack;
    public GameObject ButtonQuitLobby;
    public GameObject PanelCreateRoom;
    public GameObject PanelLobbyRoom;
    public GameObject PanelJoinRoom;

    public void LaunchGame() {
        // A private room needs a password: an empty password is rejected unless the room is
        // public.
        if (controller.GetPassword().Equals(string.Empty) && !controller.IsPublic()) {
            LobbyTabSwitcher.Get.SwipeEnable = false;
            PopupManager.Get.DisplayPopup(I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/PASSWORD_FORGOT"), I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_EMPTY"),
               () => {
                   LobbyTabSwitcher.Get.SwipeEnable = true;
                   PopupManager.Get.HidePopup();
               }, I2.Loc.ScriptLocalization.Get("CAT_SHARED/CLOSE"));
            return;
        }

        // Friend mode needs invited friends: at least three for Union, and at least one for
        // Allegiance or Classic. Other game types skip the friend check.
        if (controller.isFriendMode && controller.FriendGridList.Count < 3 && GameParams.Get.GameType == e_GameType.Union) {
            LobbyTabSwitcher.Get.SwipeEnable = false;
            PopupManager.Get.DisplayPopup(I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/UNION"), I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/ERROR_UNION_FRIENDS"),
               () => {
                   LobbyTabSwitcher.Get.SwipeEnable = true;
                   PopupManager.Get.HidePopup();
               }, I2.Loc.ScriptLocalization.Get("CAT_SHARED/CLOSE"));
            return;
        } else if (controller.isFriendMode && controller.FriendGridList.Count < 1 && GameParams.Get.GameType == e_GameType.Allegiance) {
            LobbyTabSwitcher.Get.SwipeEnable = false;
            PopupManager.Get.DisplayPopup(I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/ALLEGEIANCE"), I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/ERROR_ALLEGIANCE_FRIENDS"),
               () => {
                   LobbyTabSwitcher.Get.SwipeEnable = true;
                   PopupManager.Get.HidePopup();
               }, I2.Loc.ScriptLocalization.Get("CAT_SHARED/CLOSE"));
            return;
        } else if (controller.isFriendMode && controller.FriendGridList.Count < 1 && GameParams.Get.GameType == e_GameType.Classic) {
            LobbyTabSwitcher.Get.SwipeEnable = false;
            PopupManager.Get.DisplayPopup(I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/CLASSIC"), I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/ERROR_CLASSIC_FRIENDS"),
               () => {
                   LobbyTabSwitcher.Get.SwipeEnable = true;
                   PopupManager.Get.HidePopup();
               }, I2.Loc.ScriptLocalization.Get("CAT_SHARED/CLOSE"));
            return;
        }
        // The room name joins the default name, a dash and the current short time string. The mode
        // argument is true only for SYNCHRONOUS. A random int from the full int range (upper bound
        // excluded) is passed along with the game type.
        manager.CreateGame(manager.GetDefaultRoomName() + "-" + DateTime.Now.ToShortTimeString(),
        controller.GetNbPlayers(), (controller.GetMode() == GameConfiguration.GameMode.SYNCHRONOUS ? true : false),
        controller.GetMinKarma(), controller.GetPassword(), controller.GetInviteIds(),
        controller.GetUseExtension(), UnityEngine.Random.Range(int.MinValue, int.MaxValue), GameParams.Get.GameType);
        // While waiting in the lobby, only the quit button is available, and swiping stays locked
        // until a GoBack method restores it.
        ButtonDown.SetActive(false);
        ButtonBack.SetActive(false);
        ButtonQuitLobby.SetActive(true);
        LobbyTabSwitcher.Get.SwipeEnable = false;

        LoadingScreenManager.Get.DisplayWaitingScreen();
    }

    public void GoBackToCreateRoom() {
        // Leaves the lobby game first, then restores the navigation buttons and shows only the
        // create panel.
        manager.LeaveLobbyGame();
        ButtonDown.SetActive(true);
        ButtonBack.SetActive(true);
        ButtonQuitLobby.SetActive(false);
        PanelLobbyRoom.SetActive(false);
        PanelCreateRoom.SetActive(true);
        PanelJoinRoom.SetActive(false);
        // A zero-duration fade snaps the create panel's alpha to 1 so it is visible on return.
        PanelCreateRoom.GetComponent<CanvasGroup>().DOFade(1, 0f);

        LobbyTabSwitcher.Get.SwipeEnable = true;
    }

    public void GoBackToJoinRoom() {
        // Same as GoBackToCreateRoom, but shows the join panel, whose alpha is not reset.
        manager.LeaveLobbyGame();
        ButtonDown.SetActive(true);
        ButtonBack.SetActive(true);
        ButtonQuitLobby.SetActive(false);
        PanelLobbyRoom.SetActive(false);
        PanelCreateRoom.SetActive(false);
        PanelJoinRoom.SetActive(true);

        LobbyTabSwitcher.Get.SwipeEnable = true;
    }
}
