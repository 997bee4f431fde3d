/*
 * Hosts the welfare window: a column of toggle buttons, each opening one child reward panel, with
 * red tips on the toggles. Show binds widgets once, lays out the visible buttons and recomputes
 * the child red-tip flags. It then opens either a type queued by SetGoWayInfo or the first enabled
 * panel. Clicks arrive as button names, are mapped through a static table and end in ShowByType,
 * which hides all panels, shows one and moves the check mark. FixedUpdate repaints the red tips
 * whenever the static ReSetRedTipShow flag is set, and HaveRedTip combines the child flags for
 * outside callers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWelfare : UIWindow
{
    // 状态
    static UIWelfare_Type wantOpenUI = UIWelfare_Type.NULL;

    /// <summary>
    /// True if any child reports a red tip. Because &amp;&amp; binds tighter than ||, the
    /// seven-day, Monday and Night flags count only when their function check passes, so a flagged
    /// but disabled feature adds nothing. The cached flags are read as they stand, so call
    /// CheckHaveTip first for fresh values.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return
                UIDayWelfare.HaveRedTip ||
                UIPrayWelfare.bRed ||
                UIInvitation_2018_12_11.RedTip ||
                UILevelWelfare.HaveRedTip ||
                UIPowerWelfare.HaveRedTip ||
                UIOnlineWelfare.HaveRedTip ||
                UIViiTarget.HaveRedTip || 
                NetManager.HaveSevenDayRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SevenDayWelfare, false)||
                UIBindingID.Red||
                 UITimingWelfare.HaveRedTipM && UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Monday, false)||
                 UITimingWelfare.HaveRedTipN && UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Night, false)||
                 UINCRebate.HaveRedTip;
        }
    }

    /// <summary>
    /// Recomputes only the flags that have a check method here; the pray, binding and seven-day
    /// network flags keep whatever values they already hold.
    /// </summary>
    public static void CheckHaveTip()
    {
        UIDayWelfare.CheckCanGet();
        UILevelWelfare.CheckHaveReward();
        UIPowerWelfare.CheckHaveReward();
        UIOnlineWelfare.CheckHaveReward();
        UIViiTarget.CheckHaveReward();
        UIInvitation_2018_12_11.CheckRedTip();

        UITimingWelfare.CheckRed();
        UINCRebate.CheckRedTip();
    }

    /// <summary>
    /// Panel currently shown. ShowByType ignores a request for this type, and Hide resets it so the
    /// next Show can reopen the same panel.
    /// </summary>
    UIWelfare_Type curShowUIType = UIWelfare_Type.NULL;

    /// <summary>
    /// Public static repaint request; Show sets it, and FixedUpdate repaints every toggle tip once
    /// and then clears it.
    /// </summary>
    public static bool ReSetRedTipShow = false;

    UIOnlineWelfare onlineWelfare;        // 在线奖励
    UILevelWelfare levelWelfare;            // 等级奖励界面
    UIPowerWelfare PowerWelfare;            // 战力奖励界面
    UIGiftWelfare giftWelfare;            // 特惠礼包界面
    UIPrayWelfare    prayWelfare;            // 每日祈福
    UIDayWelfare dayWelfare;            // 每日签到
    UIViiTarget viiTarget;                // 7天目标
    UIInvitation_2018_12_11 uiInvitation;
    UITimingWelfare uiTimeWel;      // 时段性福利奖励界面
    UIBindingID uiBindingID;
    /// <summary>
    /// ShowByType reparents it under the active button and places it at local x 85.
    /// </summary>
    Transform tranCheck;  // 选中的打勾
    UIShare uiSahre;
    UINCRebate uiNcRebate; // 国服新 · 大回馈

    // 红点
    GameObject objMonthRed;// 每日签到红点
    GameObject objLevelRed;// 等级奖励领取红点红点
    GameObject objPowerRed; // 战力成就
    GameObject objOnlineRed; // 在线奖励
    GameObject objViiTarRed; // 7天目标
    GameObject objInvitationRed; // 邀请好友
    GameObject objShareRed;//M86分享
    GameObject objPrayRed; // 每日祈福
    GameObject objBindRed; // 绑定账号
    /// <summary>
    /// Monday toggle tip; FixedUpdate shows it only when the Monday function check passes and
    /// UITimingWelfare.HaveRedTipM is set.
    /// </summary>
    GameObject objRedM;
    /// <summary>
    /// Night toggle tip, with the same rule using the Night function and HaveRedTipN.
    /// </summary>
    GameObject objRedN;
    GameObject objRebateRed;//红点

    // 按钮
    GameObject btnQD;
    GameObject btnHL;
    GameObject btnDJ;
    GameObject btnZL;
    GameObject btnQT;
    GameObject btnDH;
    GameObject btnIF;
    GameObject btnSH;
    GameObject btnPray;
    GameObject btnBDID;
    GameObject btnMon;
    GameObject btnNight;
    GameObject btnNcRebate;

    /// <summary>
    /// Guards InitComponent and also gates FixedUpdate, which would otherwise touch red-tip objects
    /// that are not yet bound.
    /// </summary>
    bool bInit = false;

    /// <summary>
    /// Binds every child panel, red-tip object and toggle by a fixed hierarchy path, so renaming a
    /// prefab child breaks its lookup here. SortBtn is called from inside the guard, so the toggle
    /// layout is worked out only on the first Show.
    /// </summary>
    void InitComponent()
    {
        // 初始化控件
        if (bInit)
            return;
        bInit = true;

        tranCheck = transform.FindChild("Toggles/sprCheck");
        dayWelfare = transform.FindChild("UIDayWelfare").GetComponent<UIDayWelfare>();
        levelWelfare = transform.FindChild("UILevelWelfare").GetComponent<UILevelWelfare>();
        PowerWelfare = transform.FindChild("UIPowerWelfare").GetComponent<UIPowerWelfare>();
        onlineWelfare = transform.FindChild("UIOnlineWelfare").GetComponent<UIOnlineWelfare>();
        giftWelfare = transform.FindChild("UIGiftWelfare").GetComponent<UIGiftWelfare>();
        viiTarget = transform.FindChild("UI7thTarget").GetComponent<UIViiTarget>();
        prayWelfare = transform.FindChild("UIWelfarePray").GetComponent<UIPrayWelfare>();
        uiInvitation = transform.FindChild("UIInviteFriend").GetComponent<UIInvitation_2018_12_11>();
        uiSahre = transform.FindChild("UIShare").GetComponent<UIShare>();
        uiBindingID = transform.FindChild("UIBindingID").GetComponent<UIBindingID>();
        uiTimeWel = transform.FindChild("UITimingWelfare").GetComponent<UITimingWelfare>();
        uiNcRebate = transform.FindChild("UINCRebate").GetComponent<UINCRebate>();

        objLevelRed = transform.FindChild("Toggles/Toggle_LevelR/sprRedTip").gameObject;
        objPowerRed = transform.FindChild("Toggles/Toggle_PowerR/sprRedTip").gameObject;
        objOnlineRed = transform.FindChild("Toggles/Toggle_LineR/sprRedTip").gameObject;
        objMonthRed = transform.FindChild("Toggles/Toggle_28T/sprRedTip").gameObject;
        objViiTarRed = transform.FindChild("Toggles/Toggle_7T/sprRedTip").gameObject;
        objInvitationRed = transform.FindChild("Toggles/Toggle_Invite/sprRedTip").gameObject;
        objShareRed = transform.FindChild("Toggles/Toggle_Share/sprRedTip").gameObject;
        objRebateRed = transform.FindChild("Toggles/Toggle_NCRebate/sprRedTip").gameObject;

        btnQD = transform.FindChild("Toggles/Toggle_28T").gameObject;//签到
        btnHL = transform.FindChild("Toggles/Toggle_LineR").gameObject;//活力
        btnDJ = transform.FindChild("Toggles/Toggle_LevelR").gameObject;// 等级
        btnZL = transform.FindChild("Toggles/Toggle_PowerR").gameObject;// 战力
        btnQT = transform.FindChild("Toggles/Toggle_7T").gameObject; // 7天目标
        btnDH = transform.FindChild("Toggles/Toggle_ActivationCode").gameObject;//礼包码
        btnIF = transform.FindChild("Toggles/Toggle_Invite").gameObject;//邀请好友
        btnSH = transform.FindChild("Toggles/Toggle_Share").gameObject;//分享
        btnPray = transform.FindChild("Toggles/Toggle_DayPray").gameObject;//每日祈福
        // The pray, binding, Monday and Night tips are found under their own buttons rather than
        // by full path.
        objPrayRed = btnPray.transform.FindChild("sprRedTip").gameObject;//每日祈福红点
        btnBDID = transform.FindChild("Toggles/Toggle_Binding").gameObject;//绑定
        objBindRed = btnBDID.transform.FindChild("sprRedTip").gameObject;
        btnMon = transform.FindChild("Toggles/Toggle_MondayWel").gameObject;
        btnNight = transform.FindChild("Toggles/Toggle_NightWel").gameObject;
        objRedM = btnMon.transform.FindChild("sprRedTip").gameObject;
        objRedN = btnNight.transform.FindChild("sprRedTip").gameObject;
        btnNcRebate = transform.FindChild("Toggles/Toggle_NCRebate").gameObject;
        SortBtn();
    }

    /// <summary>
    /// Sets each toggle's visibility, then stacks the visible ones 90 units apart, downward from y
    /// 0, in a fixed order: sign-in, pray, level, power, gift code, Monday, Night, online,
    /// seven-day, invite, binding, share, rebate. Example: with sign-in hidden and pray and level
    /// visible, pray sits at y 0 and level at y -90.
    /// </summary>
    void SortBtn()
    {
        btnQD.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SignIn));
        // The online toggle also needs the online message to have arrived, matching the check in
        // _OnClick.
        btnHL.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.OnlineReward) && UIOnlineWelfare.onlineMsg != null);
        btnDJ.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.LevelReward));
        btnZL.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.PowerReward));
        btnQT.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SevenDayWelfare));
        btnDH.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.GiftCode));
        // Invite and share use the same rule: the app config's invite function must pass and the
        // player level must be at least 100.
        btnIF.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.Invite) && !(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel <100));
        btnSH.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.Invite) && !(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 100));
        btnPray.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.DailyPrayerAwarad));
        btnNcRebate.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.NCRebate));

        // The lock icons use the function check with false as its second argument. The Monday and
        // Night toggles themselves appear only when the activity data holds an entry of the
        // matching type, so a toggle can be visible yet show its lock.
        transform.FindChild("Toggles/Toggle_MondayWel/lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Monday, false));
        transform.FindChild("Toggles/Toggle_NightWel/lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Night, false));
        transform.FindChild("Toggles/Toggle_MondayWel").gameObject.SetActive(UITimingWelfare.msg != null && UITimingWelfare.GetMsgHaveOneType());
        transform.FindChild("Toggles/Toggle_NightWel").gameObject.SetActive(UITimingWelfare.msg != null && UITimingWelfare.GetMsgHaveTwoType());

        // On other SDK platforms the binding toggle follows the app config. On this one it needs
        // the member-center function, a current login and a guest account.
        if (BaseData.SDKPlatform != PlatformSDK.M86 )
        {
            btnBDID.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.BindingID));
           
        }
        else
        {
            btnBDID.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)PanelFunctionDefine.MemberCenter, true) && SDKManager.CurLoginAcc != null && SDKManager.CurLoginAcc.isGuestAcc);
        }


        // Running slot index; only visible buttons take a slot, so hidden buttons leave no gaps.
        int tempIndex = 0;
        if (btnQD.activeSelf)
        {
            btnQD.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnPray.activeSelf)
        {
            btnPray.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnDJ.activeSelf)
        {
            btnDJ.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnZL.activeSelf)
        {
            btnZL.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnDH.activeSelf)
        {
            btnDH.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnMon.activeSelf)
        {
            btnMon.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnNight.activeSelf)
        {
            btnNight.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnHL.activeSelf)
        {
            btnHL.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnQT.activeSelf)
        {
            btnQT.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnIF.activeSelf)
        {
            btnIF.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnBDID.activeSelf)
        {
            btnBDID.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnSH.activeSelf)
        {
            btnSH.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
        if (btnNcRebate.activeSelf)
        {
            btnNcRebate.transform.localPosition = new Vector3(0, -90 * tempIndex, 0);
            ++tempIndex;
        }
    }

    public override void Show()
    {
        base.Show();

        // Must come before the red-tip repaint and ShowByType, because both use the fields bound
        // here.
        InitComponent();
        CheckHaveTip();
        // The repaint itself happens in the next FixedUpdate, once bInit is true.
        ReSetRedTipShow = true;

        // A queued type wins over the default choice and is cleared inside ShowByType.
        if (wantOpenUI != UIWelfare_Type.NULL)
        {
            ShowByType(wantOpenUI);
            return;
        }

        // Falls back to the first panel whose check passes, in this order, which is not the button
        // order used by SortBtn; if no check passes, no panel is opened.
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SignIn))
        {
            _OnClick("Toggle_28T");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.OnlineReward) && UIOnlineWelfare.onlineMsg != null)
        {
            _OnClick("Toggle_LineR");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.LevelReward))
        {
            _OnClick("Toggle_LevelR");
        }

        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.PowerReward, true))
        {
            _OnClick("Toggle_PowerR");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SevenDayWelfare))
        {
            _OnClick("Toggle_7T");
        }
        else if (DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.GiftCode))
        {
            _OnClick("Toggle_ActivationCode");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.DailyPrayerAwarad))
        {
            _OnClick("Toggle_DayPray");
        }

        else if (DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.BindingID))
        {
            _OnClick("Toggle_Binding");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Monday, true))
        {
            _OnClick("Toggle_MondayWel");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Invite, true) && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= 100)
        {
            _OnClick("Toggle_Invite");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Night, true))
        {
            _OnClick("Toggle_NightWel");
        }
        else if (DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.NCRebate))
        {
            _OnClick("Toggle_NCRebate");
        }
    }

    public override void Hide()
    {
        // Without this reset the next Show could not reopen the last panel, since ShowByType
        // ignores a request for the current type.
        curShowUIType = UIWelfare_Type.NULL;
        CloseAllUI();

        // A pending binding flag is cleared and sdkOpenCloseWindow is called once before the base
        // hide.
        if (UIBindingID.bSendBind == true)
        {
            UIBindingID.bSendBind = false;
            SDKManager.sdk.sdkOpenCloseWindow(string.Empty);
        }

        base.Hide();
    }

    /// <summary>
    /// Works only after InitComponent and only while ReSetRedTipShow is set. It recomputes the
    /// flags, refreshes red tips across the UI manager, then sets each toggle tip from its child
    /// flag; the Monday, Night and rebate tips also need their function check to pass.
    /// </summary>
    void FixedUpdate()
    {
        if (ReSetRedTipShow == true && bInit == true)
        {
            CheckHaveTip();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            objLevelRed.SetActive(UILevelWelfare.HaveRedTip);
            objPowerRed.SetActive(UIPowerWelfare.HaveRedTip);
            objMonthRed.SetActive(UIDayWelfare.HaveRedTip);
            objOnlineRed.SetActive(UIOnlineWelfare.HaveRedTip);
            objViiTarRed.SetActive(UIViiTarget.HaveRedTip);
            objPrayRed.SetActive(UIPrayWelfare.bRed);
            objBindRed.SetActive(UIBindingID.Red);
            objInvitationRed.SetActive(UIInvitation_2018_12_11.RedTip);
            objRedM.SetActive( UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Monday, false) && UITimingWelfare.HaveRedTipM );
            objRedN.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Night, false) && UITimingWelfare.HaveRedTipN);
            objRebateRed.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.NCRebate, false) && UINCRebate.HaveRedTip);

            // If the seven-day target has no tip of its own, the network seven-day flag can still
            // light the same tip, provided that function check passes.
            if (NetManager.HaveSevenDayRedTip && !UIViiTarget.HaveRedTip)
            {
                objViiTarRed.SetActive(NetManager.HaveSevenDayRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.SevenDayWelfare, false));
            }

            // Cleared last, so one request produces one repaint.
            ReSetRedTipShow = false;
        }
    }

    /// <summary>
    /// Hides all twelve child panels, so ShowByType leaves at most one of them visible.
    /// </summary>
    void CloseAllUI()
    {
        prayWelfare.Hide();
        dayWelfare.Hide();
        levelWelfare.Hide();
        PowerWelfare.Hide();
        onlineWelfare.Hide();
        viiTarget.Hide();
        giftWelfare.Hide();
        uiInvitation.Hide();
        uiSahre.Hide();
        uiBindingID.Hide();
        uiTimeWel.Hide();
        uiNcRebate.Hide();
    }

    /// <summary>
    /// Clears the queued type first, so it is used once even when the request matches the panel
    /// already shown and the method returns early. Otherwise all panels are hidden, the chosen one
    /// is shown, and the check mark moves under its button. A type not listed in the switch hides
    /// everything and only resets the mark under its current parent.
    /// </summary>
    void ShowByType(UIWelfare_Type tYpe)
    {
        wantOpenUI = UIWelfare_Type.NULL;
        if (curShowUIType == tYpe)
            return;
        CloseAllUI();

        curShowUIType = tYpe;
        switch (curShowUIType)
        {
            case UIWelfare_Type.MONTHSIGN:
                dayWelfare.Show();
                // Reparenting keeps the check mark attached to the chosen button wherever SortBtn
                // placed it.
                tranCheck.parent = btnQD.transform;
                break;
            case UIWelfare_Type.LEVELREWARD:
                levelWelfare.Show();
                tranCheck.parent = btnDJ.transform;
                break;
            case UIWelfare_Type.POWERREWARD:
                PowerWelfare.Show();
                tranCheck.parent = btnZL.transform;
                break;
            case UIWelfare_Type.LINEREWARD:
                onlineWelfare.Show();
                tranCheck.parent = btnHL.transform;
                break;
            case UIWelfare_Type._7DAYTARGET:
                viiTarget.Show();
                tranCheck.parent = btnQT.transform;
                break;
            case UIWelfare_Type.GIFTBAG:
                giftWelfare.Show();
                tranCheck.parent = btnDH.transform;
                break;
            case UIWelfare_Type.INVITATION:
                uiInvitation.Show();
                tranCheck.parent = btnIF.transform;
                break;
            case UIWelfare_Type.PRAY:
                prayWelfare.Show();
                tranCheck.parent = btnPray.transform;
                break;
            case UIWelfare_Type.BANGDINGZH_TW:
                uiBindingID.Show();
                tranCheck.parent = btnBDID.transform;
                break;
            case UIWelfare_Type.MONDAY:
                // Monday and Night share one UITimingWelfare panel; ShowUI's argument, 1 or 2,
                // picks which activity entry it displays.
                uiTimeWel.ShowUI(1);
                tranCheck.parent = btnMon.transform;
                break;
            case UIWelfare_Type.NIGHT:
                uiTimeWel.ShowUI(2);
                tranCheck.parent = btnNight.transform;
                break;
            case UIWelfare_Type.SHARE:
                uiSahre.Show();
                tranCheck.parent = btnSH.transform;
                break;
            case UIWelfare_Type.NCREBATE:
                uiNcRebate.Show();
                tranCheck.parent = btnNcRebate.transform;
                break;
            default:
                break;
        }

        // Set after reparenting, so the offset is relative to the new parent button.
        tranCheck.localPosition = new Vector3(85, 0, 0);
    }

    /// <summary>
    /// Maps the button names received by _OnClick to case numbers; the capacity of 14 matches the
    /// entries listed.
    /// </summary>
    static Dictionary<string, int> te = new Dictionary<string, int>(14)
    {
        { "Btn_Close", 0 },
        { "Toggle_DayPray", 1 },
        { "Toggle_28T", 2 },
        { "Toggle_LevelR", 3 },
        { "Toggle_PowerR", 4 },
        { "Toggle_LineR", 5 },
        { "Toggle_7T", 6 },
        { "Toggle_ActivationCode", 7 },
        { "Toggle_Invite", 8 },
        { "Toggle_Share", 9 },
        { "Toggle_Binding", 10 },
        { "Toggle_MondayWel", 11 },
        { "Toggle_NightWel", 12 },
        { "Toggle_NCRebate", 13 },
    };
    /// <summary>
    /// A null or unknown name does nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        int num;
        if(btnName != null && te.TryGetValue(btnName, out num))
        {
            switch (num)
            {
                case 0:
                    Hide();
                    break;
                case 1:
                    ShowByType(UIWelfare_Type.PRAY);
                    break;
                case 2:
                    // Sign-in opens only after its message data has arrived; otherwise a system
                    // tip is shown and the current panel stays.
                    if (UIDayWelfare.msg != null)
                    {
                        ShowByType(UIWelfare_Type.MONTHSIGN);
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
                    }
                    break;
                case 3:
                    ShowByType(UIWelfare_Type.LEVELREWARD);
                    break;
                case 4:
                    ShowByType(UIWelfare_Type.POWERREWARD);
                    break;
                case 5:
                    if (UIOnlineWelfare.onlineMsg != null)
                    {
                        ShowByType(UIWelfare_Type.LINEREWARD);
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
                    }
                    break;
                case 6:
                    ShowByType(UIWelfare_Type._7DAYTARGET);
                    break;
                case 7:
                    ShowByType(UIWelfare_Type.GIFTBAG);
                    break;
                case 8:
                    ShowByType(UIWelfare_Type.INVITATION);
                    break;
                case 9:
                    ShowByType(UIWelfare_Type.SHARE);
                    break;
                case 10:
                    ShowByType(UIWelfare_Type.BANGDINGZH_TW);
                    break;
                case 11:
                    // Monday, Night and rebate return without a tip when their function check
                    // fails, so the current panel stays.
                    if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Monday, true))
                        return;
                    ShowByType(UIWelfare_Type.MONDAY);
                    break;
                case 12:
                    if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.Night, true))
                        return;
                    ShowByType(UIWelfare_Type.NIGHT);
                    break;
                case 13:
                    if (!DataManager.AppConfig.FunctionCanUse((int)FunctionEventDefine.NCRebate))
                    {
                        return;
                    }
                    ShowByType(UIWelfare_Type.NCREBATE);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The SpecialType integer is cast straight to UIWelfare_Type; the queued value takes effect on
    /// the next Show.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        wantOpenUI = (UIWelfare_Type)gwInfo.SpecialType;
    }
}
