/*
 * Connects a turn-based card game to a realtime game server and to a REST service for accounts,
 * awards and leaderboards, and exposes both through INetworkBackend. Init creates both connections
 * and subscribes private handlers to them. Those handlers refresh cached state (session, player,
 * lobby and in-progress game lists, buddies, ignores, online players, statistics, current game)
 * and then raise the public events through EventManager.Instance.QueueEvent. The current game
 * lives in the nested GameInfos, which keeps the game's CommandList in step with the GameStateBase
 * event list that is serialized to the server. Incoming states are decoded, merged through
 * GameInfos and handed on as a CommandList. Local moves go through Commit, which stages the commit
 * that actionCommitedEvent later finalizes.
 */
using RentaBex.CrossPromo.Plugin.Domain;
using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.Common.Plugin.Manager.Event;
using RentaBex.Common.Plugin.Network;
using RentaBex.Common.Plugin.Utils.AsmoLogger;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using HaraldDTO.Domain.Message;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using UnityEngine;
using HaraldDTO.Domain.GameState.Events;
using com.zenmerix;
using com.zenmerix.@async;
using Assets.Project.Scripts.Network;
using RentaBex.PlayReal.Plugin.Domain.Players;
using com.zenmerix.game.push;

public class PlayRealNetworkBackend : INetworkBackend
{
	/// <summary>
	/// Copied into AsmoLogger.LogLevel only inside Init, so it must be set before Init runs;
	/// changing it afterwards has no effect on the logger.
	/// </summary>
	public Severity LogLevel;
    /// <summary>
    /// Guards Init so that a second call neither builds a new connection nor subscribes every
    /// handler a second time.
    /// </summary>
    bool inited = false;
    private ServerConnection serverConnection;
    private RestAPI restApi;
    private readonly NetworkParameters networkParameters;
    /// <summary>
    /// Set by authenticatedEvent and cleared by authenticationErrorEvent, a duplicate-session error
    /// and DisconnectAsync. It is passed to both authentication calls and is null when no session
    /// is held.
    /// </summary>
    private Session serverSession = null;
    /// <summary>
    /// Filled by the REST connect and authenticate events and cleared only by Disconnect. Every API
    /// call below reads its access_token, so those calls need ConnectAPI or APIAuthenticate to have
    /// succeeded first.
    /// </summary>
    private AuthenticationTokens apiTokens = null;
    /// <summary>
    /// The authenticated local player, stored by authenticatedEvent. Game creation, status-report
    /// handling, TriggerStartGame and actionRequiredEvent read its id or w_w_w_id, so they need a
    /// successful login first.
    /// </summary>
    private com.zenmerix.Player player = null;
    /// <summary>
    /// Running score totals that APISendScore adds to. They are seeded from the context string in
    /// APIMyLeaderboardEvent and stay null until then.
    /// </summary>
    private ScoreContext lastScore = null;

    /// <summary>
    /// Null until the first lobbyGameListEvent arrives. The lobby lookups and JoinGameByNameAsync
    /// use it directly, so they need the lobby list to have been received.
    /// </summary>
    private List<GameDetails> lobbyGameList;
    /// <summary>
    /// Rebuilt from scratch on each gameStatusReportAllEvent and holding only IN_PROGRESS reports.
    /// The resume lookups search this list.
    /// </summary>
    private List<StatusReport> inProgressyGameList;
    private List<SmallPlayer> onlinePlayers;
    private List<com.zenmerix.Player> buddies;
    private List<com.zenmerix.Player> ignoredPlayers;
    /// <summary>
    /// Last server statistics received. The three getters report 0 until a statistics event has
    /// stored a value here.
    /// </summary>
    private ServerStatisticsRequest stats;
    /// <summary>
    /// The game the client is in, or null between games. Several methods dereference it without
    /// checking, so they may only be called while a game is set.
    /// </summary>
    private GameInfos currentGame;

    /// <summary>
    /// Keeps two views of one move history: the CommandList the game plays from and the
    /// GameStateBase whose Events list is serialized to the server. Both are created lazily.
    /// Updates go through CommandList.FastForward, and the event list is replaced only when that
    /// call reports true, so a rejected update leaves both views as they were.
    /// </summary>
    private class GameInfos
    {
        private readonly IGameDetails _gameDetails;
        /// <summary>
        /// Nullable because SetCurrentGame and lobbyGameCreatedEvent build an instance without it.
        /// Casting a null value to int, as the outer class does, throws InvalidOperationException.
        /// </summary>
        private readonly int? _localPlayerId;
        private GameStateBase _gameState;
        private CommandList _commandList;

        /// <summary>
        /// Stores only what it is given. The command list is not built here; the first
        /// GetCommandList derives it from gameState.Events, or starts it empty when gameState is
        /// null.
        /// </summary>
        public GameInfos(IGameDetails gameDetails, int? localPlayerId = null, GameStateBase gameState = null)
        {
            _gameDetails = gameDetails;
            _localPlayerId = localPlayerId;
            _gameState = gameState;
        }

        /// <summary>
        /// Creates an empty state first, so next players can be stored even before any event has
        /// been merged.
        /// </summary>
        public void UpdateGameStateNextPlayers(List<int> nextPlayers)
        {
            if (_gameState == null) initGameState();
            _gameState.NextPlayers = nextPlayers;
        }

        /// <summary>
        /// Merges an incoming command list into the local one by calling FastForward with
        /// int.MaxValue as the limit. On success the event list is rebuilt from the incoming list
        /// as a whole, so the two views match again. The result tells the caller whether anything
        /// was accepted.
        /// </summary>
        public bool UpdateGameStateEvents(CommandList commandList)
        {
            // Called for its side effect: it makes sure _commandList exists, derived from any
            // stored events, before FastForward is called on it.
            if (_commandList == null) GetCommandList();
            if (_commandList.FastForward(commandList, int.MaxValue))
            {
                if (_gameState == null) initGameState();
                _gameState.Events = commandList2GameStateEvents(commandList);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same merge as the overload above, but the input arrives as events. They are converted to
        /// commands only to drive FastForward, and on success the given event list itself is
        /// stored.
        /// </summary>
        public bool UpdateGameStateEvents(List<IEvent> events)
        {
            if (_commandList == null) GetCommandList();
            CommandList commandList = gameStateEvents2CommandList(events);
            if (_commandList.FastForward(commandList, int.MaxValue))
            {
                if (_gameState == null) initGameState();
                _gameState.Events = events;
                return true;
            }
            return false;
        }

        public IGameDetails GetGameDetails() { return _gameDetails; }
        public GameStateBase GetGameState() { return _gameState; }

        /// <summary>
        /// Built once and then kept. Later changes to the history reach it only through the
        /// FastForward calls in UpdateGameStateEvents or through callers that hold the returned
        /// reference.
        /// </summary>
        public CommandList GetCommandList()
        {
            if (_commandList == null)
            {
                if (_gameState != null)
                {
                    _commandList = gameStateEvents2CommandList(_gameState.Events);
                }
                else
                {
                    _commandList = new CommandList();
                }
            }
            return _commandList;
        }
        public int? GetLocalPlayerId() { return _localPlayerId; }

        /// <summary>
        /// The fresh state has an empty event list, no next players and null PlayerSeats.
        /// </summary>
        private void initGameState()
        {
            _gameState = new GameStateBase();
            _gameState.Events = new List<IEvent>();
            _gameState.PlayerSeats = null;
            _gameState.NextPlayers = new List<int>();
        }

        /// <summary>
        /// Maps each command type to its event type. Player ids shift from the command side to the
        /// event side by adding one, so playerID 2 becomes PlayerLocalID 3. A (byte) cast wraps
        /// values above 255, while Convert.ToByte throws OverflowException on them. Unknown
        /// commands are logged and left out of the result.
        /// </summary>
        private List<IEvent> commandList2GameStateEvents(CommandList commandList)
        {
            List<IEvent> listEvent = new List<IEvent>();
            foreach (ICommand command in commandList.GetCommands())
            {
                if (command is StartGame)
                {
                    StartGame startGame = (StartGame)command;
                    // The first and last constructor arguments are written as 0 here, whereas the
                    // creation methods below put player.id and the version number in them. Those
                    // two values are therefore not carried over when events are rebuilt from
                    // commands.
                    listEvent.Add(new InitPartyEvent(0, startGame.players, startGame.isExtensionEnable, startGame.seed, (byte)startGame.eGameType, (byte)startGame.firstPlayer, 0));
                }
                else if (command is PlayCardToVillage)
                {
                    PlayCardToVillage playCardToVillage = (PlayCardToVillage)command;
                    // Example: playerID 0 becomes PlayerLocalID 1. gameStateEvents2CommandList
                    // subtracts the one again.
                    listEvent.Add(new PlayCardToVillageEvent((byte)(playCardToVillage.playerID + 1), Convert.ToByte(playCardToVillage.cardID), playCardToVillage.isVisible));
                }
                else if (command is PlayCardToCouncil)
                {
                    PlayCardToCouncil playCardToCouncil = (PlayCardToCouncil)command;
                    listEvent.Add(new PlayCardToCouncilEvent((byte)(playCardToCouncil.playerID + 1), Convert.ToByte(playCardToCouncil.cardID)));
                }
                else if (command is DrawCardFromReserve)
                {
                    DrawCardFromReserve drawCardFromReserve = (DrawCardFromReserve)command;
                    listEvent.Add(new DrawCardFromReserveEvent((byte)(drawCardFromReserve.playerID + 1), Convert.ToByte(drawCardFromReserve.cardID)));
                }
                else if (command is DrawRandomCardFromDeck)
                {
                    DrawRandomCardFromDeck drawRandomCardFromDeck = (DrawRandomCardFromDeck)command;
                    listEvent.Add(new DrawRandomCardFromDeckEvent((byte)(drawRandomCardFromDeck.playerID + 1)));
                }
                else if (command is EndTurn)
                {
                    listEvent.Add(new EndTurnEvent());
                }
                else if (command is StartTurn)
                {
                    listEvent.Add(new StartTurnEvent());
                }
                else if (command is PassEffect)
                {
                    listEvent.Add(new PassEffectEvent());
                }
                else if (command is AEffect)
                {
                    AEffect aEffect = command as AEffect;
                    // The effect type and every selected card id go through Convert.ToByte, so
                    // each value must lie in 0 to 255.
                    listEvent.Add(new AcivateEffectEvent((byte)(aEffect.PlayerID + 1), Convert.ToByte(aEffect.GetEffectType()), aEffect.selectedCardIDs.ConvertAll(Convert.ToByte)));
                }
                else if (command is TransformBlaireau)
                {
                    TransformBlaireau transformBlaireau = command as TransformBlaireau;
                    // Unlike the other player-specific commands, playerID is passed unchanged, and
                    // the reverse conversion also leaves it unchanged. The list of pairs is split
                    // into two parallel lists: card ids from Item1 and target types from Item2.
                    listEvent.Add(new TranformBlaireauEvent(transformBlaireau.playerID, transformBlaireau.listBlaireauTransform.Select(trans => (byte)trans.Item1).ToList(), transformBlaireau.listBlaireauTransform.Select(trans => (byte)trans.Item2).ToList()));
                }
                else
                {
                    Debug.LogWarning("PlayReal: warning! Unkown command in CommitTurn!");
                }
            }
            return listEvent;
        }

        /// <summary>
        /// Inverse of commandList2GameStateEvents. A null list yields an empty CommandList, and
        /// PlayerLocalID loses the one that was added on the way out.
        /// </summary>
        private CommandList gameStateEvents2CommandList(List<IEvent> events)
        {
            CommandList commandList = new CommandList();
            if (events == null) return commandList;
            events.ForEach(e => {
                if (e is InitPartyEvent)
                {
                    InitPartyEvent initPartyEvent = (InitPartyEvent)e;
                    // FirstPlayer is passed as stored. The creation methods store first_player
                    // minus one, so it is already zero-based. The fourth StartGame argument is
                    // always false here.
                    commandList.Add(new StartGame(initPartyEvent.NbPlayers, initPartyEvent.IsExtensionEnable, initPartyEvent.Seed, false, (e_GameType)initPartyEvent.Variante, initPartyEvent.FirstPlayer));
                }
                else if (e is PlayCardToVillageEvent)
                {
                    PlayCardToVillageEvent playCardToVillageEvent = (PlayCardToVillageEvent)e;
                    commandList.Add(new PlayCardToVillage(playCardToVillageEvent.PlayerLocalID - 1, playCardToVillageEvent.CardID, playCardToVillageEvent.Visible));
                }
                else if (e is PlayCardToCouncilEvent)
                {
                    PlayCardToCouncilEvent playCardToCouncilEvent = (PlayCardToCouncilEvent)e;
                    commandList.Add(new PlayCardToCouncil(playCardToCouncilEvent.PlayerLocalID - 1, (int)playCardToCouncilEvent.CardID));
                }
                else if (e is DrawCardFromReserveEvent)
                {
                    DrawCardFromReserveEvent drawCardFromReserveEvent = (DrawCardFromReserveEvent)e;
                    commandList.Add(new DrawCardFromReserve(drawCardFromReserveEvent.PlayerLocalID - 1, drawCardFromReserveEvent.CardID));
                }
                else if (e is DrawRandomCardFromDeckEvent)
                {
                    DrawRandomCardFromDeckEvent drawRandomCardFromDeckEvent = (DrawRandomCardFromDeckEvent)e;
                    commandList.Add(new DrawRandomCardFromDeck(drawRandomCardFromDeckEvent.PlayerLocalID - 1));
                }
                else if (e is EndTurnEvent)
                {
                    commandList.Add(new EndTurn());
                }
                else if (e is StartTurnEvent)
                {
                    commandList.Add(new StartTurn());
                }
                else if (e is PassEffectEvent)
                {
                    commandList.Add(new PassEffect());
                }
                else if (e is AcivateEffectEvent)
                {
                    AcivateEffectEvent acivateEffectEvent = e as AcivateEffectEvent;

                    AEffect effect = null;
                    // The effect byte selects the concrete effect class, which is built with the
                    // zero-based player id.
                    switch ((e_Effect)acivateEffectEvent.EffectType)
                    {
                        case e_Effect.Blaireau:
                            effect = new BlaireauEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                        case e_Effect.Bouc:
                            effect = new BoucEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                        case e_Effect.Lynx:
                            effect = new LynxEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                        case e_Effect.Ours:
                            effect = new OursEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                        case e_Effect.Renard:
                            effect = new RenardEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                        case e_Effect.Sanglier:
                            effect = new SanglierEffect(acivateEffectEvent.PlayerLocalID - 1);
                            break;
                    }
                    // The card ids come back as ints. The effect's selected cards are set after
                    // construction rather than through its constructor.
                    effect.selectedCardIDs = acivateEffectEvent.CardIDs.ConvertAll(Convert.ToInt32);
                    commandList.Add(effect);
                }
                else if (e is TranformBlaireauEvent)
                {
                    TranformBlaireauEvent tranformBlaireauEvent = e as TranformBlaireauEvent;
                    List<Tuple<int, e_CardType>> transformations = new List<Tuple<int, e_CardType>>();
                    // A null CardIDs yields an empty transformation list. TargetTypes is read at
                    // the same indices, so it must be at least as long as CardIDs.
                    if (tranformBlaireauEvent.CardIDs != null)
                    {
                        for (int i = 0; i < tranformBlaireauEvent.CardIDs.Count; ++i)
                        {
                            transformations.Add(new Tuple<int, e_CardType>(tranformBlaireauEvent.CardIDs[i], (e_CardType)tranformBlaireauEvent.TargetTypes[i]));
                        }
                    }
                    TransformBlaireau transformBlaireau = new TransformBlaireau(tranformBlaireauEvent.PlayerLocalID, transformations);
                    commandList.Add(transformBlaireau);
                }
                else
                {
                    Debug.LogWarning("PlayReal: warning! Unkown command in actionRequiredEvent!");
                }
            });
            return commandList;
        }
    }

    /// <summary>
    /// Reports IPHONE whatever platform the build runs on.
    /// </summary>
    private Devices.Type getDeviceType() {
        return Devices.Type.IPHONE;
    }

    private byte[] getDeviceId() {
        // Encoding.ASCII replaces any non-ASCII character of the identifier with '?'.
        return Encoding.ASCII.GetBytes(SystemInfo.deviceUniqueIdentifier);
    }

    /// <summary>
    /// Returns null for null or empty data. Otherwise it deserializes with the connection's
    /// GameDataModel and runs CheckGameState before returning, so it needs Init to have run.
    /// </summary>
    public GameStateBase DecodeGameState(byte[] data)
    {       
        if ((data != null) && (data.Length > 0))
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                GameStateBase gameState = (GameStateBase)serverConnection.GameDataModel.Deserialize(stream, null, typeof(RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase));
                gameState.CheckGameState();
                return gameState;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Only stores the parameters. The connections are created in Init, which must run before any
    /// other call.
    /// </summary>
    public PlayRealNetworkBackend(NetworkParameters _networkParameters) {
		networkParameters = _networkParameters;
	}

    /// <summary>
    /// Builds the server connection and the REST client and subscribes every private handler of
    /// this class. Packet and byte logging are turned off.
    /// </summary>
    public void Init()
    {
        if (inited) return;
        inited = true;
        AsmoLogger.LogLevel = LogLevel;
        serverConnection = new ServerConnection(networkParameters);
        // DecodeGameState and clientDataEvent both deserialize through this model.
        serverConnection.GameDataModel = new SoldeLix();
        serverConnection.LogPacketEnabled = false;
        serverConnection.LogAllBytesEnabled = false;
        serverConnection.ConnectedToServerEvent += connectedEvent;
        serverConnection.ReconnectedToServerEvent += reconnectedEvent;
        serverConnection.CantReconnectToServerEvent += cantReconnectToServerEvent;
        serverConnection.DisconnectedFromServerEvent += disconnectedEvent;
        serverConnection.AsyncConnectedEvent += authenticatedEvent;
        serverConnection.AsyncConnectionErrorEvent += authenticationErrorEvent;
        serverConnection.LobbyEnteredEvent += lobbyEnteredEvent;
        serverConnection.GameCreatedEvent += gameCreatedEvent;
        serverConnection.LobbyGameCreatedEvent += lobbyGameCreatedEvent;
        serverConnection.LobbyGameListEvent += lobbyGameListEvent;
        serverConnection.LobbyNewPlayerEvent += lobbyNewPlayerEvent;
        serverConnection.LobbyPlayerLeftGameEvent += lobbyPlayerLeftGameEvent;
        serverConnection.AsyncBuddyListContentEvent += asyncBuddyListContentEvent;
        serverConnection.AsyncIgnoreListContentEvent += asyncIgnoreListContentEvent;
        serverConnection.LobbyPlayerListEvent += lobbyPlayerListEvent;
        serverConnection.AsyncBuddyAddedEvent += asyncBuddyAddedEvent;
        serverConnection.AsyncBuddyRemovedEvent += asyncBuddyRemovedEvent;
        serverConnection.LobbyJoinDeniedEvent += lobbyJoinDeniedEvent;
        serverConnection.ClientChatHistoryEvent += chatHistoryEvent;
        serverConnection.ClientChatEvent += clientChatEvent;
        serverConnection.ActionRequiredEvent += actionRequiredEvent;        
        serverConnection.PlayerTimeoutEvent += playerTimeoutEvent;
        serverConnection.ActionCommitedEvent += actionCommitedEvent;
        serverConnection.PlayerReplacedEvent += playerReplacedEvent;
        serverConnection.PlayerPresenceUpdatedEvent += playerPresenceUpdatedEvent;
        serverConnection.ClientDataEvent += clientDataEvent;
        serverConnection.GameAbortedEvent += gameAbortedEvent;
        serverConnection.GameOutcomeEvent += gameOutcomeEvent;
        serverConnection.GameStatusReportEvent += gameStatusReportEvent;
        serverConnection.GameStatusReportAllEvent += gameStatusReportAllEvent;
        serverConnection.ServerStatisticsEvent += serverStatisticsEvent;
        // A duplicate session clears the session and player and closes the connection. It then
        // queues OnDisconnect with true, while disconnectedEvent passes false, so listeners can
        // tell the two cases apart. Any other error code is only logged.
        serverConnection.ErrorEvent += ErrorRequest => {
            if (ErrorRequest.code == ErrorCode.DUPLICATE_SESSION)
            {
                serverSession = null;
                player = null;
                serverConnection.CloseConnection();
                Debug.LogWarning("PlayReal: Duplicate session detected!");
                if (OnDisconnect != null)
                {
                    EventManager.Instance.QueueEvent(OnDisconnect, true);
                }
            }
            else
            {
                Debug.LogError("PlayReal: ErrorRequest!!!!!!!!!");
            }
        };

        // The REST client is built from the same network parameters as the server connection.
        restApi = new RestAPI(networkParameters);
        restApi.ConnectionSuccessEvent += APIConnectedEvent;
        restApi.ConnectionErrorEvent += APIConnectedErrorEvent;
        restApi.AccountCreatedEvent += APIAccountCreatedEvent;
        restApi.AccountCreationErrorEvent += APIAccountCreationErrorEvent;
        restApi.AuthenticationSuccessEvent += APIAuthenticatedEvent;
        restApi.AuthenticationErrorEvent += APIAuthenticatedErrorEvent;
        restApi.AwardsEvent += APIAwardsEvent;
        restApi.LeaderboardEvent += APILeaderboardEvent;
        restApi.MyLeaderboardEvent += APIMyLeaderboardEvent;
        restApi.UserLeaderboardEvent += APIUserLeaderboardEvent;
        restApi.ReceivingGroupProductEvent += APICrossPromoEvent;
    }

    /// <summary>
    /// Success is reported later, when connectedEvent queues OnConnect.
    /// </summary>
    public void ConnectAsync()
    {
        serverConnection.Connect();
    }

    public void DisconnectAsync()
    {
        // The session is cleared before disconnecting, so the next authentication sends a null
        // session. The cached player is not cleared here.
        serverSession = null;
        serverConnection.Disconnect();
    }

    public void AuthenticateAsync(string login, string password)
    {
        // The outcome arrives in authenticatedEvent or authenticationErrorEvent.
        serverConnection.AuthenticateUser(login, password, serverSession, getDeviceType(), getDeviceId());
    }

    public void AuthenticateViaAPITokenAsync()
    {
        // Dereferences apiTokens, so the REST connection or authentication must have completed
        // first.
        serverConnection.AuthenticateUserByToken(apiTokens.access_token, serverSession, getDeviceType(), getDeviceId());
    }

    public bool IsConnected()
    {
        // CONNECTED, AWAITING_AUTHENTICATION and AUTHENTICATED count as connected; every other
        // state reports false.
        switch (serverConnection.ConnectionState)
        {
            case ConnectionState.CONNECTED:
            case ConnectionState.AWAITING_AUTHENTICATION:
            case ConnectionState.AUTHENTICATED:
                return true;
        }
        return false;
    }

    public bool IsAuthenticated()
    {
        // Needs both a stored player and the AUTHENTICATED state, so a player left over after a
        // disconnect does not count.
        return GetPlayer() != null && serverConnection.ConnectionState == ConnectionState.AUTHENTICATED;
    }

    public com.zenmerix.Player GetPlayer()
    {
        return player;
    }

    /// <summary>
    /// Searches, in this order, the current game's players, buddies, ignored players and online
    /// players, and returns the first match. Lists that are still null are skipped, and null is
    /// returned when nothing matches.
    /// </summary>
    private com.zenmerix.IPlayer getPlayerByFilter(Predicate<com.zenmerix.IPlayer> filter)
    {
        com.zenmerix.IPlayer result = null;
        if (currentGame != null) result = currentGame.GetGameDetails().players.Cast<com.zenmerix.IPlayer>().ToList().Find(filter);
        if (result == null && buddies != null) result = buddies.Cast<com.zenmerix.IPlayer>().ToList().Find(filter);
        if (result == null && ignoredPlayers != null) result = ignoredPlayers.Cast<com.zenmerix.IPlayer>().ToList().Find(filter);
        if (result == null && onlinePlayers != null) result = onlinePlayers.Cast<com.zenmerix.IPlayer>().ToList().Find(filter);
        return result;
    }

    public com.zenmerix.IPlayer GetPlayerByName(string name)
    {
        // The local player is checked before any cached list.
        if(player != null && player.name == name)
        {
            return player;
        }
        return getPlayerByFilter(p => p.name == name);
    }

    public com.zenmerix.IPlayer GetPlayerById(int id)
    {
        // Matches on w_w_w_id, not on the in-game player id.
        if (player != null && player.w_w_w_id == id)
        {
            return player;
        }
        return getPlayerByFilter(p => p.w_w_w_id == id);
    }

    public void WhatsNewPussycatAsync()
    {
        serverConnection.WhatsNewPussycat();
    }

    public void WhatsNewPussycatAsync(long gameId)
    {
        serverConnection.WhatsNewPussycat(gameId);
    }

    public void UpdateStats(bool realtime = false)
    {
        serverConnection.AskServerStatisticsRequest(realtime);
    }

    /// <summary>
    /// Each statistics getter reports 0 until serverStatisticsEvent has stored a value.
    /// </summary>
    public int GetStatNbOnlinePlayers() { return stats == null ? 0 : stats.connected_players; }
    public int GetStatNbInGamePlayers() { return stats == null ? 0 : stats.players; }
    public int GetStatNbGames() { return stats == null ? 0 : stats.hosted_games; }

    #region events
    #region server connection
    private void connectedEvent()
    {
        if (OnConnect != null) EventManager.Instance.QueueEvent(OnConnect);
    }

    /// <summary>
    /// When in a game, this first tells the server which game is active. It then resumes it if the
    /// game is synchronous and asks WhatsNewPussycat, and only after that queues OnReconnect.
    /// </summary>
    private void reconnectedEvent()
    {
        if (currentGame != null && currentGame.GetGameDetails() != null)
        {
            serverConnection.SwitchedToGameRequest(currentGame.GetGameDetails().game_id);
            if (currentGame.GetGameDetails().configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
            {
                serverConnection.ResumeSyncGameRequest(currentGame.GetGameDetails().game_id);
            }
            WhatsNewPussycatAsync();
        }
        if (OnReconnect != null)
        {
            EventManager.Instance.QueueEvent(OnReconnect);
        }
    }

    /// <summary>
    /// Listeners get OnDisconnect with false before any reconnection attempt is made.
    /// </summary>
    private void disconnectedEvent(bool tryReco)
    {
        if (OnDisconnect != null)
        {
            EventManager.Instance.QueueEvent(OnDisconnect, false);
        }
        if (tryReco)
        {
            serverConnection.Reconnect();
        }
    }

    private void cantReconnectToServerEvent()
    {
        if (OnReconnectError != null)
        {
            EventManager.Instance.QueueEvent(OnReconnectError);
        }
    }

    /// <summary>
    /// These two values are what later authentication calls send and what IsAuthenticated checks.
    /// </summary>
    private void authenticatedEvent(AsyncConnectedRequest asyncConnectedRequest)
    {
        serverSession = asyncConnectedRequest.session;
        player = asyncConnectedRequest.player;
        if (OnAuthenticate != null)
        {
            EventManager.Instance.QueueEvent(OnAuthenticate);
        }
    }

    /// <summary>
    /// Clears the session and player, so IsAuthenticated reports false until a later login
    /// succeeds.
    /// </summary>
    private void authenticationErrorEvent(AsyncConnectionErrorRequest asyncConnectionErrorRequest)
    {
        serverSession = null;
        player = null;
        if (OnAuthenticationError != null)
        {
            EventManager.Instance.QueueEvent(OnAuthenticationError);
        }
    }
    private void printGameDetails(StatusReport report) { Debug.Log("PlayReal: game: " + report.game_id + " - " + report.configuration.name + " - " + report.configuration.game_mode + " - " + report.status); }

    /// <summary>
    /// Callers check that currentGame is set and matches the report. The event counts are only
    /// logged. Next players are copied even when the event merge was rejected;
    /// SetCurrentSerializedData copies them only on success.
    /// </summary>
    private void updateCurrentGameFromStatusReport(StatusReport statusReport)
    {
        GameStateBase remoteGameState = DecodeGameState(statusReport.data);
        if (remoteGameState != null)
        {
            int localEventsNb = currentGame.GetCommandList().Count();
            int remoteEventsNb = (remoteGameState.Events != null) ? remoteGameState.Events.Count : 0; 
            Debug.Log("PlayReal: updating current game " + statusReport.game_id + " from statusReport... " + localEventsNb + " -> " + remoteEventsNb + "  event(s).");
            currentGame.UpdateGameStateEvents(remoteGameState.Events);
            currentGame.UpdateGameStateNextPlayers(remoteGameState.NextPlayers);
        }
        else
        {
            Debug.Log("PlayReal: NOT updating current game " + statusReport.game_id + " from statusReport... remote game state is null.");
        }
    }

    private void gameStatusReportEvent(StatusReport statusReport)
    {
        // Only a report for the game being played changes local state. OnStatusReport is queued
        // for every report.
        if (currentGame != null && currentGame.GetGameDetails().game_id == statusReport.game_id)
        {
            updateCurrentGameFromStatusReport(statusReport);
        }
        if (OnStatusReport != null)
        {
            EventManager.Instance.QueueEvent(OnStatusReport, statusReport);
        }
    }

    /// <summary>
    /// Rebuilds the in-progress list from the batch. For each report it queues OnStatusReport,
    /// collects IN_PROGRESS games, raises invitations that are still pending and refreshes the
    /// current game. OnInProgressStatusReport is queued once, after the loop, with the whole list.
    /// </summary>
    private void gameStatusReportAllEvent(List<StatusReport> statusReports)
    {
        inProgressyGameList = new List<StatusReport>();
        statusReports.ForEach(statusReport => {

            if (OnStatusReport != null)
            {
                EventManager.Instance.QueueEvent(OnStatusReport, statusReport);
            }

            if (statusReport.status == com.zenmerix.@async.GameStatus.IN_PROGRESS)
            {
                inProgressyGameList.Add(statusReport);
            }

            // Finds the local player's in-game id by w_w_w_id and checks whether any confirmation
            // carries it. Example: in-game id 2 with confirmations from players 1 and 3 has no
            // match, so the invitation is raised. It relies on the local player being listed in
            // the report.
            if (statusReport.status == com.zenmerix.@async.GameStatus.WAITING && !statusReport.invitation.confirmation.Exists(d => d.player_id == statusReport.players.Find(p => p.w_w_w_id == player.w_w_w_id).id))
            {
                // The inviter is matched by in-game id; if no player matches, invitePlayer is
                // null.
                com.zenmerix.Player invitePlayer = statusReport.players.Find(p => p.id == statusReport.invitation.invited_by);
                if (OnInviteGame != null)
                {
                    EventManager.Instance.QueueEvent(OnInviteGame, (IGameDetails)statusReport, invitePlayer);
                }
            }

            if (currentGame != null && currentGame.GetGameDetails().game_id == statusReport.game_id)
            {
                updateCurrentGameFromStatusReport(statusReport);
            }
        });
        if (OnInProgressStatusReport != null)
        {
            EventManager.Instance.QueueEvent(OnInProgressStatusReport, inProgressyGameList);
        }
    }

    private void serverStatisticsEvent(ServerStatisticsRequest serverStatisticsRequest)
    {
        // The whole statistics object is replaced, and the getters read from it.
        stats = serverStatisticsRequest;
        if (OnStatsUpdated != null)
        {
            EventManager.Instance.QueueEvent(OnStatsUpdated);
        }
    }
    #endregion
    #region chat
    public void SendLobbyChat(string chat)
    {
        serverConnection.MultiCastChatRequest(chat);
    }

    public void GetLobbyChatHistory()
    {
        serverConnection.GetChatHistoryRequest();
    }

    /// <summary>
    /// Forwards only the history entries, not the whole request.
    /// </summary>
    private void chatHistoryEvent(ClientChatHistoryRequest clientChatHistoryRequest)
    {
        if (OnChatHistoryRetrieved != null)
        {
            EventManager.Instance.QueueEvent(OnChatHistoryRetrieved, clientChatHistoryRequest.entry);
        }
    }

    private void clientChatEvent(ClientChatRequest clientChatRequest)
    {
        if (OnChatMessage != null)
        {
            EventManager.Instance.QueueEvent(OnChatMessage, clientChatRequest);
        }
    }
    #endregion
    #region buddies
    /// <summary>
    /// The cached buddies list is not changed here or in the added and removed events. IsBuddy
    /// reflects the last full list until GetFriendList brings a new one.
    /// </summary>
    public void AddFriend(int id)
    {
        serverConnection.AddBuddy(id);
    }

    public void RemoveFriend(int id)
    {
        serverConnection.RemoveBuddy(id);
    }

    public void IgnorePalayer(int id)
    {
        serverConnection.AddToIgnore(id);
    }

    public void AllowPlayer(int id)
    {
        serverConnection.RemoveFromIgnore(id);
    }

    public bool IsBuddy(int id)
    {
        // Matches on w_w_w_id; returns false until a buddy list has arrived.
        return (buddies != null) ? buddies.Any(buddy => buddy.w_w_w_id == id) : false;
    }

    public int GetNbBuddies()
    {
        return (buddies != null) ? buddies.Count() : 0;
    }

    public bool IsIgnored(int id)
    {
        return (ignoredPlayers != null) ? ignoredPlayers.Any(player => player.w_w_w_id == id) : false;
    }

    public bool IsBuddy(string name)
    {
        return (buddies != null) ? buddies.Any(buddy => buddy.name == name) : false;
    }

    public bool IsIgnored(string name)
    {
        return (ignoredPlayers != null) ? ignoredPlayers.Any(player => player.name == name) : false;
    }

    private void asyncBuddyListContentEvent(AsyncBuddyListContentRequest asyncBuddyListContentRequest)
    {
        // The list from the request replaces the cache, and the same reference is passed to
        // listeners.
        buddies = asyncBuddyListContentRequest.buddies.player;
        if (OnFriendList != null)
        {
            EventManager.Instance.QueueEvent(OnFriendList, buddies);
        }
    }

    private void asyncIgnoreListContentEvent(AsyncIgnoreListContentRequest asyncIgnoreListContentRequest)
    {
        // The list from the request replaces the cache, and the same reference is passed to
        // listeners.
        ignoredPlayers = asyncIgnoreListContentRequest.ignores.player;
        if (OnIgnoreList != null)
        {
            EventManager.Instance.QueueEvent(OnIgnoreList, ignoredPlayers);
        }
    }
    private void asyncBuddyAddedEvent(AsyncBuddyAddedRequest asyncBuddyAddedRequest)
    {
        if (OnFriendAdded != null)
        {
            EventManager.Instance.QueueEvent(OnFriendAdded, asyncBuddyAddedRequest.added_buddy);
        }
    }
    private void asyncBuddyRemovedEvent(AsyncBuddyRemovedRequest asyncBuddyRemovedRequest)
    {
        if (OnFriendRemoved != null)
        {
            EventManager.Instance.QueueEvent(OnFriendRemoved, asyncBuddyRemovedRequest.removed_buddy);
        }
    }
    #endregion

    /// <summary>
    /// Counts the players of the current game; needs currentGame to be set.
    /// </summary>
    public int GetNbPlayers()
    {
        return currentGame.GetGameDetails().players.Count();
    }

    public int GetLocalPlayerId()
    {
        // Throws InvalidOperationException when the current game was created without a local
        // player id.
        return (int)currentGame.GetLocalPlayerId();
    }

    public com.zenmerix.Player GetPlayerByLocalId(int id)
    {
        // The id is used as a position in the players list, so it is a zero-based index here.
        List<com.zenmerix.Player> players = currentGame.GetGameDetails().players;
        return players[id];
    }

    public bool IsPlayerARobot(int id)
    {
        return GetPlayerByLocalId(id).is_bot;
    }

    public bool IsPlayerActive(int id)
    {
        return GetPlayerByLocalId(id).is_active;
    }

    public bool HasCurrentGame()
    {
        return currentGame != null;
    }

    public CommandList GetCurrentCommandList()
    {
        return currentGame.GetCommandList();
    }

    public byte[] GetCurrentSerializedData()
    {
        // Serializes the whole current state, including its events and next players.
        return serverConnection.SeralizeData(currentGame.GetGameState());
    }

    /// <summary>
    /// Decodes the data and merges its events. Next players are taken over only when the merge was
    /// accepted, so a rejected state leaves the turn order alone.
    /// </summary>
    public void SetCurrentSerializedData(byte[] data)
    {
        GameStateBase gameState = DecodeGameState(data);
        
        if (currentGame.UpdateGameStateEvents(gameState.Events))
        {
            currentGame.UpdateGameStateNextPlayers(gameState.NextPlayers);
        }
    }

    public string GetCurrentGameId()
    {
        // An empty string stands for "no current game".
        if (currentGame == null)
        {
            return string.Empty;
        }
        return currentGame.GetGameDetails().game_id.ToString();
    }

    public com.zenmerix.@async.GameConfiguration.GameMode GetCurrentGameMode()
    {
        return currentGame.GetGameDetails().configuration.game_mode;
    }

    /// <summary>
    /// Order matters: the commands are merged into the state first, then the command list stages
    /// the commit, and then the full state and next players are sent. actionCommitedEvent finalizes
    /// the staged commit once the server confirms it. The log shows the first next player, or "?"
    /// when there is none.
    /// </summary>
    public void Commit(CommandList commandList, int playerId)
    {
        currentGame.UpdateGameStateEvents(commandList);
        currentGame.GetCommandList().PrepareCommit();
        IGameDetails gameDetail = currentGame.GetGameDetails();
        GameStateBase gameState = currentGame.GetGameState();
        Debug.Log("PlayReal: trying to commit for " + playerId + " NP: " + (((gameState.NextPlayers != null) && (gameState.NextPlayers.Count > 0)) ? gameState.NextPlayers.First().ToString() : "?") + " pid: " + playerId + " lpid: " + GetLocalPlayerId() + "...");
        serverConnection.CommitAction<GameStateBase>(gameDetail.game_id, playerId, gameState.NextPlayers, gameState);
    }

    public void Commit(CommandList commandList)
    {
        // Commits as the local player; throws when no local id is set.
        Commit(commandList, (int)(currentGame.GetLocalPlayerId()));
    }

    public void CommitTurn(CommandList commandList)
    {
        CommitTurn(commandList, (int)(currentGame.GetLocalPlayerId()));
    }

    /// <summary>
    /// Moves the committing player from the head of the turn order to its tail before committing,
    /// then commits. A null or empty next-players list only logs a warning, and the commit goes
    /// ahead with the order unchanged.
    /// </summary>
    public void CommitTurn(CommandList commandList, int playerId)
    {
        GameStateBase gameState = currentGame.GetGameState();
        if ((gameState.NextPlayers != null) && (gameState.NextPlayers.Count > 0))
        {
            int nextPlayerId = gameState.NextPlayers.First();
            if (nextPlayerId != playerId)
            {
                Debug.LogWarning("CommitTurn: unexcpected player id " + nextPlayerId + " vs. " + playerId + "!");
                // Rotates the turn order until the committing player is at the head, keeping
                // relative order. For example, with [2,3,1] and player 1 it becomes [1,2,3]. If
                // playerId is not in the list, nothing is rotated here.
                while (nextPlayerId != playerId && gameState.NextPlayers.Contains(playerId)) 
                {
                    gameState.NextPlayers.RemoveAt(0);
                    gameState.NextPlayers.Add(nextPlayerId);
                    nextPlayerId = gameState.NextPlayers.First();
                }
            }
            // Example: [1,2,3] for player 1 becomes [2,3,1], so the server sees player 2 next. If
            // playerId is absent, the other player at the head is still moved: [2,3] for player 5
            // becomes [3,2].
            gameState.NextPlayers.RemoveAt(0);
            gameState.NextPlayers.Add(nextPlayerId);
        }
        else
        {
            Debug.LogWarning("CommitTurn: NextPlayers in null!");
        }

        Commit(commandList, playerId);
    }

    /// <summary>
    /// Sends a message carrying only the sender id to every other player of the current game. Any
    /// exception from the send is logged and swallowed, so a failed broadcast never reaches the
    /// caller.
    /// </summary>
    public void EmptyBoradcast(int localPlayerId)
    {
        IGameDetails gameDetail = currentGame.GetGameDetails();
        BroadcastStateMessage empty_message = new BroadcastStateMessage(localPlayerId);
        List<int> otherLocalPlayerIds = new List<int>();
        // Local ids run from 1 to the number of players, leaving out the local one. Example: 4
        // players with local id 2 gives targets [1,3,4].
        for (int i = 1; i <= gameDetail.players.Count; ++i)
        {
            if (i == currentGame.GetLocalPlayerId()) continue;
            otherLocalPlayerIds.Add(i);
        }

        try
        {
            serverConnection.MultiCastDataRequest<BroadcastStateMessage>(gameDetail.game_id, otherLocalPlayerIds, empty_message);
        }
        catch (Exception e)
        {
            Debug.LogWarning("EmptyBoradcast error: " + e.Message);
        }
    }

    //pour le reseau
    public void StateBoradcast(int localPlayerId, CommandList commandList)
    {
        // The commands are merged first, so the broadcast carries the complete event list
        // including them. Receivers treat a message with events as a state reset in
        // clientDataEvent.
        currentGame.UpdateGameStateEvents(commandList);
        IGameDetails gameDetail = currentGame.GetGameDetails();
        GameStateBase gameState = currentGame.GetGameState();
        BroadcastStateMessage state_message = new BroadcastStateMessage(localPlayerId, gameState.Events);
        List<int> otherLocalPlayerIds = new List<int>();
        for (int i = 1; i <= gameDetail.players.Count; ++i)
        {
            if (i == currentGame.GetLocalPlayerId()) continue;
            otherLocalPlayerIds.Add(i);
        }

        try
        {
            serverConnection.MultiCastDataRequest<BroadcastStateMessage>(gameDetail.game_id, otherLocalPlayerIds, state_message);
        }
        catch (Exception e)
        {
            Debug.LogWarning("StateBoradcast error: " + e.Message);
        }
    }

    public void EmoteBoradcast(int localPlayerId, e_EmoteType emote)
    {
        IGameDetails gameDetail = currentGame.GetGameDetails();
        // The emote travels as its int value, and receivers cast it back to e_EmoteType.
        BroadcastStateMessage emote_message = new BroadcastStateMessage(localPlayerId, (int)emote);
        List<int> otherLocalPlayerIds = new List<int>();
        for (int i = 1; i <= gameDetail.players.Count; ++i)
        {
            if (i == currentGame.GetLocalPlayerId()) continue;
            otherLocalPlayerIds.Add(i);
        }

        try
        {
            serverConnection.MultiCastDataRequest<BroadcastStateMessage>(gameDetail.game_id, otherLocalPlayerIds, emote_message);
        }
        catch (Exception e)
        {
            Debug.LogWarning("EmoteBoradcast error: " + e.Message);
        }
    }

	public void TargetBoradcast(int localPlayerId, float positionX, float positionY)
    {
        IGameDetails gameDetail = currentGame.GetGameDetails();
        // Sends the pointer coordinates, which receivers raise as OnTarget.
        BroadcastStateMessage target_message = new BroadcastStateMessage(localPlayerId, positionX, positionY);
        List<int> otherLocalPlayerIds = new List<int>();
        for (int i = 1; i <= gameDetail.players.Count; ++i)
        {
            if (i == currentGame.GetLocalPlayerId()) continue;
            otherLocalPlayerIds.Add(i);
        }

        try {
            serverConnection.MultiCastDataRequest<BroadcastStateMessage>(gameDetail.game_id, otherLocalPlayerIds, target_message);
        }
        catch (Exception e) {
            Debug.LogWarning("TargetBoradcast error: " + e.Message);
        }
    }

    public void LeaveGame()
    {
        // The switch request without a game id is sent even when no game is tracked. Synchronous
        // games also get a leave request, and in every case with a game the current game is
        // dropped.
        serverConnection.SwitchedToGameRequest();
        if (currentGame == null)
        {
            Debug.LogWarning("PR: LeaveGame but currentGame is null!");
            return;
        }

        if (currentGame.GetGameDetails().configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
        {
            serverConnection.LeaveSyncGameRequest(currentGame.GetGameDetails().game_id);
        }

        currentGame = null;
    }

    public void ForfeitGame()
    {
        // As in LeaveGame, the switch request goes out first. The game is forfeited by id and then
        // dropped locally.
        serverConnection.SwitchedToGameRequest();
        if (currentGame == null)
        {
            Debug.LogWarning("PR: ForfeitGame but currentGame is null!");
            return;
        }
        serverConnection.GameForfeitRequest(currentGame.GetGameDetails().game_id);
        currentGame = null;
    }

    public void PauseGame()
    {
        // Sends only the switch request without a game id. currentGame is kept, so UnpauseGame can
        // resume it.
        serverConnection.SwitchedToGameRequest();
    }

    public void UnpauseGame()
    {
        // Synchronous games are resumed before the server is told that this game is active again.
        if (currentGame != null && currentGame.GetGameDetails() != null)
        {
            if (currentGame.GetGameDetails().configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
            {
                serverConnection.ResumeSyncGameRequest(currentGame.GetGameDetails().game_id);
            }
            serverConnection.SwitchedToGameRequest(currentGame.GetGameDetails().game_id);
        }
    }

    public void GameOver(List<Tuple<int, int>> orderedPlayersAndScore)
    {
        IGameDetails gameDetail = currentGame.GetGameDetails();
        GameStateBase gameState = currentGame.GetGameState();
        // Sends the ordered player and score pairs together with the full current state.
        serverConnection.GameOverRequest<GameStateBase>(gameDetail.game_id, orderedPlayersAndScore, gameState, true);
    }

	/// <summary>
	/// Merges the remote events when a state was decoded and always updates next players. It then
	/// queues the callback with the command list and turn info. It returns false when nobody is
	/// subscribed, so the caller can decide to try again.
	/// </summary>
	private bool _timeToPlay(PlayerTurnInfos forPlayer, GameStateBase remoteGameState, List<int> next_player_ids, Action<CommandList, PlayerTurnInfos> callback)
    {
        if (remoteGameState != null)
        {
            currentGame.UpdateGameStateEvents(remoteGameState.Events);
        }

        currentGame.UpdateGameStateNextPlayers(next_player_ids);
        if (callback != null)
        {
            EventManager.Instance.QueueEvent(callback, currentGame.GetCommandList(), forPlayer);
            return true;
        }
        return false;
    }

    private void actionRequiredEvent(ActionRequiredRequest actionRequiredRequest)
    {
        // Requests for any other game, or arriving while no game is set, are dropped.
        if (currentGame == null || actionRequiredRequest.game_id != currentGame.GetGameDetails().game_id) return;
        GameStateBase remoteGameState = DecodeGameState(actionRequiredRequest.state);
        PlayerTurnInfos forPlayerTurnInfos = new PlayerTurnInfos();
        // Uses the stored local id when there is one. Otherwise it looks up the local player's
        // in-game id in the request by w_w_w_id.
        forPlayerTurnInfos.playerId = (int)(currentGame.GetLocalPlayerId() != null ? currentGame.GetLocalPlayerId() : actionRequiredRequest.players.Find(p => p.w_w_w_id == player.w_w_w_id).id);
        forPlayerTurnInfos.remainingTime = actionRequiredRequest.player_clock.remaining;
        forPlayerTurnInfos.totalTime = actionRequiredRequest.player_clock.duration;
        // Turn damping is switched on for synchronous games only.
        forPlayerTurnInfos.turnDamping = currentGame.GetGameDetails().configuration.game_mode == com.zenmerix.@async.GameConfiguration.GameMode.SYNCHRONOUS;
        if (!_timeToPlay(forPlayerTurnInfos, remoteGameState, actionRequiredRequest.next_player_ids, OnActionRequired))
        {
            // With no OnActionRequired subscriber, the same request is queued back to this
            // handler. It is therefore retried through the event manager until a listener exists.
            EventManager.Instance.QueueEvent(actionRequiredEvent, actionRequiredRequest);
        } else
        {
            Debug.Log("actionRequiredEvent OK! np: " + actionRequiredRequest.next_player_ids.First());
        }
    }

    /// <summary>
    /// Handles a timeout like an action request made on behalf of the offending player, with zero
    /// clocks and no damping. Unlike actionRequiredEvent, it does not retry when nobody listens.
    /// </summary>
    private void playerTimeoutEvent(PlayerTimeoutRequest playerTimeoutRequest)
    {
        if (currentGame == null || playerTimeoutRequest.game_id != currentGame.GetGameDetails().game_id) return;
        GameStateBase remoteGameState = DecodeGameState(playerTimeoutRequest.state);
        PlayerTurnInfos forPlayerTurnInfos = new PlayerTurnInfos();
        forPlayerTurnInfos.playerId = playerTimeoutRequest.offender_id;
        forPlayerTurnInfos.remainingTime = 0;
        forPlayerTurnInfos.totalTime = 0;
        forPlayerTurnInfos.turnDamping = false;
        _timeToPlay(forPlayerTurnInfos, remoteGameState, playerTimeoutRequest.next_player_ids, OnActionRequired);
    }

    private void actionCommitedEvent(ActionCommitedRequest actionCommitedRequest)
    {
        // The logged turn number is the server's turn_index minus one.
        Debug.Log("PlayReal: successfully commited turn " + (actionCommitedRequest.turn_index - 1));
        // Confirms the commit staged by PrepareCommit in Commit, if the game was not left meanwhile.
        if (currentGame == null) return;
        currentGame.GetCommandList().FinalizeCommit();
    }

    /// <summary>
    /// Handles data multicast by other players. Any message for the current game marks its sender
    /// as in game. Then the first field that is set decides the kind: events win over an emote, and
    /// an emote wins over pointer coordinates.
    /// </summary>
    private void clientDataEvent(ClientDataRequest clientDataRequest)
    {
        if (currentGame == null || clientDataRequest.game_id != currentGame.GetGameDetails().game_id)
        {
            Debug.LogWarning("Warning: ignoring multicast!");
            return;
        }

        if (OnPlayerPresenceUpdated != null)
        {
            EventManager.Instance.QueueEvent(OnPlayerPresenceUpdated, clientDataRequest.sender.id, e_Presence.INGAME);
        }
        if (clientDataRequest.data != null && clientDataRequest.data.Length > 0)
        {
            using (MemoryStream stream = new MemoryStream(clientDataRequest.data))
            {
                BroadcastStateMessage broadcastStateMessage = null;
                broadcastStateMessage = (BroadcastStateMessage)serverConnection.GameDataModel.Deserialize(stream, broadcastStateMessage, typeof(BroadcastStateMessage));
                if (broadcastStateMessage.Events != null)
                {
                    // OnResetState is queued with the current command list whether or not the
                    // merge was accepted.
                    currentGame.UpdateGameStateEvents(broadcastStateMessage.Events);
                    if (OnResetState != null)
                    {
                        EventManager.Instance.QueueEvent(OnResetState, GetCurrentCommandList());
                    }
                }
                else if (broadcastStateMessage.Emote != null)
                {
                    if (OnEmote != null)
                    {
                        EventManager.Instance.QueueEvent(OnEmote, broadcastStateMessage.PlayerLocalId, (e_EmoteType)broadcastStateMessage.Emote);
                    }
                }
                else if (broadcastStateMessage.PtrX != null && broadcastStateMessage.PtrY != null)
                {
                    EventManager.Instance.QueueEvent(OnTarget, (float)broadcastStateMessage.PtrX, (float)broadcastStateMessage.PtrY);
                }
            }
        }
        else
        {
            Debug.Log("PlayReal: clientDataEvent: NULL");
        }
    }

    private void playerReplacedEvent(PlayerReplacedRequest playerReplacedRequest)
    {
        if (currentGame == null || playerReplacedRequest.game_id != currentGame.GetGameDetails().game_id){
            return;
        }

        if (OnPlayerReplaced != null)
        {
            // become_robot true maps to ROBOT and false to HUMAN.
            EventManager.Instance.QueueEvent(OnPlayerReplaced, playerReplacedRequest.player_id, playerReplacedRequest.become_robot ? e_ReplacedBy.ROBOT : e_ReplacedBy.HUMAN);
        }
    }

    /// <summary>
    /// A present id that is also in in_game becomes INGAME, and any other present id becomes INAPP;
    /// absent ids become OFFLINE. Example: present [4,7], in_game [7], absent [9] gives 4 INAPP, 7
    /// INGAME, 9 OFFLINE. Nothing is queued without a subscriber.
    /// </summary>
    private void playerPresenceUpdatedEvent(PlayerPresenceUpdateRequest playerPresenceUpdateRequest)
    {
        if (currentGame == null || playerPresenceUpdateRequest.game_id != currentGame.GetGameDetails().game_id)
        {
            return;
        }

        if (OnPlayerPresenceUpdated != null)
        {
            foreach (int id in playerPresenceUpdateRequest.present)
            {
                if (playerPresenceUpdateRequest.in_game.IndexOf(id) != -1)
                {
                    EventManager.Instance.QueueEvent(OnPlayerPresenceUpdated, id, e_Presence.INGAME);
                }
                else
                {
                    EventManager.Instance.QueueEvent(OnPlayerPresenceUpdated, id, e_Presence.INAPP);
                }
            }
            foreach (int id in playerPresenceUpdateRequest.absent)
            {
                EventManager.Instance.QueueEvent(OnPlayerPresenceUpdated, id, e_Presence.OFFLINE);
            }
        }
    }

    private void gameAbortedEvent(GameAbortedRequest gameAbortedRequest)
    {
        // An abort raises OnGameOver with false, and gameOutcomeEvent raises it with true. Neither
        // clears currentGame.
        if (currentGame == null || gameAbortedRequest.game_id != currentGame.GetGameDetails().game_id) return;
        if (OnGameOver != null)
        {
            EventManager.Instance.QueueEvent(OnGameOver, false);
        }
    }

    private void gameOutcomeEvent(GameOutcomeRequest gameOutcomeRequest)
    {
        if (currentGame == null || gameOutcomeRequest.game_id != currentGame.GetGameDetails().game_id) return;

        if (OnGameOver != null)
        {
            EventManager.Instance.QueueEvent(OnGameOver, true);
        }
    }
    #endregion
    #region Game management
    public void ListLobbyGames()
    {
        // Only logs each lobby game; needs lobbyGameList to have arrived.
        lobbyGameList.ForEach(lobbyGame => {
            Debug.Log("PlayReal: " + lobbyGame.game_id + " - " + lobbyGame.configuration.name);
        });
    }

    public List<GameDetails> GetLobbyGames()
    {
        return lobbyGameList;
    }

    public GameDetails GetLobbyGameByName(string name)
    {
        // Returns the first game with that name, or null when none matches.
        return lobbyGameList.Find(lobbyGame => { return lobbyGame.configuration.name == name; });
    }

    public GameDetails GetLobbyGameById(long id)
    {
        return lobbyGameList.Find(lobbyGame => { return lobbyGame.game_id == id; });
    }

    public void EnterLobbyAsync()
    {
        serverConnection.EnterLobbyRequest();
    }

    /// <summary>
    /// Creates a synchronous lobby game for exactly nbPlayers players. The first player is drawn
    /// from 1 to nbPlayers, because Random.Range excludes its int upper bound. The initial state
    /// holds one InitPartyEvent with that player made zero-based: for 3 players a draw of 2 stores
    /// 1. This needs an authenticated player.
    /// </summary>
    public void CreateSyncGameAsync(string name, int nbPlayers, int timeout, int minKarma, string password, bool extension, int seed, e_GameType variante, Version version)
    {
        GameConfiguration gameConfig = new GameConfiguration();
        gameConfig.name = name;
        gameConfig.rated = false;
        gameConfig.min_players = nbPlayers;
        gameConfig.max_players = nbPlayers;
        gameConfig.first_player = UnityEngine.Random.Range(1, nbPlayers + 1);
        gameConfig.game_mode = GameConfiguration.GameMode.SYNCHRONOUS;
        gameConfig.timeout = timeout;
        gameConfig.min_karma = minKarma;
        // Any password other than an empty string, including null, makes the game private.
        gameConfig.@private = password != String.Empty;
        GameStateBase gameState = new GameStateBase();
        gameState.Events = new List<IEvent>();
        InitPartyEvent initPartyEvent = new InitPartyEvent(player.id, nbPlayers, extension, seed, (byte)variante, (byte)(gameConfig.first_player - 1), (short)version.haraldDTO);
        gameState.Events.Add(initPartyEvent);
        serverConnection.CreateOnlineGame(gameConfig, password, gameState);
    }

    /// <summary>
    /// Same setup as the lobby variant, but the game goes to the invited ids and no karma or
    /// privacy settings are made.
    /// </summary>
    public void CreateSyncGameAsync(string name, int nbPlayers, int timeout, List<int> inviteIds, bool extension, int seed, e_GameType variante, Version version)
    {
        GameConfiguration gameConfig = new GameConfiguration();
        gameConfig.name = name;
        gameConfig.rated = false;
        gameConfig.min_players = nbPlayers;
        gameConfig.max_players = nbPlayers;
        gameConfig.first_player = UnityEngine.Random.Range(1, nbPlayers + 1);
        gameConfig.game_mode = GameConfiguration.GameMode.SYNCHRONOUS;
        gameConfig.timeout = timeout;
        GameStateBase gameState = new GameStateBase();
        gameState.Events = new List<IEvent>();
        InitPartyEvent initPartyEvent = new InitPartyEvent(player.id, nbPlayers, extension, seed, (byte)variante, (byte)(gameConfig.first_player - 1), (short)version.haraldDTO);
        gameState.Events.Add(initPartyEvent);
        serverConnection.CreateInvitationGame(gameConfig, inviteIds, gameState);
    }

    /// <summary>
    /// Identical to the synchronous lobby variant except that the game mode is ASYNCHRONOUS.
    /// </summary>
    public void CreateAsyncGameAsync(string name, int nbPlayers, int timeout, int minKarma, string password, bool extension, int seed, e_GameType variante, Version version)
    {
        GameConfiguration gameConfig = new GameConfiguration();
        gameConfig.name = name;
        gameConfig.rated = false;
        gameConfig.min_players = nbPlayers;
        gameConfig.max_players = nbPlayers;
        gameConfig.first_player = UnityEngine.Random.Range(1, nbPlayers + 1);
        gameConfig.game_mode = GameConfiguration.GameMode.ASYNCHRONOUS;
        gameConfig.timeout = timeout;
        gameConfig.min_karma = minKarma;
        gameConfig.@private = password != String.Empty;
        GameStateBase gameState = new GameStateBase();
        gameState.Events = new List<IEvent>();
        InitPartyEvent initPartyEvent = new InitPartyEvent(player.id, nbPlayers, extension, seed, (byte)variante, (byte)(gameConfig.first_player - 1), (short)version.haraldDTO);
        gameState.Events.Add(initPartyEvent);
        serverConnection.CreateOnlineGame(gameConfig, password, gameState);
    }

    /// <summary>
    /// Identical to the synchronous invitation variant except that the game mode is ASYNCHRONOUS.
    /// </summary>
    public void CreateAsyncGameAsync(string name, int nbPlayers, int timeout, List<int> inviteIds, bool extension, int seed, e_GameType variante, Version version)
    {
        GameConfiguration gameConfig = new GameConfiguration();
        gameConfig.name = name;
        gameConfig.rated = false;
        gameConfig.min_players = nbPlayers;
        gameConfig.max_players = nbPlayers;
        gameConfig.first_player = UnityEngine.Random.Range(1, nbPlayers + 1);
        gameConfig.game_mode = GameConfiguration.GameMode.ASYNCHRONOUS;
        gameConfig.timeout = timeout;
        GameStateBase gameState = new GameStateBase();
        gameState.Events = new List<IEvent>();
        InitPartyEvent initPartyEvent = new InitPartyEvent(player.id, nbPlayers, extension, seed, (byte)variante, (byte)(gameConfig.first_player - 1), (short)version.haraldDTO);
        gameState.Events.Add(initPartyEvent);
        serverConnection.CreateInvitationGame(gameConfig, inviteIds, gameState);
    }

    public void JoinGameByIdAsync(string id, string password = "")
    {
        // The id string goes through Convert.ToInt64, which throws FormatException on non-numeric
        // text and yields 0 for null.
        serverConnection.LobbyJoinGameRequest(Convert.ToInt64(id), password, null);
    }

    public void JoinGameByNameAsync(string name, string password = "")
    {
        // Joins the first lobby game with that name.
        GameDetails lobbyGame = lobbyGameList.Find(game => { return game.configuration.name == name; });
        JoinGameByIdAsync(Convert.ToString(lobbyGame.game_id), password);
    }

    /// <summary>
    /// Synchronous games are resumed first, then the server is told this game is active. The local
    /// in-game id is found by w_w_w_id. The decoded state may be null, in which case GameInfos
    /// starts with empty history. Presence is subscribed for every player before OnResumeGame
    /// reports the command list and local id.
    /// </summary>
    private void resumeGameAsync(StatusReport game, string password = "")
    {
        if (game.configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
        {
            serverConnection.ResumeSyncGameRequest(game.game_id);
        }

        serverConnection.SwitchedToGameRequest(game.game_id);
        int localPlayerId = game.players.Find(thePlayer => thePlayer.w_w_w_id == this.player.w_w_w_id).id;
        GameStateBase remoteGameState = DecodeGameState(game.data);
        if (remoteGameState == null)
        {
            Debug.Log("PlayReal: resumeGameAsync: remoteGameState is null");
        }

        currentGame = new GameInfos(game, localPlayerId, remoteGameState);
        serverConnection.SubscribePresenceServiceRequest();
        serverConnection.RegisterPresenceRequest(currentGame.GetGameDetails().players.Select(player => player.w_w_w_id).ToList());

        if (OnResumeGame != null)
        {
            EventManager.Instance.QueueEvent(OnResumeGame, currentGame.GetCommandList(), (int)(currentGame.GetLocalPlayerId()));
        }
    }

    public void ResumeGameByIdAsync(string id, string password = "")
    {
        // Searches only the in-progress list from the last status batch.
        StatusReport game = inProgressyGameList.Find(lobbyGame => { return lobbyGame.game_id == Convert.ToInt64(id); });
        resumeGameAsync(game, password);
    }

    public void ResumeGameByNameAsync(string name, string password = "")
    {
        StatusReport game = inProgressyGameList.Find(lobbyGame => { return lobbyGame.configuration.name == name; });
        resumeGameAsync(game, password);
    }

    /// <summary>
    /// Starts the given game as the current one. When that game is already current, its stored
    /// state is carried over, so events merged before the start survive. Presence registration and
    /// the switch request follow before OnStartGame is queued.
    /// </summary>
    public void TriggerStartGame(IGameDetails game)
    {
        int localPlayerId = game.players.Find(player => player.w_w_w_id == GetPlayer().w_w_w_id).id;
        GameStateBase gameState = null;
        if (currentGame != null && (currentGame.GetGameDetails().game_id == game.game_id)) 
        {
            gameState = currentGame.GetGameState();
        }

        currentGame = new GameInfos(game, localPlayerId, gameState);
        serverConnection.SubscribePresenceServiceRequest();
        serverConnection.RegisterPresenceRequest(currentGame.GetGameDetails().players.Select(player => player.w_w_w_id).ToList());

        serverConnection.SwitchedToGameRequest(game.game_id);
        if (OnStartGame != null)
        {
            EventManager.Instance.QueueEvent(OnStartGame, (int)(currentGame.GetLocalPlayerId()));
        }
    }

    public void SetCurrentGame(IGameDetails game) {
        // Tracks the game without a local id or state, so methods that cast the local id throw
        // until a later start or resume replaces it.
        currentGame = new GameInfos(game);
    }

    public StatusReport GetInProgressGameById(long id)
    {
        return inProgressyGameList.Find(lobbyGame => { return lobbyGame.game_id == Convert.ToInt64(id); });
    }

    public void LeaveGameLobby()
    {
        // The server is told only when a game is tracked, but the local game is cleared in every
        // case.
        if (currentGame != null && currentGame.GetGameDetails() != null) serverConnection.LobbyLeaveGameRequest(currentGame.GetGameDetails().game_id);
        currentGame = null;
    }

    public void LeaveLobby(bool intoTheGame = false)
    {
        serverConnection.ExitLobbyRequest();

        // With intoTheGame set, the current game is kept so play can go on after leaving the
        // lobby.
        if (!intoTheGame)
        {
            LeaveGameLobby();
        }
    }

    public void GetFriendList()
    {
        serverConnection.AsyncBuddyListRequest();
    }

    public void GetIgnoredList()
    {
        serverConnection.AsyncIgnoreListRequest();
    }

    private void lobbyEnteredEvent(LobbyEnteredRequest lobbyEnteredRequest)
    {
        if (OnEnterLobby != null)
        {
            EventManager.Instance.QueueEvent(OnEnterLobby);
        }
    }

    /// <summary>
    /// If the creator is listed among the players, this is an invitation: the creator's own client
    /// tracks the game, and every client queues OnInviteGame. Otherwise the game starts at once
    /// with presence, the switch request and OnStartGame. The local variable player hides the field
    /// of the same name.
    /// </summary>
    private void gameCreatedEvent(GameCreatedRequest gameCreatedRequest)
    {
        com.zenmerix.Player player = gameCreatedRequest.details.players.Find(p => p.id == gameCreatedRequest.invited_by);
        if (player != null)
        {
            if (player.w_w_w_id == GetPlayer().w_w_w_id)
            {
                currentGame = new GameInfos(gameCreatedRequest.details, gameCreatedRequest.local_player_id);
            }
            if (OnInviteGame != null)
            {
                EventManager.Instance.QueueEvent(OnInviteGame, (IGameDetails)gameCreatedRequest.details, player);
            }
        }
        else
        {
            currentGame = new GameInfos(gameCreatedRequest.details, gameCreatedRequest.local_player_id);
            serverConnection.SubscribePresenceServiceRequest();
            serverConnection.RegisterPresenceRequest(currentGame.GetGameDetails().players.Select(p => p.w_w_w_id).ToList());
            serverConnection.SwitchedToGameRequest(gameCreatedRequest.game_id);
            if (OnStartGame != null)
            {
                EventManager.Instance.QueueEvent(OnStartGame, (int)(currentGame.GetLocalPlayerId()));
            }
        }
    }

    private void lobbyGameCreatedEvent(LobbyGameCreatedRequest lobbyGameCreatedRequest)
    {
        // The game is tracked without a local id until a start or resume replaces it.
        currentGame = new GameInfos(lobbyGameCreatedRequest.game);
        if (OnCreateGame != null)
        {
            EventManager.Instance.QueueEvent(OnCreateGame, lobbyGameCreatedRequest.game);
        }
    }

    private void lobbyGameListEvent(GameList gameList)
    {
        // The cached list and the list passed to listeners are the same reference.
        lobbyGameList = gameList.games;
        if (OnLobbyGameList != null)
        {
            EventManager.Instance.QueueEvent(OnLobbyGameList, gameList.games);
        }
    }

    private void lobbyNewPlayerEvent(LobbyNewPlayerRequest lobbyNewPlayerRequest)
    {
        if (OnLobbyGameChanged != null)
        {
            EventManager.Instance.QueueEvent(OnLobbyGameChanged, lobbyNewPlayerRequest.game);
        }
    }

    private void lobbyPlayerLeftGameEvent(LobbyPlayerLeftGameRequest lobbyPlayerLeftGameRequest)
    {
        if (OnLobbyGameChanged != null)
        {
            EventManager.Instance.QueueEvent(OnLobbyGameChanged, lobbyPlayerLeftGameRequest.game);
        }
    }

    private void lobbyPlayerListEvent(List<SmallPlayer> players)
    {
        // Replaces the online player cache that getPlayerByFilter searches last.
        onlinePlayers = players;
        if (OnPlayerList != null)
        {
            EventManager.Instance.QueueEvent(OnPlayerList, players);
        }
    }

    private void lobbyJoinDeniedEvent(LobbyJoinDeniedRequest lobbyJoinDeniedRequest)
    {
        if (OnJoinGameKo != null)
        {
            EventManager.Instance.QueueEvent(OnJoinGameKo, lobbyJoinDeniedRequest.cause);
        }
    }
    #endregion
    #region game invitations
    public void AcceptInvitation(long gameId)
    {
        serverConnection.AcceptInvitation(gameId);
    }

    public void DeclineInvitation(long gameId)
    {
        serverConnection.DeclineInvitation(gameId);
    }
    #endregion
    #region API calls
    public void ConnectAPI()
    {
        restApi.Connect();
    }

    /// <summary>
    /// Any tokens count as connected. Only tokens whose scope is not "public" count as
    /// authenticated.
    /// </summary>
    public bool IsAPIConnected()
    {
        return apiTokens != null;
    }

    public bool IsAPIAuthenticated()
    {
        return (apiTokens != null && apiTokens.scope != "public");
    }

    public void CreateAccountAPI(string username, string email, string password, bool newsletter)
    {
        // Passes password before email, the reverse of this method's parameter order.
        restApi.CreateAccount(apiTokens.access_token, username, password, email, newsletter);
    }

    /// <summary>
    /// Adds this game to the stored totals. Example: stored losses 2, wins 3, prestige 40 with a
    /// won game worth 15 gives losses 2, wins 4, prestige 55. ComputeTotalScore then derives the
    /// total. lastScore takes the new totals before the request is sent, whether or not the upload
    /// later succeeds.
    /// </summary>
    public void APISendScore(int prestige, bool won)
    {
        ScoreContext scoreContext = new ScoreContext();
        scoreContext.nbLose = (lastScore != null ? lastScore.nbLose : 0) + (won ? 0 : 1);
        scoreContext.nbWin = (lastScore != null ? lastScore.nbWin : 0) + (won ? 1 : 0);
        scoreContext.prestige = (lastScore != null ? lastScore.prestige : 0) + prestige;
        scoreContext.ComputeTotalScore();

        // The four values go to the leaderboard as a JSON context string, next to the total score
        // itself.
        Hashtable dictionnary = new Hashtable() { { "nbLose", scoreContext.nbLose }, { "nbWin", scoreContext.nbWin }, { "prestige", scoreContext.prestige }, { "totalScore", scoreContext.totalScore } };
        lastScore = scoreContext;
        restApi.PutLeaderboard(apiTokens.access_token, "harald", "global", scoreContext.totalScore, MiniJSON.Json.Serialize(dictionnary));
    }

    public void APIAuthenticate(string username, string password)
    {
        // On success APIAuthenticatedEvent replaces the stored tokens.
        restApi.Authentication(username, password);
    }

    public void APIAddAwards(string[] tags)
    {
        restApi.AddAwards(apiTokens.access_token, tags);
    }

    public void APIGetAwards()
    {
        restApi.GetAwards(apiTokens.access_token);
    }

    public void APIGetLeaderboard(int offset, int limit)
    {
        restApi.GetLeaderboard(apiTokens.access_token, "harald", "global", offset, limit);
    }

    public void APIGetMyLeaderboard()
    {
        restApi.GetMyLeaderboard(apiTokens.access_token, "harald", "global");
    }

    public void APIGetUserLeaderboard(string userId)
    {
        restApi.GetUserLeaderboard(apiTokens.access_token, "harald", userId, "global");
    }

    public void APIMoreGame(MoreGamesFilters moreGamesFilters, int nbCol)
    {
        restApi.MoreGameRequest(apiTokens.access_token, moreGamesFilters, nbCol);
    }

    #endregion API calls

    #region API events
    private void APIConnectedEvent(AuthenticationTokens authenticationTokens)
    {
        // Stores the tokens that make IsAPIConnected true and that every API call reads.
        apiTokens = authenticationTokens;
        if (OnAPIConnect != null)
        {
            EventManager.Instance.QueueEvent(OnAPIConnect);
        }
    }

    private void APIConnectedErrorEvent()
    {
        if (OnAPIConnectError != null)
        {
            EventManager.Instance.QueueEvent(OnAPIConnectError);
        }
    }

    private void APIAuthenticatedEvent(AuthenticationTokens authenticationTokens)
    {
        // Replaces any earlier tokens. Listeners receive only the refresh token.
        apiTokens = authenticationTokens;
        if (OnAPIAuthenticate != null)
        {
            EventManager.Instance.QueueEvent(OnAPIAuthenticate, authenticationTokens.refresh_token);
        }
    }

    private void APIAuthenticatedErrorEvent(string error)
    {
        if (OnAPIAuthenticateError != null)
        {
            EventManager.Instance.QueueEvent(OnAPIAuthenticateError);
        }
    }
    
    public void APIAccountCreatedEvent(RentaBex.Common.Plugin.Domain.ApiResponseUser dataUser)
    {
        if (OnAPIAccountCreateOk != null)
        {
            EventManager.Instance.QueueEvent(OnAPIAccountCreateOk);
        }
    }
    
    public void APIAccountCreationErrorEvent(string error)
    {
        if (OnAPIAccountCreateKo != null)
        {
            EventManager.Instance.QueueEvent(OnAPIAccountCreateKo, error);
        }
    }

    public void APIAwardsEvent(List<RentaBex.CrossPromo.Plugin.Domain.Achievement> awards)
    {
        if (OnAcheivementsReceived != null)
        {
            EventManager.Instance.QueueEvent(OnAcheivementsReceived, awards);
        }
    }

    public void APILeaderboardEvent(Leaderboard leaderboard)
    {
        if (OnLeaderboardReceived != null)
        {
            EventManager.Instance.QueueEvent(OnLeaderboardReceived, leaderboard);
        }
    }
    
    /// <summary>
    /// Parses the context string back into the running totals that APISendScore builds on. A parse
    /// failure leaves them null. A total that differs from the board score is only logged.
    /// Listeners get the parsed totals, possibly null, and the rank.
    /// </summary>
    public void APIMyLeaderboardEvent(LeaderboardPlayer myleaderboard)
    {
        Debug.Log("APIMyLeaderboardEvent: score: " + myleaderboard.score + " context: " + myleaderboard.context);
        try
        {
            lastScore = JsonUtility.FromJson<ScoreContext>(myleaderboard.context);
        }
        catch (Exception)
        {
            lastScore = null;
        }
        if (lastScore == null)
        {
            Debug.LogWarning("APIMyLeaderboardEvent: lastScore is null!");
        } else if (lastScore.totalScore != myleaderboard.score)
        {
            Debug.LogWarning("APIMyLeaderboardEvent: context score mismatch!");
        }

        if (OnMyLeaderboardReceived != null)
        {
            EventManager.Instance.QueueEvent(OnMyLeaderboardReceived, lastScore, myleaderboard.rank);
        }
    }
    
    public void APIUserLeaderboardEvent(LeaderboardPlayer userleaderboard)
    {
        if (OnUserLeaderboardReceived != null)
        {
            EventManager.Instance.QueueEvent(OnUserLeaderboardReceived, userleaderboard);
        }
    }

    public void APICrossPromoEvent(GroupProduct groupProduct)
    {
        if (OnCrossPromo != null)
        {
            EventManager.Instance.QueueEvent(OnCrossPromo, groupProduct);
        }
    }

	#endregion NETWORK EVENTS


    #region Public event
    /// <summary>
    /// Every public event in this class is raised through EventManager.Instance.QueueEvent, never
    /// invoked directly, and only when at least one listener is subscribed.
    /// </summary>
    public event Action OnConnect;
    public event Action OnReconnect;
    public event Action OnReconnectError;
    /// <summary>
    /// True when the server reported a duplicate session, and false for an ordinary disconnect.
    /// </summary>
    public event Action<bool> OnDisconnect;
    public event Action OnAuthenticate;
    public event Action OnAuthenticationError;
    public event Action OnEnterLobby;
    public event Action OnStatsUpdated;

    public event Action<List<GameDetails>> OnLobbyGameList;
    public event Action<List<StatusReport>> OnInProgressStatusReport;
    public event Action<List<SmallPlayer>> OnPlayerList;
    public event Action<List<com.zenmerix.Player>> OnFriendList;
    public event Action<List<com.zenmerix.Player>> OnIgnoreList;
    public event Action<com.zenmerix.Player> OnFriendAdded;
    public event Action<AsyncBuddy> OnFriendRemoved;
    public event Action<StatusReport> OnStatusReport;

    public event Action<List<ChatHistoryEntry>> OnChatHistoryRetrieved;
    public event Action<ClientChatRequest> OnChatMessage;

    /// <summary>
    /// actionRequiredEvent queues itself again while this has no subscriber.
    /// </summary>
    public event Action<CommandList, PlayerTurnInfos> OnActionRequired;

    public event Action<CommandList> OnResetState;

    public event Action<int, e_EmoteType> OnEmote;
	public event Action<float, float> OnTarget;

    public event Action<int, e_ReplacedBy> OnPlayerReplaced;

    public event Action<int, e_Presence> OnPlayerPresenceUpdated;

    public event Action<bool> OnGameOver;

    public event Action<GameDetails> OnLobbyGameChanged;
    public event Action<GameDetails> OnCreateGame;
    /// <summary>
    /// Raised both for invitations found in status batches and for games created by invitation.
    /// </summary>
    public event Action<IGameDetails, com.zenmerix.Player> OnInviteGame;
    public event Action<int> OnStartGame;
    public event Action<LobbyJoinDeniedRequest.JoinError> OnJoinGameKo;
    public event Action<CommandList, int> OnResumeGame;

    public event Action OnAPIConnect;
    public event Action OnAPIConnectError;
    public event Action<string> OnAPIAuthenticate;
    public event Action OnAPIAuthenticateError;
    public event Action OnAPIAccountCreateOk;
    public event Action<string> OnAPIAccountCreateKo;
    public event Action<List<RentaBex.CrossPromo.Plugin.Domain.Achievement>> OnAcheivementsReceived;
    public event Action<Leaderboard> OnLeaderboardReceived;
    public event Action<ScoreContext, int> OnMyLeaderboardReceived;
    public event Action<LeaderboardPlayer> OnUserLeaderboardReceived;
    public event Action<GroupProduct> OnCrossPromo;
    #endregion

    /// <summary>
    /// Drops only the REST tokens. The game server connection is left open, and DisconnectAsync is
    /// what closes it.
    /// </summary>
    public void Disconnect()
    {
        apiTokens = null;
    }
}
