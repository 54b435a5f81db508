/*
 * Runs the lobby screen: it subscribes to the events of the PlayReal network backend, turns their
 * lists and replies into updates on the join, resume, friends, ignored, players, chat and
 * waiting-room panels, and forwards the user's lobby actions back to the backend. The nullable
 * waitingForGameId ties the steps together: creating, joining or accepting an invite sets it and
 * starts polling in-progress status reports, a matching WAITING report triggers the start, and
 * leaving, starting, resuming or a connection failure clears it. A quick-game mode joins a random
 * public game on each lobby list, or creates a two-player game after repeated failures.
 * Invitations queue in a static list and are offered one popup at a time.
 */
#define LOG_ERROR
#define LOG_INFO

using RentaBex.CrossPromo.Plugin.Domain;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using HaraldDTO.Domain.GameState.Events;
using I2.Loc;
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;
using com.zenmerix;
using com.zenmerix.async;

public class LobbyManager : MonoBehaviour
{
    /// <summary>
    /// Backend access goes through this manager; every call casts GetNetworkBackend() to
    /// PlayRealNetworkBackend.
    /// </summary>
    private PlayRealNetworkManager net;
    /// <summary>
    /// Id of the game this client created, joined or accepted and is waiting to start; null when
    /// not waiting. Status reports are only matched against it while it has a value, so a game id
    /// of 0 never matches a null value.
    /// </summary>
    private long? waitingForGameId;
    /// <summary>
    /// Static, so it is shared by all instances and kept when the lobby object is destroyed and
    /// rebuilt; each entry pairs an invited game with the inviting player, with at most one entry
    /// per game_id.
    /// </summary>
    private static List<Tuple<IGameDetails, com.zenmerix.Player>> pendingInvites;
    public PanelJoinController panelJoinController;
    public PanelJoinController panelResumeController;
    public PanelPlayersController panelFriendsController;
    public PanelFriendsInviteController panelFriendsInviteController;
    public PanelPlayersController panelIgnoredController;
    public PanelPlayersController panelPlayersController;
    public PanelChatController panelChatController;
    public GameLobbyController gameLobbyController;
    public GameObject gameLobby;
    public GameObject createTab;
    public Version version;
    /// <summary>
    /// True while the quick-game search is active; each lobby game list then triggers a join
    /// attempt or, after too many, a game creation.
    /// </summary>
    public bool joinQuickGame;
    /// <summary>
    /// Number of quick-game join attempts made so far; reset to 0 when the search ends by success
    /// or by giving up.
    /// </summary>
    private int nbQuickGameTries;
    [Space(20f)]
    public CreateRoom CreateRoom;

    /// <summary>
    /// Handlers are attached before Init and EnterLobbyAsync so that replies to those two calls
    /// reach them; OnDestroy detaches the same set.
    /// </summary>
    private void Awake()
    {
        this.net = Singleton<PlayRealNetworkManager>.Get;
        Opencoding.CommandHandlerSystem.CommandHandlers.RegisterCommandHandlers(this);
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        networkBackend.OnReconnect += new Action(this.OnReconnect);
        networkBackend.OnDisconnect += new Action<bool>(this.OnDisconnect);
        networkBackend.OnReconnectError += new Action(this.OnReconnectError);
        networkBackend.OnEnterLobby += new Action(this.OnEnterLobby);
        networkBackend.OnCreateGame += new Action<GameDetails>(this.OnCreateGame);
        networkBackend.OnInviteGame += new Action<IGameDetails, com.zenmerix.Player>(this.OnInviteGame);
        networkBackend.OnLobbyGameList += new Action<List<GameDetails>>(this.OnLobbyGameList);
        networkBackend.OnInProgressStatusReport += new Action<List<StatusReport>>(this.OnInProgressStatusReport);
        networkBackend.OnLobbyGameChanged += new Action<GameDetails>(this.OnLobbyGameChanged);
        networkBackend.OnStartGame += new Action<int>(this.OnStartGame);
        networkBackend.OnResumeGame += new Action<CommandList, int>(this.OnResumeGame);
        networkBackend.OnChatHistoryRetrieved += new Action<List<ChatHistoryEntry>>(this.OnChatHistoryRetrieved);
        networkBackend.OnChatMessage += new Action<ClientChatRequest>(this.OnChatMessage);
        networkBackend.OnPlayerList += new Action<List<SmallPlayer>>(this.OnPlayerList);
        networkBackend.OnFriendList += new Action<List<com.zenmerix.Player>>(this.OnFriendList);
        networkBackend.OnIgnoreList += new Action<List<com.zenmerix.Player>>(this.OnIgnoreList);
        networkBackend.OnStatsUpdated += new Action(this.OnStatsUpdated);
        networkBackend.OnJoinGameKo += new Action<LobbyJoinDeniedRequest.JoinError>(this.OnJoinGameKo);
        networkBackend.OnUserLeaderboardReceived += new Action<LeaderboardPlayer>(this.OnUserLeaderboardReceived);
        networkBackend.OnStatusReport += new Action<StatusReport>(this.OnStatusReport);
        networkBackend.Init();
        networkBackend.EnterLobbyAsync();
    }

    /// <summary>
    /// Leaderboard replies may arrive without a name; it is filled from the backend's cached player
    /// with the same id when one is found, otherwise it stays null. The entry is then passed to all
    /// three player panels.
    /// </summary>
    private void OnUserLeaderboardReceived(LeaderboardPlayer userleaderboard)
    {
        if (userleaderboard.name == null)
        {
            var player = (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetPlayerById(userleaderboard.id);
            if (player != null)
                userleaderboard.name = player.name;
        }
        this.panelFriendsController.UpdateSelectedRankAndScore(userleaderboard);
        this.panelIgnoredController.UpdateSelectedRankAndScore(userleaderboard);
        this.panelPlayersController.UpdateSelectedRankAndScore(userleaderboard);
    }

    /// <summary>
    /// During a quick-game search failures are only logged, since the next lobby list makes another
    /// attempt; AnotherRegisteredGame is also ignored. Other errors disable tab swiping and show a
    /// popup, with a dedicated message for the karma requirement.
    /// </summary>
    private void OnJoinGameKo(LobbyJoinDeniedRequest.JoinError error)
    {
        Debug.LogWarning("OnJoinGameKo: " + error);
        if (this.joinQuickGame || error == LobbyJoinDeniedRequest.JoinError.AnotherRegisteredGame)
            return;
        Singleton<LobbyTabSwitcher>.Get.SwipeEnable = false;
        switch (error)
        {
            case LobbyJoinDeniedRequest.JoinError.MinimumKarmaNotSatisfied:
                Singleton<PopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_JOIN/ERROR_TITLE"), ScriptLocalization.Get("CAT_LOBBY_JOIN/ERROR_JOIN_KARMA"), new UnityAction(this.JoinErrorCallback), ScriptLocalization.Get("CAT_SHARED/CLOSE"));
                break;
            default:
                Singleton<PopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_JOIN/ERROR_TITLE"), ScriptLocalization.Get("CAT_LOBBY_JOIN/ERROR_JOIN"), new UnityAction(this.JoinErrorCallback), ScriptLocalization.Get("CAT_SHARED/CLOSE"));
                break;
        }
    }

    /// <summary>
    /// Closing the join-error popup returns the create-room flow to its join view before hiding the
    /// popup.
    /// </summary>
    private void JoinErrorCallback()
    {
        this.CreateRoom.GoBackToJoinRoom();
        Singleton<PopupManager>.Get.HidePopup();
    }

    /// <summary>
    /// Assigns the SHA1 provider that AHashableCommand uses statically. The quick-game flag is read
    /// once and reset to false here, so only this lobby entry starts a quick-game search.
    /// </summary>
    private void Start()
    {
        AHashableCommand.SHA = new SHA1CryptoServiceProvider();
        if (!Singleton<GameParams>.Get.PlayRealQuickGame)
            return;
        Debug.Log("LobbyManager: Quick-game flag detected!");
        Singleton<GameParams>.Get.PlayRealQuickGame = false;
        this.joinQuickGame = true;
    }

    public void LeaveLobbyGame()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).LeaveGameLobby();
    }

    /// <summary>
    /// Returns null when net tests false, so it can be called before Awake or after the manager is
    /// gone.
    /// </summary>
    public global::com.zenmerix.Player GetPlayer()
    {
        return this.net ? (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetPlayer() : null;
    }

    public IPlayer GetPlayerByName(string name)
    {
        return (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetPlayerByName(name);
    }

    /// <summary>
    /// Falls back to "???" when no player is available.
    /// </summary>
    public string GetDefaultRoomName()
    {
        return ((this.GetPlayer() == null) ? "???" : this.GetPlayer().name);
    }

    /// <summary>
    /// Clears the selection on all three player panels and hides their info views, so no panel
    /// keeps showing a stale player.
    /// </summary>
    public void UnselectAllPlayers()
    {
        this.panelFriendsController.CurrentlySelectedPlayer = null;
        this.panelPlayersController.CurrentlySelectedPlayer = null;
        this.panelIgnoredController.CurrentlySelectedPlayer = null;
        this.panelFriendsController.HidePlayerInfos();
        this.panelPlayersController.HidePlayerInfos();
        this.panelIgnoredController.HidePlayerInfos();
    }

    [CommandHandler(Description = "EnterLobby")]
    public void EnterLobby()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).EnterLobbyAsync();
    }

    /// <summary>
    /// With invites, the player count is forced to invites plus the host: two invites give
    /// nbPlayers 3. Sync games get a time limit of 90 * n * (15 - 2n) seconds, so 2 players give
    /// 90*2*11 = 1980 and 4 players give 90*4*7 = 2520. Async games get 3600 seconds per player, so
    /// 3 players give 10800. Invited games carry no password or karma; for open games the minimum
    /// karma is sent only when the password is empty, otherwise 0.
    /// </summary>
    [CommandHandler(Description = "CreateGame")]
    public void CreateGame(string name, int nbPlayers, bool sync, int minKarma, string password, List<int> invites, bool extension, int seed, e_GameType variante)
    {
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        if (invites.Count > 0)
            nbPlayers = invites.Count + 1;
        if (sync)
        {
            int maxGameSeconds = 90 * nbPlayers * (15 - nbPlayers * 2);
            if (invites.Count > 0)
                networkBackend.CreateSyncGameAsync(name, nbPlayers, maxGameSeconds, invites, extension, seed, variante, this.version);
            else
                networkBackend.CreateSyncGameAsync(name, nbPlayers, maxGameSeconds, password == string.Empty ? minKarma : 0, password, extension, seed, variante, this.version);
        }
        else
        {
            int maxGameSeconds = 3600 * nbPlayers;
            if (invites.Count > 0)
                networkBackend.CreateAsyncGameAsync(name, nbPlayers, maxGameSeconds, invites, extension, seed, variante, this.version);
            else
                networkBackend.CreateAsyncGameAsync(name, nbPlayers, maxGameSeconds, password == string.Empty ? minKarma : 0, password, extension, seed, variante, this.version);
        }
    }

    /// <summary>
    /// Redraws the join list from the backend's cached lobby games without a new request; does
    /// nothing while the cache is null.
    /// </summary>
    public void RefreshJoinGameList()
    {
        List<GameDetails> lobbyGames = (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetLobbyGames();
        if (lobbyGames == null)
            return;
        this.panelJoinController.RefreshRoomList(lobbyGames.Cast<IGameDetails>(), false);
    }

    /// <summary>
    /// Same as the parameterless overload, but applies the mode filter before the list is redrawn
    /// so the redraw uses it.
    /// </summary>
    public void RefreshJoinGameList(GameConfiguration.GameMode modeFilter)
    {
        List<GameDetails> lobbyGames = (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetLobbyGames();
        if (lobbyGames == null)
            return;
        this.panelJoinController.ChangeModeFilter(modeFilter);
        this.panelJoinController.RefreshRoomList(lobbyGames.Cast<IGameDetails>(), false);
    }

    /// <summary>
    /// Requests the in-progress status reports; the reply comes back through
    /// OnInProgressStatusReport. OnCreateGame schedules this method repeatedly by name, so renaming
    /// it breaks that polling.
    /// </summary>
    public void RefreshResumeGameList()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).WhatsNewPussycatAsync();
    }

    public void RefreshGameLists()
    {
        this.RefreshJoinGameList();
        this.RefreshResumeGameList();
    }

    public void RefreshFriendList()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetFriendList();
    }

    public void RefreshIgnoredList()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetIgnoredList();
    }

    public void RefreshStats()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).UpdateStats(false);
    }

    public GameDetails GetLobbyGameByName(string name)
    {
        return (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetLobbyGameByName(name);
    }

    public GameDetails GetLobbyGameById(long id)
    {
        return (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetLobbyGameById(id);
    }

    public StatusReport GetInProgressGameById(long id)
    {
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        return networkBackend.GetInProgressGameById(id);
    }

    [CommandHandler(Description = "JoinGameById")]
    public void JoinGameById(string id, string password = "")
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).JoinGameByIdAsync(id, password);
    }

    [CommandHandler(Description = "JoinGameByName")]
    public void JoinGameByName(string name)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).JoinGameByNameAsync(name, string.Empty);
    }

    [CommandHandler(Description = "ResumeGameById")]
    public void ResumeGameById(string name)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).ResumeGameByIdAsync(name, string.Empty);
    }

    [CommandHandler(Description = "ResumeGameByName")]
    public void ResumeGameByName(string name)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).ResumeGameByNameAsync(name, string.Empty);
    }

    [CommandHandler(Description = "WhatsNewPussycat")]
    public void WhatsNewPussycat()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).WhatsNewPussycatAsync();
    }

    public void WhatsNewPussycat(long gameId)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).WhatsNewPussycatAsync(gameId);
    }

    [CommandHandler(Description = "LeaveLobby")]
    public void LeaveLobby(bool intoTheGame)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).LeaveLobby(intoTheGame);
    }

    /// <summary>
    /// The player is looked up in the backend by name and the request uses its w_w_w_id. An
    /// analytics event then records the action with the buddy count the backend reports at that
    /// moment; the three methods below follow the same pattern with their own action label.
    /// </summary>
    public void AddFriendByName(string name)
    {
        var networkbackend = (this.net.GetNetworkBackend() as PlayRealNetworkBackend);
        var player = networkbackend.GetPlayerByName(name);
        networkbackend.AddFriend(player.w_w_w_id);
        Amplitude_FriendManagment friendManagment = Singleton<Amplitude_SDK>.Get.CreateFriendManagment("FRIEND_MANAGEMENT", "add", networkbackend.GetNbBuddies());
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.FRIEND_MANAGEMENT, friendManagment.GetDico());
    }

    public void RemoveFriendByName(string name)
    {
        var networkbackend = (this.net.GetNetworkBackend() as PlayRealNetworkBackend);
        var player = networkbackend.GetPlayerByName(name);
        networkbackend.RemoveFriend(player.w_w_w_id);
        Amplitude_FriendManagment friendManagment = Singleton<Amplitude_SDK>.Get.CreateFriendManagment("FRIEND_MANAGEMENT", "remove", networkbackend.GetNbBuddies());
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.FRIEND_MANAGEMENT, friendManagment.GetDico());
    }

    public void IgnorePlayerByName(string name)
    {
        var networkbackend = (this.net.GetNetworkBackend() as PlayRealNetworkBackend);
        var player = networkbackend.GetPlayerByName(name);
        networkbackend.IgnorePalayer(player.w_w_w_id);
        Amplitude_FriendManagment friendManagment = Singleton<Amplitude_SDK>.Get.CreateFriendManagment("FRIEND_MANAGEMENT", "ignore", networkbackend.GetNbBuddies());
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.FRIEND_MANAGEMENT, friendManagment.GetDico());
    }

    public void AllowPlayerByName(string name)
    {
        var networkbackend = (this.net.GetNetworkBackend() as PlayRealNetworkBackend);
        var player = networkbackend.GetPlayerByName(name);
        networkbackend.AllowPlayer(player.w_w_w_id);
        Amplitude_FriendManagment friendManagment = Singleton<Amplitude_SDK>.Get.CreateFriendManagment("FRIEND_MANAGEMENT", "allow", networkbackend.GetNbBuddies());
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.FRIEND_MANAGEMENT, friendManagment.GetDico());
    }
    
    public void SendLobbyMessage(string message)
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).SendLobbyChat(message);
    }

    public void GetChatHistory()
    {
        (this.net.GetNetworkBackend() as PlayRealNetworkBackend).GetLobbyChatHistory();
    }

    /// <summary>
    /// The friend list feeds two panels, the friends panel and the invite picker, each given its
    /// own converted list.
    /// </summary>
    private void OnFriendList(List<com.zenmerix.Player> players)
    {
        this.panelFriendsController.RefreshPlayerList(players.Cast<IPlayer>().ToList<IPlayer>());
        this.panelFriendsInviteController.RefreshPlayerList(players.Cast<IPlayer>().ToList<IPlayer>());
    }

    private void OnIgnoreList(List<com.zenmerix.Player> players)
    {
        this.panelIgnoredController.RefreshPlayerList(players.Cast<IPlayer>().ToList<IPlayer>());
    }

    private void OnPlayerList(List<SmallPlayer> players)
    {
        this.panelPlayersController.RefreshPlayerList(players.Cast<IPlayer>().ToList<IPlayer>());
    }

    public bool IsFriend(string name)
    {
        return (this.net.GetNetworkBackend() as PlayRealNetworkBackend).IsBuddy(name);
    }

    public bool IsIgnored(string name)
    {
        return (this.net.GetNetworkBackend() as PlayRealNetworkBackend).IsIgnored(name);
    }

    /// <summary>
    /// Once the lobby is entered, every list is requested again, and queued invitations are checked
    /// after a 0.2 second delay. This also runs after a reconnect, since OnReconnect re-enters the
    /// lobby.
    /// </summary>
    public void OnEnterLobby()
    {
        Debug.Log("LobbyManager: EnterLobby successful!");
        this.RefreshGameLists();
        this.GetChatHistory();
        this.RefreshFriendList();
        this.RefreshIgnoredList();
        this.RefreshStats();
        this.Invoke("CheckPendingInvites", 0.2f);
    }

    /// <summary>
    /// Also used for joined games, accepted invites and self-invites, since in each case the local
    /// player is waiting in a room. Extension and variant come from the first event decoded from
    /// the game data, when that event is an InitPartyEvent. Resume lists are polled every 10
    /// seconds after 5 seconds until ShowExitLobbyPanel cancels it, so that
    /// OnInProgressStatusReport can notice the game start.
    /// </summary>
    public void OnCreateGame(IGameDetails game)
    {
        Debug.Log("LobbyManager: Game " + game.game_id + " was successfully created.");
        
        this.gameLobbyController.SetGameInfos(game);
        if (game is GameDetails)
        {
            var createGameInitPartyEvent = this.SummaryData2InitEvent(game as GameDetails);
            if (createGameInitPartyEvent != null)
            {
                this.gameLobbyController.UpdateRoomExtension(createGameInitPartyEvent.IsExtensionEnable);
                this.gameLobbyController.UpdateRoomVariante((e_GameType)createGameInitPartyEvent.Variante);
            }
        }
        this.waitingForGameId = game.game_id;
        this.InvokeRepeating("RefreshResumeGameList", 5f, 10f);
        Singleton<LobbyTabSwitcher>.Get.SwitchTo(6);
        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();
    }

    /// <summary>
    /// Shows at most one invitation at a time; if any popup is already open it returns and leaves
    /// the queue as it is, so the invite waits for a later call. The entry is removed before the
    /// popup opens, and both buttons schedule another check, which works through the queue one
    /// invite at a time.
    /// </summary>
    public void CheckPendingInvites()
    {
        if (Singleton<PopupManager>.Get.IsDisplayed())
            return;
        if (pendingInvites != null && pendingInvites.Count > 0)
        {
            PlayRealNetworkBackend backend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
            Tuple<IGameDetails, global::com.zenmerix.Player> invite = pendingInvites.First<Tuple<IGameDetails, global::com.zenmerix.Player>>();
            pendingInvites.RemoveAt(0);
            Singleton<PopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_REJOIN/INVITATION_TITLE"), string.Format(ScriptLocalization.Get("CAT_LOBBY_REJOIN/INVITATION_INFOS"), invite.Item2.name), () =>
            {
                // On accept, the waiting room is opened first, then the game is made current and
                // the acceptance is sent.
                Singleton<GameParams>.Get.JoinGameFrom = e_JoinGameFrom.InviteReceived;
                this.OnCreateGame(invite.Item1);
                backend.SetCurrentGame(invite.Item1);
                backend.AcceptInvitation(invite.Item1.game_id);
                Singleton<PopupManager>.Get.HidePopup();
                this.Invoke("CheckPendingInvites", 0.2f);
            }, () =>
            {
                backend.DeclineInvitation(invite.Item1.game_id);
                Singleton<PopupManager>.Get.HidePopup();
                this.Invoke("CheckPendingInvites", 0.2f);
            }, ScriptLocalization.Get("CAT_LOBBY_REJOIN/ACCEPT_INVIT"), ScriptLocalization.Get("CAT_LOBBY_REJOIN/REFUSE_INVIT"));
        }
    }

    /// <summary>
    /// An invite sent by the local player is handled as a created game rather than queued. Other
    /// invites are queued unless one for the same game_id is already waiting, then a check is
    /// scheduled.
    /// </summary>
    public void OnInviteGame(IGameDetails game, com.zenmerix.Player invitedBy)
    {
        PlayRealNetworkBackend backend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        if (invitedBy.w_w_w_id == backend.GetPlayer().w_w_w_id)
        {
            this.OnCreateGame(game);
            return;
        }
        Debug.Log("LobbyManager: Invited!");
        if (pendingInvites == null)
            pendingInvites = new List<Tuple<IGameDetails, com.zenmerix.Player>>();
        if (pendingInvites.Any<Tuple<IGameDetails, com.zenmerix.Player>>(invite => invite.Item1.game_id == game.game_id))
            return;
        pendingInvites.Add(new Tuple<IGameDetails, com.zenmerix.Player>(game, invitedBy));
        this.Invoke("CheckPendingInvites", 0.2f);
    }

    /// <summary>
    /// The join panel is refreshed for every list. In quick-game mode each list counts one attempt:
    /// with nbQuickGameTries 0 to 5 it tries to join, so six attempts at most, and at 6, or with no
    /// lobby games, it gives up and creates a game. An attempt that finds only private games still
    /// counts but joins nothing. The last public game in the list is the one picked.
    /// </summary>
    public void OnLobbyGameList(List<GameDetails> gameList)
    {
        this.panelJoinController.AutoRefreshRoomList(gameList.Cast<IGameDetails>(), false);
        if (!this.joinQuickGame)
            return;
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        List<GameDetails> lobbyGames = networkBackend.GetLobbyGames();
        if (this.nbQuickGameTries > 5 || lobbyGames == null || lobbyGames.Count == 0)
        {
            Debug.Log("LobbyManager: [end] Quick-game: giving up on join... will now create.");
            this.joinQuickGame = false;
            this.nbQuickGameTries = 0;
            this.createQuickGame();
        }
        else
        {
            Debug.Log("LobbyManager: Quick-game: attemting to join random game #" + this.nbQuickGameTries + "...");
            ++this.nbQuickGameTries;
            List<GameDetails> list = lobbyGames.Where<GameDetails>(game => !game.configuration.@private).ToList<GameDetails>();
            if (list.Count <= 0)
                return;
            networkBackend.JoinGameByIdAsync(list[list.Count - 1].game_id.ToString(), string.Empty);
        }
    }

    /// <summary>
    /// Quick games are public sync Classic games for two players, named after the player with a
    /// localized suffix, without extension and with a random seed; the time limit is 90*2*(15-4) =
    /// 1980 seconds.
    /// </summary>
    private void createQuickGame()
    {
        int nbPlayers = 2;
        int minKarma = 0;
        string password = string.Empty;
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        networkBackend.CreateSyncGameAsync(networkBackend.GetPlayer().name + " " + ScriptLocalization.Get("CAT_HOME_ACH/GAME_TITLE"), nbPlayers, 90 * nbPlayers * (15 - nbPlayers * 2), minKarma, password, false, UnityEngine.Random.Range(int.MinValue, int.MaxValue), e_GameType.Classic, this.version);
    }

    /// <summary>
    /// The resume panel is refreshed with every report list; a report in WAITING status for the
    /// awaited game makes the backend start that game.
    /// </summary>
    public void OnInProgressStatusReport(List<StatusReport> gameList)
    {
        this.panelResumeController.AutoRefreshRoomList(gameList.Cast<IGameDetails>(), true);
        StatusReport statusReport = gameList.Find(sr =>
        {
            if (sr.status == GameStatus.WAITING)
            {
                long? waitingForGameId = this.waitingForGameId;
                return waitingForGameId.GetValueOrDefault() == sr.game_id && waitingForGameId.HasValue;
            }
            return false;
        });
        if (statusReport == null)
            return;
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        networkBackend.TriggerStartGame(statusReport);
    }

    /// <summary>
    /// During a quick-game search a change is only used to detect that the local player now appears
    /// in the game's player list, which ends the search and opens the waiting room. Otherwise the
    /// change updates the waiting room's infos, extension and variant.
    /// </summary>
    public void OnLobbyGameChanged(GameDetails game)
    {
        if (this.joinQuickGame)
        {
            PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
            foreach (com.zenmerix.Player player in game.players)
            {
                if (player.w_w_w_id == networkBackend.GetPlayer().w_w_w_id)
                {
                    Debug.Log("LobbyManager: [end] Quick-game: join ok!");
                    this.joinQuickGame = false;
                    this.nbQuickGameTries = 0;
                    this.OnCreateGame(game);
                }
            }
        }
        else
        {
            this.gameLobbyController.SetGameInfos(game);
            var startParty = this.SummaryData2InitEvent(game);
            if (startParty != null)
            {
                this.gameLobbyController.UpdateRoomVariante((e_GameType) startParty.Variante);
                this.gameLobbyController.UpdateRoomExtension(startParty.IsExtensionEnable);
            }
        }
    }

    /// <summary>
    /// Leaves the lobby with intoTheGame true, clears the awaited game and loads the Game scene;
    /// resuming does the same.
    /// </summary>
    public void OnStartGame(int localPlayerId)
    {
        this.LeaveLobby(true);
        this.waitingForGameId = new long?();
        Singleton<LoadingScreenManager>.Get.LoadSceneAsync_WithHandShake("Game");
    }

    public void OnResumeGame(CommandList remoteCommandList, int localPlayerId)
    {
        this.LeaveLobby(true);
        this.waitingForGameId = new long?();
        Singleton<LoadingScreenManager>.Get.LoadSceneAsync_WithHandShake("Game");
    }

    public void OnChatHistoryRetrieved(List<ChatHistoryEntry> history)
    {
        this.panelChatController.SetChatContent(history);
    }

    public void OnChatMessage(ClientChatRequest clientChatRequest)
    {
        this.panelChatController.AddChatMessage(clientChatRequest);
    }

    /// <summary>
    /// Re-entering the lobby triggers OnEnterLobby, which requests all lists again.
    /// </summary>
    public void OnReconnect()
    {
        this.EnterLobby();
        Singleton<NoConnexionOverlayManager>.Get.Hide();
    }

    /// <summary>
    /// A non-fatal loss shows the no-connection overlay, which is given OnReconnectError as its
    /// callback and a value of 60. A fatal loss shows a popup whose OK button also ends in
    /// OnReconnectError.
    /// </summary>
    public void OnDisconnect(bool fatal)
    {
        if (!fatal)
        {
            Singleton<NoConnexionOverlayManager>.Get.Display(new UnityAction(this.OnReconnectError), 60f);
        }
        else
        {
            Singleton<PopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/DISCONNECTED"), ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_FORCE_DISCONNECT"), () =>
            {
                Singleton<PopupManager>.Get.HidePopup();
                this.OnReconnectError();
            }, "OK");
        }
    }

    /// <summary>
    /// Gives up on the lobby: hides the overlay, drops the awaited game and loads the Home scene.
    /// </summary>
    public void OnReconnectError()
    {
        Singleton<NoConnexionOverlayManager>.Get.Hide();
        this.waitingForGameId = new long?();
        Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home", null);
    }

    /// <summary>
    /// Decodes summary_data first and falls back to data when that gives no state or no events.
    /// Returns null when there is no backend, no events, or the first event is not an
    /// InitPartyEvent.
    /// </summary>
    public InitPartyEvent SummaryData2InitEvent(StatusReport report)
    {
        PlayRealNetworkBackend bk = Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend() as PlayRealNetworkBackend;
        if (bk == null)
            return null;

        GameStateBase gameState = bk.DecodeGameState(report.summary_data);
        if (gameState == null || gameState.Events == null || gameState.Events.Count == 0)
        {
            gameState = bk.DecodeGameState(report.data);
            if (gameState == null || gameState.Events == null || gameState.Events.Count == 0)
                return null;
        }
        InitPartyEvent startParty = (gameState.Events[0]) as InitPartyEvent;
        return startParty;
    }

    /// <summary>
    /// Lobby game details only carry data, so there is no fallback here; the result is null in the
    /// same cases as above.
    /// </summary>
    public InitPartyEvent SummaryData2InitEvent(global::com.zenmerix.async.GameDetails details)
    {
        PlayRealNetworkBackend bk = Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend() as PlayRealNetworkBackend;
        if (bk == null)
            return null;

        GameStateBase gameState = bk.DecodeGameState(details.data);
        if (gameState == null || gameState.Events == null || gameState.Events.Count == 0)
            return null;
        InitPartyEvent startParty = (gameState.Events[0]) as InitPartyEvent;
        return startParty;
    }

    /// <summary>
    /// Removal works with new delegate instances because delegate equality compares target and
    /// method. Every handler added in Awake is removed here so the backend does not call into a
    /// destroyed lobby.
    /// </summary>
    private void OnDestroy()
    {
        Opencoding.CommandHandlerSystem.CommandHandlers.UnregisterCommandHandlers(this);
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        networkBackend.OnReconnect -= new Action(this.OnReconnect);
        networkBackend.OnDisconnect -= new Action<bool>(this.OnDisconnect);
        networkBackend.OnReconnectError -= new Action(this.OnReconnectError);
        networkBackend.OnEnterLobby -= new Action(this.OnEnterLobby);
        networkBackend.OnCreateGame -= new Action<GameDetails>(this.OnCreateGame);
        networkBackend.OnInviteGame -= new Action<IGameDetails, com.zenmerix.Player>(this.OnInviteGame);
        networkBackend.OnLobbyGameList -= new Action<List<GameDetails>>(this.OnLobbyGameList);
        networkBackend.OnInProgressStatusReport -= new Action<List<StatusReport>>(this.OnInProgressStatusReport);
        networkBackend.OnLobbyGameChanged -= new Action<GameDetails>(this.OnLobbyGameChanged);
        networkBackend.OnStartGame -= new Action<int>(this.OnStartGame);
        networkBackend.OnResumeGame -= new Action<CommandList, int>(this.OnResumeGame);
        networkBackend.OnChatHistoryRetrieved -= new Action<List<ChatHistoryEntry>>(this.OnChatHistoryRetrieved);
        networkBackend.OnChatMessage -= new Action<ClientChatRequest>(this.OnChatMessage);
        networkBackend.OnPlayerList -= new Action<List<SmallPlayer>>(this.OnPlayerList);
        networkBackend.OnFriendList -= new Action<List<com.zenmerix.Player>>(this.OnFriendList);
        networkBackend.OnIgnoreList -= new Action<List<com.zenmerix.Player>>(this.OnIgnoreList);
        networkBackend.OnStatsUpdated -= new Action(this.OnStatsUpdated);
        networkBackend.OnJoinGameKo -= new Action<LobbyJoinDeniedRequest.JoinError>(this.OnJoinGameKo);
        networkBackend.OnUserLeaderboardReceived -= new Action<LeaderboardPlayer>(this.OnUserLeaderboardReceived);
        networkBackend.OnStatusReport -= new Action<StatusReport>(this.OnStatusReport);
    }

    /// <summary>
    /// Leaves the lobby with intoTheGame false and returns to Home, switching the music to the
    /// menus track once the scene has loaded.
    /// </summary>
    public void LoadMenu()
    {
        this.LeaveLobby(false);
        this.waitingForGameId = new long?();
        Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home", () => SoundManager.Get.ChangeMusicWithFade("menus", 1f));
    }

    /// <summary>
    /// Confirming clears the awaited game, stops the resume-list polling and returns to the
    /// create-room view; both buttons turn tab swiping back on, which opening the popup turned off.
    /// </summary>
    public void ShowExitLobbyPanel()
    {
        Singleton<LobbyTabSwitcher>.Get.SwipeEnable = false;
        Singleton<PopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_LOBBY_WAITING_ROOM/EXIT_WAITING_ROOM_TITLE"), ScriptLocalization.Get("CAT_LOBBY_WAITING_ROOM/EXIT_WAITING_ROOM"), () =>
        {
            this.waitingForGameId = new long?();
            this.CancelInvoke("RefreshResumeGameList");
            this.CreateRoom.GoBackToCreateRoom();
            Singleton<LobbyTabSwitcher>.Get.SwipeEnable = true;
            Singleton<PopupManager>.Get.HidePopup();
        }, () =>
        {
            Singleton<LobbyTabSwitcher>.Get.SwipeEnable = true;
            Singleton<PopupManager>.Get.HidePopup();
        }, ScriptLocalization.Get("CAT_SHARED/YES"), ScriptLocalization.Get("CAT_SHARED/NO"));
    }

    /// <summary>
    /// One report can update two panels: the join panel when the report is for its selected room,
    /// and the waiting room when it is for the awaited game. The init event is decoded separately
    /// for each.
    /// </summary>
    public void OnStatusReport(StatusReport statusReport)
    {
        if (this.panelJoinController.currentlySelectedRoom != null && statusReport.game_id == this.panelJoinController.currentlySelectedRoom.roomId)
        {
            var startParty = this.SummaryData2InitEvent(statusReport);
            if (startParty != null)
            {
                this.panelJoinController.UpdateRoomExtension(startParty.IsExtensionEnable);
                this.panelJoinController.UpdateRoomVariante((e_GameType) startParty.Variante);
            }
        }
        long? waitingForGameId = this.waitingForGameId;
        if (waitingForGameId.GetValueOrDefault() != statusReport.game_id || !waitingForGameId.HasValue)
            return;
        var startParty2 = this.SummaryData2InitEvent(statusReport);
        if (startParty2 != null)
        {
            this.gameLobbyController.UpdateRoomExtension(startParty2.IsExtensionEnable);
            this.gameLobbyController.UpdateRoomVariante((e_GameType) startParty2.Variante);
        }
    }

    /// <summary>
    /// Players shown as available are online players minus in-game players: 120 online and 45 in
    /// game show 75 of 120.
    /// </summary>
    public void OnStatsUpdated()
    {
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        this.panelChatController.UpdateOnlinePlayers(networkBackend.GetStatNbOnlinePlayers() - networkBackend.GetStatNbInGamePlayers(), networkBackend.GetStatNbOnlinePlayers());
    }

    /// <summary>
    /// The reply comes back through OnUserLeaderboardReceived.
    /// </summary>
    public void GrabAPIRankAndScore(int playerWWWID)
    {
        PlayRealNetworkBackend networkBackend = this.net.GetNetworkBackend() as PlayRealNetworkBackend;
        networkBackend.APIGetUserLeaderboard(playerWWWID.ToString());
    }
}
