using UnityEngine;

/// <summary>The equipment window's sagecraft tab (not in this build): shown and hidden with the tab.</summary>
public class UISagecraft : MonoBehaviour
{
    public static bool HaveRedTip;

    public static void CheckRedTip()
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
