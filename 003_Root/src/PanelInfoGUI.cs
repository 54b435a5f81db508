/*
 * Fades an in-game rules panel in and out and cross-fades between its left and right pages. Each
 * page switch activates the incoming page, fades the visible one out and deactivates it, then
 * fades the incoming page in. Only the innermost completion callback sets isReady back to true,
 * and SwitchPanel checks that flag to ignore taps while a switch is still running. Close fades the
 * whole group out before deactivating it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Opencoding.CommandHandlerSystem;

public class PanelInfoGUI : MonoBehaviour {

	// ------- ------- ------- ------- -------
	// Inspector
	// ------- ------- ------- ------- -------

	[SerializeField] public RectTransform PanelToMove;
	[SerializeField] public GameObject Anticlick;

	[Space(20f)]
	[SerializeField] public CanvasGroup PanelLeft;
	[SerializeField] public CanvasGroup PanelRight;

	[Space(20f)]
	[SerializeField] public CanvasGroup CanvasGroup;

	[Space(20f)]
	bool IsSwitched = false;
	/// <summary>
	/// Only SwitchPanel clears it, and the final fade callback of any switch restores it about 0.4
	/// s later (two 0.2 s fades).
	/// </summary>
	bool isReady = true; // is ready to close or to switch 


	// ------- ------- ------- ------- -------
	
	public void OnEnable() {
		CanvasGroup.DOFade (1, 0.2f).SetEase (Ease.InOutSine);
		Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("in-game_rules", "in-game", "in-game_rules", "not_applicable", 0, "click_in-game_help_button", "not_applicable", 0, "not_applicable").GetDico());
		
	}

	/// <summary>
	/// Neither checks nor clears isReady. IsSwitched is set at once, before the fades finish, so a
	/// following SwitchPanel toggles from the left page.
	/// </summary>
	public void SwitchPanelLeft () {
		PanelLeft.gameObject.SetActive (true);
		PanelRight.DOFade (0, 0.2f).OnComplete (() => {
			PanelRight.gameObject.SetActive (false);
			PanelLeft.DOFade (1, 0.2f).OnComplete (() => {
				isReady = true;
			});
		});
		IsSwitched = false;
	}

	public void SwitchPanelRight () {
		PanelRight.gameObject.SetActive (true);
		PanelLeft.DOFade (0, 0.2f).OnComplete (() => {
			PanelLeft.gameObject.SetActive (false);
			PanelRight.DOFade (1, 0.2f).OnComplete (() => {
				isReady = true;
			});
		});
		IsSwitched = true;
	}

	public void SwitchPanel () {
		if (!isReady){
			return;
		}
		isReady = false;

		// Toggled before branching, so true here means the right page is being brought in.
		IsSwitched = !IsSwitched;
		if (IsSwitched) {
			PanelRight.gameObject.SetActive (true);
			PanelLeft.DOFade (0, 0.2f).OnComplete (() => {
				PanelLeft.gameObject.SetActive (false);
				PanelRight.DOFade (1, 0.2f).OnComplete (() => {
					isReady = true;
				});
			});
		} else {
			PanelLeft.gameObject.SetActive (true);
			PanelRight.DOFade (0, 0.2f).OnComplete (() => {
				PanelRight.gameObject.SetActive (false);
				PanelLeft.DOFade (1, 0.2f).OnComplete (() => {
					isReady = true;
				});
			});
		}
	}

	public void Close () {
		// Evaluated when Close is called, before the fade starts, so it reflects the game state at
		// that moment.
		bool isEnd = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);
		CanvasGroup.DOFade (0, 0.2f).SetEase (Ease.InOutSine).OnComplete (() => {
			this.gameObject.SetActive (false);
			if (Singleton<GameParams>.Get.UseTutorial) {
				Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.CloseHelp, e_CardType.NoType);
			}
			// Once the game has ended, the anticlick object stays active after the panel closes.
			if (!isEnd){
				Anticlick.SetActive(false);
			}
		});
	}

}
