using UnityEngine;

/// <summary>The welfare window's account-binding tab (its screen is not in the build): the members the window calls. bSendBind is set once a bind request went out.</summary>
public class UIBindingID : MonoBehaviour
{
    public static bool Red = false;
    public static bool bSendBind = false;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
