/*
 * Fills the selected room's player slots with names and shows karma markers for each player.
 * PanelJoinController calls UpdatePlayerList whenever a room is displayed.
 */
using com.zenmerix;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PlayerListController : MonoBehaviour
{
    [Serializable]
    public class MultiDimensionalGameObject
    {
        public GameObject[] Array;
    }

    public TextMeshProUGUI[] selectedRoomPlayersNames;
    public MultiDimensionalGameObject[] PanelKarma;

    public void UpdatePlayerList(List<com.zenmerix.Player> players)
    {
        int i;
        for (i = 0; i < players.Count; i++)
        {
            selectedRoomPlayersNames[i].gameObject.transform.parent.gameObject.SetActive(true);
            selectedRoomPlayersNames[i].text = players[i].name;
        }
        // Slots from the player count up to the fourth are hidden; for example, with 3 players
        // only the fourth slot is hidden.
        for (int j = i; j < 4; j++)
        {
            selectedRoomPlayersNames[j].gameObject.transform.parent.gameObject.SetActive(false);
        }

        //Cleanup Karma
        for (int i_ = 0; i_ < PanelKarma.Length; i_++)
        {
            // Every marker is turned off first, so karma from a previously shown room does not
            // remain.
            for (int j_ = 0; j_ < PanelKarma[i_].Array.Length; j_++)
            {
                PanelKarma[i_].Array[j_].SetActive(false);
            }
        }

        for (int i_ = 0; i_ < players.Count; i_++)
        {
            int KarmaValue = 0;

            if (players[i_].karma == 0)
            {
                KarmaValue = 0;
            }
            else
            {
                // One marker is shown per 20 karma, with at least one for any non-zero karma: 45
                // gives 2, while 10 gives 0 and is raised to 1.
                KarmaValue = players[i_].karma / 20;
                KarmaValue = KarmaValue == 0 ? 1 : KarmaValue;
            }

            for (int j_ = 0; j_ < KarmaValue; j_++)
            {
                PanelKarma[i_].Array[j_].SetActive(true);
            }
        }
    }
}
