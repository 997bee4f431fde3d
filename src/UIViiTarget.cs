using UnityEngine;

/// <summary>The welfare window's seven-day target tab (its screen is not in the build): the members the window calls.</summary>
public class UIViiTarget : MonoBehaviour
{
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
