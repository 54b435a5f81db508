/*
 * Fades the splash image in over 0.5 s, then after 4 s fades it out and loads the Home scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour 
{	
    public Image SplashImage;

    public void Start()
    {
        SplashImage.DOFade(1, 0.5f);

        Invoke("NextSplash", 4);
    }

    public void NextSplash()
    {
        CancelInvoke();
        SplashImage.DOFade(0, 0.25f).OnComplete(() =>
        {
            Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home", null);
        });
    }
}
