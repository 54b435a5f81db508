// Stand-in for the online SDK's com.zenmerix core data types (players, avatars, game details).
using System.Collections.Generic;
using com.zenmerix.@async;

namespace com.zenmerix
{
    public interface IPlayer
    {
        int w_w_w_id { get; set; }
        string name { get; set; }
    }

    public interface IGameDetails
    {
        long game_id { get; set; }
        GameConfiguration configuration { get; set; }
        List<Player> players { get; set; }
    }

    public class Player : IPlayer
    {
        /// <summary>Seat in a game (1-based); 0 outside a game.</summary>
        public int id { get; set; }
        public int w_w_w_id { get; set; }
        public string name { get; set; }
        public bool is_bot { get; set; }
        public bool is_active { get; set; }
        public int karma { get; set; }
        public int nb_games { get; set; }
        public Avatar avatar { get; set; }
    }

    public class Avatar
    {
        public int id { get; set; }
        /// <summary>The image's name; empty for the default avatar, which the id names.</summary>
        public string image { get; set; }
    }

    public class GameData { }
    public class PlayerPreferences { }
    public class Table { }
    public class Client { }
    public class Buddy { }
    public class BuddyList { }
    public class Rank { }
    public class PlayerRankingUpdate { }
    public class RankingUpdate { }
    public class FinalScore { }
    public class GameOutcome { }
    public class PlayerAchievement { }
    public class PlayerAchievementUpdate { }
    public class AchievementUpdate { }
    public class Invitation { }
    public class RematchData { }

    public class GameRankingInfo
    {
        public enum RankingUpdateCondition { }
    }

    public class Achievement
    {
        public enum Type { }
        public enum Unicity { }
        public enum Status { }
    }

    public class AccessRights
    {
        public class Right { }
    }
}
