using UnityEngine;

/// <summary>The prize draw's log page (the XBLOG tab).</summary>
public class UIXBLog : MonoBehaviour
{
    public void ShowUI()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
