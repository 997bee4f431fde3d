using UnityEngine;

/// <summary>The seal screen's overview panel (Btn_ZL), with the members the seal screen calls.</summary>
public class UIMoyinZL : MonoBehaviour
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
