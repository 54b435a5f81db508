/*
 * Plays a short lock banner each time the object is enabled. A dark overlay fades in and the
 * banner grows, then both snap away and the object disables itself, and OnDisable restores the
 * starting look for next time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PanelLockHandler : MonoBehaviour 
{
	public Image BlackPanel;
	public Transform Banner;

    Color BlackPanelColor;
    Vector3 BannerScale;

    /// <summary>
    /// Captured once so OnDisable can restore the inspector colour and scale, since FadeOut leaves
    /// both at zero.
    /// </summary>
    private void Awake()
    {
        BlackPanelColor = BlackPanel.color;
        BannerScale = Banner.transform.localScale;
    }

    void OnEnable()
	{
		StartCoroutine(FadeIn());
	}

	IEnumerator FadeIn()
	{
		yield return new WaitForSeconds(0.15f);
		BlackPanel.DOFade(0.75f, 0.25f);
		Banner.DOScale(1f, 0.25f);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut()
	{
		yield return new WaitForSeconds(0.5f);
		BlackPanel.DOFade(0f, 0);
        Banner.DOScale(0, 0);
        yield return new WaitForSeconds(0.25f);
		gameObject.SetActive(false);
	}

    void OnDisable()
    {
        BlackPanel.color = BlackPanelColor;
        Banner.transform.localScale = BannerScale;
    }
}
