/*
 * Shows and hides a no-connection overlay with 0.25-second fades, together with the
 * Anticlick_InterntNotAvailable object. A non-null hideTween marks a fade-out in progress.
 * coroutine holds an optional timed callback, which Hide or a new timed Display cancels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using DG.Tweening;

public class NoConnexionOverlayManager : Singleton<NoConnexionOverlayManager>
{	
	public CanvasGroup CanvasGroup;
	private Coroutine coroutine;
	private Tween hideTween;

	public GameObject Anticlick_InterntNotAvailable;

	public void Display()
	{
		// Skips the fade when the overlay is already visible, so repeated calls do not restart it;
		// a fade-out still running is stopped and the overlay fades back in.
		if (!CanvasGroup.gameObject.activeSelf || hideTween != null)
		{
			hideTween.Kill();
			hideTween = null;
			Anticlick_InterntNotAvailable.SetActive(true);
			CanvasGroup.gameObject.SetActive(true);
			CanvasGroup.DOFade(1, 0.25f);
		}
	}

	/// <summary>
	/// Shows the overlay even when it is already visible, and replaces any pending callback. uEvent
	/// runs after duration seconds (60 by default) unless Hide comes first.
	/// </summary>
	public void Display(UnityAction uEvent, float duration=60)
	{
		Anticlick_InterntNotAvailable.SetActive(true);
		CanvasGroup.gameObject.SetActive(true);
		hideTween.Kill();
		hideTween = null;
        CanvasGroup.DOFade(1, 0.25f);
		
		StopCouroutine();
		
		coroutine = StartCoroutine(EventCoroutine(uEvent, duration));
    }
	
	private IEnumerator EventCoroutine(UnityAction uEvent, float duration)
    {
        yield return new WaitForSeconds(duration);
        uEvent.Invoke();
    }
	
	public void Hide()
	{
		Anticlick_InterntNotAvailable.SetActive(false);
		
		StopCouroutine();
		
		if (CanvasGroup.gameObject.activeSelf)
		{
			// Deactivation waits for the fade to finish. Display kills this tween first, so it can
			// bring the overlay back mid-fade.
			hideTween = CanvasGroup.DOFade(0, 0.25f).OnComplete(() => 
			{
				hideTween = null;
                CanvasGroup.gameObject.SetActive(false);
            });
		}
	}
	
	private void StopCouroutine()
	{
		if (coroutine != null)
        {
			StopCoroutine(coroutine);
			coroutine = null;
		}
	}
}
