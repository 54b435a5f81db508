// Stand-in for the online SDK's game-server connection: every instance talks to one in-memory server (ServerConnection.Server.cs).
using System;
using System.Collections.Generic;
using System.IO;
using com.zenmerix.@async;
using com.zenmerix.game.push;
using ProtoBuf.Meta;
using RentaBex.Common.Plugin.Domain.Data;

namespace RentaBex.Common.Plugin.Network
{
    public partial class ServerConnection
    {
        public ServerConnection(NetworkParameters parameters)
        {
        }

        public bool LogPacketEnabled { get; set; }
        public bool LogAllBytesEnabled { get; set; }
        public ConnectionState ConnectionState { get; private set; } = ConnectionState.DISCONNECTED;

        /// <summary>The model that writes and reads game states and multicast data (the project hands its own on).</summary>
        public TypeModel GameDataModel { get; set; }

        public event Action ConnectedToServerEvent;
        public event Action ReconnectedToServerEvent;
        public event Action CantReconnectToServerEvent;
        public event Action<bool> DisconnectedFromServerEvent;
        public event Action<AsyncConnectedRequest> AsyncConnectedEvent;
        public event Action<AsyncConnectionErrorRequest> AsyncConnectionErrorEvent;
        public event Action<ErrorRequest> ErrorEvent;
        public event Action<LobbyEnteredRequest> LobbyEnteredEvent;
        public event Action<GameList> LobbyGameListEvent;
        public event Action<List<SmallPlayer>> LobbyPlayerListEvent;
        public event Action<LobbyGameCreatedRequest> LobbyGameCreatedEvent;
        public event Action<LobbyNewPlayerRequest> LobbyNewPlayerEvent;
        public event Action<LobbyPlayerLeftGameRequest> LobbyPlayerLeftGameEvent;
        public event Action<LobbyJoinDeniedRequest> LobbyJoinDeniedEvent;
        public event Action<GameCreatedRequest> GameCreatedEvent;
        public event Action<ActionRequiredRequest> ActionRequiredEvent;
        public event Action<ActionCommitedRequest> ActionCommitedEvent;
        public event Action<PlayerTimeoutRequest> PlayerTimeoutEvent;
        public event Action<PlayerReplacedRequest> PlayerReplacedEvent;
        public event Action<PlayerPresenceUpdateRequest> PlayerPresenceUpdatedEvent;
        public event Action<ClientDataRequest> ClientDataEvent;
        public event Action<GameOutcomeRequest> GameOutcomeEvent;
        public event Action<GameAbortedRequest> GameAbortedEvent;
        public event Action<StatusReport> GameStatusReportEvent;
        public event Action<List<StatusReport>> GameStatusReportAllEvent;
        public event Action<ServerStatisticsRequest> ServerStatisticsEvent;
        public event Action<ClientChatRequest> ClientChatEvent;
        public event Action<ClientChatHistoryRequest> ClientChatHistoryEvent;
        public event Action<AsyncBuddyListContentRequest> AsyncBuddyListContentEvent;
        public event Action<AsyncBuddyAddedRequest> AsyncBuddyAddedEvent;
        public event Action<AsyncBuddyRemovedRequest> AsyncBuddyRemovedEvent;
        public event Action<AsyncIgnoreListContentRequest> AsyncIgnoreListContentEvent;

        /// <summary>The bytes GameDataModel writes for data; null for null.</summary>
        public byte[] SeralizeData(object data)
        {
            if (data == null)
            {
                return null;
            }
            if (GameDataModel == null)
            {
                throw new InvalidOperationException("ServerConnection.GameDataModel is not set.");
            }
            using (MemoryStream stream = new MemoryStream())
            {
                GameDataModel.Serialize(stream, data);
                return stream.ToArray();
            }
        }

        public void Connect()
        {
            Call(ServeConnect);
        }

        public void Reconnect()
        {
            Call(ServeReconnect);
        }

        /// <summary>Drops the connection; DisconnectedFromServerEvent(false) follows.</summary>
        public void Disconnect()
        {
            Call(() => ServeDisconnect(true));
        }

        /// <summary>Drops the connection without an event.</summary>
        public void CloseConnection()
        {
            Call(() => ServeDisconnect(false));
        }

        public void AuthenticateUser(string login, string password, Session session, Devices.Type deviceType, byte[] deviceId)
        {
            Call(() => ServeAuthenticate(login, session));
        }

        /// <summary>Signs in as the web API user whose user-scope access token this is.</summary>
        public void AuthenticateUserByToken(string accessToken, Session session, Devices.Type deviceType, byte[] deviceId)
        {
            Call(() => ServeAuthenticateByToken(accessToken, session));
        }

        public void EnterLobbyRequest()
        {
            Call(ServeEnterLobby);
        }

        public void ExitLobbyRequest()
        {
            Call(ServeExitLobby);
        }

        public void CreateOnlineGame<T>(GameConfiguration configuration, string password, T state)
        {
            byte[] bytes = SeralizeData(state);
            Call(() => ServeCreateGame(configuration, password, null, bytes));
        }

        /// <summary>invitedIds are w_w_w_ids.</summary>
        public void CreateInvitationGame<T>(GameConfiguration configuration, List<int> invitedIds, T state)
        {
            byte[] bytes = SeralizeData(state);
            Call(() => ServeCreateGame(configuration, null, invitedIds ?? new List<int>(), bytes));
        }

        public void AcceptInvitation(long gameId)
        {
            Call(() => ServeAnswerInvitation(gameId, true));
        }

        public void DeclineInvitation(long gameId)
        {
            Call(() => ServeAnswerInvitation(gameId, false));
        }

        public void LobbyJoinGameRequest(long gameId, string password, object data)
        {
            Call(() => ServeJoin(gameId, password));
        }

        public void LobbyLeaveGameRequest(long gameId)
        {
            Call(() => ServeLeaveWaitingGame(gameId));
        }

        /// <summary>playerId: the committing seat; nextPlayerIds: seats in playing order, the first one plays next.</summary>
        public void CommitAction<T>(long gameId, int playerId, List<int> nextPlayerIds, T state)
        {
            byte[] bytes = SeralizeData(state);
            Call(() => ServeCommit(gameId, nextPlayerIds, bytes));
        }

        /// <summary>playerIds are seats (1-based).</summary>
        public void MultiCastDataRequest<T>(long gameId, List<int> playerIds, T data)
        {
            byte[] bytes = SeralizeData(data);
            Call(() => ServeMulticast(gameId, playerIds ?? new List<int>(), bytes));
        }

        public void GameOverRequest<T>(long gameId, List<Tuple<int, int>> ranks, T state, bool final)
        {
            byte[] bytes = SeralizeData(state);
            Call(() => ServeGameOver(gameId, bytes));
        }

        public void GameForfeitRequest(long gameId)
        {
            Call(() => ServeForfeit(gameId));
        }

        public void WhatsNewPussycat()
        {
            Call(ServeStatusReportAll);
        }

        public void WhatsNewPussycat(long gameId)
        {
            Call(() => ServeStatusReport(gameId));
        }

        public void SwitchedToGameRequest()
        {
            Call(() => ServeSwitchedTo(null));
        }

        public void SwitchedToGameRequest(long gameId)
        {
            Call(() => ServeSwitchedTo(gameId));
        }

        public void LeaveSyncGameRequest(long gameId)
        {
            Call(() => ServeLeaveSync(gameId));
        }

        /// <summary>Back in the game, as SwitchedToGameRequest(gameId) opens it.</summary>
        public void ResumeSyncGameRequest(long gameId)
        {
            Call(() => ServeResumeSync(gameId));
        }

        public void MultiCastChatRequest(string text)
        {
            Call(() => ServeChat(text));
        }

        public void GetChatHistoryRequest()
        {
            Call(ServeChatHistory);
        }

        public void AddBuddy(int playerId)
        {
            Call(() => ServeBuddy(playerId, true));
        }

        public void RemoveBuddy(int playerId)
        {
            Call(() => ServeBuddy(playerId, false));
        }

        public void AsyncBuddyListRequest()
        {
            Call(ServeBuddyList);
        }

        public void AddToIgnore(int playerId)
        {
            Call(() => ServeIgnore(playerId, true));
        }

        public void RemoveFromIgnore(int playerId)
        {
            Call(() => ServeIgnore(playerId, false));
        }

        public void AsyncIgnoreListRequest()
        {
            Call(ServeIgnoreList);
        }

        public void AskServerStatisticsRequest(bool realtime)
        {
            Call(ServeStatistics);
        }

        public void SubscribePresenceServiceRequest()
        {
            Call(() => m_presenceSubscribed = true);
        }

        /// <summary>playerIds are w_w_w_ids; their presence in the games shared with this player follows.</summary>
        public void RegisterPresenceRequest(List<int> playerIds)
        {
            Call(() => ServeRegisterPresence(playerIds ?? new List<int>()));
        }
    }
}
