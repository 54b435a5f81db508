/*
 * Holds one tutorial round's actions and a pointer to the current action. GoToNextAction advances
 * the pointer only when the reported action and card match the current action, then shows only the
 * new current action's object.
 */
using UnityEngine;

public class TutoRound : MonoBehaviour
{
    public int indexAction;
    public TutoAction[] TutoActions;

    public bool GoToNextAction(e_ActionToDo _eActionToDo, e_CardType _eCardType) {
        // The last action is never advanced past; reports made while on it return false.
        if (indexAction < TutoActions.Length - 1) {
            if (TutoActions[indexAction].CheckConditions(_eActionToDo, _eCardType)) {
                indexAction++;
                RefreshPanels();
                return true;
            } else {
                return false;
            }
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// These queries read the current action and expect indexAction to be in range.
    /// </summary>
    public e_CardType WhichCardNeeded() {
        return TutoActions[indexAction].eCardToPlay;
    }

    public e_ActionToDo WhichActionNeeded() {
        return TutoActions[indexAction].eActionToDo;
    }

    public bool ActionsAreFree() {
        return TutoActions[indexAction].ActionFree;
    }

    public bool IsReady() {
        return TutoActions[indexAction].IsReady;
    }

    public bool HasNextAction() {
        return indexAction < TutoActions.Length - 1;
    }

    public void RefreshPanels() {
        for (int i = 0; i < TutoActions.Length; i++) {
            TutoActions[i].Display(indexAction == i);
        }
    }
}
