/*
 * Lets the player pick a game variant and read its description in a popup.
 */
using UnityEngine;
using I2.Loc;

public class PanelVarianteController : MonoBehaviour {

	public ButtonHandler[] Buttons;

	void Awake() {
		SelectVariant(0);
	}

	public void SelectVariant(int i) {
		foreach (ButtonHandler btn in Buttons)
			btn.IsLocked = false;

		// Only the chosen button stays locked, and its index is cast straight to e_GameType, so
		// the button order must follow the enum order.
		Buttons[i].IsLocked = true;
		GameParams.Get.SetGameType((e_GameType)i);
	}

	public void DisplayVarianteInfo(int index) {
		// Swiping between lobby tabs is switched off while the popup is shown, and each close
		// action turns it back on. An index other than 0, 1 or 2 shows nothing and leaves it off.
		LobbyTabSwitcher.Get.SwipeEnable = false;
		switch (index) {
			case 0: {
					PopupManager.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_CREATE/CLASSIC"), ScriptLocalization.Get("CAT_LOBBY_CREATE/CLASSIC_INFOS"), () => {
						PopupManager.Get.HidePopup();
						LobbyTabSwitcher.Get.SwipeEnable = true;
					}, ScriptLocalization.Get("CAT_SHARED/CLOSE"));
					break;
				}
			case 1: {
					PopupManager.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_CREATE/ALLEGEIANCE"), ScriptLocalization.Get("CAT_LOBBY_CREATE/ALLEGEIANCE_INFOS"), () => {
						PopupManager.Get.HidePopup();
						LobbyTabSwitcher.Get.SwipeEnable = true;
					}, ScriptLocalization.Get("CAT_SHARED/CLOSE"));
					break;
				}
			case 2: {
					PopupManager.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_CREATE/UNION"), ScriptLocalization.Get("CAT_LOBBY_CREATE/UNION_INFOS"), () => {
						PopupManager.Get.HidePopup();
						LobbyTabSwitcher.Get.SwipeEnable = true;
					}, ScriptLocalization.Get("CAT_SHARED/CLOSE"));
					break;
				}
		}
	}
}
