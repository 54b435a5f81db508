/*
 * Shows the sprite from DrapalArray at the current language index read from DataManager.
 * SwitchLang changes the language, then re-reads the index to update the sprite.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;


public class LanguageSwitcher : MonoBehaviour
{
    public Image Drapal;
    public Sprite[] DrapalArray;

    private void Start()
    {
        Drapal.sprite = DrapalArray[Singleton<DataManager>.Get.LoadCurrentLang()];
    }

    public void SwitchLang()
    {
        Singleton<DataManager>.Get.ChangeLang();
        Drapal.sprite = DrapalArray[Singleton<DataManager>.Get.LoadCurrentLang()];
    }
}
