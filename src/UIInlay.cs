using UnityEngine;

/// <summary>The equipment window's inlay tab (its stones are not in this build): shown and hidden with the tab.</summary>
public class UIInlay : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshCurGood()
    {
    }
}
