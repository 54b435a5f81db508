/// <summary>
/// Pairs a PlayerScore with the id of the player it belongs to so both travel together.
/// </summary>
public struct PlayerScoreDetails
{
    #region properties
    public PlayerScore	PlayerScore;
    public int			PlayerID;
    #endregion

	#region Constructor
	public PlayerScoreDetails(PlayerScore playerScore, int playerId)
	{
		PlayerScore = playerScore;
		PlayerID = playerId;
	}
	#endregion
}
