/*
 * Rebuilds the scrolling list of friends who can be invited from the room-creation panel.
 * RefreshPlayerList destroys the current rows and then creates one PlayerInviteGrid per player.
 * Each row is linked to the create controller, so selecting it adds that friend to the
 * controller's invite list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelFriendsInviteController : MonoBehaviour {

    public LobbyManager manager;
    public GameObject playerPrefab;
    public GameObject content;
    public PanelCreateController controller;

    // Empty Players in list
    private void RemoveAllPlayersFromList()
    {
        foreach (RectTransform child in content.transform)
        {
            // Destroy takes effect at the end of the frame, so the old rows remain children until
            // then.
            Destroy(child.gameObject);
        }
    }

    // Add a new Player in list
    private void AddPlayerToList(com.zenmerix.IPlayer player)
    {
        // Create prefab
        GameObject obj = Instantiate(playerPrefab);
        PlayerInviteGrid playerGrid = obj.GetComponent<PlayerInviteGrid>();

        // The row keeps the id, which PanelCreateController.GetInviteIds later reads.
        playerGrid.friendId = player.w_w_w_id;
        playerGrid.controller = controller;

        // Make it displayed inside the scrollview
        RectTransform objTransform = obj.GetComponent<RectTransform>();
        objTransform.SetParent(content.transform);
        // SetParent keeps world scale by default, which can change the local scale, so it is reset
        // to 1 here.
        objTransform.localScale = new Vector2(1.0f, 1.0f);

        // Set name and karma
        playerGrid.UpdateName(player.name);
        // Karma is shown only for the Player type; other IPlayer kinds keep the prefab's default
        // text.
        com.zenmerix.Player stdPlayer = player as com.zenmerix.Player;
        if (stdPlayer != null)
        {
            playerGrid.UpdateKarma(stdPlayer.karma);
        }
    }

    // Update displayed player list
    public void RefreshPlayerList(List<com.zenmerix.IPlayer> playerList)
    {
        RemoveAllPlayersFromList();

        int count = 0;

        foreach (com.zenmerix.IPlayer player in playerList)
        {
            this.AddPlayerToList(player);

            count++;
        }
    }
}
