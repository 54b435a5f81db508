/*
 * Shows the online leaderboard ten players at a time. It asks HomeManager for 11 players at offset
 * page*10 and rebuilds the rows when RefreshLeaderboard receives the backend's answer. The
 * eleventh player is never shown and only decides whether the next arrow appears. isReady blocks
 * further page requests until that answer arrives.
 */
using Assets.Project.Scripts.Network;
using RentaBex.CrossPromo.Plugin.Domain;
using System;
using TMPro;
using UnityEngine;

public class OnlineLeaderboardController : MonoBehaviour
{
    public HomeManager manager;

    public GameObject content;
    public GameObject linePrefab;
    public TextMeshProUGUI rankText;

    public GameObject TextConnectToLeaderboard;
    public GameObject ButtonLeaderboard;

    public GameObject prevArrow;
    public GameObject nextArrow;
    /// <summary>
    /// Zero-based page index. Page 2 requests offset 20 with limit 11.
    /// </summary>
    int page;

    /// <summary>
    /// False from a page request until RefreshLeaderboard runs, so repeated arrow clicks send one
    /// request at a time.
    /// </summary>
    bool isReady = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        // When not connected, the rows are cleared and the leaderboard button hidden. When
        // connected, the current page is requested again without changing isReady.
        TextConnectToLeaderboard.SetActive(!manager.IsAPIConnected());
        if (!manager.IsAPIConnected())
        {
            RemoveAllPlayersFromLeaderboard();
            ButtonLeaderboard.SetActive(false);
        }
        else
        {
            manager.APIGetLeaderboard(page * 10, 11);
        }
    }

    public void nextPage()
    {
        if (!isReady) return;
        isReady = false;
        page++;
        prevArrow.SetActive(true);
        manager.APIGetLeaderboard(page * 10, 11);
    }

    public void previousPage()
    {
        if (!isReady) return;
        isReady = false;
        page--;
        // The previous arrow is hidden once the first page is reached.
        if (page == 0) prevArrow.SetActive(false);
        manager.APIGetLeaderboard(page * 10, 11);
    }

    void RemoveAllPlayersFromLeaderboard()
    {
        foreach (RectTransform child in content.transform)
        {
            Destroy(child.gameObject);
        }
    }

    void AddPlayerToList(LeaderboardPlayer player)
    {

        var line = (Instantiate(linePrefab));
        LeaderBoardElement ledgeboardElem = line.GetComponent<LeaderBoardElement>();
        ledgeboardElem.PlayerName.text = player.name;
        ledgeboardElem.Rank.text = player.rank.ToString();
        ledgeboardElem.Score.text = player.score.ToString();
        ScoreContext context = new ScoreContext();
        try
        {
            // If the context fails to parse, the games, wins, losses and prestige texts keep
            // whatever the row held. Games is wins plus losses; for example, 7 wins and 3 losses
            // shows 10.
            context = JsonUtility.FromJson<ScoreContext>(player.context);
        }
        catch (Exception)
        {
            context = null;
        }
        if (context != null)
        {
            ledgeboardElem.Parties.text = (context.nbWin + context.nbLose).ToString();
            ledgeboardElem.Win.text = context.nbWin.ToString();
            ledgeboardElem.Loose.text = context.nbLose.ToString();
            ledgeboardElem.Cumul.text = context.prestige.ToString();
        }
        var rect = line.GetComponent<RectTransform>();
        // SetParent keeps world position and scale by default, so z and scale are reset to sit
        // flat at scale 1 inside the content.
        rect.SetParent(content.transform);
        rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0);
        rect.localScale = new Vector3(1, 1, 1);
    }

    public void RefreshLeaderboard(Leaderboard leaderboard)
    {
        RemoveAllPlayersFromLeaderboard();
        int i = 0;
        // All players are counted but only the first 10 become rows. For example, 11 received
        // shows 10 and enables the next arrow; 7 received shows 7 and hides it.
        foreach (LeaderboardPlayer player in leaderboard.players)
        {
            if (i < 10)
            {
                AddPlayerToList(player);
            }
            i++;
        }
        nextArrow.SetActive(i == 11);
        Debug.Log("OnlineLeaderboardController: RefreshLeaderboard: we have " + i + " player(s)");
        // Re-enables page requests only once the answer has been drawn.
        isReady = true;
    }

    public void RefreshMyRank(int rank)
    {
        ButtonLeaderboard.SetActive(true);
        Debug.Log("My rank: " + rank);
        rankText.text = rank + string.Empty;
    }
}
