using UnityEngine;

/// <summary>The seal screen's strengthen-progress panel (Btn_QHJD), with the members the seal screen calls.</summary>
public class UIMoyinQHJD : MonoBehaviour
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
