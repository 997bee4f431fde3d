using UnityEngine;

/// <summary>The equipment window's suit tab (its sets are not in this build): shown on a page and hidden with the tab.</summary>
public class UIEquipSuit : MonoBehaviour
{
    public void Show(int index)
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
