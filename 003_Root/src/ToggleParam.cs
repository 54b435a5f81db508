/*
 * Sets the toggle from the stored game setting each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleParam : MonoBehaviour
{
    public e_GameInformations GameInformations;
    public Toggle Toggle;

    public void OnEnable()
    {
            Toggle.isOn = Singleton<DataManager>.Get.LoadGameInfo(GameInformations);
    }
}
