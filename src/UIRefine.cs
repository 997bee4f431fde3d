using UnityEngine;

/// <summary>The equipment window's refine tab (its rules are not in this build): shown and hidden with the tab.</summary>
public class UIRefine : MonoBehaviour
{
    public static bool RedTip;

    public static void CheckEquipCanRefine()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void HIde()
    {
        gameObject.SetActive(false);
    }

    public void ContinueTryRefine()
    {
    }
}
