/*
 * One leaderboard row made of seven text fields. Awake clears them all, and SetText fills them all
 * in a single call, in the order of its parameters.
 */
using TMPro;
using UnityEngine;

public class LeaderBoardElement : MonoBehaviour
{
    public TextMeshProUGUI Rank;
    public TextMeshProUGUI PlayerName;
    public TextMeshProUGUI Parties;
    public TextMeshProUGUI Score;
    public TextMeshProUGUI Win;
    public TextMeshProUGUI Loose;
    public TextMeshProUGUI Cumul;

    private void Awake()
    {
        // Clearing in Awake means any field a caller never sets shows blank instead of prefab
        // placeholder text.
        Rank.text = string.Empty;
        PlayerName.text = string.Empty;
        Parties.text = string.Empty;
        Score.text = string.Empty;
        Win.text = string.Empty;
        Loose.text = string.Empty;
        Cumul.text = string.Empty;
    }

    public void SetText(string _Rank, string _PlayerName, string _Parties, string _Score, string _Win,  string _Loose, string _Cumul)
    {
        Rank.text = _Rank;
        PlayerName.text = _PlayerName;
        Parties.text = _Parties;
        Score.text = _Score;
        Win.text = _Win;
        Loose.text = _Loose;
        Cumul.text = _Cumul;
    }
}
