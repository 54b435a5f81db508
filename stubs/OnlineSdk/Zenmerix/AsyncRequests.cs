// Stand-in for the online SDK's com.zenmerix.async payloads that the server's events carry.
using System.Collections.Generic;

namespace com.zenmerix.@async
{
    public class AsyncConnectedRequest
    {
        public Player player { get; set; }
        public Session session { get; set; }
    }

    public class AsyncConnectionErrorRequest
    {
        public enum ConnectionError
        {
            INVALID_CREDENTIALS
        }

        public ConnectionError error { get; set; }
    }

    public class ErrorRequest
    {
        public ErrorCode code { get; set; }
    }

    public class LobbyEnteredRequest { }

    public class LobbyGameCreatedRequest
    {
        public GameDetails game { get; set; }
    }

    public class LobbyNewPlayerRequest
    {
        public GameDetails game { get; set; }
    }

    public class LobbyPlayerLeftGameRequest
    {
        public enum Reasons
        {
            LEFT
        }

        public GameDetails game { get; set; }
        public Reasons reason { get; set; }
    }

    public class LobbyJoinDeniedRequest
    {
        public enum JoinError
        {
            UnknownGame,
            WrongPassword,
            GameFull,
            AnotherRegisteredGame,
            MinimumKarmaNotSatisfied
        }

        public long game_id { get; set; }
        public JoinError cause { get; set; }
    }

    public class GameCreatedRequest
    {
        public long game_id { get; set; }
        public GameDetails details { get; set; }
        /// <summary>Seat of the inviting player; 0 when the game starts from the lobby.</summary>
        public int invited_by { get; set; }
        public int local_player_id { get; set; }
    }

    public class ActionRequiredRequest
    {
        public long game_id { get; set; }
        public List<Player> players { get; set; } = new List<Player>();
        public List<int> next_player_ids { get; set; } = new List<int>();
        public byte[] state { get; set; }
        public StatusReport.PlayerClock player_clock { get; set; }
    }

    public class ActionCommitedRequest
    {
        public long game_id { get; set; }
        public int turn_index { get; set; }
    }

    public class PlayerTimeoutRequest
    {
        public enum PlayerStatus
        {
        }

        public long game_id { get; set; }
        public int offender_id { get; set; }
        public List<int> next_player_ids { get; set; } = new List<int>();
        public byte[] state { get; set; }
    }

    public class PlayerReplacedRequest
    {
        public long game_id { get; set; }
        public int player_id { get; set; }
        public bool become_robot { get; set; }
    }

    public class PlayerPresenceUpdateRequest
    {
        public long game_id { get; set; }
        public List<int> present { get; set; } = new List<int>();
        public List<int> in_game { get; set; } = new List<int>();
        public List<int> absent { get; set; } = new List<int>();
    }

    public class ClientDataRequest
    {
        public long game_id { get; set; }
        public Player sender { get; set; }
        public byte[] data { get; set; }
    }

    public class ClientChatRequest
    {
        public Player sender { get; set; }
        public string text { get; set; }
    }

    public class ClientChatHistoryRequest
    {
        public List<ChatHistoryEntry> entry { get; set; } = new List<ChatHistoryEntry>();
    }

    public class GameOutcomeRequest
    {
        public long game_id { get; set; }
    }

    public class GameAbortedRequest
    {
        public long game_id { get; set; }
    }

    public class ServerStatisticsRequest
    {
        public int connected_players { get; set; }
        public int players { get; set; }
        public int hosted_games { get; set; }
    }

    public class AsyncBuddyListContentRequest
    {
        public AsyncBuddyList buddies { get; set; }
    }

    public class AsyncBuddyAddedRequest
    {
        public Player added_buddy { get; set; }
    }

    public class AsyncBuddyRemovedRequest
    {
        public AsyncBuddy removed_buddy { get; set; }
    }

    public class AsyncIgnoreListContentRequest
    {
        public AsyncIgnoreList ignores { get; set; }
    }

    public class AsyncIgnoreAddedRequest
    {
        public Player added_ignore { get; set; }
    }

    public class AsyncIgnoreRemovedRequest
    {
        public AsyncIgnore removed_ignore { get; set; }
    }
}
