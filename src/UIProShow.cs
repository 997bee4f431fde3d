/*
 * Window that shows floating text through a HUDText child: ShowProChange adds a white left-pivot
 * entry, and ClearLeftTip does nothing before the first ShowProChange.
 */
using UnityEngine;

public class UIProShow : UIWindow
{
    private bool bInit;
    private HUDText ShowTip;	

    private void Init()
    {
        if(this.bInit)
            return;
        this.bInit = true;
        this.ShowTip = this.transform.FindChild("showtip").GetComponent<HUDText>();
    }

    public void ShowProChange(string str)
    {
        this.Init();
        ShowTip.Add(str, EMyColor.White, 0.0f, ShowHUDType.CENTER, 26, null,UIWidget.Pivot.Left);
    }
    public void ClearLeftTip()
    {
        if(this.ShowTip != null)
        {
            this.ShowTip.ClearAll();
        }
    }
}
