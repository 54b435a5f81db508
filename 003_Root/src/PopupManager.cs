/*
 * Shows a single shared popup, either with yes and no buttons or with a single OK button, and
 * hides it with a short fade. Both display overloads fill the texts, swap which buttons are
 * active, rebind the click listeners and fade the canvas in. HidePopup fades it out and keeps the
 * tween so the next display can stop it.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class PopupManager : Singleton<PopupManager> {

	public CanvasGroup PopupCanvas;
	public TextMeshProUGUI Title;
	public TextMeshProUGUI Infos;
	public GameObject AntiClick;

	[Space(20)]
	public ButtonHandler YesButton;
	public ButtonHandler NoButton;
	public TextMeshProUGUI YesText;
	public TextMeshProUGUI NoText;

	public ButtonHandler OkButton;
	public TextMeshProUGUI OkText;

	private bool isDisplayed;
	private Tween hideTween;

	// Use this for initialization
	void Start() {
		// The popup starts invisible and inactive, with the click blocker off.
		PopupCanvas.alpha = 0.0f;
		PopupCanvas.gameObject.SetActive(false);
		AntiClick.SetActive(false);

		isDisplayed = false;
	}

	public void DisplayPopup(string _title, string _infos, UnityAction _yesAction, UnityAction _noAction, string _yesString = "OK", string _noString = "Cancel") {
		Title.text = _title;
		Infos.text = _infos;

		AntiClick.SetActive(true);

		YesButton.gameObject.SetActive(true);
		NoButton.gameObject.SetActive(true);
		OkButton.gameObject.SetActive(false);

		// Listeners from an earlier popup are removed first, so a click runs only the actions
		// passed to this call.
		YesButton.OnClickEvent.RemoveAllListeners();
		NoButton.OnClickEvent.RemoveAllListeners();
		YesButton.OnClickEvent.AddListener(_yesAction);
		NoButton.OnClickEvent.AddListener(_noAction);
		YesText.text = _yesString;
		NoText.text = _noString;


		PopupCanvas.gameObject.SetActive(true);
		// A hide fade still running is stopped so its completion cannot switch the canvas off;
		// the fade in continues from the current alpha.
		hideTween.Kill();
		PopupCanvas.DOFade(1f, 0.1f);

		isDisplayed = true;
	}

	public void DisplayPopup(string _title, string _infos, UnityAction _okAction, string _okString = "OK") {
		Title.text = _title;
		Infos.text = _infos;

		AntiClick.SetActive(true);

		YesButton.gameObject.SetActive(false);
		NoButton.gameObject.SetActive(false);
		OkButton.gameObject.SetActive(true);

		OkButton.OnClickEvent.RemoveAllListeners();
		OkButton.OnClickEvent.AddListener(_okAction);
		OkText.text = _okString;

		PopupCanvas.gameObject.SetActive(true);
		hideTween.Kill();
		PopupCanvas.DOFade(1f, 0.1f);

		isDisplayed = true;
	}

	public bool IsDisplayed() {
		return isDisplayed;
	}

	public void HidePopup() {
		AntiClick.SetActive(false);

		// The canvas is switched off only once the 0.1 s fade ends, while isDisplayed is cleared
		// at once.
		hideTween = PopupCanvas.DOFade(0f, 0.1f).OnComplete(() => PopupCanvas.gameObject.SetActive(false));

		isDisplayed = false;
	}
}
