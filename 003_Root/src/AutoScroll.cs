/*
 * Scrolls a text panel upward at constant speed and hides the panel's parent when the scroll ends.
 */
using UnityEngine;
using DG.Tweening;

public class AutoScroll : MonoBehaviour {

    public GameObject PanelText;

    /// <summary>
    /// Start position captured once, so each enable restarts the scroll from the top.
    /// </summary>
    Vector3 rTransformPos;
    Tweener t;

    void Awake()
    {
        rTransformPos = PanelText.GetComponent<RectTransform>().localPosition;
    }

    void OnEnable()
    {
        PanelText.GetComponent<RectTransform>().localPosition = rTransformPos;
        // Moves anchored Y to 5000 over 40 seconds at linear speed.
        t = PanelText.GetComponent<RectTransform>().DOAnchorPosY(5000, 40).SetEase(Ease.Linear).OnComplete(() => {
            PanelText.transform.parent.gameObject.SetActive(false);
        });
    }

    void OnDisable()
    {
        // Ends the running scroll so it does not carry on while the object is disabled.
        t.Complete();
    }
} 
