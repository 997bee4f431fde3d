using UnityEngine;

/// <summary>The welfare window's gift-code tab (its screen is not in the build): shown and hidden by the window.</summary>
public class UIGiftWelfare : MonoBehaviour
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
