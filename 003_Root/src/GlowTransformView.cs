/*
 * Drives a glow on a set of sprites and an outline material through four fade states: Hide,
 * Middle, High and Disapear. Callers pick a state with SetGlowTransformState. Reaching full glow
 * in High chains itself into Disapear, which turns on GlowFx, fades everything out and hands the
 * object back to PoolSystem.
 */
using UnityEngine;
using DG.Tweening;

public class GlowTransformView : MonoBehaviour {
    public SpriteRenderer[] GlowElements;
    public Renderer OutlineGlow;
    public GameObject GlowFx;

    [Space(20)]
    public e_GlowTransformState GlowTransformState;

    public void OnEnable()
    {
        // Each enable starts hidden with the effect off, so a re-enabled object doesn't keep the
        // state it had last time.
        GlowTransformState = e_GlowTransformState.Hide;
        GlowFx.SetActive(false);
        Refresh();
    }

    public void SetGlowTransformState(e_GlowTransformState _GlowTransformState)
    {
        GlowTransformState = _GlowTransformState;
        Refresh();
    }

    public void Refresh()
    {
        switch (GlowTransformState)
        {
            case e_GlowTransformState.Hide:
                foreach (var t in GlowElements)
                {
                    t.DOFade(0, 0.1f);
                }
                OutlineGlow.material.DOFade(0, "_TintColor", 0.1f);
                break;
            case e_GlowTransformState.Middle:
                foreach (var t in GlowElements)
                {
                    t.DOFade(0.25f, 1.0f);
                }
                OutlineGlow.material.DOFade(0.25f, "_TintColor", 1.0f);
                break;
            case e_GlowTransformState.High:
                foreach (var t in GlowElements)
                {
                    t.DOFade(1, 0.2f);
                }
                // When the outline reaches full strength, the state moves on to Disapear by
                // itself.
                OutlineGlow.material.DOFade(1, "_TintColor", 0.2f).OnComplete(() => { SetGlowTransformState(e_GlowTransformState.Disapear); });

                
                break;
            case e_GlowTransformState.Disapear:
                GlowFx.SetActive(true);
                foreach (var t in GlowElements)
                {
                    t.DOFade(0, 2.0f);
                }
                OutlineGlow.material.DOFade(0, "_TintColor", 2.0f);
                // Passes 5 as the pool delay, a value above the 2-second fade just started.
                PoolSystem.Get.Destroy(this.gameObject, 5);
                break;
        }
    }
}
