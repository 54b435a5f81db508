/*
 * Drives login as a four-step chain: connect to the API, authenticate to it with the typed
 * username and password, connect to the server, then authenticate to the server by token. Each
 * handler checks whether its step is already done and, if so, calls the next handler directly.
 * Otherwise it asks HomeManager to start that step and waits for the backend event that invokes
 * the same handler. The waiting screen raised by Authenticate is hidden only in OnAuthenticate,
 * the last step. Along the way, achievements and the player's leaderboard rank are synchronised.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Project.Scripts.Network;
using UnityEngine;
using UnityEngine.Events;

using TMPro;

public class ConnetButton : MonoBehaviour
{
    public HomeManager manager;
    public TMP_InputField Username;
    public TMP_InputField Password;

    /// <summary>
    /// Set once the backend events are hooked, so repeated Authenticate calls neither subscribe the
    /// handlers twice nor re-run Init, and OnDestroy knows whether to unsubscribe.
    /// </summary>
    private bool areWeListening;
    PlayRealNetworkManager net;

    public HomeInteraction HomeInteraction;
    public OnlineLeaderboardController OnlineLeaderboardController;
    public UnityEvent PerformLoginEvent;

    public void Authenticate()
    {
        Singleton<LoadingScreenManager>.Get.DisplayWaitingScreen();

        Debug.Log("ConnectButton: We want to Authenticate");
        net = Singleton<PlayRealNetworkManager>.Get;

        PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;
        if (!areWeListening)
        {
            netBackend.OnAPIConnect += OnAPIConnect;
            netBackend.OnAPIAuthenticate += OnAPIAuthenticate;
            netBackend.OnAcheivementsReceived += OnAPIAwards;
            netBackend.OnMyLeaderboardReceived += OnMyLeaderboardReceived;

            netBackend.OnConnect += OnConnect;
            netBackend.OnAuthenticate += OnAuthenticate;

            areWeListening = true;
            netBackend.Init();
        }

        if (netBackend.IsAPIConnected())
        {
            Debug.Log("ConnectButton: we are already connected to the API!");
            OnAPIConnect();
        }
        else
        {
            manager.APIConnect();
        }
    }

    /// <summary>
    /// Relies on net having been set by Authenticate, which has happened whenever areWeListening is
    /// true.
    /// </summary>
    public void OnDestroy() {
        if (areWeListening) {
            PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;
            netBackend.OnAPIConnect -= OnAPIConnect;
            netBackend.OnAPIAuthenticate -= OnAPIAuthenticate;
            netBackend.OnAcheivementsReceived -= OnAPIAwards;
            netBackend.OnMyLeaderboardReceived -= OnMyLeaderboardReceived;

            netBackend.OnConnect -= OnConnect;
            netBackend.OnAuthenticate -= OnAuthenticate;
        }
    }


    private void OnAPIConnect()
    {
        Debug.Log("ConnectButton: Connection to API successful!");
        net = Singleton<PlayRealNetworkManager>.Get;

        PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;

        if (netBackend.IsAPIAuthenticated())
        {
            Debug.Log("ConnectButton: we are already authenticated to the API!");
            // Null means no new refresh token arrived, so OnAPIAuthenticate skips saving one.
            OnAPIAuthenticate(null);
        }
        else
        {
            manager.AuthenticateAPI(Username.text, Password.text);
        }
    }

    private void OnAPIAuthenticate(string refreshToken)
    {
        Debug.Log("ConnectButton: Authentication to API successful!");
        net = Singleton<PlayRealNetworkManager>.Get;

        PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;
        if (refreshToken != null)
        {
            Singleton<DataManager>.Get.SaveAccountRefreshToken(refreshToken);
        }

        // We want to Get Acheivements!
        netBackend.APIGetAwards();
        // We want to Add Acheivements!
        netBackend.APIAddAwards(Enum.GetValues(typeof(e_AchievementType)).Cast<e_AchievementType>().Where(award => Singleton<DataManager>.Get.IsAchievementAlreadyUnlocked(award)).Select(award => award.ToString()).ToArray());

        // Show My Avatar Rank in leaderboards
        netBackend.APIGetMyLeaderboard();

        // Awards and rank requests are only sent above; their replies arrive later through
        // OnAPIAwards and OnMyLeaderboardReceived, while the server login continues below.
        if (netBackend.IsConnected())
        {
            Debug.Log("ConnectButton: we are already connected to the server!");
            OnConnect();
        }
        else
        {
            manager.Connect();
        }
        
    }

    private void OnConnect()
    {
        Debug.Log("ConnectButton: Connection to server successful!");
        net = Singleton<PlayRealNetworkManager>.Get;

        PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;

        if (netBackend.IsAuthenticated())
        {
            Debug.Log("ConnectButton: we are already authenticated to server!");
            OnAuthenticate();
        }
        else
        {
            manager.AuthenticateByToken();
        }
    }

    private void OnAuthenticate()
    { 
        Debug.Log("ConnectButton: Authentication to server successful!");
        // Listeners of PerformLoginEvent run before stats are updated and the saved username is
        // refreshed.
        PerformLoginEvent.Invoke();


        // Update the player stastics! 
        PlayRealNetworkBackend netBackend = net.GetNetworkBackend() as PlayRealNetworkBackend;
        netBackend.UpdateStats(false);

        // The username is stored only when the backend has a player object.
        if(netBackend.GetPlayer() != null) {
            Singleton<DataManager>.Get.SaveAccountUsername(netBackend.GetPlayer().name);
        }

        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();

    }

    private void OnAPIAwards(List<RentaBex.CrossPromo.Plugin.Domain.Achievement> awards)
    {
        foreach (var award in awards)
        {
            // Backend ids are offset by NORDADEX_START_ID; for example, an id equal to that
            // constant plus 3 maps to the e_AchievementType with value 3.
            Singleton<DataManager>.Get.UnlockAchievement((e_AchievementType)(award.id - DataManager.NORDADEX_START_ID), true);
        }
        // These checks run after the loop so they see every unlock just received from the server.
        Singleton<DataManager>.Get.CheckGamePlayedAchievement();
        Singleton<DataManager>.Get.CheckSoloWinAchievement();
        Singleton<DataManager>.Get.CheckOnlineWinAchievement();
    }

    /// <summary>
    /// The rank feeds both the online leaderboard display and the weekly placement check, while the
    /// total score drives the online score achievement.
    /// </summary>
    private void OnMyLeaderboardReceived(ScoreContext leaderboard, int rank)
    {
        OnlineLeaderboardController.RefreshMyRank(rank);
        Singleton<DataManager>.Get.CheckOnlineScoreAchievement(leaderboard.totalScore);
        Singleton<DataManager>.Get.CheckWeeklyPlacementAchievement(rank);
    }
}
