/*
 * Shows achievement popups one at a time with DOTween fade and slide tweens. A call made while a
 * popup is showing queues its text, and each popup, once hidden, starts the oldest queued one.
 * isReady is the busy flag the coroutine runs share, and Start replaces the queue with an empty
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;

public class AchievementPopupManager : Singleton<AchievementPopupManager>
{
    public CanvasGroup CanvasGroup;
    public RectTransform PopupPanel;

    [Space(20)]
    public TextMeshProUGUI TextTitle;
    public TextMeshProUGUI TextInfos;

    public List<AchievementData> AchievementDataQueue;

    [Space(20)]
    public bool isReady = true;

    
    void Start()
    {
        AchievementDataQueue = new List<AchievementData>();
    }

    /// <summary>
    /// Fonction a appeler a n'importe qu'elle moment
    /// </summary>
    public void DisplayPopup(string _title, string _infos, float _duration)
    {
        StartCoroutine(DisplayCoroutine(_title, _infos, _duration));
    }

    /// <summary>
    /// La logique qui intervient même pendant une transition, Vérifie si la queue n'est pas vide...
    /// </summary>
    private IEnumerator DisplayCoroutine(string _title, string _infos, float _duration)
    {
        // While busy, this run only stores the request and ends; the popup now showing will start
        // it later.
        if (!isReady)
        {
            AchievementDataQueue.Add(new AchievementData(_title, _infos, _duration));
        }
        else
        {
            isReady = false;

            TextTitle.text = _title;
            TextInfos.text = _infos;

            CanvasGroup.DOFade(1, 0.25f);
            PopupPanel.DOAnchorPosY(100, 0.25f);

            // Waits out the 0.25 s slide-in; with _duration 2 the popup is on screen about 2.5 s
            // in all, counting the fade-out.
            yield return new WaitForSeconds(0.25f);
            
            Debug.Log(_title + " " + _infos);

            yield return new WaitForSeconds(_duration);

            CanvasGroup.DOFade(0, 0.25f);
            PopupPanel.DOAnchorPosY(400, 0.25f);

            yield return new WaitForSeconds(0.25f);

            // Set before dequeuing so the next run takes the display branch instead of queueing
            // its own request again.
            isReady = true;

            if (AchievementDataQueue.Count > 0)
            {
                AchievementData aData = AchievementDataQueue[0];
                AchievementDataQueue.RemoveAt(0);

                StartCoroutine(DisplayCoroutine(aData.title, aData.infos, aData.duration));
            }
        }
    }
}

public class AchievementData
{
    public string title;
    public string infos;
    public float duration;

    public AchievementData(string _title, string _infos, float _duration)
    {
        title = _title;
        infos = _infos;
        duration = _duration;
    }
}
