/*
 * Shows a slider with a direction arrow from a crystal-status message that other code places in
 * the static info field. Show and FixedUpdate both call UpdateData while info is set, and
 * UpdateData clears it after use, so each message is drawn once. Setting the static bHide hides
 * the display on the next fixed step.
 */
using UnityEngine;

public class UIBattle_ResP : UIWindow
{
    bool bInit = false;
    UISlider mySli;
    GameObject JianTou;
    Transform tranThumb;
    GameObject objMyObject;
    public static bool bHide = false;
    public static MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS info = null;

    public UIBattle_ResP()
    {

    }

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objMyObject = transform.FindChild("MyObject").gameObject;
        JianTou = objMyObject.transform.FindChild("Slider/jiantou").gameObject;
        mySli = objMyObject.transform.FindChild("Slider").GetComponent<UISlider>();
        tranThumb = objMyObject.transform.FindChild("Slider/Sprite");
    }

    public override void Show()
    {
        InitComponent();
        UpdateData();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void UpdateData()
    {
        if (info == null)
            return;
        // points are divided by 100, so 35 gives a slider value of 0.35.
        mySli.value = (info.points/100.0f);
        JianTou.SetActive(true);
        // dir 0 hides the arrow. A negative dir turns it 180 degrees to the left of the thumb, and
        // a positive dir places it to the right.
        if (info.dir == 0)
        {
            JianTou.SetActive(false);
        }
        else if (info.dir < 0)
        {
            JianTou.transform.localPosition = tranThumb.localPosition - new Vector3(7, -1);
            JianTou.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        else if (info.dir > 0)
        {
            JianTou.transform.localPosition = tranThumb.localPosition + new Vector3(4, -1);
            JianTou.transform.localRotation = Quaternion.identity;
        }
        objMyObject.SetActive(true);
        info = null;
    }

   

    void FixedUpdate()
    {
        if (!bInit)
            return;
        if (bHide)
        {
            bHide = false;
            objMyObject.SetActive(false);
        }
        if (info != null)
            UpdateData();
    }   
}
