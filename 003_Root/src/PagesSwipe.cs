/*
 * Pages through help screens with a fade, driven by drags on this object or by SetIndex. Enabling
 * logs a screen display event and resets to the first page. Refresh fades the current page in and
 * the others out, and its isReady flag makes swipes wait until those fades finish.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class PagesSwipe : EventTrigger {

	public CanvasGroup[] Pages;
	public Button[] ButtonPages;

	private int pagesIndex;
	private bool hasSwipe;
	private bool isReady = true;

	public void Start() {
		Refresh(true);
	}

	void OnEnable() {
		Amplitude_SDK.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Amplitude_SDK.Get.CreateScreenDisplay(
			event_type: "menu_help_options",
			screen_previous: "menu",
			screen_current: "menu_help_options",
			context: "not_applicable", screen_count_context: 0, screen_previous_nav_action: "click_menu_help_button", screen_current_subscreen: "not_applicable", time_screen_previous_sec: 0.0f, product_name: "not_applicable").GetDico());

		pagesIndex = 0;
		Refresh(true);
	}


	public override void OnDrag(PointerEventData eventData) {
		// Only one page turn per press: hasSwipe stays set until OnPointerUp clears it.
		if (hasSwipe)
			return;

			// A drag to the right of more than 10 units in one event goes back a page, and a drag
			// to the left goes forward.
			if (eventData.delta.x > 10f) {
				SwipeRight();
				hasSwipe = true;
			} else if (eventData.delta.x < -10f) {
				SwipeLeft();
				hasSwipe = true;
			}
	
	}

	public override void OnPointerUp(PointerEventData eventData) {
		hasSwipe = false;
	}

	public void SwipeLeft() {
		if (isReady && pagesIndex < Pages.Length - 1) {
			pagesIndex++;
			Refresh();
		}
	}

	public void SwipeRight() {
		if (isReady && pagesIndex > 0) {
			pagesIndex--;
			Refresh();
		}
	}

	private void Refresh(bool _firstRefresh = false) {
		isReady = false;
		for (int i = 0; i < Pages.Length; i++) {

			if (i == pagesIndex) {
				if (!_firstRefresh)
					SoundManager.Get.PlaySound(e_Sound.SwipeSection);

				ButtonPages[i].interactable = false;
				Pages[i].gameObject.SetActive(true);
				Pages[i].DOFade(1f, 0.25f).OnComplete(() => isReady = true);
			} else {
				ButtonPages[i].interactable = true;
				// Other pages only fade to zero alpha and stay active.
				Pages[i].DOFade(0f, 0.25f).OnComplete(() => isReady = true);
			}
		}
	}

	public void SetIndex(int index) {
		pagesIndex = index;
		Refresh(false);
	}
}
