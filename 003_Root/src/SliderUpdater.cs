/*
 * Shows the slider's current value as text each time OnChange is called; the Slider is taken from
 * the same GameObject in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Change number according to slider
public class SliderUpdater : MonoBehaviour
{
    public TextMeshProUGUI NbPlayersText;

    public PanelCreateController controller;

    Slider Slider;
    void Awake()
    {
        Slider = GetComponent<Slider>();
    }

    public void OnChange()
    {
        // Prints the raw float, so a whole-number slider shows for example "3", and a fractional
        // value shows its decimals.
        NbPlayersText.text = Slider.value.ToString();
    }
}
