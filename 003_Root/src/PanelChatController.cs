/*
 * Renders lobby chat as rich text and shows the available and online player counts with status
 * pins. SetChatContent rebuilds the text from a full history, while AddChatMessage appends one
 * line. Each line is a bold sender name, a colon and the message.
 */
using com.zenmerix.async;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelChatController : MonoBehaviour {
   public TextMeshProUGUI textContent;
   [Space(20)]
   public GameObject AvailablePlayers;
   public TextMeshProUGUI TextAvailablePlayers;
   public TextMeshProUGUI TextOnlinePlayers;
   public Image SpritePinAvailable;
   public Image SpritePinOnline;
   public Sprite[] SpritePin;

   public void SetChatContent(List<ChatHistoryEntry> history){
      textContent.text = string.Empty;
      foreach (ChatHistoryEntry item in history) {
         textContent.text += ("<b>" + item.from + "</b>: " + item.text + "\n");
      }
   }

   public void AddChatMessage(ClientChatRequest clientChatRequest){
      textContent.text += ("<b>" + clientChatRequest.sender.name + "</b>: " + clientChatRequest.text + "\n");
   }

   public void UpdateOnlinePlayers(int _NbPlayersAvailable, int _NbPlayersOnline){
      AvailablePlayers.SetActive(true);
      // Negative counts display as 0. If available exceeds online, the online label shows the
      // available count instead; for example, 5 available and 3 online show 5 in both labels.
      TextAvailablePlayers.text = (_NbPlayersAvailable < 0 ? "0" : _NbPlayersAvailable + " ");
      if(_NbPlayersAvailable > _NbPlayersOnline) {
         TextOnlinePlayers.text = (_NbPlayersAvailable + " ");
      } else {
         TextOnlinePlayers.text = (_NbPlayersOnline < 0 ? "0" : (" " + _NbPlayersOnline));
      }     
      // Pin index 0 marks a count of exactly zero, and index 1 any other count.
      if (_NbPlayersAvailable == 0) {
         SpritePinAvailable.sprite = SpritePin[0];
      } else {
         SpritePinAvailable.sprite = SpritePin[1];
      }

      if(_NbPlayersOnline == 0) {
         SpritePinOnline.sprite = SpritePin[0];
      } else {
         SpritePinOnline.sprite = SpritePin[1];
      }
   }
}
