/*
 * Fades the lobby canvas in half a second after start, logs a lobby screen-display analytics event
 * each time the object is enabled, and exposes click-sound and join-source hooks for UI events.
 */
using DG.Tweening;
using UnityEngine;

public class CanvasLobbyHandler : MonoBehaviour {
   public CanvasGroup CanvasLobby;

   private void Awake(){
      // Hidden here so the delayed fade in Start begins from fully transparent.
      CanvasLobby.alpha = 0;
   }

   private void OnEnable(){
      Amplitude_SDK.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY,
         Amplitude_SDK.Get.CreateScreenDisplay( 
            "screen_display",       //mandatory
            "menu",   //mandatory
            "lobby",                      //optional
            "not_applicable",                   //newpage only, optional
            0,                      //pages only, optional
            "click_menu_lobby_button",          //pages only, optional
            "not_applicable",                   //popup only, optional
            0f,                     //popup only, optional
            "not_applicable"                  //popup only
         ).GetDico()
      );
   }


   private void Start() {
      CanvasLobby.DOFade(1, 0.5f).SetDelay(0.5f);
   }

   public void PlayButtonSound() {
      SoundManager.Get.PlaySound(e_Sound.Click);
   }

   public void JoinFrom(int joinFrom) {
      // UI events can only pass a plain int, so it is cast to e_JoinGameFrom before being stored
      // in GameParams.
      GameParams.Get.JoinGameFrom = (e_JoinGameFrom) joinFrom;
   }
}
