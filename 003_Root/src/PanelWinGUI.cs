/*
 * Builds and shows the end-of-game results panel. It fades in, creates one medal per player from
 * the sorted score evaluation, and assigns medal types and ranks, with tied players sharing a
 * medal. It then fills in names and avatars, logs the match-stop analytics event, and records
 * local leaderboard and achievement progress. Display runs the ranking work only on its first
 * call, and UpdateRankInfos is also registered as a console command between Start and OnDestroy.
 * Every step re-evaluates the command list with GetSortedFormattedScore, so all of them see the
 * same order, with index zero holding the top score.
 */
using com.zenmerix;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using I2.Loc;
using Opencoding.CommandHandlerSystem;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class PanelWinGUI : MonoBehaviour {

    /// <summary> Interface </summary>
    CanvasGroup canvasGroup = null;
    /// <summary>
    /// Slot i belongs to index i of the sorted score array; CheckScore and the naming loop both
    /// rely on that pairing.
    /// </summary>
    private readonly MedalHandler[] MedalsHandler = new MedalHandler[4];

    [Space(20)]
    public GameObject MedalPrefab = null;
    public Transform ParentMedalContent = null;


    /// <summary>
    /// Set on the first Display so that sounds, medals, analytics and achievements are produced
    /// only once, even if Display is called again.
    /// </summary>
    bool alreadyDisplayed = false;

    /// <summary>
    /// Starts fully transparent so the fade in Display is visible.
    /// </summary>
    void Awake() {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
    }

    /// <summary>
    /// Registration is paired with the unregister call in OnDestroy.
    /// </summary>
    void Start() {
		CommandHandlers.RegisterCommandHandlers (this);
    }

    /// <summary>
    /// Every call fades the panel in and shows the board button; only the first call runs the
    /// ranking work below.
    /// </summary>
    public void Display() {
        gameObject.SetActive(true);
        canvasGroup.DOFade(1, 0.5f);
        GameView.Get.CanvasGUIHandler.ShowButtonViewBoard(true);

        if (!this.alreadyDisplayed) {
            alreadyDisplayed = true;

            SoundManager.Get.PlaySound(e_Sound.EndScreen);

            // rank infos
            UpdateRankInfos();

            PlayerScoreDetails[] playerScoreArray = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(GameManager.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);

            // Runs after UpdateRankInfos, whose UpdateAchievements step has already updated the
            // local counters.
            Singleton<GameManager>.Get.SyncAchievements();
        }
    }

    /// <summary>
    /// Creates one medal per player in sorted score order and assigns medal types and ranks. It
    /// plays the victory sound when the main player shares the top score, fills in names and
    /// avatars, then updates achievements and the local leaderboard.
    /// </summary>
    [CommandHandler (Description = "UpdateRankInfos UpdateRankInfos")]
    public void UpdateRankInfos() {
        PlayerScoreDetails[] playerScoreArray = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(GameManager.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);

        for (int i = 0; i < playerScoreArray.Length; i++) {
            GameObject MedalGO = Instantiate(MedalPrefab) as GameObject;
            MedalGO.transform.SetParent(ParentMedalContent);
            MedalGO.transform.localEulerAngles = Vector3.zero;
            MedalGO.transform.localPosition = Vector3.one;
            MedalGO.transform.localScale = Vector3.one;
            // Slot i is filled from index i of the sorted score array.
            MedalsHandler[i] = MedalGO.GetComponent<MedalHandler>();
        }

        // Index zero is the top score, since the array comes from the sorted score evaluation; a
        // main player tied with it ranks first too.
        if (playerScoreArray.Any(x => x.PlayerID == GameView.Get.MainPlayerID && x.PlayerScore.TotalScore == playerScoreArray[0].PlayerScore.TotalScore)) {
            SoundManager.Get.PlaySound(e_Sound.VictoryEndScreen);
        }
        // Ranks are assigned in ascending order because CheckScore copies the type and rank of
        // earlier medals when scores tie.
        for (int i = 0; i < playerScoreArray.Length; i++) {
            CheckScore(i);
        }
        PlayRealNetworkManager playRealManager = PlayRealNetworkManager.Get;
        // Both branches below read this backend: online for every player, and offline for the main
        // player's connection state.
        PlayRealNetworkBackend playRealBackend = ((playRealManager.GetNetworkBackend() as PlayRealNetworkBackend));

        int indexMedal = 0;
        foreach (var player in playerScoreArray) {
            // Online games take every player's name and avatar from the backend, looked up by the
            // player's local id.
            if (GameManager.Get.IsUsingPlayReal()) {
                IPlayer p = playRealBackend.GetPlayerByLocalId(player.PlayerID);
                MedalsHandler[indexMedal].SetPlayerName(p.name);
                UpdateAvatar(p.w_w_w_id, indexMedal, playRealBackend);

            } else {
                // Offline, only the main player gets a backend name and avatar, and only when
                // connected and authenticated. Otherwise the tutorial shows a numbered player
                // label and solo shows the last solo pseudo.
                if (player.PlayerID == GameView.Get.MainPlayerID) {
                    if (playRealBackend.IsConnected() && playRealBackend.IsAuthenticated()) {
                        MedalsHandler[indexMedal].SetPlayerName(playRealBackend.GetPlayer().name);
                        UpdateAvatar(playRealBackend.GetPlayer().w_w_w_id, indexMedal, playRealBackend);
                    } else {
                        if (GameParams.Get.UseTutorial) {
                            MedalsHandler[indexMedal].SetPlayerName(ScriptLocalization.Get("CAT_GAME/PLAYER") + " 1");
                        } else {
                            MedalsHandler[indexMedal].SetPlayerName(Singleton<DataManager>.Get.LoadLastSoloPseudo());
                        }
                    }

                    // The id is read from the backend only when PlayReal is on; otherwise the
                    // event below sends the local game id.
                    string currentGameId = "0";
                    if (GameParams.Get.UsePlayReal) {
                        INetworkBackend networkBackend = playRealManager.GetNetworkBackend();
                        currentGameId = (networkBackend as PlayRealNetworkBackend).GetCurrentGameId();
                    }

                    // Logged for the main player's entry. The duration is seconds since game boot.
                    // The player count is 1 in the tutorial, evaluated from the commands online,
                    // and taken from GameParams in solo. The result is victory when the medal's
                    // rank text contains 1.
                    Amplitude_SDK.Get.LogEvent(e_AmplitudeEvent.MATCH_STOP,
                        Amplitude_SDK.Get.CreateMatchStop(
                            "game_end",                                                                     //mandatory property
                            GameParams.Get.UsePlayReal ? currentGameId : GameManager.Get.LocalGameID,       //currentGame(online) ou gameManager.GameID(solo)
                            "Game",
                            (float)(DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds,             //in sec
                            GameParams.Get.UseTutorial ? 1 : GameParams.Get.UsePlayReal ? GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.PlayerCount) : GameParams.Get.NbPlayersTotal,
                            MedalsHandler[indexMedal].Rank.Contains("1") ? "victory" : "defeat",
                            GameParams.Get.UsePlayReal,
                            GameParams.Get.UsePlayReal ? "online" : GameParams.Get.UseTutorial ? "tutorial" : "solo"
                    ).GetDico());
                } else {
                    // Other players are labelled with the localized AI text in the tutorial, and
                    // otherwise with their pseudo from GameView's player view.
                    if (GameParams.Get.UseTutorial) {
                        MedalsHandler[indexMedal].SetPlayerName(ScriptLocalization.Get("CAT_GAME/IA"));
                    } else {
                        MedalsHandler[indexMedal].SetPlayerName(GameView.Get.PlayerView[player.PlayerID].PlayerPseudo);
                    }
                }
            }
            indexMedal++;
        }

        UpdateAchievements(playerScoreArray);
        UpdateLocalLeaderBoard();
    }

    /// <summary>
    /// Loads the same avatar id into both avatar images of the medal.
    /// </summary>
    private void UpdateAvatar(int dowID, int index, PlayRealNetworkBackend playRealBackend) {
        GameManager.Get.LoadAvatar(dowID, MedalsHandler[index].Avatars[0], playRealBackend);
        GameManager.Get.LoadAvatar(dowID, MedalsHandler[index].Avatars[1], playRealBackend);
    }

    /// <summary>
    /// Gives the medal at index currentPlayer its type and rank from freshly sorted scores. A
    /// player tied with an earlier one copies that medal's type and rank; otherwise it takes the
    /// next medal type and one more than the previous rank. For example, totals 10, 10, 7, 5 give
    /// indexes 0 and 1 Gold and rank 1, index 2 the type after Gold and rank 2, and index 3 the
    /// type after that and rank 3.
    /// </summary>
    private void CheckScore(int currentPlayer) {

        PlayerScoreDetails[] playerScoreArray = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(GameManager.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);

        // The top score always gets Gold and rank 1.
        if (currentPlayer == 0) {
            MedalsHandler[currentPlayer].SetType(e_MedalType.Gold);
            MedalsHandler[currentPlayer].SetPlayerRank(1 + string.Empty);
        } else {
            if (currentPlayer == 1) {
                if (playerScoreArray[1].PlayerScore.TotalScore == playerScoreArray[0].PlayerScore.TotalScore) {
                    MedalsHandler[currentPlayer].SetType(MedalsHandler[0].eMedalType);
                    MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[0].Rank + string.Empty);
                } else {
                    // Index 1 without a tie always gets rank 2 and the medal type after index 0's.
                    MedalsHandler[currentPlayer].SetType(MedalsHandler[currentPlayer - 1].eMedalType + 1);
                    MedalsHandler[currentPlayer].SetPlayerRank(2 + string.Empty);
                }
            } else {
                if (currentPlayer == 2) {
                    // Ties are checked from the top down, so a player equal to several earlier
                    // ones copies the highest of them.
                    if (playerScoreArray[2].PlayerScore.TotalScore == playerScoreArray[0].PlayerScore.TotalScore) {
                        MedalsHandler[currentPlayer].SetType(MedalsHandler[0].eMedalType);
                        MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[0].Rank + string.Empty);
                    } else if (playerScoreArray[2].PlayerScore.TotalScore == playerScoreArray[1].PlayerScore.TotalScore) {
                        MedalsHandler[currentPlayer].SetType(MedalsHandler[1].eMedalType);
                        MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[1].Rank + string.Empty);
                    } else {
                        MedalsHandler[currentPlayer].SetType(MedalsHandler[currentPlayer - 1].eMedalType + 1);
                        // The rank comes from parsing the previous medal's rank text and adding
                        // one, which keeps ranks consecutive after ties.
                        MedalsHandler[currentPlayer].SetPlayerRank((int.Parse(MedalsHandler[currentPlayer - 1].Rank) + 1) + string.Empty);
                    }
                } else {
                    if (currentPlayer == 3) {
                        if (playerScoreArray[3].PlayerScore.TotalScore == playerScoreArray[0].PlayerScore.TotalScore) {
                            MedalsHandler[currentPlayer].SetType(e_MedalType.Gold);
                            MedalsHandler[currentPlayer].SetType(MedalsHandler[0].eMedalType);
                            MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[0].Rank + string.Empty);
                        } else if (playerScoreArray[3].PlayerScore.TotalScore == playerScoreArray[1].PlayerScore.TotalScore) {
                            MedalsHandler[currentPlayer].SetType(e_MedalType.Silver);
                            MedalsHandler[currentPlayer].SetType(MedalsHandler[1].eMedalType);
                            MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[1].Rank + string.Empty);
                        } else if (playerScoreArray[3].PlayerScore.TotalScore == playerScoreArray[2].PlayerScore.TotalScore) {
                            MedalsHandler[currentPlayer].SetType(MedalsHandler[2].eMedalType);
                            MedalsHandler[currentPlayer].SetPlayerRank(MedalsHandler[2].Rank + string.Empty);
                        } else {
                            MedalsHandler[currentPlayer].SetType(MedalsHandler[currentPlayer - 1].eMedalType + 1);
                            MedalsHandler[currentPlayer].SetPlayerRank((int.Parse(MedalsHandler[currentPlayer - 1].Rank) + 1) + string.Empty);
                        }
                    }
                }
            }
        }
    }

   /// <summary>
   /// Leaves the end screen for another scene. During the tutorial it does nothing until the
   /// tutorial's next action is GoToMenu.
   /// </summary>
   public void LoadScene(SceneData sceneData) {
      if (Singleton<GameParams>.Get.UseTutorial == true && Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.GoToMenu) {
         return;
      }
      // Adds this game's elapsed seconds to the analytics boot-time total before the scene
      // changes.
      Singleton<Amplitude_SDK>.Get.TimeGameBoot += (float)(DateTime.Now - GameView.Get.DateTimeGameBoot).TotalSeconds;

      // Once loading completes, the music fades to the scene's song over one second.
      LoadingScreenManager.Get.LoadSceneAsync(sceneData.scene, () => {
         SoundManager.Get.ChangeMusicWithFade(sceneData.song, 1f);
      });
   }

    

    /// <summary>
    /// Records the main player's total on the local leaderboard for solo games only; tutorial and
    /// PlayReal games return early.
    /// </summary>
    public void UpdateLocalLeaderBoard() {
        if (GameParams.Get.UseTutorial)
            return;
        if (GameParams.Get.UsePlayReal)
            return;

        PlayerScoreDetails[] playerScoreArray = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(GameManager.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);
        // The board is picked by player count and AI difficulty: 2, 3 and 4 players map to IA1,
        // IA2 and IA3. For example, 3 players with hard AI gives IA2_DIFFICULT, and any other
        // count keeps IA1_EASY.
        e_LocalLeaderBoardInfo leaderboardInfo = e_LocalLeaderBoardInfo.IA1_EASY;
        foreach (var item in playerScoreArray) {
            if (item.PlayerID == GameView.Get.MainPlayerID) {
                if (!GameParams.Get.UseHardIA) {
                    switch (playerScoreArray.Length) {
                        case 2:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA1_EASY;
                            break;
                        case 3:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA2_EASY;
                            break;
                        case 4:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA3_EASY;
                            break;
                        default:
                            break;
                    }
                } else {
                    switch (playerScoreArray.Length) {
                        case 2:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA1_DIFFICULT;
                            break;
                        case 3:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA2_DIFFICULT;
                            break;
                        case 4:
                            leaderboardInfo = e_LocalLeaderBoardInfo.IA3_DIFFICULT;
                            break;
                        default:
                            break;
                    }
                }
                // Stored under the last solo pseudo; the loop stops after the main player's entry.
                Singleton<DataManager>.Get.UpdateLocalLeaderboardEntry(leaderboardInfo, Singleton<DataManager>.Get.LoadLastSoloPseudo(), item.PlayerScore.TotalScore);
                break;
            }
        }
    }

    /// <summary>
    /// Every non-tutorial game increments the games-played count. Win achievements follow only when
    /// the main player's total equals the top score, so a tie for first counts as a win.
    /// </summary>
    public void UpdateAchievements(PlayerScoreDetails[] playerScoreArray) {
        if (GameParams.Get.UseTutorial) {
            return;
        }
        Singleton<DataManager>.Get.IncrementInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED);
        Singleton<DataManager>.Get.CheckGamePlayedAchievement();
        if (playerScoreArray.Any(x => x.PlayerID == GameView.Get.MainPlayerID && x.PlayerScore.TotalScore == playerScoreArray[0].PlayerScore.TotalScore)) {
            // Card-played flags are evaluated for the main player's id and passed to the
            // win-without-class check.
            bool[] playedCardArray = GameEngine.Get.ComputeEvents<bool[]>(GameManager.Get.commandList, GameView.Get.MainPlayerID, e_Evaluation.CardPlayed);
            Singleton<DataManager>.Get.CheckWinWithoutClassAchievement(playedCardArray);
            if (GameParams.Get.UsePlayReal) {
                Singleton<DataManager>.Get.IncrementInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN);
                Singleton<DataManager>.Get.CheckOnlineWinAchievement();
                // For online wins, the main player's total is compared with each entry, including
                // the main player's own.
                PlayerScoreDetails mainPlayerScore = playerScoreArray.OfType<PlayerScoreDetails>().ToList<PlayerScoreDetails>().Find(x => x.PlayerID == GameView.Get.MainPlayerID);
                foreach (PlayerScoreDetails item in playerScoreArray) {
                    Singleton<DataManager>.Get.CompareWinAchievement(mainPlayerScore.PlayerScore.TotalScore, item.PlayerScore.TotalScore);
                }
            } else {
                Singleton<DataManager>.Get.IncrementInfoValue(e_PlayerInfos.INFOS_SOLO_WIN);
                Singleton<DataManager>.Get.CheckSoloWinAchievement();
            }
        }
    }


    private void OnDestroy() {
		CommandHandlers.UnregisterCommandHandlers (this);
    }

    /// <summary>
    /// Starts the points panel at once, while this panel fades out over 0.15 s and deactivates when
    /// the fade ends.
    /// </summary>
    public void GoToPanelPoints() {
        canvasGroup.DOFade(0, 0.15f).OnComplete(() => { gameObject.SetActive(false); });
        GameView.Get.CanvasGUIHandler.PanelPointsGUI.Display();
    }
}
