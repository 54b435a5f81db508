/*
 * Button handler that asks the lobby manager to reload its game lists.
 */
using UnityEngine;

public class JoinTabRefresh : MonoBehaviour
{
    public LobbyManager manager;

    public void ToggleResume()
    {
        manager.RefreshGameLists();
    }
}
