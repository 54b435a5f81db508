/*
 * Home-scene singleton that connects the menu UI to the PlayReal backend. Awake subscribes four
 * handlers to backend events and then initialises the backend, and OnDestroy removes the same four
 * handlers. Public methods forward login, registration, connection and leaderboard requests to the
 * backend. The event handlers send the results to HomeInteraction and OnlineLeaderboardController.
 * The methods tagged CommandHandler are also registered as console commands for as long as this
 * object exists.
 */
using RentaBex.CrossPromo.Plugin.Domain;
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HomeManager : Singleton<HomeManager>
{
    private PlayRealNetworkBackend backend;

    public List<RentaBex.Common.Plugin.Domain.Data.TestUser> users;
    public OnlineLeaderboardController OnlineLeaderboardController;
    public HomeInteraction HomeInteraction;

    public override void Awake()
    {
        // Singleton setup runs first so Get returns this instance before any backend event can
        // call back.
        base.Awake();

        CommandHandlers.RegisterCommandHandlers(this);

        PlayRealNetworkManager playrealManager = PlayRealNetworkManager.Get;
        // The backend must be a PlayRealNetworkBackend; a failed cast leaves it null and the
        // subscriptions below throw.
        backend = playrealManager.GetNetworkBackend() as PlayRealNetworkBackend;
        backend.OnStatsUpdated += OnStatsUpdated;
        backend.OnAPIAccountCreateOk += OnAPIAccountCreateOk;
        backend.OnLeaderboardReceived += OnAPILeaderboard;
        backend.OnDisconnect += OnDisconnect;
        // Init runs only after every handler is attached, so events it raises are not missed.
        backend.Init();
    }

    void Start()
    {
        // If the player is connected before, we ask for the player stats, so the Request Playing button is up to date
        if (backend.IsConnected())
        {
            backend.UpdateStats();
        }

        // And we reset the playreal flag
        GameParams.Get.PlayRealQuickGame = false;
    }

    [CommandHandler(Description = "Connect")]
    public void Connect()
    {
        backend.ConnectAsync();
    }

    [CommandHandler(Description = "Disconnect")]
    public void Disconnect()
    {
        // Both the async and the immediate disconnect are issued, then Home is reloaded to reset
        // the scene.
        backend.DisconnectAsync();
        backend.Disconnect();
        LoadingScreenManager.Get.LoadSceneAsync("Home");
    }

    [CommandHandler(Description = "Authenticate")]
    public void AuthenticateAPI(string username, string password = "")
    {
        // Equals is an instance call, so a null username throws here instead of showing the
        // message; a null password is caught by IsNullOrEmpty below.
        if (username.Equals(string.Empty))
        {
            // Each validation failure shows a localised error and hides the waiting screen,
            // because nothing is sent to the backend that could end it.
            HomeInteraction.ShowErrorOnLogin(I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_LOGIN_EMPTY"));
            LoadingScreenManager.Get.HideWaitingScreen();
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            HomeInteraction.ShowErrorOnLogin(I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_EMPTY"));
            LoadingScreenManager.Get.HideWaitingScreen();
            return;
        }

        backend.APIAuthenticate(username, password);
    }

    public void AuthenticateByToken()
    {
        backend.AuthenticateViaAPITokenAsync();
    }

    public void APIConnect()
    {
        backend.ConnectAPI();
    }

    public bool IsAPIConnected()
    {
        return backend.IsAPIConnected();
    }

    public void APIResigter(string username, string email, string password, bool newsletter)
    {
        backend.CreateAccountAPI(username, email, password, newsletter);
    }

    /// <summary>
    /// A limit of 11 fetches one row more than a page of 10, so the leaderboard controller can tell
    /// whether a next page exists.
    /// </summary>
    public void APIGetLeaderboard(int offset = 0, int limit = 11)
    {
        backend.APIGetLeaderboard(offset, limit);
    }

    public void TryJoinQuickgame()
    {
        // The flag is set before the Lobby loads, and Start clears it when Home loads again.
        GameParams.Get.PlayRealQuickGame = true;
        LoadingScreenManager.Get.LoadSceneAsync("Lobby");
    }

    public void OnStatsUpdated()
    {
        // First argument is players online but not in a game. For example, 50 online with 12 in
        // game gives (38, 50).
        HomeInteraction.UpdateOnlinePlayers(backend.GetStatNbOnlinePlayers() - backend.GetStatNbInGamePlayers(), backend.GetStatNbOnlinePlayers());
    }

    public void OnAPIAccountCreateOk()
    {
        Debug.Log("HomeManager: Account was created successfully");

        HomeInteraction.Show_CanvasRegisterComplete_Panel();
    }

    void OnAPILeaderboard(Leaderboard leaderboard)
    {
        OnlineLeaderboardController.RefreshLeaderboard(leaderboard);
    }

    public void OnDisconnect(bool fatal)
    {
        // Only fatal disconnects show a popup; its OK button hides it and reloads Home. Non-fatal
        // disconnects are ignored here.
        if (fatal)
        {
            Singleton<PopupManager>.Get.DisplayPopup(I2.Loc.ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/DISCONNECTED"), I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_FORCE_DISCONNECT"), () =>
            {
                Singleton<PopupManager>.Get.HidePopup();
                Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home");
            }, "OK");
        }
    }

    void OnDestroy()
    {
        CommandHandlers.UnregisterCommandHandlers(this);

        // Removes the handlers so the backend keeps no callbacks into this destroyed object.
        backend.OnStatsUpdated -= OnStatsUpdated;
        backend.OnAPIAccountCreateOk -= OnAPIAccountCreateOk;
        backend.OnLeaderboardReceived -= OnAPILeaderboard;
        backend.OnDisconnect -= OnDisconnect;
    }
}
