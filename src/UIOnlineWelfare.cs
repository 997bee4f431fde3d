using UnityEngine;

/// <summary>The welfare window's online-reward tab (its screen is not in the build): the members the window calls. onlineMsg is the online reward data; the tab shows only once it came.</summary>
public class UIOnlineWelfare : MonoBehaviour
{
    public static object onlineMsg;
    public static bool HaveRedTip = false;

    public static void CheckHaveReward()
    {
        HaveRedTip = false;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
