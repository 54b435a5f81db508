/*
 * One row of the room list. PanelJoinController sets roomId and controller and fills the name,
 * seats and icons, and the row reports clicks back through Select. Logo is read by position: 0 and
 * 1 are public and private, 2 and 3 are sync and async, and 4 to 6 are the three variants, so its
 * order in the inspector matters.
 */
using com.zenmerix;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RoomGrid : MonoBehaviour
{
    /// <summary>
    /// The game id the controller uses to look the game up and to join or resume it.
    /// </summary>
    public long roomId;
    public PanelJoinController controller;

    [Space(20)]
    public Image LogoSprite;
    public Image LogoSpriteVariante;
    public TextMeshProUGUI TextName;
    public TextMeshProUGUI TextPlace;

    [Space(20)]
    public Sprite[] Logo;

    public void UpdateName(string _name)
    {
        TextName.text = _name;
    }

    public void UpdatePlace(string _place)
    {
        TextPlace.text = _place;
    }

    public void EnableDisablePlace(bool _enable)
    {
        TextPlace.gameObject.SetActive(_enable);
    }

    public void UpdatePublicPrivateLogo(bool _isPublic)
    {
        // Public/private and sync/async both write LogoSprite, so whichever is called last is
        // shown.
        LogoSprite.sprite = _isPublic ? Logo[0] : Logo[1];
    }

    public void UpdateSyncAsyncLogo(bool _isSync)
    {
        LogoSprite.sprite = _isSync ? Logo[2] : Logo[3];
    }

    public void UpdateVariante(e_GameType variante)
    {

        switch (variante)
        {
            case e_GameType.Classic:                
               LogoSpriteVariante.sprite = Logo[4];
                break;
            case e_GameType.Allegiance:
                LogoSpriteVariante.sprite = Logo[5];
                break;
            case e_GameType.Union:
                LogoSpriteVariante.sprite = Logo[6];
                break;

        }        
    }

    public void Select()
    {
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(true);

        var texts = gameObject.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in texts)
        {
            // Every text and image except the SelectedBg background itself is tinted with the
            // highlight colour.
            text.color = new Color(1.0f, 0.88f, 0.72f);
        }

        var images = gameObject.GetComponentsInChildren<Image>();
        foreach (var t in images)
        {
            if (t.gameObject.name == "SelectedBg")
                continue;
            t.color = new Color(1.0f, 0.88f, 0.72f);
        }

        // The controller is notified last. It unselects any other row and fills the info panel for
        // this one.
        controller.DisplayRoomInfos(this);
    }

    public void Unselect()
    {
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(false);

        var texts = gameObject.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in texts)
        {
            text.color = new Color(0.22f, 0.16f, 0.11f);
        }

        var images = gameObject.GetComponentsInChildren<Image>();
        foreach (var t in images)
        {
            // Unlike Select, this also tints the SelectedBg image, which has just been hidden.
            t.color = new Color(0.22f, 0.16f, 0.11f);
        }
    }
}
