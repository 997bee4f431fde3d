using UnityEngine;

/// <summary>The welfare window's monthly sign-in tab (its screen is not in the build): the members the window calls. msg is the sign-in data; the tab opens only once it came.</summary>
public class UIDayWelfare : MonoBehaviour
{
    public static object msg;
    public static bool HaveRedTip = false;

    public static void CheckCanGet()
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
