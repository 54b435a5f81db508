// Stand-in for the game's server: the one in-memory server that every ServerConnection in the process talks to.
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmerix;
using ZPlayer = com.zenmerix.Player;
using com.zenmerix.@async;

namespace RentaBex.Common.Plugin.Network
{
    public partial class ServerConnection
    {
        private class Account
        {
            public int Id;
            public string Name;
            public int NbGames;
            public readonly List<int> Buddies = new List<int>();
            public readonly List<int> Ignores = new List<int>();
        }

        private class Seat
        {
            public Account Account;
            public int Number;
            public bool Confirmed;
        }

        private class Game
        {
            public long Id;
            public GameConfiguration Config;
            public string Password;
            public bool Invitation;
            public readonly List<Seat> Seats = new List<Seat>();
            public GameStatus Status;
            public byte[] InitialState;
            public byte[] State;
            public List<int> NextPlayers = new List<int>();
            public int TurnIndex;

            public bool Active
            {
                get { return Status == GameStatus.WAITING || Status == GameStatus.IN_PROGRESS; }
            }
        }

        private const int ChatHistorySize = 100;
        private const int DefaultAvatarId = 1;
        private static readonly object s_sync = new object();
        private static readonly List<ServerConnection> s_connections = new List<ServerConnection>();
        private static readonly Dictionary<int, Account> s_accounts = new Dictionary<int, Account>();
        private static readonly List<Game> s_games = new List<Game>();
        private static readonly List<ChatHistoryEntry> s_chat = new List<ChatHistoryEntry>();
        private static long s_nextGameId = 1;
        private static long s_nextSessionId = 1;

        private static readonly Queue<Action> s_outbox = new Queue<Action>();

        private Account m_account;
        private Account m_lastAccount;
        private Session m_session;
        private bool m_inLobby;
        private long? m_switchedGameId;
        private bool m_presenceSubscribed;
        private HashSet<int> m_presenceIds = new HashSet<int>();

        /// <summary>Starts the server (and the web services' store) from nothing: no accounts, games, chat or connections.</summary>
        public static void ResetServer()
        {
            lock (s_sync)
            {
                foreach (ServerConnection c in s_connections)
                {
                    c.ConnectionState = ConnectionState.DISCONNECTED;
                    c.m_account = null;
                    c.m_lastAccount = null;
                    c.m_session = null;
                    c.m_inLobby = false;
                    c.m_switchedGameId = null;
                    c.m_presenceSubscribed = false;
                    c.m_presenceIds = new HashSet<int>();
                }
                s_connections.Clear();
                s_accounts.Clear();
                s_games.Clear();
                s_chat.Clear();
                s_nextGameId = 1;
                s_nextSessionId = 1;
                s_outbox.Clear();
            }
            RestAPI.ResetServer();
        }

        static ServerConnection()
        {
            UnityEngine.Engine.BeforeUpdate += Deliver;
        }

        // Each call changes the server under the lock and posts its answers; as over a network, they
        // reach the connections' events on a later frame, never inside the call.
        private static void Call(Action serve)
        {
            lock (s_sync)
            {
                serve();
            }
        }

        private static void Post(Action deliver)
        {
            s_outbox.Enqueue(deliver);
        }

        /// <summary>Once a frame: delivers, in order, what was posted before; answers to calls made meanwhile come a frame later.</summary>
        private static void Deliver()
        {
            Action[] batch;
            lock (s_sync)
            {
                batch = s_outbox.ToArray();
                s_outbox.Clear();
            }
            foreach (Action deliver in batch)
            {
                deliver();
            }
        }

        private void Error(ErrorCode code)
        {
            ErrorRequest request = new ErrorRequest { code = code };
            Post(() => ErrorEvent?.Invoke(request));
        }

        private bool RequireAccount()
        {
            if (m_account == null)
            {
                Error(ErrorCode.NOT_AUTHENTICATED);
                return false;
            }
            return true;
        }

        private static Account AccountFor(int id)
        {
            Account account;
            if (!s_accounts.TryGetValue(id, out account))
            {
                string name;
                if (!OnlineAccounts.TryGetName(id, out name))
                {
                    return null;
                }
                account = new Account { Id = id, Name = name };
                s_accounts[id] = account;
            }
            return account;
        }

        private static IEnumerable<ServerConnection> ConnectionsOf(Account account)
        {
            return s_connections.Where(c => c.m_account == account && c.ConnectionState == ConnectionState.AUTHENTICATED).ToList();
        }

        private static IEnumerable<ServerConnection> LobbyMembers()
        {
            return s_connections.Where(c => c.m_inLobby && c.m_account != null && c.ConnectionState == ConnectionState.AUTHENTICATED).ToList();
        }

        private static bool IsOnline(Account account)
        {
            return ConnectionsOf(account).Any();
        }

        private static Game FindGame(long gameId)
        {
            return s_games.Find(g => g.Id == gameId);
        }

        private static Seat SeatOf(Game game, Account account)
        {
            return game == null || account == null ? null : game.Seats.Find(s => s.Account == account);
        }

        /// <summary>No player chooses an avatar here: each has the default one.</summary>
        private static ZPlayer BuildPlayer(Account account, int seat)
        {
            Avatar avatar = new Avatar { id = DefaultAvatarId, image = string.Empty };
            return new ZPlayer { id = seat, w_w_w_id = account.Id, name = account.Name, is_bot = false, is_active = IsOnline(account), karma = 0, nb_games = account.NbGames, avatar = avatar };
        }

        private static List<ZPlayer> BuildPlayers(Game game)
        {
            return game.Seats.Select(s => BuildPlayer(s.Account, s.Number)).ToList();
        }

        private static GameConfiguration Copy(GameConfiguration c)
        {
            return new GameConfiguration { name = c.name, rated = c.rated, min_players = c.min_players, max_players = c.max_players, first_player = c.first_player, game_mode = c.game_mode, timeout = c.timeout, min_karma = c.min_karma, @private = c.@private };
        }

        private static GameDetails BuildDetails(Game game)
        {
            return new GameDetails { game_id = game.Id, configuration = Copy(game.Config), players = BuildPlayers(game), data = game.State };
        }

        private static StatusReport BuildReport(Game game)
        {
            InvitationDetails invitation = new InvitationDetails { invited_by = 1 };
            invitation.confirmation = game.Seats.Where(s => s.Confirmed).Select(s => new InvitationDetails.Confirmation { player_id = s.Number }).ToList();
            return new StatusReport { game_id = game.Id, configuration = Copy(game.Config), players = BuildPlayers(game), status = game.Status, data = game.State, summary_data = game.InitialState, invitation = invitation };
        }

        private static GameList BuildGameList()
        {
            return new GameList { games = s_games.Where(g => !g.Invitation && g.Status == GameStatus.WAITING).Select(BuildDetails).ToList() };
        }

        private static List<SmallPlayer> BuildLobbyPlayers()
        {
            return LobbyMembers().Select(c => c.m_account).Distinct().Select(a => new SmallPlayer { w_w_w_id = a.Id, name = a.Name, karma = 0, nb_games = a.NbGames }).ToList();
        }

        private static void PushLobbyGames()
        {
            foreach (ServerConnection c in LobbyMembers())
            {
                GameList list = BuildGameList();
                Post(() => c.LobbyGameListEvent?.Invoke(list));
            }
        }

        private static void PushLobbyPlayers(ServerConnection except)
        {
            foreach (ServerConnection c in LobbyMembers().Where(m => m != except))
            {
                List<SmallPlayer> players = BuildLobbyPlayers();
                Post(() => c.LobbyPlayerListEvent?.Invoke(players));
            }
        }

        private static void PostToSeats(Game game, Func<Seat, bool> which, Action<ServerConnection, Seat> post)
        {
            foreach (Seat seat in game.Seats.Where(which).ToList())
            {
                foreach (ServerConnection c in ConnectionsOf(seat.Account))
                {
                    post(c, seat);
                }
            }
        }

        private static ActionRequiredRequest BuildActionRequired(Game game)
        {
            long clock = game.Config.timeout * 1000L;
            return new ActionRequiredRequest { game_id = game.Id, players = BuildPlayers(game), next_player_ids = game.NextPlayers.ToList(), state = game.State, player_clock = new StatusReport.PlayerClock { duration = clock, remaining = clock } };
        }

        /// <summary>To the next seat's connections that have the game open (only that one, when given); a player opens it with SwitchedToGameRequest.</summary>
        private static void SendActionRequired(Game game, ServerConnection only)
        {
            if (game.Status != GameStatus.IN_PROGRESS || game.NextPlayers.Count == 0)
            {
                return;
            }
            int next = game.NextPlayers[0];
            PostToSeats(game, s => s.Number == next, (c, seat) =>
            {
                if ((only == null || only == c) && c.m_switchedGameId == game.Id)
                {
                    ActionRequiredRequest request = BuildActionRequired(game);
                    Post(() => c.ActionRequiredEvent?.Invoke(request));
                }
            });
        }

        private static void StartGame(Game game)
        {
            int count = game.Seats.Count;
            int first = game.Config.first_player >= 1 && game.Config.first_player <= count ? game.Config.first_player : 1;
            game.Status = GameStatus.IN_PROGRESS;
            game.TurnIndex = 0;
            game.NextPlayers = Enumerable.Range(0, count).Select(i => (first - 1 + i) % count + 1).ToList();
            PostToSeats(game, s => true, (c, seat) =>
            {
                GameCreatedRequest request = new GameCreatedRequest { game_id = game.Id, details = BuildDetails(game), invited_by = 0, local_player_id = seat.Number };
                Post(() => c.GameCreatedEvent?.Invoke(request));
            });
            if (!game.Invitation)
            {
                PushLobbyGames();
            }
        }

        private static void Abort(Game game, Account by)
        {
            bool listed = !game.Invitation && game.Status == GameStatus.WAITING;
            game.Status = GameStatus.ABORTED;
            PostToSeats(game, s => s.Account != by, (c, seat) =>
            {
                GameAbortedRequest request = new GameAbortedRequest { game_id = game.Id };
                Post(() => c.GameAbortedEvent?.Invoke(request));
            });
            if (listed)
            {
                PushLobbyGames();
            }
        }

        private static PlayerPresenceUpdateRequest BuildPresence(Game game, HashSet<int> ids)
        {
            PlayerPresenceUpdateRequest request = new PlayerPresenceUpdateRequest { game_id = game.Id };
            foreach (Seat seat in game.Seats.Where(s => ids.Contains(s.Account.Id)))
            {
                List<ServerConnection> online = ConnectionsOf(seat.Account).ToList();
                if (online.Count == 0)
                {
                    request.absent.Add(seat.Number);
                    continue;
                }
                request.present.Add(seat.Number);
                if (online.Any(c => c.m_switchedGameId == game.Id))
                {
                    request.in_game.Add(seat.Number);
                }
            }
            return request;
        }

        /// <summary>Presence of the registered players in the games this connection shares with them (only those also holding about, when given).</summary>
        private void SendPresence(Account about)
        {
            if (!m_presenceSubscribed || m_account == null)
            {
                return;
            }
            foreach (Game game in s_games.Where(g => g.Active && SeatOf(g, m_account) != null))
            {
                if (about != null && SeatOf(game, about) == null)
                {
                    continue;
                }
                if (!game.Seats.Any(s => m_presenceIds.Contains(s.Account.Id)))
                {
                    continue;
                }
                PlayerPresenceUpdateRequest request = BuildPresence(game, m_presenceIds);
                Post(() => PlayerPresenceUpdatedEvent?.Invoke(request));
            }
        }

        private static void NotifyPresence(Account changed)
        {
            foreach (ServerConnection c in s_connections.Where(c => c.m_account != null && c.m_presenceIds.Contains(changed.Id)).ToList())
            {
                c.SendPresence(changed);
            }
        }

        private void ServeConnect()
        {
            if (!s_connections.Contains(this))
            {
                s_connections.Add(this);
            }
            if (ConnectionState == ConnectionState.DISCONNECTED)
            {
                ConnectionState = ConnectionState.CONNECTED;
            }
            Post(() => ConnectedToServerEvent?.Invoke());
        }

        private void ServeReconnect()
        {
            if (!s_connections.Contains(this))
            {
                s_connections.Add(this);
            }
            Account previous = m_account ?? m_lastAccount;
            if (previous != null && ConnectionsOf(previous).Any(c => c != this))
            {
                m_account = null;
                m_lastAccount = null;
                ConnectionState = ConnectionState.DISCONNECTED;
                Post(() => CantReconnectToServerEvent?.Invoke());
                return;
            }
            m_account = previous;
            ConnectionState = previous != null ? ConnectionState.AUTHENTICATED : ConnectionState.CONNECTED;
            Post(() => ReconnectedToServerEvent?.Invoke());
            if (previous != null)
            {
                NotifyPresence(previous);
            }
        }

        private void ServeDisconnect(bool raise)
        {
            if (ConnectionState == ConnectionState.DISCONNECTED)
            {
                return;
            }
            Account previous = m_account;
            bool wasInLobby = m_inLobby;
            m_account = null;
            m_inLobby = false;
            m_switchedGameId = null;
            ConnectionState = ConnectionState.DISCONNECTED;
            if (raise)
            {
                Post(() => DisconnectedFromServerEvent?.Invoke(false));
            }
            if (previous != null)
            {
                NotifyPresence(previous);
            }
            if (wasInLobby)
            {
                PushLobbyPlayers(this);
            }
        }

        private void ServeAuthenticate(string login, Session session)
        {
            if (ConnectionState == ConnectionState.DISCONNECTED || string.IsNullOrEmpty(login))
            {
                RefuseAuthentication();
                return;
            }
            SignIn(AccountFor(OnlineAccounts.IdFor(login)), session);
        }

        private void ServeAuthenticateByToken(string accessToken, Session session)
        {
            int userId;
            if (ConnectionState == ConnectionState.DISCONNECTED || !OnlineAccounts.TryGetUserByToken(accessToken, out userId))
            {
                RefuseAuthentication();
                return;
            }
            SignIn(AccountFor(userId), session);
        }

        private void RefuseAuthentication()
        {
            if (ConnectionState != ConnectionState.DISCONNECTED)
            {
                ConnectionState = m_account != null ? ConnectionState.AUTHENTICATED : ConnectionState.CONNECTED;
            }
            AsyncConnectionErrorRequest request = new AsyncConnectionErrorRequest { error = AsyncConnectionErrorRequest.ConnectionError.INVALID_CREDENTIALS };
            Post(() => AsyncConnectionErrorEvent?.Invoke(request));
        }

        private void SignIn(Account account, Session session)
        {
            ConnectionState = ConnectionState.AWAITING_AUTHENTICATION;
            foreach (ServerConnection other in ConnectionsOf(account).Where(c => c != this))
            {
                other.m_account = null;
                other.m_lastAccount = null;
                other.m_inLobby = false;
                other.m_switchedGameId = null;
                other.ConnectionState = ConnectionState.CONNECTED;
                other.Error(ErrorCode.DUPLICATE_SESSION);
            }
            m_account = account;
            m_lastAccount = account;
            m_session = session != null && session.player_id == account.Id ? session : new Session { id = s_nextSessionId++, player_id = account.Id };
            ConnectionState = ConnectionState.AUTHENTICATED;
            AsyncConnectedRequest request = new AsyncConnectedRequest { player = BuildPlayer(account, 0), session = new Session { id = m_session.id, player_id = m_session.player_id } };
            Post(() => AsyncConnectedEvent?.Invoke(request));
            NotifyPresence(account);
        }

        private void ServeEnterLobby()
        {
            if (!RequireAccount())
            {
                return;
            }
            m_inLobby = true;
            GameList games = BuildGameList();
            List<SmallPlayer> players = BuildLobbyPlayers();
            Post(() => LobbyEnteredEvent?.Invoke(new LobbyEnteredRequest()));
            Post(() => LobbyGameListEvent?.Invoke(games));
            Post(() => LobbyPlayerListEvent?.Invoke(players));
            PushLobbyPlayers(this);
        }

        private void ServeExitLobby()
        {
            if (!m_inLobby)
            {
                return;
            }
            m_inLobby = false;
            PushLobbyPlayers(this);
        }

        private void ServeCreateGame(GameConfiguration configuration, string password, List<int> invitedIds, byte[] state)
        {
            if (!RequireAccount())
            {
                return;
            }
            Game game = new Game { Id = s_nextGameId++, Config = Copy(configuration ?? new GameConfiguration()), Password = password ?? string.Empty, Invitation = invitedIds != null, Status = GameStatus.WAITING, InitialState = state, State = state };
            game.Seats.Add(new Seat { Account = m_account, Number = 1, Confirmed = true });
            s_games.Add(game);
            if (!game.Invitation)
            {
                GameDetails details = BuildDetails(game);
                Post(() => LobbyGameCreatedEvent?.Invoke(new LobbyGameCreatedRequest { game = details }));
                if (game.Seats.Count >= game.Config.max_players)
                {
                    StartGame(game);
                }
                else
                {
                    PushLobbyGames();
                }
                return;
            }
            foreach (int id in invitedIds.Distinct())
            {
                Account invited = AccountFor(id);
                if (invited != null && SeatOf(game, invited) == null)
                {
                    game.Seats.Add(new Seat { Account = invited, Number = game.Seats.Count + 1, Confirmed = false });
                }
            }
            PostToSeats(game, s => true, (c, seat) =>
            {
                GameCreatedRequest request = new GameCreatedRequest { game_id = game.Id, details = BuildDetails(game), invited_by = 1, local_player_id = seat.Number };
                Post(() => c.GameCreatedEvent?.Invoke(request));
            });
            StartIfConfirmed(game);
        }

        private static void StartIfConfirmed(Game game)
        {
            if (game.Seats.All(s => s.Confirmed) && game.Seats.Count >= Math.Max(2, game.Config.min_players))
            {
                StartGame(game);
            }
        }

        private void ServeAnswerInvitation(long gameId, bool accept)
        {
            if (!RequireAccount())
            {
                return;
            }
            Game game = FindGame(gameId);
            Seat seat = SeatOf(game, m_account);
            if (seat == null || !game.Invitation || game.Status != GameStatus.WAITING)
            {
                Error(ErrorCode.UNKNOWN_GAME);
                return;
            }
            if (!accept)
            {
                Abort(game, m_account);
                return;
            }
            seat.Confirmed = true;
            PostToSeats(game, s => true, (c, s) =>
            {
                LobbyNewPlayerRequest request = new LobbyNewPlayerRequest { game = BuildDetails(game) };
                Post(() => c.LobbyNewPlayerEvent?.Invoke(request));
            });
            StartIfConfirmed(game);
        }

        private void ServeJoin(long gameId, string password)
        {
            if (!RequireAccount())
            {
                return;
            }
            Game game = FindGame(gameId);
            LobbyJoinDeniedRequest.JoinError? denied = null;
            if (game == null || game.Invitation || game.Status != GameStatus.WAITING)
            {
                denied = LobbyJoinDeniedRequest.JoinError.UnknownGame;
            }
            else if (s_games.Any(g => !g.Invitation && g.Status == GameStatus.WAITING && SeatOf(g, m_account) != null))
            {
                denied = LobbyJoinDeniedRequest.JoinError.AnotherRegisteredGame;
            }
            else if (!string.IsNullOrEmpty(game.Password) && password != game.Password)
            {
                denied = LobbyJoinDeniedRequest.JoinError.WrongPassword;
            }
            else if (game.Seats.Count >= game.Config.max_players)
            {
                denied = LobbyJoinDeniedRequest.JoinError.GameFull;
            }
            if (denied != null)
            {
                LobbyJoinDeniedRequest request = new LobbyJoinDeniedRequest { game_id = gameId, cause = denied.Value };
                Post(() => LobbyJoinDeniedEvent?.Invoke(request));
                return;
            }
            game.Seats.Add(new Seat { Account = m_account, Number = game.Seats.Count + 1, Confirmed = true });
            PostToSeats(game, s => true, (c, seat) =>
            {
                LobbyNewPlayerRequest request = new LobbyNewPlayerRequest { game = BuildDetails(game) };
                Post(() => c.LobbyNewPlayerEvent?.Invoke(request));
            });
            if (game.Seats.Count >= game.Config.max_players)
            {
                StartGame(game);
            }
            else
            {
                PushLobbyGames();
            }
        }

        private void ServeLeaveWaitingGame(long gameId)
        {
            if (!RequireAccount())
            {
                return;
            }
            Game game = FindGame(gameId);
            Seat seat = SeatOf(game, m_account);
            if (seat == null || game.Status != GameStatus.WAITING)
            {
                return;
            }
            if (game.Invitation)
            {
                Abort(game, m_account);
                return;
            }
            game.Seats.Remove(seat);
            for (int i = 0; i < game.Seats.Count; i++)
            {
                game.Seats[i].Number = i + 1;
            }
            if (game.Seats.Count == 0)
            {
                game.Status = GameStatus.ABORTED;
            }
            GameDetails details = BuildDetails(game);
            Post(() => LobbyPlayerLeftGameEvent?.Invoke(new LobbyPlayerLeftGameRequest { game = details, reason = LobbyPlayerLeftGameRequest.Reasons.LEFT }));
            PostToSeats(game, s => true, (c, s) =>
            {
                LobbyPlayerLeftGameRequest request = new LobbyPlayerLeftGameRequest { game = BuildDetails(game), reason = LobbyPlayerLeftGameRequest.Reasons.LEFT };
                Post(() => c.LobbyPlayerLeftGameEvent?.Invoke(request));
            });
            PushLobbyGames();
        }

        private bool TryPlayingSeat(long gameId, out Game game, out Seat seat)
        {
            game = FindGame(gameId);
            seat = SeatOf(game, m_account);
            if (game == null)
            {
                Error(ErrorCode.UNKNOWN_GAME);
                return false;
            }
            if (seat == null)
            {
                Error(ErrorCode.NOT_IN_GAME);
                return false;
            }
            return true;
        }

        private void ServeCommit(long gameId, List<int> nextPlayerIds, byte[] state)
        {
            Game game;
            Seat seat;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out seat))
            {
                return;
            }
            if (game.Status != GameStatus.IN_PROGRESS)
            {
                Error(ErrorCode.UNKNOWN_GAME);
                return;
            }
            game.State = state;
            game.TurnIndex++;
            game.NextPlayers = nextPlayerIds != null ? nextPlayerIds.ToList() : new List<int>();
            ActionCommitedRequest committed = new ActionCommitedRequest { game_id = game.Id, turn_index = game.TurnIndex };
            Post(() => ActionCommitedEvent?.Invoke(committed));
            SendActionRequired(game, null);
        }

        private void ServeMulticast(long gameId, List<int> seats, byte[] data)
        {
            Game game;
            Seat sender;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out sender))
            {
                return;
            }
            PostToSeats(game, s => seats.Contains(s.Number), (c, seat) =>
            {
                ClientDataRequest request = new ClientDataRequest { game_id = game.Id, sender = BuildPlayer(sender.Account, sender.Number), data = data };
                Post(() => c.ClientDataEvent?.Invoke(request));
            });
        }

        private void ServeGameOver(long gameId, byte[] state)
        {
            Game game;
            Seat seat;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out seat))
            {
                return;
            }
            if (game.Status == GameStatus.FINISHED)
            {
                GameOutcomeRequest again = new GameOutcomeRequest { game_id = game.Id };
                Post(() => GameOutcomeEvent?.Invoke(again));
                return;
            }
            if (state != null)
            {
                game.State = state;
            }
            game.Status = GameStatus.FINISHED;
            game.NextPlayers = new List<int>();
            foreach (Seat s in game.Seats)
            {
                s.Account.NbGames++;
            }
            PostToSeats(game, s => true, (c, s) =>
            {
                GameOutcomeRequest request = new GameOutcomeRequest { game_id = game.Id };
                Post(() => c.GameOutcomeEvent?.Invoke(request));
            });
        }

        private void ServeForfeit(long gameId)
        {
            Game game;
            Seat seat;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out seat))
            {
                return;
            }
            if (game.Active)
            {
                Abort(game, m_account);
            }
        }

        private void ServeStatusReportAll()
        {
            if (!RequireAccount())
            {
                return;
            }
            List<StatusReport> reports = s_games.Where(g => g.Active && SeatOf(g, m_account) != null).Select(BuildReport).ToList();
            Post(() => GameStatusReportAllEvent?.Invoke(reports));
        }

        private void ServeStatusReport(long gameId)
        {
            Game game;
            Seat seat;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out seat))
            {
                return;
            }
            StatusReport report = BuildReport(game);
            Post(() => GameStatusReportEvent?.Invoke(report));
        }

        private void ServeSwitchedTo(long? gameId)
        {
            if (!RequireAccount())
            {
                return;
            }
            OpenGame(gameId);
        }

        /// <summary>Switches this connection to the game; opening a game not already open sends its pending ActionRequired when this player's seat is next.</summary>
        private void OpenGame(long? gameId)
        {
            Game opened = gameId != null && m_switchedGameId != gameId ? FindGame(gameId.Value) : null;
            m_switchedGameId = gameId;
            NotifyPresence(m_account);
            if (opened != null)
            {
                SendActionRequired(opened, this);
            }
        }

        private void ServeLeaveSync(long gameId)
        {
            if (!RequireAccount())
            {
                return;
            }
            if (m_switchedGameId == gameId)
            {
                m_switchedGameId = null;
            }
            NotifyPresence(m_account);
        }

        private void ServeResumeSync(long gameId)
        {
            Game game;
            Seat seat;
            if (!RequireAccount() || !TryPlayingSeat(gameId, out game, out seat))
            {
                return;
            }
            OpenGame(gameId);
        }

        private void ServeChat(string text)
        {
            if (!RequireAccount())
            {
                return;
            }
            s_chat.Add(new ChatHistoryEntry { from = m_account.Name, text = text });
            if (s_chat.Count > ChatHistorySize)
            {
                s_chat.RemoveAt(0);
            }
            Account sender = m_account;
            foreach (ServerConnection c in LobbyMembers().Where(c => !c.m_account.Ignores.Contains(sender.Id)))
            {
                ClientChatRequest request = new ClientChatRequest { sender = BuildPlayer(sender, 0), text = text };
                Post(() => c.ClientChatEvent?.Invoke(request));
            }
        }

        private void ServeChatHistory()
        {
            if (!RequireAccount())
            {
                return;
            }
            ClientChatHistoryRequest request = new ClientChatHistoryRequest { entry = s_chat.Select(e => new ChatHistoryEntry { from = e.from, text = e.text }).ToList() };
            Post(() => ClientChatHistoryEvent?.Invoke(request));
        }

        private bool TryOther(int playerId, out Account other)
        {
            other = AccountFor(playerId);
            if (other == null || other == m_account)
            {
                Error(ErrorCode.UNKNOWN);
                return false;
            }
            return true;
        }

        private void ServeBuddy(int playerId, bool add)
        {
            Account other;
            if (!RequireAccount() || !TryOther(playerId, out other))
            {
                return;
            }
            if (add)
            {
                if (!m_account.Buddies.Contains(other.Id))
                {
                    m_account.Buddies.Add(other.Id);
                }
                AsyncBuddyAddedRequest added = new AsyncBuddyAddedRequest { added_buddy = BuildPlayer(other, 0) };
                Post(() => AsyncBuddyAddedEvent?.Invoke(added));
                return;
            }
            m_account.Buddies.Remove(other.Id);
            AsyncBuddyRemovedRequest removed = new AsyncBuddyRemovedRequest { removed_buddy = new AsyncBuddy { w_w_w_id = other.Id, name = other.Name } };
            Post(() => AsyncBuddyRemovedEvent?.Invoke(removed));
        }

        private void ServeBuddyList()
        {
            if (!RequireAccount())
            {
                return;
            }
            AsyncBuddyList list = new AsyncBuddyList { player = m_account.Buddies.Select(id => BuildPlayer(AccountFor(id), 0)).ToList() };
            Post(() => AsyncBuddyListContentEvent?.Invoke(new AsyncBuddyListContentRequest { buddies = list }));
        }

        private void ServeIgnore(int playerId, bool add)
        {
            Account other;
            if (!RequireAccount() || !TryOther(playerId, out other))
            {
                return;
            }
            if (add)
            {
                if (!m_account.Ignores.Contains(other.Id))
                {
                    m_account.Ignores.Add(other.Id);
                }
                return;
            }
            m_account.Ignores.Remove(other.Id);
        }

        private void ServeIgnoreList()
        {
            if (!RequireAccount())
            {
                return;
            }
            AsyncIgnoreList list = new AsyncIgnoreList { player = m_account.Ignores.Select(id => BuildPlayer(AccountFor(id), 0)).ToList() };
            Post(() => AsyncIgnoreListContentEvent?.Invoke(new AsyncIgnoreListContentRequest { ignores = list }));
        }

        private void ServeStatistics()
        {
            if (ConnectionState == ConnectionState.DISCONNECTED)
            {
                return;
            }
            List<Account> online = s_connections.Where(c => c.m_account != null && c.ConnectionState == ConnectionState.AUTHENTICATED).Select(c => c.m_account).Distinct().ToList();
            ServerStatisticsRequest request = new ServerStatisticsRequest
            {
                connected_players = online.Count,
                players = s_games.Where(g => g.Status == GameStatus.IN_PROGRESS).SelectMany(g => g.Seats).Select(s => s.Account).Distinct().Count(),
                hosted_games = s_games.Count(g => g.Active)
            };
            Post(() => ServerStatisticsEvent?.Invoke(request));
        }

        private void ServeRegisterPresence(List<int> playerIds)
        {
            if (!RequireAccount())
            {
                return;
            }
            m_presenceIds = new HashSet<int>(playerIds);
            SendPresence(null);
        }
    }
}
