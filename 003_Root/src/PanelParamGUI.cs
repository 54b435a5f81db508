/*
 * Drives an options panel that logs itself as either in-game or menu. On enable it sets the
 * leave-game button's visibility, loads the stored music and effects volumes into the sliders, and
 * logs a screen-display event. Show and Close fade the canvas group over 0.25 s and set isReady to
 * true when the fade ends. Close also hides the anticlick object unless the game has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelParamGUI : MonoBehaviour {

	// ------- ------- ------- ------- -------
	// Inspector
	// ------- ------- ------- ------- -------

	[SerializeField] public CanvasGroup CanvasGroup;
	[SerializeField] public GameObject Anticlick;
	[SerializeField] public GameObject ButtonLeaveGameAsync;
	[SerializeField] public GameObject ButtonExitGame;

	[SerializeField] public Slider MusicSlider;
	[SerializeField] public Slider FXSlider;

	[Space(20f)]
	[SerializeField] public GameObject ButtonHelp;


	// ------- ------- ------- ------- -------

	// info when page is already been clicked
	bool isReady = true;

	// ------- ------- ------- ------- -------
    
    void Awake() {
		// In tutorial mode the exit button's localization term is switched to CAT_SHARED/EXIT.
		if (Singleton<GameParams>.Get.UseTutorial && ButtonExitGame != null) {
			ButtonExitGame.GetComponentInChildren<I2.Loc.Localize>().SetTerm("CAT_SHARED/EXIT");
		}
		if (ButtonHelp != null) {
			ButtonHelp.SetActive(true);
		}
    }

	void OnEnable () {
		if (ButtonLeaveGameAsync != null) {
			// Visibility follows the game manager's answer each time the panel is enabled, not
			// only once.
			ButtonLeaveGameAsync.SetActive (Singleton<GameManager>.Get.CanLeaveGameAsync ());
		}

		MusicSlider.value = Singleton<DataManager>.Get.LoadGameVolumes(e_GameVolumes.VOLUME_MUSIC);
		FXSlider.value = Singleton<DataManager>.Get.LoadGameVolumes(e_GameVolumes.VOLUME_FX);

		// Having both buttons assigned selects the in-game event parameters; if either is missing,
		// the event is logged with menu context.
		if (ButtonLeaveGameAsync != null && ButtonExitGame != null)
		{
			Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("in-game_options", "in-game", "in-game_options", "not_applicable", 0, "click_in-game_options_button", "not_applicable", 0, "not_applicable").GetDico());
		}
		else
		{
			Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "menu", "menu_options", "not_applicable", 0, "click_menu_options_button", "not_applicable", 0, "not_applicable").GetDico());
		}
	}

	public void Show () {
		if (!isReady) {
			return;
		}

		this.gameObject.SetActive (true);
		CanvasGroup.DOFade (1, 0.25f).SetEase (Ease.InOutSine).OnComplete (() => {
			isReady = true;
		});
	}

	public void Close () {
		if (!isReady) {
			return;
		}

		// Stays false when Singleton<GameManager>.Get is null, so the anticlick object is then
		// always hidden after the fade.
		var isEnd = false;
		if (Singleton<GameManager>.Get != null) {
			isEnd = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);
		}

		CanvasGroup.DOFade (0, 0.25f).SetEase (Ease.InOutSine).OnComplete (() => {
			// Deactivation waits for the fade callback so the panel remains visible while it
			// fades.
			this.gameObject.SetActive (false);
			if (!isEnd){
				Anticlick.SetActive(false);
			}
			isReady = true;
		});
	}
}
