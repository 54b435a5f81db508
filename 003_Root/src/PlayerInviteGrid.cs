/*
 * One friend row in the room-creation invite list. ToogleSelect uses the selected flag to choose
 * between Select and Unselect. Select highlights the row only if the create controller accepts it,
 * which it refuses once three friends are invited. Unselect restores the colours and, by default,
 * removes the row from the controller's list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Display player infos in grid
public class PlayerInviteGrid : MonoBehaviour {

    public long friendId;
    public PanelCreateController controller;
    public TextMeshProUGUI TextName;
    public TextMeshProUGUI TextKarma;

    public bool selected;

    public void UpdateName (string _name)
    {
        TextName.text = _name;
    }

    public void UpdateKarma(int _karma)
    {
        TextKarma.text = _karma.ToString();
    }

    public void ToogleSelect()
    {
        if (selected)
        {
            Unselect(true);
        }
        else
        {
            Select();
        }
    }

    public void Select()
    {
        // Refused when the invite list already holds three; the row then stays unselected with no
        // highlight.
        if (!controller.AddFriendToInviteList(this))
        {
            return;
        }
        selected = true;
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(true);
        TextMeshProUGUI[] textMeshProUGUIs = gameObject.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (TextMeshProUGUI text in textMeshProUGUIs)
        {
            text.color = new Color(1f, 0.88f, 0.72f);
        }

        Image[] pictures = gameObject.GetComponentsInChildren<Image>();
        for (int i = 0; i < pictures.Length; i++)
        {
            // The background is skipped so it keeps its own colour.
            if(pictures[i].gameObject.name == "SelectedBg") continue;
            pictures[i].color = new Color(1f, 0.88f, 0.72f);
        }
    }

    public void Unselect(bool remove = true)
    {
        selected = false;
        gameObject.transform.Find("SelectedBg").gameObject.SetActive(false);
        TextMeshProUGUI[] textMeshProUGUIs = gameObject.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (TextMeshProUGUI text in textMeshProUGUIs)
        {
            text.color = new Color(0.22f, 0.16f, 0.11f);
        }
        Image[] pictures = gameObject.GetComponentsInChildren<Image>();
        foreach (Image picture in pictures)
        {
            // Every Image is recoloured here, SelectedBg included, unlike Select, which skips it.
            picture.color = new Color(0.22f, 0.16f, 0.11f);
        }
        // EmptyInviteList passes false because it is iterating the list and replaces it
        // afterwards.
        if (remove)
        {
            controller.RemoveFriendFromList(this);
        }
    }
}
