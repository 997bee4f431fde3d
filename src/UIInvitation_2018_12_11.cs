using UnityEngine;

/// <summary>The welfare window's invite-friends tab: it holds the invite code page (UINewInviteF) and the friends' rebates (UIFriendRebate).</summary>
public class UIInvitation_2018_12_11 : MonoBehaviour
{
    public static bool RedTip = false;

    public static void CheckRedTip()
    {
        RedTip = false;
    }

    /// <summary>Shows the invite code page and the friends' rebates.</summary>
    public void Show()
    {
        gameObject.SetActive(true);
        transform.FindChild("UINewInviteF").GetComponent<UINewInviteF>().ShowUI(true);
        transform.FindChild("UIFriendRebate").GetComponent<UIFriendRebate>().ShowUI();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
