/*
 * Fades every sprite in after DelayToShow each time this object is enabled. Hide fades them out
 * over 0.4 s and then deactivates the object.
 */
using DG.Tweening;
using UnityEngine;

public class ParchmentHandler : MonoBehaviour
{
    public SpriteRenderer[] Sprites;
    public float DelayToShow;

    public void OnEnable()
    {
        foreach (SpriteRenderer s in Sprites)
        {
            s.DOFade(1, 0.4f).SetDelay(DelayToShow);
        }
    }

    public void Hide()
    {
        foreach (SpriteRenderer s in Sprites)
        {
            // Every sprite's tween deactivates the object on completion; the first one to finish
            // does it.
            s.DOFade(0, 0.4f).OnComplete(() => gameObject.SetActive(false));
        }
    }
}
