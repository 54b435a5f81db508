/*
 * Switches between lobby panels with a fade, either when SwitchTo is called directly or when
 * Update reads a horizontal touch swipe. Both paths go through SwitchTo, whose isReady flag drops
 * calls made while the new panel is still fading in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class LobbyTabSwitcher : Singleton<LobbyTabSwitcher> {

	public CanvasGroup[] Panels;
	public Image[] Buttons;
	public int index = 0;
	private bool isReady = false, onObject;

	Vector3 fp;   //First touch position
	Vector3 lp;   //Last touch position

	[Space(20)]
	public Sprite HighlightedButtonSprite;
	public Sprite BaseButtonSprite;

	public EventSystem EventSystem;

	public bool SwipeEnable = true;
	public int maxTab = 2;
	public float DragDistance = 1.0f;


	// Use this for initialization
	public override void Awake () {
		base.Awake();

		isReady = true;
	}

	public void SwitchTo(int _index) {
		if (isReady == false) return;

		// Set again only when the chosen panel's fade-in completes, 0.25 s later.
		isReady = false;
		index = _index;
		for (int i = 0; i < Panels.Length; i++) {
			if (index == i) {
				Panels[i].gameObject.SetActive(true);
				Panels[i].DOFade(1f, 0.25f).OnComplete(() => isReady = true);
			} else {
				if (Panels[i].gameObject.activeSelf) {
					Panels[i].DOFade(0f, 0f);
					Panels[i].gameObject.SetActive(false);
				}
			}
		}

		for (int i = 0; i < Buttons.Length; i++) {
			if (index == i) {
				Buttons[i].sprite = HighlightedButtonSprite;
			} else {
				Buttons[i].sprite = BaseButtonSprite;
			}
		}

	}

	void Update() {

		// Any selected UI object ends the scan for this frame, so taps on widgets are not read as
		// swipes.
		foreach (Touch touch in Input.touches) {
			if(EventSystem.currentSelectedGameObject){
				return ;
			}
			if (touch.phase == TouchPhase.Began) {
				fp = touch.position;
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Moved) {
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Ended) {
				// A swipe needs more than 200 pixels on either axis and must be mostly horizontal:
				// from (100,300) to (400,350) gives dx 300 and dy 50, a rightward swipe that moves
				// to index - 1.
				if(Mathf.Abs(lp.x - fp.x)> 200f || Mathf.Abs(lp.y - fp.y)> 200f){
					if(Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
					{
						if (lp.x > fp.x) {
							if (index > 0) {
								SwitchTo(index - 1);
							}
						} else {
							if (index < maxTab) {
								SwitchTo(index + 1);
							}
						}
					}
				}
			}
		}
	}
}
