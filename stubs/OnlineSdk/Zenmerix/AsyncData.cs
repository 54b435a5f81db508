// Stand-in for the online SDK's com.zenmerix.async data types (sessions, games, reports, lobby lists).
using System.Collections.Generic;

namespace com.zenmerix.@async
{
    public enum GameStatus
    {
        WAITING,
        IN_PROGRESS,
        FINISHED,
        ABORTED
    }

    public enum ErrorCode
    {
        UNKNOWN,
        DUPLICATE_SESSION,
        NOT_AUTHENTICATED,
        UNKNOWN_GAME,
        NOT_IN_GAME
    }

    public class Session
    {
        public long id { get; set; }
        public int player_id { get; set; }
    }

    public class GameConfiguration
    {
        public enum GameMode
        {
            SYNCHRONOUS,
            ASYNCHRONOUS
        }

        public enum Observers { }

        public string name { get; set; }
        public bool rated { get; set; }
        public int min_players { get; set; }
        public int max_players { get; set; }
        /// <summary>Seat (1-based) that plays first.</summary>
        public int first_player { get; set; }
        public GameMode game_mode { get; set; }
        /// <summary>Seconds.</summary>
        public int timeout { get; set; }
        public int min_karma { get; set; }
        public bool @private { get; set; }
    }

    public class GameDetails : IGameDetails
    {
        public long game_id { get; set; }
        public GameConfiguration configuration { get; set; }
        public List<Player> players { get; set; } = new List<Player>();
        public byte[] data { get; set; }
    }

    public class InvitationDetails
    {
        public class Confirmation
        {
            public int player_id { get; set; }
        }

        public int invited_by { get; set; }
        public List<Confirmation> confirmation { get; set; } = new List<Confirmation>();
    }

    public class StatusReport : IGameDetails
    {
        public class PlayerClock
        {
            /// <summary>Milliseconds.</summary>
            public long duration { get; set; }
            /// <summary>Milliseconds.</summary>
            public long remaining { get; set; }
        }

        public long game_id { get; set; }
        public GameConfiguration configuration { get; set; }
        public List<Player> players { get; set; } = new List<Player>();
        public GameStatus status { get; set; }
        public byte[] data { get; set; }
        public byte[] summary_data { get; set; }
        public InvitationDetails invitation { get; set; }
    }

    public class GameList
    {
        public List<GameDetails> games { get; set; } = new List<GameDetails>();
    }

    public class SmallPlayer : IPlayer
    {
        public int w_w_w_id { get; set; }
        public string name { get; set; }
        public int karma { get; set; }
        public int nb_games { get; set; }
    }

    public class ChatHistoryEntry
    {
        public string from { get; set; }
        public string text { get; set; }
    }

    public class AsyncBuddy
    {
        public int w_w_w_id { get; set; }
        public string name { get; set; }
    }

    public class AsyncBuddyList
    {
        public List<Player> player { get; set; } = new List<Player>();
    }

    public class AsyncIgnore
    {
        public int w_w_w_id { get; set; }
        public string name { get; set; }
    }

    public class AsyncIgnoreList
    {
        public List<Player> player { get; set; } = new List<Player>();
    }
}
