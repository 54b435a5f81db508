/*
 * Holds the leaderboard row components assigned in the Inspector; nothing in this class changes
 * them.
 */
using UnityEngine;

public class LeaderboardContentList : MonoBehaviour
{

    public LeaderBoardElement[] LeaderBoardElements;

    void Awake()
    {
        foreach(LeaderBoardElement leaderBoardElement in LeaderBoardElements)
        {
        }

    }


}
