/*
 * Hosts the three mount-equipment pages (equip, upgrade, engrave) behind toggles and keeps a red
 * dot on each toggle. ShowUIByType hides all pages, moves the checkmark under the chosen toggle
 * and shows that page. For the upgrade and engrave pages it first opens the slot chooser
 * UIReAddEquip in mode 1 or 2. The red dot checks are static, so HaveRedTip works with no window
 * open; each check resets its flag, scans the slots and stops at the first match. Outside code
 * steers the window through static fields: wantOpenUI picks a page, and bRefreshRed and bOpenUI
 * are one-shot requests consumed in FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page IDs. SetGoWayInfo casts a raw SpecialType to this enum, and NULL is shown as the equip
/// page.
/// </summary>
public enum UIRideEquip_Type
{
    NULL,
    Re_Equip,
    Re_Forge,
    Re_Engrave,
}

public class UIRideEquipSystem : UIWindow
{
    //外部强行指定要打开的界面
    public static UIRideEquip_Type wantOpenUI = UIRideEquip_Type.NULL;
    /// <summary>
    /// ShowUIByType skips any request for this page. Hide resets it to NULL so the next Show
    /// redraws.
    /// </summary>
    public static UIRideEquip_Type curShowUIType = UIRideEquip_Type.NULL;

    private bool bInit = false;

    private Transform tranCheck;
    private Transform toggleEquip;
    private Transform toggleForge;
    private Transform toggleEngrave;

    private UIReEquip uiReEquip;
    private UIReForge uiReForge;
    private UIReEngrave uiReEngrave;
    private UIReAddEquip uiReAddEquip;


    private GameObject objEquipRed;                 //装备红点
    private GameObject objEquipUpRed;               //装备升级红点
    private GameObject objEquipMinkRed;             //明刻红点

    /// <summary>
    /// Results of the last red dot check, shared by all instances and read by ShowRedTip and
    /// HaveRedTip.
    /// </summary>
    static private bool HaveEquipRed = false;
    static private bool HaveEquipUpRed = false;
    static private bool HaveEquipMinkRed = false;

    //外面被热更新调用的相关操作
    public static int wantShowUI;
    
    public static bool bRefreshRed = false;                             //外部让自己刷新下红点
    public static bool bOpenUI = false;                                 //跳转弹框

    //刷新UI显示
    private void ShowRedTip()
    {
        // Rechecks all three flags before applying them to the toggle dots.
        InitComponent();
        CheckRedTip();
        objEquipRed.SetActive(HaveEquipRed);
        objEquipUpRed.SetActive(HaveEquipUpRed);
        objEquipMinkRed.SetActive(HaveEquipMinkRed);
    }

    static public bool HaveRedTip
    {
        // Every read reruns all three scans and overwrites the cached flags.
        get
        {
            CheckRedTip();
            return HaveEquipRed || HaveEquipUpRed || HaveEquipMinkRed;
        }
    }

    static public void CheckRedTip()
    {
        CheckEquRed();
        CheckEquUpRed();
        CheckMinkRed();
    }

    static private void CheckEquRed()
    {
        // Equip tab dot. It is set when an empty slot has a bag item whose table data names that
        // slot, or when a filled slot has a bag item with a strictly higher BaseScore at the same
        // position. It needs the player and a passing FunctionCanUse check with 117.
        HaveEquipRed = false;
        Player MainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (MainPlayer == null)
        {
            return;
        }

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(117, false))
        {
            return;
        }

        //装备
        List<Goods> listGoods = new List<Goods>();
        listGoods.AddRange(MainPlayer.GetSpecialPackageByType((int)PackageType.PackageRideEquip));

        // Slots are walked from RGP_WEAPON up to, but not including, RGP_NUM.
        for (RIDE_GOODS_POS i = RIDE_GOODS_POS.RGP_WEAPON; i < RIDE_GOODS_POS.RGP_NUM; i++)
        {
            if (!MainPlayer.HaveRideEquipByPos(i))
            {
                for (int k = 0; k < listGoods.Count; k++)
                {
                    // Bag items are matched to slots through their table data by OrgName; items
                    // with no data are skipped.
                    GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(listGoods[k].OrgName);
                    if (goods == null)
                    {
                        continue;
                    }
                    if (i == goods.RideEquipPosType)
                    {
                        HaveEquipRed = true;
                        return;
                    }
                }
            }
            else
            {
                Goods goods = MainPlayer.GetRideEquipmentByPos(i);
                if (goods == null)
                {
                    continue;
                }
                for (int k = 0; k < listGoods.Count; k++)
                {
                    // An equal score does not count.
                    if (listGoods[k].BaseScore > goods.BaseScore && listGoods[k].GetRideEquipPos() == goods.GetRideEquipPos())
                    {
                        HaveEquipRed = true;
                        return;
                    }
                }
            }

        }
    }

    /// <summary>
    /// 装备升级红点
    /// </summary>
    static private void CheckEquUpRed()
    {
        // Upgrade tab dot. It is set for the first equipped slot below its max level whose
        // current-level entry needs material the player holds enough of. This uses the same table
        // checks as UIReForge.ShowRank. For example, StuffCount 5 with 5 owned sets it, because
        // the test is >=.
        HaveEquipUpRed = false;
        Player MainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(117, false))
        {
            return;
        }

        if (MainPlayer == null)
        {
            return;
        }

        for (RIDE_GOODS_POS i = RIDE_GOODS_POS.RGP_WEAPON; i < RIDE_GOODS_POS.RGP_NUM; i++)
        {
            if (MainPlayer.HaveRideEquipByPos(i))
            {
                Goods goods = MainPlayer.GetRideEquipmentByPos(i);
                if (goods == null)
                {
                    continue;
                }

                RideEquipPosUpInfo rideEquipPosUpInfo = UnitySingleton<DataManager>.Instance.GetRideEquipPosUpInfoByPos((int)i);
                if (rideEquipPosUpInfo.Pos == 0)
                {
                    continue;
                }

                int index = MainPlayer.GetRideEquipPosLvByPos((int)i);
                if (rideEquipPosUpInfo.MaxLv <= index)
                {
                    continue;
                }

                RideEquipPosUpInfoList rideEquipPosUpInfoList = rideEquipPosUpInfo.GetrideEquipPosUpInfoListByLv(index);
                if (rideEquipPosUpInfoList.StuffIndex == 0)
                {
                    continue;
                }

                if (MainPlayer.GetSameGoodsNum(rideEquipPosUpInfoList.StuffIndex) >= rideEquipPosUpInfoList.StuffCount)
                {
                    HaveEquipUpRed = true;
                    return;
                }
            }
        }
    }

    static private void CheckMinkRed()
    {
        // Engrave tab dot. It considers equipped items with quality above 3 and an EGAP_MK_STATE
        // addon of 0, and is set when the player holds enough of that quality's material.
        HaveEquipMinkRed = false;
        Player MainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(117, false))
        {
            return;
        }

        if (MainPlayer == null)
        {
            return;
        }

        for (RIDE_GOODS_POS i = RIDE_GOODS_POS.RGP_WEAPON; i < RIDE_GOODS_POS.RGP_NUM; i++)
        {
            if (MainPlayer.HaveRideEquipByPos(i))
            {
                Goods goods = MainPlayer.GetRideEquipmentByPos(i);
                if (goods == null)
                {
                    continue;
                }
                if (goods.GetQuality() > 3 && goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_MK_STATE) == 0)
                {
                    RideEquipMingKeInfo rideEquipMingKeInfo = UnitySingleton<DataManager>.Instance.GetRideEquipMingKeInfoByQuality(goods.GetQuality());
                    // An entry with StuffIndex 0 ends the whole scan, leaving the flag false.
                    if (rideEquipMingKeInfo.StuffIndex == 0)
                    {
                        return;
                    }
                    if (MainPlayer.GetSameGoodsNum(rideEquipMingKeInfo.StuffIndex) >= rideEquipMingKeInfo.StuffCount)
                    {
                        HaveEquipMinkRed = true;
                        return;
                    }
                }
            }
        }
    }

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // The checkmark is one shared object that ShowUIByType moves between toggles.
        tranCheck = transform.FindChild("Checkmark");
        toggleEquip = transform.FindChild("Toggles/ToggleEquip");
        toggleForge = transform.FindChild("Toggles/ToggleForge");
        toggleEngrave = transform.FindChild("Toggles/ToggleEngrave");

        uiReEquip = transform.FindChild("UIReEquip").GetComponent<UIReEquip>();
        uiReForge = transform.FindChild("UIReForge").GetComponent<UIReForge>();
        uiReEngrave = transform.FindChild("UIReEngrave").GetComponent<UIReEngrave>();
        uiReAddEquip = transform.FindChild("UIReAddEquip").GetComponent<UIReAddEquip>();

        // Each toggle's child sprRedTip is its tab's red dot.
        objEquipRed = toggleEquip.transform.FindChild("sprRedTip").gameObject;
        objEquipUpRed = toggleForge.transform.FindChild("sprRedTip").gameObject;
        objEquipMinkRed = toggleEngrave.transform.FindChild("sprRedTip").gameObject;

    }

    public override void Show()
    {
        InitComponent();
        // No requested page defaults to equip. wantOpenUI stays set until Hide.
        if (wantOpenUI == UIRideEquip_Type.NULL)
        {
            wantOpenUI = UIRideEquip_Type.Re_Equip;
        }
        ShowUIByType(wantOpenUI);
        ShowRedTip();
        base.Show();
    }

    void FixedUpdate()
    {
        // bRefreshRed also works before Show, because InitComponent runs first.
        if (bRefreshRed)
        {
            bRefreshRed = false;
            InitComponent();
            ShowRedTip();
        }

        // SetGoWayInfo sets this only when the window already exists; otherwise Show reads
        // wantOpenUI directly.
        if (bOpenUI)
        {
            bOpenUI = false;
            InitComponent();
            ShowUIByType(wantOpenUI);
        }
    }

    public override void Hide()
    {
        // Resetting both fields makes the next Show start fresh. Otherwise the same-page check
        // would skip redrawing the page.
        wantOpenUI = UIRideEquip_Type.NULL;
        curShowUIType = UIRideEquip_Type.NULL;
        base.Hide();
    }
    //各类UI打开的方式
    private void ShowUIByType(UIRideEquip_Type tYpe)
    {
        // Clicking the active tab does nothing, so the page keeps its state.
        if (curShowUIType == tYpe)
        {
            return;
        }

        curShowUIType = tYpe;
        CloseAllUI();
        switch (curShowUIType)
        {
            case UIRideEquip_Type.NULL:
            case UIRideEquip_Type.Re_Equip:
                // The checkmark is reparented under the active toggle. Its local position and
                // scale are then reset below so it sits on that toggle.
                tranCheck.parent = toggleEquip;
                uiReEquip.Show();
                break;
            case UIRideEquip_Type.Re_Forge:
                tranCheck.parent = toggleForge;
                // UIReAddEquip is shown before UIReForge, whose ShowRank reads
                // UIReAddEquip.ChoisePos.
                uiReAddEquip.Show(1);
                uiReForge.Show();
                break;
            case UIRideEquip_Type.Re_Engrave:
                tranCheck.parent = toggleEngrave;
                uiReAddEquip.Show(2); 
                uiReEngrave.Show();
                break;
        }
        tranCheck.localPosition = Vector3.zero;
        tranCheck.localScale = Vector3.one;
        tranCheck.gameObject.SetActive(true);

    }

    private void CloseAllUI()
    {
        // Hides every page, including the slot chooser, before the chosen one is shown again.
        uiReEquip.Hide();
        uiReForge.Hide();
        uiReEngrave.Hide();
        uiReAddEquip.Hide();
    }

    public void _OnClick(string btnName)
    {
        // Toggle button names map directly to pages. Other names are ignored.
        switch (btnName)
        {
            case "ToggleEquip":
                ShowUIByType(UIRideEquip_Type.Re_Equip);
                break;
            case "ToggleForge":
                ShowUIByType(UIRideEquip_Type.Re_Forge);
                break;
            case "ToggleEngrave":
                ShowUIByType(UIRideEquip_Type.Re_Engrave);
                break;
        }
    }

    static internal void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // The page comes from SpecialType cast straight to the enum. If the window is open, the
        // switch waits for FixedUpdate; otherwise the next Show opens that page.
        wantOpenUI = (UIRideEquip_Type)gwInfo.SpecialType;
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRideEquipSystem))
        {
            bOpenUI = true;
        }
    }
}
