/*
 * Shows one property line with either its next value or, at the maximum, its final value. Show
 * resets all labels and the next icon through BaseHide before filling them, so no text from an
 * earlier call stays.
 */
using UnityEngine;

public class Item_ReForgeAdd : MonoBehaviour {

    private UILabel lab_Des;
    private UILabel lab_Next;
    private UILabel lab_Max;
    private GameObject icon_Next;

    private bool bInit = false;

    private void Init()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;

        lab_Des = this.transform.FindChild("Lab_Des").GetComponent<UILabel>();
        lab_Next = this.transform.FindChild("Lab_Next").GetComponent<UILabel>();
        lab_Max = this.transform.FindChild("Lab_Max").GetComponent<UILabel>();
        icon_Next = this.transform.FindChild("Icon_Next").gameObject;
    }

    public void Show(PropertyBase pb, bool bMax)
    {
        // Init must run first, as BaseHide uses the looked-up labels.
        Init();
        BaseHide();

        lab_Des.text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(pb.Type, pb.Value);
        // At the maximum, the formatted text moves from lab_Des to lab_Max, and no next value or
        // icon is shown.
        if(bMax)
        {
            lab_Max.text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(pb.Type, pb.Value);
            lab_Des.text = string.Empty;
        }
        else
        {
            lab_Next.text = pb.Value2.ToString();
            icon_Next.SetActive(true);
        }

        this.gameObject.SetActive(true);
    }

    private void BaseHide()
    {
        lab_Des.text = string.Empty;
        lab_Next.text = string.Empty;
        lab_Max.text = string.Empty;
        icon_Next.SetActive(false);
    }

    public void Hide()
    {
        Init();
        this.gameObject.SetActive(false);
    }
}
