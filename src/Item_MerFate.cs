/*
 * Shows and hides this object; SetData only shows it, and Init does nothing beyond setting its
 * flag.
 */
using UnityEngine;

public class Item_MerFate : MonoBehaviour {

    bool bInit;

    void Init()
    {
        if (bInit) { return; }
        bInit = true;
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);
    }

    public void SetData()
    {
        Show();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
