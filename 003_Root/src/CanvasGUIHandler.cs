/*
 * Drives the in-game HUD. It opens and closes the info, parameter, win and emote panels, and
 * reports player actions to the tutorial when one is running. Anticlick is switched on whenever a
 * panel opens and acts as the shared "a panel is open" flag that the Escape key and the parameter
 * panel check. The info and parameter panels block each other from opening. Leaving or forfeiting
 * logs a MATCH_STOP analytics event, closes the tutorial, tells GameManager and then loads the
 * Home scene with the menu music.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;


public class CanvasGUIHandler : MonoBehaviour
{
    [Space(20)]
    public GameManager manager;

    [Space(20)]
    public PanelInfoGUI PanelInfoGUI;
    public PanelParamGUI PanelParamGUI;
    public PanelWinGUI PanelWinGUI;
    public PanelPointsGUI PanelPointsGUI;
    public PanelEmoteGUI PanelEmoteGUI;

    [Space(20)]
    public GameObject ButtonViewBoard;
    public GameObject ButtonViewWin;
    public GameObject ButtonViewParams;
    public GameObject ButtonViewHelp;
    public GameObject ButtonEmote;

    [Space(20)]
    public GameObject Anticlick;

    #region Private Fields

    [Space(20)]
    Coroutine ShowEmoteCoroutine;

    #endregion

    #region Unity Event Functions

    /// <summary>
    /// Both panels start fully transparent, so activating them does not flash them at full opacity.
    /// </summary>
    void Awake()
    {
        PanelInfoGUI.CanvasGroup.alpha = 0;
        PanelParamGUI.CanvasGroup.alpha = 0;
    }

    void Update()
    {
        // Escape does not always open the parameter panel: ShowPanelParamGUI turns it into a close
        // request whenever Anticlick is already active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowPanelParamGUI();
        }
    }

    #endregion

    #region Public Accessors

    public void ShowPanelInfoGUI()
    {
        // The info panel cannot open over the parameter panel, and ShowPanelParamGUI likewise
        // refuses to open over the info panel.
        if (PanelParamGUI.gameObject.activeSelf)
            return;

        if (GameParams.Get.UseTutorial)
        {
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.ShowHelp);
        }

        PanelInfoGUI.gameObject.SetActive(true);
        Anticlick.SetActive(true);
    }

    public void ShowPanelParamGUI()
    {
        if (PanelInfoGUI.gameObject.activeSelf)
            return;

        // Any open panel leaves Anticlick active, so this call closes the parameter panel instead
        // of opening it, and Anticlick is not switched off here.
        if (Anticlick.activeSelf)
        {
            PanelParamGUI.Close();
            return;
        }

        PanelParamGUI.Show();
        Anticlick.SetActive(true);
    }

    public void ShowPanelEmote()
    {
        // The tutorial is advanced before the cooldown check, so a press that is ignored during
        // the cooldown still counts as the ShowEmote action.
        if (GameParams.Get.UseTutorial)
        {
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.ShowEmote);
        }

        // ShowEmoteCoroutine stays non-null for 5 seconds after a successful call, so a second
        // call within that time does nothing, even if the panel was already closed.
        if (ShowEmoteCoroutine != null)
            return;

        ShowEmoteCoroutine = StartCoroutine(ShowPanelEmoteCoroutine());
        PanelEmoteGUI.gameObject.SetActive(true);
        PanelEmoteGUI.Show();
        Anticlick.SetActive(true);
    }

    /// <summary>
    /// Only clears the cooldown handle after 5 seconds and does not touch the panel itself.
    /// </summary>
    IEnumerator ShowPanelEmoteCoroutine()
    {
        yield return new WaitForSeconds(5f);
        ShowEmoteCoroutine = null;
    }

    public void ShowPanelWinGUI()
    {
        if (PanelParamGUI.gameObject.activeSelf)
            return;

        if (GameParams.Get.UseTutorial)
        {
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.SwitchBoard);
        }

        PanelWinGUI.gameObject.SetActive(true);
        Anticlick.SetActive(true);
    }

    public void HidePanelWinGUI()
    {
        // Refused while the parameter panel is open, which keeps Anticlick active underneath it.
        if (PanelParamGUI.gameObject.activeSelf)
            return;

        PanelWinGUI.gameObject.SetActive(false);
        Anticlick.SetActive(false);
    }

    public void ShowButtonViewBoard(bool _enable)
    {
        ButtonViewBoard.SetActive(_enable);
    }

    public void ShowButtonViewWin(bool _enable)
    {
        ButtonViewWin.SetActive(_enable);
    }

    public void ShowButtonViewParams(bool _enable)
    {
        ButtonViewParams.SetActive(_enable);
    }

    public void ShowButtonViewHelp(bool _enable)
    {
        ButtonViewHelp.SetActive(_enable);
    }

    public void ShowButtonEmote(bool _enable)
    {
        ButtonEmote.SetActive(_enable);
    }

    public void LeaveToHome()
    {
        // Adds the seconds spent since the game booted to the analytics running total before the
        // event below reads the same duration.
        Singleton<Amplitude_SDK>.Get.TimeGameBoot += (float)(System.DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds;
        
        var currentGameID = "0";
        // Online games take the match id from the backend, which must be a PlayRealNetworkBackend;
        // otherwise the event uses GameManager's local game id.
        if (GameParams.Get.UsePlayReal)
        {
            var playrealManager = PlayRealNetworkManager.Get;
            var backend = playrealManager.GetNetworkBackend();
            currentGameID = (backend as PlayRealNetworkBackend).GetCurrentGameId();
        }

        // Values are read from GameView and GameManager before manager.LeaveGame runs. Online mode
        // takes priority over tutorial, and only online games report NbPlayersTotal as human
        // players; tutorial and solo games report 1.
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.MATCH_STOP, Singleton<Amplitude_SDK>.Get.CreateMatchStop(event_type: "game_quit",
                                                                                                                        match_session_id: GameParams.Get.UsePlayReal ? currentGameID : GameManager.Get.LocalGameID,
                                                                                                                        map_id: "Game",
                                                                                                                        time_active_sec: (float)(System.DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds,
                                                                                                                        player_count_human: GameParams.Get.UseTutorial ? 1 : GameParams.Get.UsePlayReal ? GameParams.Get.NbPlayersTotal : 1,
                                                                                                                        end_reason: "leave",
                                                                                                                        is_online: GameParams.Get.UsePlayReal,
                                                                                                                        mode: GameParams.Get.UsePlayReal ? "online" : GameParams.Get.UseTutorial ? "tutorial" : "solo").GetDico());
 
        if (GameParams.Get.UseTutorial)
            TutoPhaseManager.Get.CloseTutorial();

        manager.LeaveGame();
        LoadingScreenManager.Get.LoadSceneAsync("Home", () =>
        {
            SoundManager.Get.ChangeMusicWithFade("menus");
        });
        
        // Kept active while the Home scene loads so the HUD cannot be clicked during the
        // transition.
        Anticlick.SetActive(true);
    }

    public void ForfeitToHome()
    {
        // Same analytics as LeaveToHome except that end_reason is "quit", followed by ForfeitGame
        // instead of LeaveGame.
        Singleton<Amplitude_SDK>.Get.TimeGameBoot += (float)(System.DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds;

        var currentGameID = "0";
        if (GameParams.Get.UsePlayReal)
        {
            var playrealManager = PlayRealNetworkManager.Get;
            var backend = playrealManager.GetNetworkBackend();
            currentGameID = (backend as PlayRealNetworkBackend).GetCurrentGameId();
        }

        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.MATCH_STOP, Singleton<Amplitude_SDK>.Get.CreateMatchStop(event_type: "game_quit",
                                                                                                                        match_session_id: GameParams.Get.UsePlayReal ? currentGameID : GameManager.Get.LocalGameID,
                                                                                                                        map_id: "Game",
                                                                                                                        time_active_sec: (float)(System.DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds,
                                                                                                                        player_count_human: GameParams.Get.UseTutorial ? 1 : GameParams.Get.UsePlayReal ? GameParams.Get.NbPlayersTotal : 1,
                                                                                                                        end_reason: "quit",
                                                                                                                        is_online: GameParams.Get.UsePlayReal,
                                                                                                                        mode: GameParams.Get.UsePlayReal ? "online" : GameParams.Get.UseTutorial ? "tutorial" : "solo").GetDico());

        if (GameParams.Get.UseTutorial)
            TutoPhaseManager.Get.CloseTutorial();

        manager.ForfeitGame();
        LoadingScreenManager.Get.LoadSceneAsync("Home", () =>
        {
            SoundManager.Get.ChangeMusicWithFade("menus");
        });

        Anticlick.SetActive(true);
    }


    public void TutoShowDetailsEvent()
    {
    }

    public void SetMusicVolume(float _level)
    {
        SoundManager.Get.SetMusicVolume(_level);
    }


    public void SetFXVolume(float _level)
    {
        SoundManager.Get.SetFXVolume(_level);
    }
    #endregion
}
