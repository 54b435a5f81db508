/*
 * Sends the input field's text as a lobby chat message and clears the field; empty text is
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SendMessageBtn : MonoBehaviour
{

    public LobbyManager manager;
    public TMP_InputField message;

    public void OnClic()
    {
        if (message.text.ToString().Equals(string.Empty)) { return; }
        manager.SendLobbyMessage(message.text);
        message.text = string.Empty;
    }
}
