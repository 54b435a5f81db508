using UnityEngine;

/// <summary>
/// Each instance is one tab. IsFriend chooses whether it opens the friends list or the ignored
/// list.
/// </summary>
public class FriendsIgnoredSwitcher : MonoBehaviour {

    public bool IsFriend;
    public GameObject FriendsList;
    public GameObject IgnoredList;

    public GameObject InviteButton;
    public GameObject UnfriendButton;
    public GameObject AllowButton;

    public ButtonHandler ButtonFriends;
    public ButtonHandler ButtonBlackList;
    
    // Update buttons to show selected and hide button for unwanted action
	void Awake()
    {
        ButtonFriends.IsLocked = IsFriend;
        ButtonBlackList.IsLocked = !IsFriend;
    }

    // Toogle between right view and Update button status
    public void switchTo()
    {
        // This repeats the locking done in Awake, so the pressed tab marks itself as selected.
        ButtonFriends.IsLocked = IsFriend;
        ButtonBlackList.IsLocked = !IsFriend;

        if (IsFriend)
        {
            FriendsList.SetActive(true);
            IgnoredList.SetActive(false);
        }
        else
        {
            FriendsList.SetActive(false);
            IgnoredList.SetActive(true);
        }
    }
}
