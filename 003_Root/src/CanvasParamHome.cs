/*
 * Opens the settings panel: it plays a click, enables the anti-click blocker, activates the panel
 * and fades it to full opacity over 0.25 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CanvasParamHome : MonoBehaviour
{

    public CanvasGroup ParamPanel;
    public GameObject AntiClick;

    public void ShowParam()
    {
        SoundManager.Get.PlaySound(e_Sound.Click);
        AntiClick.SetActive(true);
        ParamPanel.gameObject.SetActive(true);
        ParamPanel.DOFade(1.0f, 0.25f);
    }

}
