/*
 * Value holding a player's total and per-column score arrays, with Fork for a deep copy and
 * GetContentHash for a SHA-1 of its contents. Since it is a struct, plain assignment copies only
 * the array references, so Fork clones each array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

public struct PlayerScore : IForkable<PlayerScore>, IHashable
{
    #region properties
    public int      TotalScore;
    public int[]    CardMultiplyScore;
    public int[]    CardMultiplyScoreWithoutBlaireau;
    public int[]    CardBonusScore;
    #endregion
	
	/// <summary>
	/// Null arrays stay null in the copy.
	/// </summary>
	public PlayerScore Fork()
	{
		return new PlayerScore()
		{
			CardBonusScore = (null != CardBonusScore) ? CardBonusScore.Clone() as int[] : null,
			CardMultiplyScore = (null != CardMultiplyScore) ? CardMultiplyScore.Clone() as int[] : null,
			CardMultiplyScoreWithoutBlaireau = (null != CardMultiplyScoreWithoutBlaireau) ? CardMultiplyScoreWithoutBlaireau.Clone() as int[] : null,
			TotalScore = this.TotalScore
		};
	}
	
	/// <summary>
	/// Numbers are hashed as their decimal text in a fixed order, and null arrays add nothing.
	/// </summary>
	public byte[] GetContentHash()
	{
			using var sha1 = new SHA1CryptoServiceProvider();
			List<byte> listByte = new List<byte>();
			
			listByte.AddRange(System.Text.Encoding.Default.GetBytes(TotalScore.ToString()));
			if (CardMultiplyScore != null)
			{
				foreach(var val in CardMultiplyScore)
					listByte.AddRange(System.Text.Encoding.Default.GetBytes(val.ToString()));
			}
			if (CardMultiplyScoreWithoutBlaireau != null)
			{
				foreach(var val in CardMultiplyScoreWithoutBlaireau)
					listByte.AddRange(System.Text.Encoding.Default.GetBytes(val.ToString()));
			}
			if (CardBonusScore != null)
			{
				foreach(var val in CardBonusScore)
					listByte.AddRange(System.Text.Encoding.Default.GetBytes(val.ToString()));
			}
			// Appends the byte count so far modulo 255; 300 bytes add 45.
			listByte.Add(Convert.ToByte(listByte.Count % 255));
			return sha1.ComputeHash(listByte.ToArray());
	}
}
