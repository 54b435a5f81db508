/*
 * Runs a 60-second linear countdown effect while enabled: it raises the coin material's _Cutoff to
 * 1 and spins the particle ring, and it kills both tweens when disabled.
 */
using DG.Tweening;
using UnityEngine;

public class FakeCoinTutorial : MonoBehaviour
{
    public SpriteRenderer CoinCircleRenderer;
    public GameObject CircleParticles;

    private Tween CircleRendererTween;
    private Tween CircleParticlesTween;

    private void OnEnable()
    {
        // Reading material gives this renderer its own material instance, so the cutoff change
        // does not affect other coins.
        CircleRendererTween = CoinCircleRenderer.material.DOFloat(1f, "_Cutoff", 60f).SetEase(Ease.Linear);
        CircleParticlesTween = CircleParticles.transform.DOLocalRotate(new Vector3(0, 180, 360), 60, RotateMode.FastBeyond360).SetEase(Ease.Linear);
    }

    private void OnDisable()
    {
        // OnEnable starts them again.
        CircleRendererTween.Kill();
        CircleParticlesTween.Kill();
    }
}
