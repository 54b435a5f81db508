/*
 * Holds the room-creation form's choices: mode, visibility, friend-only mode, minimum karma,
 * invited friends, player count and extension. Each choice is shown by locking the matching
 * ButtonHandler of its button group. The getters expose these choices to whatever builds the room.
 * ChangeVisibility and ChangeToFriend switch between the public, private and friend states; both
 * clear the invite list and decide which sub-panels are visible. Buttons are found by child name
 * under topButtons and karmaPanel, so those names must match the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using com.zenmerix;
using com.zenmerix.async;

public class PanelCreateController : MonoBehaviour
{
    public LobbyManager manager;

    public TextMeshProUGUI roomNameText;

    public GameObject topButtons;
    public GameObject playerPanel;
    public GameObject karmaPanel;
    public GameObject passwordPanel;
    public GameObject friendPanel;

    public Slider PlayerSlider;
    public Toggle Extension;
    public bool isFriendMode;

    public List<PlayerInviteGrid> FriendGridList;

    /// <summary>
    /// Starting state is public and synchronous; Start applies both to the buttons.
    /// </summary>
    bool isPublic = true;
    GameConfiguration.GameMode mode = GameConfiguration.GameMode.SYNCHRONOUS;
    /// <summary>
    /// Stays int.MinValue until Start sets it to 0, so GetMinKarma returns int.MinValue if called
    /// before Start.
    /// </summary>
    int minKarma = int.MinValue;

    void Start()
    {
        ChangeMode(mode);
        ChangeVisibility(isPublic);
        ChangeMinKarma(0);
        // The list is replaced after ChangeVisibility has already unselected and emptied any
        // existing entries.
        FriendGridList = new List<PlayerInviteGrid>();
    }

    void OnEnable()
    {
        // Each time the panel is enabled, the name is reset to the manager's default.
        RefreshRoomName();
    }

    public bool IsPublic()
    {
        return isPublic;
    }

    public void RefreshRoomName()
    {
        roomNameText.text = manager.GetDefaultRoomName();
    }

    public void ChangeMode(GameConfiguration.GameMode _mode)
    {
        mode = _mode;

        GameObject syncBtn = topButtons.transform.Find("Button-Sync").gameObject;
        GameObject asyncBtn = topButtons.transform.Find("Button-Async").gameObject;

        // The locked button marks the current choice, so exactly one of the two mode buttons is
        // locked.
        syncBtn.GetComponent<ButtonHandler>().IsLocked = (mode == GameConfiguration.GameMode.SYNCHRONOUS);
        asyncBtn.GetComponent<ButtonHandler>().IsLocked = (mode == GameConfiguration.GameMode.ASYNCHRONOUS);
    }

    public GameConfiguration.GameMode GetMode()
    {
        return mode;
    }

    public void ChangeMinKarma(int _minKarma)
    {
        minKarma = _minKarma;

        GameObject whateverBtn = karmaPanel.transform.Find("Button-PeuImporte").gameObject;
        GameObject goodBtn = karmaPanel.transform.Find("Button-Bon").gameObject;

        // 0 locks "PeuImporte"; any other value, for example 100, locks "Bon".
        whateverBtn.GetComponent<ButtonHandler>().IsLocked = (_minKarma == 0);
        goodBtn.GetComponent<ButtonHandler>().IsLocked = (_minKarma != 0);
    }

    public int GetMinKarma()
    {
        return minKarma;
    }

    public void ChangeVisibility(bool _isPublic)
    {
        isPublic = _isPublic;
        // Choosing public or private always leaves friend mode and unlocks the friend button.
        isFriendMode = false;

        GameObject publicBtn = topButtons.transform.Find("Button-Public").gameObject;
        GameObject privateBtn = topButtons.transform.Find("Button-Private").gameObject;
        GameObject friendBtn = topButtons.transform.Find("Button-Amis").gameObject;

        publicBtn.GetComponent<ButtonHandler>().IsLocked = isPublic;
        privateBtn.GetComponent<ButtonHandler>().IsLocked = !isPublic;
        friendBtn.GetComponent<ButtonHandler>().IsLocked = false;

        friendPanel.SetActive(false);
        playerPanel.SetActive(true);
        EmptyInviteList();

        if (isPublic)
        {
            // A public room clears any password typed while private, so GetPassword then returns
            // an empty string.
            SetPassword(string.Empty);
            karmaPanel.SetActive(true);
            passwordPanel.SetActive(false);
        }
        else
        {
            karmaPanel.SetActive(false);
            passwordPanel.SetActive(true);
        }
    }


    public void ChangeToFriend()
    {
        // Friend mode also sets isPublic to true, so GetVisibility and IsPublic return true here;
        // only isFriendMode tells it apart from plain public.
        isPublic = true;
        isFriendMode = true;
        SetPassword(string.Empty);
        GameObject publicBtn = topButtons.transform.Find("Button-Public").gameObject;
        GameObject privateBtn = topButtons.transform.Find("Button-Private").gameObject;
        GameObject friendBtn = topButtons.transform.Find("Button-Amis").gameObject;

        publicBtn.GetComponent<ButtonHandler>().IsLocked = false;
        privateBtn.GetComponent<ButtonHandler>().IsLocked = false;
        friendBtn.GetComponent<ButtonHandler>().IsLocked = true;

        karmaPanel.SetActive(false);
        passwordPanel.SetActive(false);
        playerPanel.SetActive(false);
        friendPanel.SetActive(true);
        EmptyInviteList();
    }
    public List<int> GetInviteIds()
    {
        // Each long friendId is cast to int; in the default unchecked context, values outside the
        // int range are truncated.
        return FriendGridList.Select((friendGrid) => (int)friendGrid.friendId).ToList();
    }

    public bool AddFriendToInviteList(PlayerInviteGrid pg_CreateGame)
    {
        // At most three invites: a fourth call returns false, and PlayerInviteGrid.Select then
        // leaves that row unselected. Adding the same row twice is not checked here.
        if (FriendGridList.Count < 3)
        {
            this.FriendGridList.Add(pg_CreateGame);
            return true;
        }
        return false;
    }

    public void RemoveFriendFromList(PlayerInviteGrid pg_CreateGame)
    {
        FriendGridList.Remove(pg_CreateGame);
    }

    public void EmptyInviteList()
    {
        foreach (PlayerInviteGrid playerGrid in FriendGridList)
        {
            // Unselect(false) resets the row's look without calling RemoveFriendFromList, which
            // would change the list while this loop reads it.
            playerGrid.Unselect(false);
        }
        FriendGridList = new List<PlayerInviteGrid>();
    }

    public bool GetVisibility()
    {
        return isPublic;
    }

    public string GetPassword()
    {
        // Reads the Input-Password child on every call; Transform.Find also finds inactive
        // children, so this works while the panel is hidden.
        return passwordPanel.transform.Find("Input-Password").GetComponent<TMP_InputField>().text;
    }

    public void SetPassword(string passord)
    {
        passwordPanel.transform.Find("Input-Password").GetComponent<TMP_InputField>().text = passord;
    }

    public void SwitchToUnion(bool enable)
    {
        if (enable)
        {
            // Union fixes the count at four and disables the slider; turning it off resets the
            // count to two and enables the slider.
            PlayerSlider.value = 4;
            PlayerSlider.enabled = false;
        }
        else
        {
            PlayerSlider.value = 2;
            PlayerSlider.enabled = true;
        }
    }

    public int GetNbPlayers()
    {
        // Rounds the slider's float to the nearest int, for example 3.6 becomes 4.
        return Mathf.RoundToInt(PlayerSlider.value);
    }

    public bool GetUseExtension()
    {
        return Extension.isOn;
    }
}
