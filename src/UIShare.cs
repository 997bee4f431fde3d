using UnityEngine;

/// <summary>The welfare window's share tab (its screen is not in the build): shown and hidden by the window.</summary>
public class UIShare : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
