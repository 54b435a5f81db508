using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pulses the renderer's _TintColor alpha up and down for as long as the object is enabled.
/// </summary>
public class MaterialFade : MonoBehaviour {
	public Renderer Rend;

    private Tween FadeTween;
    private Sequence mySequence;

    void OnEnable()
    {
        // Do an infinite fade in and out
        mySequence = DOTween.Sequence();
        mySequence.SetEase(Ease.InOutSine);
        mySequence.Append(Rend.material.DOFade(1, "_TintColor", 1));
        mySequence.SetLoops(-1, LoopType.Yoyo);
        // Adds a 1 second wait before the first fade-in.
        mySequence.PrependInterval(1);
    }

    /// <summary>
    /// Kills the looping sequence so it does not keep running on a disabled or pooled object and
    /// stack with the one made on the next enable.
    /// </summary>
    private void OnDisable()
    {
        // Stop the mySequence on turning off
        if (mySequence != null)
            mySequence.Kill(false);
    }
}
