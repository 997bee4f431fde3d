/*
 * Container window with tab-like sub-pages, where only the Moyin page has content. Other code
 * steers it through static fields. SetGoWayInfo records the wanted page and raises bOpenUI if the
 * window already exists. bRefreshRed asks for a red-dot refresh. FixedUpdate consumes and clears
 * each flag on the next tick. Show falls back to Moyin when nothing was requested, and Hide clears
 * the page statics so the next opening starts fresh.
 */
using UnityEngine;

public class UIYinji : UIWindow
{
    #region 组件
    private bool bInit;
    private Transform tranCheck;
    private Transform toggleMoyin;
    private GameObject objMoYRed;
    private UIMoyinSystem uiMoyinSystem;

    #endregion
    #region 公开参数、界面关闭请空参数
    /// <summary>
    /// Requested sub-page. SetGoWayInfo sets it, Show defaults it to Moyin, and Hide resets it to
    /// NULL.
    /// </summary>
    public static UIYinji_Type wantOpenUI;
    public static int SpecialID;
    //当前显示的类型
    public static UIYinji_Type curShowUIType;
    //播报推送用于打开指定界面
    public static int wantShowUI = 0;
    /// <summary>
    /// One-shot signals from outside code, each cleared in FixedUpdate before it is acted on, so a
    /// flag set twice between ticks is handled once.
    /// </summary>
    public static bool bRefreshRed = false;
    public static bool bOpenUI = false;
    #endregion
    public static bool HaveRedTip
    {
        get { return UIMoyinSystem.HaveRedTip; }
    }
    #region OverView
    /// <summary>
    /// 初始化组件
    /// </summary>
    private void InitComponent()
    {
        // Show, SetRedTip and FixedUpdate all call this, because any of them may run first; the
        // guard keeps the child lookups to a single pass.
        if (bInit)
            return;
        bInit = true;
        tranCheck = transform.FindChild("Toggles/Checkmark");
        toggleMoyin = transform.FindChild("Toggles/ToggleMoyin");
        objMoYRed = toggleMoyin.FindChild("sprRedTip").gameObject;
        uiMoyinSystem = transform.FindChild("UIMoyinSystem").GetComponent<UIMoyinSystem>();
    }

    /// <summary>
    /// 设置锁的显示状态
    /// </summary>
    void ShowLockState()
    {
        #region 后面的界面没开，这里直接不显示
        toggleMoyin.FindChild("Lock").gameObject.SetActive(false);
        #endregion
    }
    /// <summary>
    /// 设置红点状态
    /// </summary>
    private void SetRedTip()
    {
        InitComponent();
        objMoYRed.SetActive(UIMoyinSystem.HaveRedTip);
    }
    public override void Show()
    {
        InitComponent();

        // NULL means no caller asked for a page, so the Moyin page opens by default.
        if (UIYinji.wantOpenUI == UIYinji_Type.NULL)
        {
            wantOpenUI = UIYinji_Type.Moyin;
        }
        SetRedTip();
        ShowLockState();
        ShowUIByType(wantOpenUI);
        base.Show();
    }
    void FixedUpdate()
    {
        if (bRefreshRed == true)
        {
            bRefreshRed = false;
            InitComponent();
            SetRedTip();
        }
        //播报推送打开界面
        if (bOpenUI == true)
        {
            bOpenUI = false;
            InitComponent();
            ShowUIByType(wantOpenUI);
        }
    }
    public override void Hide()
    {
        UIMyOwnShop.ShopData = null;
        // Resetting curShowUIType as well keeps the next Show's ShowUIByType from being skipped by
        // its same-type check.
        wantOpenUI = UIYinji_Type.NULL;
        curShowUIType = UIYinji_Type.NULL;
        base.Hide();
    }
    #endregion

    /// <summary>
    /// 显示子界面，同时关闭其他界面
    /// </summary>
    /// <param name="tYpe">圣物、神物页面</param>
    private void ShowUIByType(UIYinji_Type tYpe)
    {
        // Asking for the page already shown returns at once, so clicking the active toggle again
        // does not hide and reshow it.
        if (curShowUIType == tYpe)
            return;

        curShowUIType = tYpe;
        CloseAllUI(); //先关所有子界面
        switch (curShowUIType)
        {
            // NULL and Moyin both open the Moyin page, while Holyyin and Godyin only leave every
            // sub-page closed.
            case UIYinji_Type.NULL:
            case UIYinji_Type.Moyin:
                tranCheck.localPosition = toggleMoyin.localPosition;
                uiMoyinSystem.Show();
                break;
            case UIYinji_Type.Holyyin:
                break;
            case UIYinji_Type.Godyin:
                break;
            default:
                break;
        }
        // Whichever case ran, the checkmark ends at the local origin with unit scale and is made
        // visible.
        tranCheck.localPosition = Vector3.zero;
        tranCheck.localScale = Vector3.one;
        tranCheck.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭所有子界面
    /// </summary>
    private void CloseAllUI()
    {
        uiMoyinSystem.Hide();
    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="btnName"></param>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ToggleMoyin":
                {
                    ShowUIByType(UIYinji_Type.Moyin);
                }
                break;
        }
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // The numeric SpecialType is cast straight to a page type, and SpecialType2 is kept in
        // SpecialID.
        wantOpenUI = (UIYinji_Type)gwInfo.SpecialType;
        SpecialID = gwInfo.SpecialType2;

        // If the window is not open yet, no flag is needed, because the next Show reads wantOpenUI
        // directly.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIYinji))
            bOpenUI = true;
    }
}
