/*
 * Copies the toggle's current on state into GameParams as the use-extension setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtensionToggle : MonoBehaviour
{
    public Toggle Toggle;

    public void SetUseExtension() {
        GameParams.Get.SetUseExtension(Toggle.isOn);
    }
}
