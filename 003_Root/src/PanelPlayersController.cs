/*
 * Drives one player list and the details panel of the selected row; isHall and isFriend choose
 * hall, friends or ignored behaviour. Rows are PlayerGrid prefabs, and selecting one calls
 * DisplayPlayerInfos, which looks the player up by displayed name, fills the details and shows the
 * buttons for that list kind. Friend and ignore actions go to the manager by player name, clear
 * the selection and refresh the matching list one second later through Invoke. Rank and score
 * arrive separately: GrabAPIRankAndScore is requested here, and UpdateSelectedRankAndScore writes
 * the result if that player is still selected.
 */
using System.Collections.Generic;
using UnityEngine;
using com.zenmerix;

// Manage player list and selected player details
public class PanelPlayersController : MonoBehaviour
{
    public LobbyManager manager;
    public GameObject playerPrefab;
    public GameObject content;

    /// <summary>
    /// While this is set, RefreshPlayerList updates only this row and the details, and does not
    /// rebuild the list.
    /// </summary>
    public PlayerGrid CurrentlySelectedPlayer;
    public PlayerDetailsController PlayerDetailsController;

    public bool isHall;
    public bool isFriend;

    public GameObject HallFriendButton;
    public GameObject HallIgnoreButton;
    public GameObject HallAllowButton;
    public GameObject HallInviteButton;
    public GameObject HallUnfriendButton;
    
    // Update player info when selecting player
    public void DisplayPlayerInfos(PlayerGrid playerObj)
    {
        // Unity's bool test treats a destroyed row as false. Clicking the row that is already
        // selected keeps its highlight.
        if (CurrentlySelectedPlayer && playerObj != CurrentlySelectedPlayer)
        {
            CurrentlySelectedPlayer.Unselect();
        }

        CurrentlySelectedPlayer = playerObj;

        // Details come from the manager's record found by the row's displayed text, so that text
        // must match a known player name.
        IPlayer player = manager.GetPlayerByName(playerObj.TextName.text);

        PlayerDetailsController.gameObject.SetActive(true);
        PlayerDetailsController.SetPlayerName(player.name);

        // Hall only
        if (isHall)
        {
            // In the hall, the friend and ignore buttons follow the row's flags set by
            // UpdatePlayerGridButtons, so they stay hidden for yourself and for players already
            // friended or ignored.
            if (HallFriendButton != null) HallFriendButton.SetActive(playerObj.AllowFriending);
            if (HallIgnoreButton != null) HallIgnoreButton.SetActive(playerObj.AllowIgnoring);
        }
        //  Friends only
        else if (isFriend)
        {
            // In the friends list only the unfriend button is shown.
            if (HallAllowButton != null) HallAllowButton.SetActive(false);
            if (HallInviteButton != null) HallInviteButton.SetActive(false);

            if(HallUnfriendButton) HallUnfriendButton.SetActive(true);
        }
        // Ignore only
        else
        {
            // In the ignored list only the allow button is shown.
            if (HallAllowButton != null) HallAllowButton.SetActive(true);
            if (HallInviteButton != null) HallInviteButton.SetActive(false);
            if (HallUnfriendButton != null) HallUnfriendButton.SetActive(false);
        }

        // Player shows its own is_active state, while SmallPlayer always shows as connected. Any
        // other kind leaves the previous stats in place and requests no rank.
        com.zenmerix.Player std = player as com.zenmerix.Player;
        if (std != null)
        {
            PlayerDetailsController.SetNbGames("" + std.nb_games);
            PlayerDetailsController.SetKarma("" + std.karma);
            PlayerDetailsController.SetConnected(std.is_active);
            manager.GrabAPIRankAndScore(player.w_w_w_id);
        }
        else
        {
            com.zenmerix.async.SmallPlayer asyncdPlayer = player as com.zenmerix.async.SmallPlayer;
            if (asyncdPlayer != null)
            {
                PlayerDetailsController.SetNbGames("" + asyncdPlayer.nb_games);
                PlayerDetailsController.SetKarma("" + asyncdPlayer.karma);
                PlayerDetailsController.SetConnected(true);
                manager.GrabAPIRankAndScore(player.w_w_w_id);
            }
        }
    }

    // Hide Detail panel
    public void HidePlayerInfos()
    {
        PlayerDetailsController.gameObject.SetActive(false);
    }

    // Add selected player in friend
    public void AddSelectedPlayerAsFriend()
    {
        // The flag and button are cleared at once, so the button stays hidden until the refreshed
        // list arrives.
        CurrentlySelectedPlayer.AllowFriending = false;
        if (HallFriendButton != null) HallFriendButton.SetActive(false);

        manager.AddFriendByName(CurrentlySelectedPlayer.TextName.text);

        manager.UnselectAllPlayers();

        // Invoke finds the method by its name string, so renaming RefreshFriendList makes this
        // call fail without a compile error.
        Invoke("RefreshFriendList", 1.0f);
    }

    // Delete selected player
    public void RemoveSelectedPlayerFromFriends()
    {
        manager.RemoveFriendByName(CurrentlySelectedPlayer.TextName.text);

        manager.UnselectAllPlayers();

        Invoke("RefreshFriendList", 1.0f);
    }

    /// <summary>
    /// Called only through the Invoke strings, one second after a friend is added or removed.
    /// </summary>
    private void RefreshFriendList()
    {
        manager.RefreshFriendList();
    }

    // Ignore selected player
    public void IgnoreSelectedPlayer()
    {
        CurrentlySelectedPlayer.AllowIgnoring = false;
        if (HallIgnoreButton != null) HallIgnoreButton.SetActive(false);

        manager.IgnorePlayerByName(CurrentlySelectedPlayer.TextName.text);

        manager.UnselectAllPlayers();

        // The ignored list is refreshed one second later, also by method name.
        Invoke("RefreshIgnoredList", 1.0f);
    }

    // Allow selected player
    public void AllowSelectedPlayer()
    {
        manager.AllowPlayerByName(CurrentlySelectedPlayer.TextName.text);

        manager.UnselectAllPlayers();

        Invoke("RefreshIgnoredList", 1.0f);
    }

    private void RefreshIgnoredList()
    {
        manager.RefreshIgnoredList();
    }

    // Empty Players in list
    private void RemoveAllPlayersFromList()
    {
        foreach (RectTransform child in content.transform)
        {
            Destroy(child.gameObject);
        }
    }

    // Add a new Player in list
    private void AddPlayerToList(IPlayer player)
    {
        // Create prefab
        GameObject obj = Instantiate(playerPrefab);
        PlayerGrid playerGrid = obj.GetComponent<PlayerGrid>();

        playerGrid.friendId = player.w_w_w_id;
        this.UpdatePlayerGridButtons(player, playerGrid);
        playerGrid.controller = this;

        // Make it displayed inside the scrollview
        RectTransform objTransform = obj.GetComponent<RectTransform>();
        objTransform.SetParent(content.transform);
        objTransform.localScale = new Vector2(1.0f, 1.0f);

        // Set name and karma
        playerGrid.UpdateName(player.name);
        com.zenmerix.Player stdPlayer = player as com.zenmerix.Player;
        if (stdPlayer != null)
        {
            playerGrid.UpdateKarma(stdPlayer.karma);
            playerGrid.SetOnline(stdPlayer.is_active);
        }
        else
        {
            com.zenmerix.async.SmallPlayer asyncdPlayer = player as com.zenmerix.async.SmallPlayer;
            if (asyncdPlayer != null)
            {
                playerGrid.UpdateKarma(asyncdPlayer.karma);
                playerGrid.SetOnline(true);
            }
        }
    }

    /// <summary>
    /// Flags come from the manager's friend and ignore lookups by name; a row carrying the local
    /// player's own name gets both flags set to false.
    /// </summary>
    private void UpdatePlayerGridButtons(IPlayer player, PlayerGrid playerGrid)
    {
        playerGrid.AllowFriending = !manager.IsFriend(player.name);
        playerGrid.AllowIgnoring = !manager.IsIgnored(player.name);

        // Self player
        if (manager.GetPlayer().name == player.name)
        {
            playerGrid.AllowFriending = false;
            playerGrid.AllowIgnoring = false;
        }
    }

    // Update displayed player list
    public void RefreshPlayerList(List<com.zenmerix.IPlayer> playerList)
    {
        // We update player grid
        if (CurrentlySelectedPlayer != null)
        {
            // With a row selected, its flags and details are recomputed and the method returns
            // early, so the passed list is ignored and no rows are rebuilt.
            IPlayer player = manager.GetPlayerByName(CurrentlySelectedPlayer.TextName.text);
            UpdatePlayerGridButtons(player, CurrentlySelectedPlayer);
            DisplayPlayerInfos(CurrentlySelectedPlayer);
            return;
        }

        // We refresh player list
        RemoveAllPlayersFromList();

        int count = 0;

        foreach (com.zenmerix.IPlayer player in playerList)
        {
            this.AddPlayerToList(player);

            count++;
        }
    }

    public void UpdateSelectedRankAndScore(RentaBex.CrossPromo.Plugin.Domain.LeaderboardPlayer userleaderboard)
    {
        // Matched by name; a result for a player who is no longer selected is dropped.
        if (CurrentlySelectedPlayer != null && CurrentlySelectedPlayer.TextName.text == userleaderboard.name)
        {
            // Writes the text fields directly, bypassing SetScore and SetRank.
            PlayerDetailsController.score.text = userleaderboard.score.ToString();
            PlayerDetailsController.rank.text = userleaderboard.rank.ToString();
        }
    }
}
