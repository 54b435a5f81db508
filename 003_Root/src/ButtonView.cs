/*
 * Sets a sprite button's look from ButtonType, which indexes PressColor for the background sprite
 * and HoverColor for the hover tint. Dark buttons also disable the sibling TriggerAction. Hover
 * and OnPress show and hide the hover and press overlays, and any ending touch hides the hover
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ButtonView : MonoBehaviour
{
    public TriggerAction TriggerAction;
    [Space(20)]
    public e_ButtonType ButtonType;
    [Space(20)]
    public SpriteRenderer BackGroundSprite;
    public SpriteRenderer HoverSprite;
    public SpriteRenderer PressSprite;
    public TextMeshPro ButtonText;
    public e_Sound SoundType = e_Sound.ClickValidate;

    [Space(20)]
    public Sprite[] PressColor;
    public Color[] HoverColor;

    private void Awake()
    {
        // Refresh runs before TriggerAction is fetched because it only touches sprites. PressColor
        // and HoverColor need an entry at every index an e_ButtonType value can take.
        Refresh();
        TriggerAction = GetComponent<TriggerAction>();
        if (ButtonType == e_ButtonType.Dark)
        {
            TriggerAction.isEnable = false;
        }
    }

    private void Refresh()
    {
        BackGroundSprite.sprite = PressColor[(int)ButtonType];
        HoverSprite.color = HoverColor[(int)ButtonType];
    }

    public void SetText(string _text)
    {
        ButtonText.text = _text;
    }

    /// <summary>
    /// Overlays and TriggerAction are only changed when TriggerAction is set, but Refresh always
    /// runs. Dark leaves the hover overlay showing and hides the press overlay.
    /// </summary>
    public void SetColor(e_ButtonType _buttonType)
    {
        ButtonType = _buttonType;
        if (TriggerAction != null)
        {
            if (_buttonType == e_ButtonType.Dark)
            {
                TriggerAction.isEnable = false;
                HoverSprite.gameObject.SetActive(true);
                PressSprite.gameObject.SetActive(false);
            }
            else
            {
                TriggerAction.isEnable = true;
                HoverSprite.gameObject.SetActive(false);
                PressSprite.gameObject.SetActive(false);
            }
        }

        Refresh();
    }

    public void Hover(bool on)
    {
        if (on)
        {
            HoverSprite.gameObject.SetActive(true);

        }
        else
        {
            HoverSprite.gameObject.SetActive(false);
        }
    }

    public void OnPress(bool on)
    {
        // Dark buttons ignore presses: no sound and no overlay change.
        if (ButtonType != e_ButtonType.Dark)
        {
            HoverSprite.gameObject.SetActive(false);

            if (on)
            {
                SoundManager.Get.PlaySound(SoundType);
                PressSprite.gameObject.SetActive(true);

            }
            else
            {
                PressSprite.gameObject.SetActive(false);
            }

        }

    }

    /// <summary>
    /// Both overlays are hidden on disable, so a re-enabled button starts unhovered and unpressed.
    /// </summary>
    private void OnDisable()
    {
        HoverSprite.gameObject.SetActive(false);
        PressSprite.gameObject.SetActive(false);
    }

    private void Update()
    {
        // The hover overlay is cleared whenever any touch on screen ends, not only a touch on this
        // button.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                Hover(false);
            }

        }
    }

}
