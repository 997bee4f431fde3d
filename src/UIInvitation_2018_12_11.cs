using UnityEngine;

/// <summary>The welfare window's invite-friends tab: it holds the invite code page (UINewInviteF) and the friends' rebates (UIFriendRebate).</summary>
public class UIInvitation_2018_12_11 : MonoBehaviour
{
    public static bool RedTip = false;

    /// <summary>The tab's red dot: a friend's rebate to claim.</summary>
    public static void CheckRedTip()
    {
        UIFriendRebate.CheckRedTip();
        RedTip = UIFriendRebate.HaveRedTip;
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
