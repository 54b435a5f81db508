/*
 * One row in PanelPlayersController's list showing a player's name, karma and online state. Select
 * highlights the row and asks the controller to show its details. Unselect restores the normal
 * colours and is called by the controller when another row is picked. The Allow flags are read by
 * the controller to decide which action buttons to show.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Display player infos in grid
public class PlayerGrid : MonoBehaviour {

    public long friendId;
    public PanelPlayersController controller;
    public TextMeshProUGUI TextName;
    public TextMeshProUGUI TextKarma;
    public Image ImageOffline;
    public Image ImageOnline;

    /// <summary>
    /// Default true; PanelPlayersController sets Friending and Ignoring for each row from the
    /// manager.
    /// </summary>
    public bool AllowFriending = true;
    public bool AllowIgnoring = true;
    public bool AllowAllowing = true;
    public bool AllowInviting = true;
    
    public void UpdateName (string _name)
    {
        TextName.text = _name;
    }

    public void UpdateKarma(int _karma)
    {
        TextKarma.text = _karma.ToString();
    }

    public void SetOnline(bool _online)
    {
        if (_online)
        {
            ImageOnline.gameObject.SetActive(true);
            ImageOffline.gameObject.SetActive(false);
        } 
        else
        {
            ImageOnline.gameObject.SetActive(false);
            ImageOffline.gameObject.SetActive(true);
        }
    }

    public void Select()
    {
        // Needs a child named SelectedBg; without it, reading .gameObject throws.
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(true);
        TextMeshProUGUI[] textMeshProUGUIs = gameObject.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (TextMeshProUGUI text in textMeshProUGUIs)
        {
            // The same cream colour as PlayerInviteGrid's highlight, applied to every text in the
            // row.
            text.color = new Color(1f, 0.88f, 0.72f);
        }
        // Both status icons take the highlight colour; Unselect restores green for online.
        ImageOnline.color = new Color(1f, 0.88f, 0.72f);
        ImageOffline.color = new Color(1f, 0.88f, 0.72f);

        controller.DisplayPlayerInfos(this);
    }

    public void Unselect()
    {
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(false);
        TextMeshProUGUI[] textMeshProUGUIs = gameObject.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (TextMeshProUGUI text in textMeshProUGUIs)
        {
            text.color = new Color(0.22f, 0.16f, 0.11f);
        }
        // When not selected, the online icon is green and the offline icon matches the brown text.
        ImageOnline.color = new Color(0.22f, 0.65f, 0.11f);
        ImageOffline.color = new Color(0.22f, 0.16f, 0.11f);
    }
}
