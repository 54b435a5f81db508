/*
 * Shows the leaderboard screen. On each enable it reloads the local rows from DataManager,
 * switches back to the online tab with its button locked, and logs a screen-display analytics
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using AsmodeeNet.Foundation;

public class CanvasLeaderboard : MonoBehaviour
{
    public TextMeshProUGUI[] Pseudos;
    public TextMeshProUGUI[] Scores;

    [Space(20)]
    public ButtonHandler ButtonOnline;
    public ButtonHandler ButtonLocal;


    [Space(20)]
    public GameObject PanelOnline;
    public GameObject PanelLocal;

    public void OnEnable()
    {
        FillLeaderboard();

        // Opening always starts on the online tab, so the online button is locked and the local
        // one unlocked to match the panel states set just below.
        ButtonOnline.IsLocked = true;
        ButtonLocal.IsLocked = false;

        PanelOnline.SetActive(true);
        PanelLocal.SetActive(false);

        Amplitude_SDK instanceAmplitudeManager = Singleton<Amplitude_SDK>.Get;
        instanceAmplitudeManager.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, instanceAmplitudeManager.CreateScreenDisplay("screen_display", "menu", "leaderboard", "not_applicable", 0, "click_leaderboard_button", "", 0f, "not_applicable").GetDico());
    }


    public void FillLeaderboard()
    {
        string[] leaderboardInfo = new string[2];

        // Scores drives the loop and index i is cast to e_LocalLeaderBoardInfo, so Pseudos needs
        // at least as many entries. Element 0 of each entry is the name and element 1 is the
        // score.
        for (int i = 0; i < Scores.Length; i++)
        {
            leaderboardInfo = Singleton<DataManager>.Get.LoadocalLeaderboardEntry((e_LocalLeaderBoardInfo)i);

            Pseudos[i].text = leaderboardInfo[0];
            Scores[i].text = leaderboardInfo[1];
        }
    }

}
