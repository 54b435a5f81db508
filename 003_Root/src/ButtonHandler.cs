/*
 * Custom UI button that tints its image, label and extra images and swaps sprites as the pointer
 * enters, presses, releases and leaves, then plays a sound and fires OnClickEvent on click.
 * isHover and isPressed carry pointer state between events, so re-entering while still held shows
 * the press look again. While IsLocked is true every pointer event is ignored and RefreshLock
 * applies a fixed locked look. Sprite arrays are indexed by ButtonSize, so each needs an entry for
 * every size used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public e_ButtonSize ButtonSize;
	public e_Sound SoundType;

	#region properties
	bool isLocked;
	/// <summary>
	/// Setting the lock repaints the button at once through RefreshLock.
	/// </summary>
	public bool IsLocked {
		get { return isLocked; }
		set {
			isLocked = value;
			RefreshLock();
		}
	}
	bool hide;
	/// <summary>
	/// Write-only; it switches just the main Image and the label, not ImageSpriteToChange.
	/// </summary>
	public bool Hide {
		set {
			hide = value;
			if (hide) {
				Image.enabled = false;
				TextMeshPro.enabled = false;
			} else {
				Image.enabled = true;
				TextMeshPro.enabled = true;
			}
		}
	}
	#endregion

	#region editor params
	[Space(20)]
	public Image Image;
	public TextMeshProUGUI TextMeshPro;

	[Space(20)]
	public Image[] ImageSpriteToChange;

	[Space(20)]
	public Sprite[] IdleSprite;
	public Sprite[] HoverSprite;
	
	[Space(20)]
	public Color TextBaseColor;
	public Color TextHoverColor;
	public Color TextPressColor;
	[Space(20)]
	public Color ButtonBaseColor;
	public Color ButtonHoverColor;
	public Color ButtonPressColor;
	
	[Space(20)]
	public UnityEvent OnClickEvent;
	#endregion

	#region fields
	[Space(20)]
	bool isPressed;
	bool isHover;
	#endregion

	#region MonoBehaviour
	void Awake()
	{
		if (!Image) { Image = GetComponent<Image>(); }
		if (!TextMeshPro) { TextMeshPro = GetComponentInChildren<TextMeshProUGUI>(); }
		// An empty array lets every tint loop run with nothing to do.
		if (ImageSpriteToChange == null) ImageSpriteToChange = new Image[0];
	}

	void OnEnable()
	{
		// A locked button keeps its locked look; otherwise hover and press state are cleared and
		// the base look applied, since exit and up events are not received while disabled.
		if (!isLocked) {
			isPressed = false;
			isHover = false;
			PointerUp();
		}
	}
	#endregion

	#region Pointer Events
	public void OnPointerDown(PointerEventData eventData)
	{
		if (!isLocked) PointerDown();
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (!isLocked) PointerUp();
	}
	public void OnPointerEnter(PointerEventData eventData)
	{
		if (!isLocked) PointerEnter();
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if (!isLocked) PointerExit();
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!isLocked) PointerClick();
	}
	#endregion

	#region Pointer Methods
	void PointerDown()
	{
		TextMeshPro.color = TextPressColor;
		Image.color = ButtonPressColor;
		for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
			ImageSpriteToChange[i].color = TextPressColor;
		}
		// The sprite index is (int)ButtonSize, so a size past the end of IdleSprite or HoverSprite
		// throws.
		Image.sprite = IdleSprite[(int)ButtonSize];
		isPressed = true;
	}
	void PointerUp()
	{
		// Releasing over the button returns to the hover look; releasing elsewhere returns to the
		// base look.
		if (isHover) {
			TextMeshPro.color = TextHoverColor;
			Image.color = ButtonHoverColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextHoverColor;
			}
			Image.sprite = IdleSprite[(int)ButtonSize];
		}
		else {
			TextMeshPro.color = TextBaseColor;
			Image.color = ButtonBaseColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextBaseColor;
			}
			Image.sprite = HoverSprite[(int)ButtonSize];
		}
		isPressed = false;
	}
	void PointerEnter()
	{
		// The pointer came back while still held down, so the press look is restored instead of
		// hover.
		if (isPressed)	{
			TextMeshPro.color = TextPressColor;
			Image.color = ButtonPressColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextPressColor;
			}
			Image.sprite = IdleSprite[(int)ButtonSize];
		}
		else {
			TextMeshPro.color = TextHoverColor;
			Image.color = ButtonHoverColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextHoverColor;
			}
			Image.sprite = IdleSprite[(int)ButtonSize];
		}

		isHover = true;
	}
	void PointerExit()
	{
		TextMeshPro.color = TextBaseColor;
		Image.color = ButtonBaseColor;
		for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
			ImageSpriteToChange[i].color = TextBaseColor;
		}
		Image.sprite = HoverSprite[(int)ButtonSize];

		isHover = false;
	}
	void PointerClick()
	{
		Action();
	}
	/// <summary>
	/// The base look and isHover are reset before listeners run, so the button does not stay in
	/// hover colors after a click.
	/// </summary>
	void Action()
	{
        SoundManager.Get.PlaySound(SoundType);

        PointerExit();
		OnClickEvent.Invoke();
	}
	#endregion

	public void RefreshLock()
	{
		// The locked look pairs the hover text color with the press button color.
		if (isLocked) {
			TextMeshPro.color = TextHoverColor;
			Image.color = ButtonPressColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextHoverColor;
			}
			Image.sprite = IdleSprite[(int)ButtonSize];
		} else {
			TextMeshPro.color = TextBaseColor;
			Image.color = ButtonBaseColor;
			for (int i = 0; i < ImageSpriteToChange.Length; ++i) {
				ImageSpriteToChange[i].color = TextBaseColor;
			}
			Image.sprite = HoverSprite[(int)ButtonSize];
		}
	}

	/// <summary>
	/// Sets IsLocked and repaints the button to match.
	/// </summary>
	public void SetLock(bool _enable)
	{
		IsLocked = _enable;
		RefreshLock();
	}
}
