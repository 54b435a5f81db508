/*
 * Adds a one-shot click sound to the Button on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public AudioClip ClipButton;

    private Button button;

    void Awake()
    {
        // Without a clip no listener is added and no Button is looked up.
        if (ClipButton == null)
        {
            return;
        }

        button = GetComponent<Button>();

        button.onClick.AddListener(() =>
        {
            SoundManager.Get.AudioFx.PlayOneShot(ClipButton);
        });
    }
}
