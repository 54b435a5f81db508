/*
 * Drives the tutorial as an ordered list of rounds, each holding an ordered list of actions. Game
 * code reports player actions through GoToNextAction, which is also registered as a command
 * handler. When the current round accepts an action and has none left, the manager moves to the
 * next round and shows only that round's object. The query methods forward to the current round by
 * indexing TutoRounds directly, so they expect indexRound to be in range. Separate methods log
 * step timing to analytics and save completion.
 */
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using System;

public class TutoPhaseManager : Singleton<TutoPhaseManager>
{
    /// <summary>
    /// Index of the active round; it equals TutoRounds.Length once every round is done.
    /// </summary>
    public int indexRound;
    public TutoRound[] TutoRounds;
    public GameObject AntiClick;

    /// <summary>
    /// Each log increments this first, so the first logged step is 1, matching the first
    /// e_AmplitudeTutoStep value.
    /// </summary>
    int eAmplitudeTutoStepIndex = 0;

    /// <summary>
    /// Start time of the current step, reset after each log.
    /// </summary>
    System.DateTime StepTime;

    void Start() {
        StepTime = DateTime.Now;

        CommandHandlers.RegisterCommandHandlers(this);
        // With the tutorial off, this object and the overlay are disabled right after the handlers
        // are registered.
        gameObject.SetActive(GameParams.Get.UseTutorial);
        AntiClick.SetActive(GameParams.Get.UseTutorial);
    }

    /// <summary>
    /// The game reports each player action here. If the current round rejects it, or every round is
    /// done, nothing changes and no refresh happens.
    /// </summary>
    [CommandHandler(Description = "GoToNextAction")]
    public void GoToNextAction(e_ActionToDo _eActionToDo, e_CardType _eCardType = e_CardType.NoType) {
        Debug.Log("_eActionToDo : " + _eActionToDo);
        if (indexRound >= TutoRounds.Length || !TutoRounds[indexRound].GoToNextAction(_eActionToDo, _eCardType))
            return;
        if (indexRound < TutoRounds.Length) {
            // With 3 actions, the second accepted action moves the round's index to 2 and ends the
            // round, so the last action in a round is never completed by a report.
            if (!TutoRounds[indexRound].HasNextAction()) {
                indexRound++;
            }
        } else {
            
        }
        RefreshTutoActions();
    }

    public void RandomTap() {
        // The range check must come first, because WhichActionNeeded and IsReady index TutoRounds.
        if (indexRound < TutoRounds.Length && WhichActionNeeded() == e_ActionToDo.TapRandom && IsReady()) {
            GoToNextAction(e_ActionToDo.TapRandom);
        }
    }

    public void RefreshTutoActions() {
        for (int i = 0; i < TutoRounds.Length; i++) {
            // Exactly one round is active while indexRound is in range; once past the end, all
            // rounds are hidden.
            TutoRounds[i].gameObject.SetActive(indexRound == i);
        }
    }
        
    public e_CardType WhichCardNeeded() {
        return TutoRounds[indexRound].WhichCardNeeded();
    }

    public e_ActionToDo WhichActionNeeded() {
        return TutoRounds[indexRound].WhichActionNeeded();
    }

    public bool ActionsAreFree() {
        return TutoRounds[indexRound].ActionsAreFree();
    }

    public bool IsReady() {
        return TutoRounds[indexRound].IsReady();
    }

    void OnDestroy()
    {
        CommandHandlers.UnregisterCommandHandlers(this);
    }

    public void IncrementAmplitudeAndSend()
    {
        eAmplitudeTutoStepIndex++;
        // Logs seconds elapsed since the last log, along with the saved completion flag.
        Amplitude_SDK.Get.LogEvent(e_AmplitudeEvent.TUTORIAL_STEP, Amplitude_SDK.Get.CreateTutoStep("tutorial_step",
            (e_AmplitudeTutoStep)eAmplitudeTutoStepIndex, eAmplitudeTutoStepIndex, "completed", (float)(DateTime.Now - StepTime).TotalSeconds, DataManager.Get.LoadGameInfo(e_GameInformations.TUTORIAL_COMPLETE)).GetDico());
        StepTime = DateTime.Now;
    }
    
    public void CloseTutorial()
    {
        eAmplitudeTutoStepIndex++;
        // Same event as IncrementAmplitudeAndSend, but the step is recorded as quit instead of
        // completed.
        Amplitude_SDK.Get.LogEvent(e_AmplitudeEvent.TUTORIAL_STEP, Amplitude_SDK.Get.CreateTutoStep("tutorial_step",
            (e_AmplitudeTutoStep)eAmplitudeTutoStepIndex, eAmplitudeTutoStepIndex, "quit", (float)(DateTime.Now - StepTime).TotalSeconds, DataManager.Get.LoadGameInfo(e_GameInformations.TUTORIAL_COMPLETE)).GetDico());
        StepTime = DateTime.Now;
    }
    
    public void SetTutoAsComplete()
    {
        DataManager.Get.SaveGameInfo(e_GameInformations.TUTORIAL_COMPLETE, true);
    }
}
