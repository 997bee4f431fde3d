/*
 * Shows one attribute line of an upgrade preview: the formatted current value, then either the
 * same value in the max label when the attribute is capped or the next value with its icon.
 */
using UnityEngine;

public class Item_MoyinQHAdd : MonoBehaviour
{
    UILabel lab_Des;
    UILabel lab_Max;
    UILabel lab_Next;
    bool bInit = false;
    GameObject icon_Next;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        lab_Des = transform.FindChild("Lab_Des").GetComponent<UILabel>();
        lab_Next = transform.FindChild("Lab_Next").GetComponent<UILabel>();
        lab_Max = transform.FindChild("Lab_Max").GetComponent<UILabel>();

        icon_Next = transform.FindChild("Icon_Next").gameObject;
    }

    public void Show(bool bMax,int type,int be,int af)
    {
        Init();

        // Clears every label and hides the icon first, so text from an earlier Show does not stay
        // in the branch not taken this time.
        BaseHide();

        lab_Des.text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(type,be);

        if (bMax)
        {
            lab_Max.text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(type, be);
        }
        else
        {
            // The next value is shown as a raw number, not through the attribute formatter used
            // for be.
            lab_Next.text = af.ToString();
            icon_Next.SetActive(true);
        }

        gameObject.SetActive(true);
    }

    void BaseHide()
    {
        lab_Des.text = string.Empty;
        lab_Next.text = string.Empty;
        lab_Max.text = string.Empty;

        icon_Next.SetActive(false);
    }

    //ButtonFunciton-------
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }

    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }
}
