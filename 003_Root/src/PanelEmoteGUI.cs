/*
 * Emote picker. Show darkens the background, chooses the co-op or non-co-op emote from the game
 * type and opens the category bar (EmoteGroup[0]). ShowEmoteGroup opens one category and dims the
 * bar's images around it. Hide deactivates the panel, which triggers OnDisable to reset the fade,
 * the groups and the image colours for the next Show.
 */
using DG.Tweening;
using UnityEngine;


public class PanelEmoteGUI : MonoBehaviour
{
    public GameObject BlackPanel;

    public GameObject[] EmoteGroup;

    [Space(20)]
    public GameObject EmoteCoop;
    public GameObject EmoteProutPasCoop;

    #region Unity Event Functions

    void Awake()
    {
        BlackPanel.GetComponent<CanvasGroup>().alpha = 0;

        foreach (GameObject o in EmoteGroup)
        {
            o.SetActive(false);
        }
    }

    #endregion

    #region Public Accessors

    public void Show()
    {
        // The game type is computed from GameManager's command list each time the panel opens.
        e_GameType gameType = GameEngine.Get.ComputeEvents<e_GameType>(GameManager.Get.commandList, 0, e_Evaluation.GameType);
        EmoteCoop.SetActive(gameType == e_GameType.Union);
        EmoteProutPasCoop.SetActive(!(gameType == e_GameType.Union));

        foreach (GameObject o in EmoteGroup)
        {
            o.SetActive(false);
        }

        // Passing true includes inactive children, so images dimmed by an earlier ShowEmoteGroup
        // return to white instantly.
        foreach (UnityEngine.UI.Image r in EmoteGroup[0].GetComponentsInChildren<UnityEngine.UI.Image>(true))
        {
            r.DOColor(new Color(1, 1, 1), 0f);
        }

        BlackPanel.SetActive(true);
        BlackPanel.GetComponent<CanvasGroup>().DOFade(0.6f, 0.2f);
        EmoteGroup[0].SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GameView.Get.AntiClick.SetActive(false);
    }

    public void ShowEmoteGroup(GameObject _emoteGroupGameObject)
    {
        // Index 0 is the category bar and stays open, so only the groups from index 1 are closed.
        for (int i = 1; i < EmoteGroup.Length; i++)
        {
            EmoteGroup[i].SetActive(false);
        }

        EmoteGroup[0].SetActive(true);

        int j = 1;
        // Each bar image's 1-based position is matched against the group's name. For example, a
        // group named with "2" leaves the second image at 0.6 grey and dims the others to 0.35.
        // Inactive images are skipped and do not advance j.
        foreach (UnityEngine.UI.Image r in EmoteGroup[0].GetComponentsInChildren<UnityEngine.UI.Image>())
        {
            if (_emoteGroupGameObject.name.Contains(j + string.Empty))
            {
                r.DOColor(new Color(0.6f, 0.6f, 0.6f), 0.2f);
            }
            else
            {
                r.DOColor(new Color(0.35f, 0.35f, 0.35f), 0.2f);
            }
            j++;
        }
        _emoteGroupGameObject.SetActive(true);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Also runs when Hide deactivates the panel, so each Show starts from a transparent background
    /// with all groups closed.
    /// </summary>
    void OnDisable()
    {
        BlackPanel.GetComponent<CanvasGroup>().alpha = 0;

        foreach (GameObject o in EmoteGroup)
        {
            o.SetActive(false);
        }

        foreach (UnityEngine.UI.Image r in EmoteGroup[0].GetComponentsInChildren<UnityEngine.UI.Image>(true))
        {
            r.DOColor(new Color(1, 1, 1), 0f);
        }

        EmoteGroup[0].SetActive(false);
    }

    #endregion
}
