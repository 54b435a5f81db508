/*
 * One tutorial step whose child CanvasGroup panels are shown one after another as the player
 * clicks. Awake collects and hides all panels. OnEnable sets the shared anti-click overlay, pops
 * in the first panel and fires the configured event. Each left-click shows the next panel and
 * hides the rest, and a click after the last panel marks the step ready and reports a TapRandom
 * action to TutoPhaseManager. TutoRound uses CheckConditions to decide whether a reported action
 * completes this step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class TutoAction : MonoBehaviour
{
    public e_ActionToDo eActionToDo;
    public e_CardType eCardToPlay;
    public bool EnableAntiClick;
    public bool ActionFree;
    public bool IsReady;
    public CanvasGroup[] PanelCanvasGroups;
    public int index;
    [Space(20)]
    public UnityEvent uEvent;

    void Awake() {
        // Passing true includes inactive children; a CanvasGroup on this object itself is
        // collected too.
        PanelCanvasGroups = GetComponentsInChildren<CanvasGroup>(true);
        for (int i = 0; i < PanelCanvasGroups.Length; i++) {
            PanelCanvasGroups [i].transform.localScale = Vector3.zero;
            PanelCanvasGroups [i].gameObject.SetActive(false);
        }
    }

    void OnEnable() {
        TutoPhaseManager.Get.AntiClick.SetActive(EnableAntiClick);
        IsReady = false;
        if (PanelCanvasGroups.Length > 0) {
            SmoothDisplayPanel(0, true);
            // Panel 0 is already showing, so the next click starts at panel 1.
            index = 1;
        }
        // Fires on every enable, after the first panel has started growing.
        uEvent.Invoke();
    }

    public void Display(bool _enable) {
        gameObject.SetActive(_enable);
    }

    void DisplayNext() {
        // With 3 panels, the first two clicks show panels 1 and 2 and raise index to 3, and the
        // third click sets IsReady and reports TapRandom.
        if (index < PanelCanvasGroups.Length) {
            IsReady = false;
            for (int i = 0; i < PanelCanvasGroups.Length; i++) {
                SmoothDisplayPanel(i, index == i);
            }
            index++;
        }
        else if (index >= PanelCanvasGroups.Length) {
            IsReady = true;
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.TapRandom);
        }
    }

    void SmoothDisplayPanel(int i, bool _inOut, System.Action _eAction =null) {
        if (_inOut) {
            PanelCanvasGroups[i].transform.localScale = Vector3.zero;
            PanelCanvasGroups[i].gameObject.SetActive(true);
            PanelCanvasGroups[i].transform.DOScale(Vector3.one, .25f);
        }
        else if (PanelCanvasGroups[i].gameObject.activeSelf) {
            // Hiding waits for the 0.25 s shrink to finish before deactivating the panel and
            // running the callback.
            PanelCanvasGroups[i].transform.DOScale(Vector3.zero, .25f).OnComplete(()=> {
                PanelCanvasGroups[i].gameObject.SetActive(false);
                if (_eAction != null) {
                    _eAction();
                }
            });
        } else if (_eAction != null) {
            _eAction();
        }
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            DisplayNext();
        }
    }

    public bool CheckConditions(e_ActionToDo _eActionToDo, e_CardType _eCardType) {
        if (_eActionToDo == eActionToDo && _eCardType == eCardToPlay) {
            return true;
        } else {
            return false;
        }
    }
}
