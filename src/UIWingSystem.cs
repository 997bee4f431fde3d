/*
 * Hosts the wing window's tabs (make, refine, upgrade, JL, advance), showing one at a time and
 * moving a shared checkmark under the active toggle. Static fields let other code queue work
 * without a reference to the window: SetGoWayInfo picks the tab for the next Show; ShowOperate and
 * GoodOperate queue opening the chooser and applying a chosen goods item; bHideMe and bRefreshRed
 * request hiding the chooser and repainting red dots. FixedUpdate handles each queued request and
 * resets it. CheckRed recomputes the red-dot flags in the sub-panels, and ShowMyRedInfo paints
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWingSystem : UIWindow
{
    /// <summary>
    /// Set by SetGoWayInfo and reset to NULL by the next Show, so a requested tab applies to one
    /// opening only.
    /// </summary>
    static WingUIType wantShowUI = WingUIType.NULL;

    /// <summary>
    /// Values from WMake (1) upward double as toggle rows: ShowUIByType places the checkmark at -90
    /// * (value - 1). SetGoWayInfo casts a raw number straight into this enum.
    /// </summary>
    enum WingUIType
    {
        NULL = 0,
        WMake,
        WRefine,
        WSUp,
        WJL,
        WAdvanced
    }

    UIWingMake uwm;
    UIWingRefine uwr;
    UIWingOpera uwo;
    UIWingSystemUpgrade usu;
    UIWingSystemJL ujl;
    UIWingAdvance uwa;

    GameObject objUSU;
    GameObject objJLRed;
    GameObject objWadvLock;
    GameObject objWadvRed;

    bool bInit = false;
    /// <summary>
    /// Runs once; the JL toggle's visibility is decided again on every Show.
    /// </summary>
    void InitComponet()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        uwm = transform.FindChild("UIWingMake").GetComponent<UIWingMake>();
        uwr = transform.FindChild("UIWingUP").GetComponent<UIWingRefine>();
        uwo = transform.FindChild("UIChoseEquip").GetComponent<UIWingOpera>();
        usu = transform.FindChild("UIWingSystemUp").GetComponent<UIWingSystemUpgrade>();
        ujl = transform.FindChild("UIWingSystemJL").GetComponent<UIWingSystemJL>();
        uwa = transform.FindChild("UIWingAdvance").GetComponent<UIWingAdvance>();

        tranCheck = transform.FindChild("Toggles/Checkmark");

        objUSU = transform.FindChild("Toggles/ToggleUpgrade").gameObject;
        objUpRed = objUSU.transform.FindChild("objRed").gameObject;
        transform.FindChild("Toggles/ToggleWingJL").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(112, false));
        objJLRed = transform.FindChild("Toggles/ToggleWingJL/objRed").gameObject;
        objWadvLock = transform.FindChild("Toggles/ToggleAdvance/Lock").gameObject;
        objWadvRed = transform.FindChild("Toggles/ToggleAdvance/objRed").gameObject;
        objWadvRed.SetActive(false);
    }

    public override void Show()
    {
        base.Show();

        InitComponet();

        CheckRed();

        // Closed and cleared so that ShowUIByType does not skip the first tab as already showing.
        CloseCurShow();
        // Feature gates are read again on every Show, so a feature unlocked while the window was
        // closed appears when it reopens.
        objUSU.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(100, false));
        transform.FindChild("Toggles/ToggleWingJL").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(112, false));

        // With no requested tab, the make tab opens by default.
        if (wantShowUI == WingUIType.NULL)
        {
            ShowUIByType(WingUIType.WMake);
        }
        else
        {
            ShowUIByType(wantShowUI);
            wantShowUI = WingUIType.NULL;
        }

        bool bWingAd = UnitySingleton<DataManager>.Instance.FunctionCanUse(1034, false);
        // The lock overlay only marks the advance toggle; _OnClick checks the gate again before
        // switching.
        objWadvLock.SetActive(!bWingAd);

        ShowMyRedInfo();
    }

    WingUIType CurShowType = WingUIType.NULL;
    Transform tranCheck;
    /// <summary>
    /// Returns early when the tab is already showing; otherwise hides the current tab, records the
    /// new one and moves the checkmark. For example, WRefine (2) gives y = -90 and WAdvanced (5)
    /// gives y = -360.
    /// </summary>
    void ShowUIByType(WingUIType wut)
    {
        if (wut == CurShowType)
        {
            return;
        }

        CloseCurShow();

        CurShowType = wut;
        tranCheck.localPosition = new Vector3(0f, -90 * (((int)wut) - 1), 0f);

        switch (wut)
        {
            case WingUIType.WMake:
                uwm.Show();
                break;
            case WingUIType.WRefine:
                uwr.Show();
                break;
            case WingUIType.WSUp:
                usu.Show();
                break;
            case WingUIType.WJL:
                ujl.ShowUI();
                break;
            case WingUIType.WAdvanced:
                uwa.Show();
                break;
        }
    }

    /// <summary>
    /// Resetting to NULL afterwards keeps the next ShowUIByType from short-circuiting on the tab
    /// that was just hidden.
    /// </summary>
    void CloseCurShow()
    {
        switch (CurShowType)
        {
            case WingUIType.WMake:
                uwm.Hide();
                break;
            case WingUIType.WRefine:
                uwr.Hide();
                break;
            case WingUIType.WSUp:
                usu.Hide();
                break;
            case WingUIType.WJL:
                ujl.Hide();
                break;
            case WingUIType.WAdvanced:
                uwa.Hide();
                break;
        }

        CurShowType = WingUIType.NULL;
    }

    /// <summary>
    /// A positive value means a chooser opening is pending; FixedUpdate opens it and resets it to
    /// 0.
    /// </summary>
    static int wanshowOType = 0;
    static int operaType = 0;
    static int operaPos = 0;
    static Goods oGood = null;
    //0 error 1 用放进已有的翅膀 2 放进空翅膀的相应位置 3 替换当前翅膀的装备
    //4是拿一个翅膀要进阶
    public static void ShowOperate(int type, List<Goods> sl, int itemPos = 0)
    {
        // The list goes to UIWingOpera immediately, but the chooser is opened later by
        // FixedUpdate.
        UIWingOpera.SetShowlist(sl, itemPos);
        wanshowOType = type;
    }

    public static void GoodOperate(int type, Goods gs, int pos)
    {
        // Only records the request; SetOperateGoods applies it on the next fixed step, and
        // FixedUpdate clears operaType afterwards.
        oGood = gs;
        operaType = type;
        operaPos = pos;
    }

    void SetOperateGoods()
    {
        switch (operaType)
        {
            case 1:
                uwm.PutWingIn(oGood, operaPos);
                break;
            case 2:
                uwm.PutEquipIn(oGood, operaPos);
                break;
            case 3:
                uwr.EquipAndShowRefine(oGood);
                break;
            case 4:
                uwa.AddData(oGood);
                break;
        }

        // Clears the position and goods so a stale item is not reused by a later request.
        operaPos = 0;
        oGood = null;
    }

    GameObject objUpRed;
    public static bool bRefreshRed = false;
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ToggleMake":
                ShowUIByType(WingUIType.WMake);
                break;
            case "ToggleRefine":
                ShowUIByType(WingUIType.WRefine);
                break;
            case "ToggleUpgrade":
                ShowUIByType(WingUIType.WSUp);
                break;
            case "ToggleWingJL":
                ShowUIByType(WingUIType.WJL);
                break;
            case "ToggleAdvance":
                // The click path passes true here, unlike Show; if the gate fails, the current tab
                // stays as it is.
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(1034, true))
                {
                    return;
                }

                ShowUIByType(WingUIType.WAdvanced);
                break;
        }
    }

    public static bool HaveRedTip
    {
        get
        {
            // Combines only the upgrade and JP flags; the JL flag refreshed by CheckRed is not
            // part of it.
            return UIWingSystemUpgrade.HaveUpRedTip || UIWingSystemJP.HaveRedTip;
        }
    }

    public static void CheckRed()
    {
        UIWingSystemUpgrade.CheckUpRed();
        UIWingSystemJP.CheckJPRed();
        UIWingSystemJL.CheckRedTip();
    }

    public void ShowMyRedInfo()
    {
        // The guard prevents use of unbound widgets when bRefreshRed is handled before the first
        // Show.
        if (!bInit)
        {
            return;
        }

        // The upgrade toggle's dot uses the same two flags as HaveRedTip.
        objUpRed.SetActive(UIWingSystemUpgrade.HaveUpRedTip || UIWingSystemJP.HaveRedTip);

        usu.ShowRed();

        objJLRed.SetActive(UIWingSystemJL.HaveRedTip);
    }

    void FixedUpdate()
    {
        // The chooser is opened before any chosen goods are applied within the same step.
        if (wanshowOType > 0)
        {
            uwo.Show(wanshowOType);
            wanshowOType = 0;
        }

        if (operaType > 0)
        {
            SetOperateGoods();
            operaType = 0;
        }

        if (bHideMe)
        {
            bHideMe = false;
            // Hides the chooser only if it is active; the flag is cleared either way.
            if (uwo.gameObject.activeSelf)
            {
                uwo.Hide();
            }
        }

        if (bRefreshRed)
        {
            bRefreshRed = false;
            ShowMyRedInfo();
        }
    }

    public static bool bHideMe = false;

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // The incoming number is cast to the tab type without range checks; Show applies it.
        wantShowUI = (WingUIType)gwInfo.SpecialType;

        if (wantShowUI == WingUIType.WSUp)
        {
            // The second value is forwarded only when the target is the upgrade tab.
            UIWingSystemUpgrade.wantOpenSpecial = gwInfo.SpecialType2;
        }
    }
}
