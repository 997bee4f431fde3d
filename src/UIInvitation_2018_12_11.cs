using UnityEngine;

/// <summary>The welfare window's invite-friends tab (its screen is not in the build): the members the window calls.</summary>
public class UIInvitation_2018_12_11 : MonoBehaviour
{
    public static bool RedTip = false;

    public static void CheckRedTip()
    {
        RedTip = false;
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
