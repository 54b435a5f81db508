/*
 * Shows a fading loading screen around asynchronous scene loads and a separate wait screen for
 * short pauses. The plain load fades in, loads the scene, runs an optional callback and fades out.
 * The handshake variant leaves the screen up and loading set after the load, until
 * HideSceneAsync_WithHandShake fades it away.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Singleton instance; Awake starts with both screens transparent and inactive.
/// </summary>
public class LoadingScreenManager : Singleton<LoadingScreenManager> {

    [HideInInspector]
    public bool loading;

    public CanvasGroup LoadScreen;

    public CanvasGroup WaitScreen;

    public GameObject AntiClick;

    /// <summary>
    /// Updated every frame with the async operation's progress during a load.
    /// </summary>
    private float loadProgress;

    public override void Awake() {
        base.Awake();

        LoadScreen.alpha = 0;
        LoadScreen.gameObject.SetActive(false);

        WaitScreen.alpha = 0;
        WaitScreen.gameObject.SetActive(false);

        AntiClick.SetActive(false);
    }

    /// <summary>
    /// The wait screen and AntiClick are turned on together.
    /// </summary>
    public void DisplayWaitingScreen() {
        WaitScreen.gameObject.SetActive(true);
        WaitScreen.DOFade(1, 0.1f);

        AntiClick.SetActive(true);
    }

    /// <summary>
    /// Both stay active until the 0.1 s fade out finishes.
    /// </summary>
    public void HideWaitingScreen() {
        WaitScreen.DOFade(0, 0.1f).OnComplete(() => {
            WaitScreen.gameObject.SetActive(false);
            AntiClick.SetActive(false);
        });
    }

    public void LoadSceneAsync(string nextSceneToLoad_Name, Action run = null) {
        StartCoroutine(Show(nextSceneToLoad_Name, run));
    }

    public void LoadSceneAsync_WithHandShake(string nextSceneToLoad_Name) {
        StartCoroutine(Show_WithHandShake(nextSceneToLoad_Name));
    }

    public void HideSceneAsync_WithHandShake(Action run = null) {
        StartCoroutine(Hide_WithHandShake(run));
    }

    /// <summary>
    /// The 0.2 s wait lets the fade-in complete before the load begins.
    /// </summary>
    IEnumerator Show(string nextSceneToLoad_Name, Action run = null) {

        loading = true;

        LoadScreen.gameObject.SetActive(true);
        LoadScreen.DOFade(1, 0.2f);
        yield return new WaitForSeconds(0.2f);

        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneToLoad_Name);
        // Polls each frame until the scene is active; progress is copied into loadProgress.
        while (!async.isDone) {
            loadProgress = async.progress;
            yield return null;
        }


        //Scene is fully loaded
        LoadScreen.DOFade(0, 0.2f);
        // The callback runs just after the fade-out starts, with the new scene already loaded.
        if (run != null)
            run();

        yield return new WaitForSeconds(0.2f);

        LoadScreen.gameObject.SetActive(false);
        loading = false;
    }

    /// <summary>
    /// Same as Show up to the end of the load, but it never fades out or clears loading;
    /// Hide_WithHandShake must be called to finish.
    /// </summary>
    IEnumerator Show_WithHandShake(string nextSceneToLoad_Name, Action run = null) {

        loading = true;

        LoadScreen.gameObject.SetActive(true);
        LoadScreen.DOFade(1, 0.2f);
        yield return new WaitForSeconds(0.2f);

        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneToLoad_Name);
        while (!async.isDone) {

            loadProgress = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Does nothing unless the load screen is still active, so a second call, or a call without a
    /// pending handshake, is ignored.
    /// </summary>
    IEnumerator Hide_WithHandShake(Action run = null) {

        if (LoadScreen.gameObject.activeSelf) {

            LoadScreen.DOFade(0, 0.2f);

            if (run != null)
                run();

            yield return new WaitForSeconds(0.2f);

            LoadScreen.gameObject.SetActive(false);
            loading = false;
        }
    }
}
