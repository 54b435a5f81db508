// Stand-in for the online SDK's web services (sign-in, accounts, leaderboards, awards, cross-promotion), kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.Common.Plugin.Domain;
using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.CrossPromo.Plugin.Domain;

namespace RentaBex.Common.Plugin.Network
{
    public class RestAPI
    {
        private const string PublicScope = "public";
        private const string UserScope = "user";
        private const int FirstAwardId = 489;
        private const int MinLoginLength = 4;

        private class Account
        {
            public int Id;
            public string Name;
            public string Password;
            public string Email;
            public bool Newsletter;
            public readonly HashSet<string> Awards = new HashSet<string>();
        }

        private class Entry
        {
            public int UserId;
            public int Score;
            public string Context;
            public long Order;
        }

        private static readonly object s_sync = new object();
        private static readonly Dictionary<int, Account> s_accounts = new Dictionary<int, Account>();
        private static readonly HashSet<string> s_publicTokens = new HashSet<string>();
        private static readonly Dictionary<string, Dictionary<int, Entry>> s_boards = new Dictionary<string, Dictionary<int, Entry>>();
        /// <summary>The game's award catalog, in its order: a tag's id is FirstAwardId plus its place here.</summary>
        private static readonly string[] s_awardCatalog =
        {
            "GAME_PLAYED_LVL1", "GAME_PLAYED_LVL2", "GAME_PLAYED_LVL3",
            "SOLO_WIN_LVL1", "SOLO_WIN_LVL2", "SOLO_WIN_LVL3",
            "ONLINE_WIN_LVL1", "ONLINE_WIN_LVL2", "ONLINE_WIN_LVL3",
            "ONLINE_SCORE_LVL1", "ONLINE_SCORE_LVL2", "ONLINE_SCORE_LVL3",
            "ONLINE_DIFF_LVL1", "ONLINE_DIFF_LVL2", "ONLINE_DIFF_LVL3",
            "ONLINE_WEEKLY_LVL1", "ONLINE_WEEKLY_LVL2", "ONLINE_WEEKLY_LVL3",
            "UNLOCK_SANGLIER", "UNLOCK_OURS", "UNLOCK_RENARD", "UNLOCK_BOUC", "UNLOCK_LOUP", "UNLOCK_LYNX", "UNLOCK_BLAIREAU", "UNLOCK_ALL",
            "UNLOCK_SERPENT_2", "UNLOCK_OGRE_2"
        };
        private static int s_nextToken = 1;
        private static long s_nextOrder = 1;

        public RestAPI(NetworkParameters parameters)
        {
        }

        public event Action<AuthenticationTokens> ConnectionSuccessEvent;
        public event Action ConnectionErrorEvent;
        public event Action<ApiResponseUser> AccountCreatedEvent;
        public event Action<string> AccountCreationErrorEvent;
        public event Action<AuthenticationTokens> AuthenticationSuccessEvent;
        public event Action<string> AuthenticationErrorEvent;
        public event Action<List<Achievement>> AwardsEvent;
        public event Action<Leaderboard> LeaderboardEvent;
        public event Action<LeaderboardPlayer> MyLeaderboardEvent;
        public event Action<LeaderboardPlayer> UserLeaderboardEvent;
        public event Action<GroupProduct> ReceivingGroupProductEvent;

        /// <summary>Empties the web services' store (accounts, tokens, leaderboards, awards). ServerConnection.ResetServer calls it too.</summary>
        public static void ResetServer()
        {
            lock (s_sync)
            {
                s_accounts.Clear();
                s_publicTokens.Clear();
                s_boards.Clear();
                s_nextToken = 1;
                s_nextOrder = 1;
            }
            OnlineAccounts.Reset();
        }

        public void Connect()
        {
            AuthenticationTokens tokens;
            lock (s_sync)
            {
                tokens = new AuthenticationTokens { access_token = NewToken("public"), refresh_token = null, scope = PublicScope };
                s_publicTokens.Add(tokens.access_token);
            }
            ConnectionSuccessEvent?.Invoke(tokens);
        }

        public void CreateAccount(string accessToken, string username, string password, string email, bool newsletter)
        {
            string error = null;
            ApiResponseUser user = null;
            lock (s_sync)
            {
                int existing;
                if (!IsKnownToken(accessToken))
                {
                    error = "invalid_token";
                }
                else if (string.IsNullOrEmpty(username))
                {
                    error = "Login must be set";
                }
                else if (string.IsNullOrEmpty(password))
                {
                    error = "Password must be set";
                }
                else if (username.Length < MinLoginLength)
                {
                    error = "Login must be at least 4 characters";
                }
                else if (!IsEmail(email))
                {
                    error = "Invalid email address";
                }
                else if (s_accounts.Values.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    error = "Email already exists";
                }
                else if (OnlineAccounts.TryGetId(username, out existing) && s_accounts.ContainsKey(existing))
                {
                    error = "Login already exists";
                }
                else
                {
                    Account account = new Account { Id = OnlineAccounts.IdFor(username), Name = username, Password = password, Email = email, Newsletter = newsletter };
                    s_accounts[account.Id] = account;
                    user = new ApiResponseUser();
                }
            }
            if (error != null)
            {
                AccountCreationErrorEvent?.Invoke(error);
            }
            else
            {
                AccountCreatedEvent?.Invoke(user);
            }
        }

        public void Authentication(string username, string password)
        {
            AuthenticationTokens tokens = null;
            lock (s_sync)
            {
                int id;
                Account account;
                if (OnlineAccounts.TryGetId(username, out id) && s_accounts.TryGetValue(id, out account) && account.Password == password)
                {
                    tokens = new AuthenticationTokens { access_token = NewToken("user"), refresh_token = NewToken("refresh"), scope = UserScope };
                    OnlineAccounts.BindToken(tokens.access_token, account.Id);
                }
            }
            if (tokens == null)
            {
                AuthenticationErrorEvent?.Invoke("invalid_grant");
            }
            else
            {
                AuthenticationSuccessEvent?.Invoke(tokens);
            }
        }

        /// <summary>Keeps the user's best score on that board; an equal score replaces the context.</summary>
        public void PutLeaderboard(string accessToken, string game, string leaderboard, int score, string context)
        {
            Account account;
            if (!TryUser(accessToken, out account))
            {
                return;
            }
            lock (s_sync)
            {
                Dictionary<int, Entry> board = Board(game, leaderboard);
                Entry entry;
                if (!board.TryGetValue(account.Id, out entry))
                {
                    board[account.Id] = new Entry { UserId = account.Id, Score = score, Context = context, Order = s_nextOrder++ };
                }
                else if (score >= entry.Score)
                {
                    if (score > entry.Score)
                    {
                        entry.Order = s_nextOrder++;
                    }
                    entry.Score = score;
                    entry.Context = context;
                }
            }
        }

        public void GetLeaderboard(string accessToken, string game, string leaderboard, int offset, int limit)
        {
            if (!CheckToken(accessToken))
            {
                return;
            }
            Leaderboard result = new Leaderboard();
            lock (s_sync)
            {
                result.players = Ranked(game, leaderboard).Skip(Math.Max(0, offset)).Take(Math.Max(0, limit)).ToList();
            }
            LeaderboardEvent?.Invoke(result);
        }

        public void GetMyLeaderboard(string accessToken, string game, string leaderboard)
        {
            Account account;
            if (!TryUser(accessToken, out account))
            {
                return;
            }
            LeaderboardPlayer result;
            lock (s_sync)
            {
                result = RankOf(game, leaderboard, account.Id);
            }
            MyLeaderboardEvent?.Invoke(result);
        }

        public void GetUserLeaderboard(string accessToken, string game, string userId, string leaderboard)
        {
            if (!CheckToken(accessToken))
            {
                return;
            }
            int id;
            int.TryParse(userId, out id);
            LeaderboardPlayer result;
            lock (s_sync)
            {
                result = RankOf(game, leaderboard, id);
            }
            UserLeaderboardEvent?.Invoke(result);
        }

        public void AddAwards(string accessToken, string[] tags)
        {
            Account account;
            if (!TryUser(accessToken, out account) || tags == null)
            {
                return;
            }
            lock (s_sync)
            {
                foreach (string tag in tags.Where(t => Array.IndexOf(s_awardCatalog, t) >= 0))
                {
                    account.Awards.Add(tag);
                }
            }
        }

        public void GetAwards(string accessToken)
        {
            Account account;
            if (!TryUser(accessToken, out account))
            {
                return;
            }
            List<Achievement> awards;
            lock (s_sync)
            {
                awards = account.Awards.Select(tag => new Achievement { id = AwardId(tag) }).OrderBy(a => a.id).ToList();
            }
            AwardsEvent?.Invoke(awards);
        }

        public void MoreGameRequest(string accessToken, MoreGamesFilters filters, int nbColumns)
        {
            if (!CheckToken(accessToken))
            {
                return;
            }
            ReceivingGroupProductEvent?.Invoke(new GroupProduct());
        }

        private static string NewToken(string kind)
        {
            return kind + "-" + (s_nextToken++).ToString("D6") + "-" + Guid.NewGuid().ToString("N");
        }

        private static bool IsKnownToken(string accessToken)
        {
            int id;
            return accessToken != null && (s_publicTokens.Contains(accessToken) || OnlineAccounts.TryGetUserByToken(accessToken, out id));
        }

        private bool CheckToken(string accessToken)
        {
            bool known;
            lock (s_sync)
            {
                known = IsKnownToken(accessToken);
            }
            if (!known)
            {
                ConnectionErrorEvent?.Invoke();
            }
            return known;
        }

        private bool TryUser(string accessToken, out Account account)
        {
            account = null;
            if (!CheckToken(accessToken))
            {
                return false;
            }
            lock (s_sync)
            {
                int id;
                if (OnlineAccounts.TryGetUserByToken(accessToken, out id))
                {
                    s_accounts.TryGetValue(id, out account);
                }
            }
            if (account == null)
            {
                AuthenticationErrorEvent?.Invoke("unauthorized");
                return false;
            }
            return true;
        }

        /// <summary>Only tags of the catalog are stored, so each has its place there.</summary>
        private static int AwardId(string tag)
        {
            return FirstAwardId + Array.IndexOf(s_awardCatalog, tag);
        }

        /// <summary>name@domain: one '@' with text on both sides, no spaces.</summary>
        private static bool IsEmail(string email)
        {
            int at = email == null ? -1 : email.IndexOf('@');
            return at > 0 && at < email.Length - 1 && email.IndexOf('@', at + 1) < 0 && !email.Any(char.IsWhiteSpace);
        }

        private static Dictionary<int, Entry> Board(string game, string leaderboard)
        {
            string key = game + "/" + leaderboard;
            Dictionary<int, Entry> board;
            if (!s_boards.TryGetValue(key, out board))
            {
                board = new Dictionary<int, Entry>();
                s_boards[key] = board;
            }
            return board;
        }

        private static List<LeaderboardPlayer> Ranked(string game, string leaderboard)
        {
            List<Entry> entries = Board(game, leaderboard).Values.OrderByDescending(e => e.Score).ThenBy(e => e.Order).ToList();
            List<LeaderboardPlayer> players = new List<LeaderboardPlayer>();
            for (int i = 0; i < entries.Count; i++)
            {
                string name;
                OnlineAccounts.TryGetName(entries[i].UserId, out name);
                players.Add(new LeaderboardPlayer { rank = i + 1, id = entries[i].UserId, name = name, score = entries[i].Score, context = entries[i].Context });
            }
            return players;
        }

        /// <summary>The user's line; rank 0 and score 0 when the user has no score there.</summary>
        private static LeaderboardPlayer RankOf(string game, string leaderboard, int userId)
        {
            LeaderboardPlayer found = Ranked(game, leaderboard).Find(p => p.id == userId);
            if (found != null)
            {
                return found;
            }
            string name;
            OnlineAccounts.TryGetName(userId, out name);
            return new LeaderboardPlayer { rank = 0, id = userId, name = name, score = 0, context = null };
        }
    }
}
