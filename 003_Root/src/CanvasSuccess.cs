/*
 * Page switcher for the achievements screen: it shows one CanvasGroup at a time and logs a
 * screen-display analytics event each time the canvas is enabled.
 */
using UnityEngine;

public class CanvasSuccess : MonoBehaviour
{

    public CanvasGroup[] Pages;

    void OnEnable()
	{
        Show(0);
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "menu", "leaderboard", "achievements", 0, "click_achievements_button", string.Empty, 0f, "not_applicable").GetDico());
    }
    
    /// <summary>
    /// Activates and makes opaque only Pages[_next] and hides the rest, so an index outside the
    /// array hides every page; it plays a click sound on each call, including the one from
    /// OnEnable.
    /// </summary>
    public void Show(int _next)
    {
        SoundManager.Get.PlaySound(e_Sound.Click);

        for (int i = 0; i < Pages.Length; ++i)
        {
            if (_next == i)
            {
                Pages[i].gameObject.SetActive(true);
                Pages[i].alpha = 1;
            }
            else
            {
                Pages[i].gameObject.SetActive(false);
                Pages[i].alpha = 0;
            }
        }
    }
}
