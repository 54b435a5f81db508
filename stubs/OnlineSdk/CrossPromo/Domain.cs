// Stand-in for the online SDK's RentaBex.CrossPromo.Plugin.Domain (web API answers: awards, leaderboards, cross-promoted games).
using System.Collections.Generic;

namespace RentaBex.CrossPromo.Plugin.Domain
{
    public class Achievement
    {
        public int id { get; set; }
    }

    public class LeaderboardPlayer
    {
        public int rank { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        public int score { get; set; }
        public string context { get; set; }
    }

    public class Leaderboard
    {
        public List<LeaderboardPlayer> players { get; set; } = new List<LeaderboardPlayer>();
    }

    public class GroupProduct
    {
    }
}
