/// <summary>
/// Local leaderboard slots: IA1 to IA3, each at easy and difficult.
/// </summary>
public enum e_LocalLeaderBoardInfo {
    IA1_EASY,
    IA2_EASY,
    IA3_EASY,
    IA1_DIFFICULT,
    IA2_DIFFICULT,
    IA3_DIFFICULT
}
