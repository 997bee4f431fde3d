using UnityEngine;

/// <summary>The equipment window's mastery tab (not in this build): shown and hidden with the tab.</summary>
public class UIMastery : MonoBehaviour
{
    public static bool HaveAllRedTip;

    public static void CheckAllRedTip()
    {
    }

    public void ShowUI()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
