/// <summary>
/// Leaderboard scope: local or online.
/// </summary>
public enum e_LeaderBoardType {
    LEADERBOARD_LOCAL,
    LEADERBOARD_ONLINE
}
