/*
 * Drives a VIP window with two views: a purchase view with three card toggles and the privilege
 * list of the selected card, and a holder view with level progress, expiry countdown, paging
 * through per-level privileges and a weekly reward button. NewShow, Show and FixedUpdate pick
 * which view to draw, and Init lazily caches every child reference these methods later touch. Two
 * public static flags, bRefreshUI and bGetReward, are polled and cleared in FixedUpdate, which
 * also redraws the countdown on a ten-second timer. Vip_CardInfo fills one card toggle, and
 * Item_VipInvest renders one day of investment rewards with buttons chosen by a state code.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIVipSystem : UIWindow
{
    #region  PublicData
    /// <summary>
    /// When true, the next FixedUpdate re-reads MyVip.vipLV, resets the page, redraws the matching
    /// view and clears the flag.
    /// </summary>
    public static bool bRefreshUI;
    #endregion

    #region  VerticalComponent  
    private GameObject NoVip;
    private List<Item_Vip> itemVips_No = new List<Item_Vip>();
    private List<Item_Vip> itemVips_Yes = new List<Item_Vip>();
    /// <summary>
    /// Three fixed slots bound to Toggles/BtnCard_1..3; ShowNoVip reads cards[0..2], so the card
    /// list must hold at least three entries.
    /// </summary>
    private Vip_CardInfo[] btnCard = new Vip_CardInfo[3];
    private Transform sprCheck;
    private UISprite titleIcon_No;//左边的头衔
    private UILabel labTitle_No;
    private UISprite privilegeIcon;
    private UISprite labNoIconDes;
    private UIPanel uiPanel_No;
    private GameObject vipDesItem_No;
    private UIGrid grid_No;
    #endregion


    #region RightComponent
    private GameObject HaveVip;
    private UILabel labHaveDes;     //立即开通的文字描述
    private UILabel labGrowUp;      //立即升级的文字描述
    private UILabel labCountdown;   //倒计时文字描述
    private UILabel titleDes_Yes;
    private UILabel labCurrLV;
    private UISprite titleIcon_Yes;
    private UISprite vipIcon;
    private UISlider sliRroportion;  //进度条 
    private GameObject btnPageUp;
    private GameObject btnPageDown;
    private UIPanel uiPanel_Yes;
    private GameObject vipDesItem_Yes;
    private UILabel labReduced;
    private UILabel labPageUp;
    private UILabel labCurrPage;
    private UILabel labPageDown;
    private UIScrollView myScrollV; //移动
    #endregion
    private bool bInit;
    /// <summary>
    /// Selected card type and price, read by Btn_dredge; the price stays 0 until ShowNoVip or a
    /// card click sets it.
    /// </summary>
    private int currCardType;
    private int currCardPrice;
    /// <summary>
    /// Level whose privileges the holder view shows; paging keeps it between 1 and
    /// DataManager.GetVipMaxLevel().
    /// </summary>
    private int currentPage = MyVip.vipLV;
    /// <summary>
    /// Seconds left until FixedUpdate next calls ShowCountdownInfo.
    /// </summary>
    private float updateTime = 10;
    /// <summary>
    /// Expiry time in the same seconds scale as Global.ServerTimeForSecond.
    /// </summary>
    private uint CdTime;

    /// <summary>
    /// 领取周奖励
    /// </summary>
    #region
    private GameObject CannotReceive;
    private UILabel IsReceive;
    private GameObject Sp_Get;
    private Transform ObjPreview;
    private UILabel Lab_Preview;
    /// <summary>
    /// When set, FixedUpdate switches the reward button to its claimed look once and clears the
    /// flag.
    /// </summary>
    public static bool bGetReward = false;
    private GameObject DayTip_Gou;
    #endregion
    /// <summary>
    /// Runs only once, guarded by bInit. Every FindChild path must exist in the prefab, or the
    /// chained GetComponent or gameObject access throws.
    /// </summary>
    private void Init()
    {
        if (bInit) return;
        bInit = true;

        NoVip = this.transform.FindChild("NoVip").gameObject;
        for (int i = 0; i < 3; i++)
        {
            btnCard[i] = NoVip.transform.FindChild("Toggles/BtnCard_" + (i + 1)).GetComponent<Vip_CardInfo>();
        }
        sprCheck = NoVip.transform.FindChild("Toggles/sprCheck");

        titleIcon_No = NoVip.transform.FindChild("TitleIcon").GetComponent<UISprite>();
        labTitle_No = NoVip.transform.FindChild("labTitle").GetComponent<UILabel>();
        privilegeIcon = NoVip.transform.FindChild("PrivilegeIcon").GetComponent<UISprite>();
        labNoIconDes = NoVip.transform.FindChild("IconDes").GetComponent<UISprite>();
        uiPanel_No = NoVip.transform.FindChild("VipDes").GetComponent<UIPanel>();
        vipDesItem_No = uiPanel_No.transform.FindChild("Item_Des").gameObject;
        grid_No = uiPanel_No.transform.FindChild("Grid").GetComponent<UIGrid>();

        HaveVip = this.transform.FindChild("HaveVip").gameObject;
        labHaveDes = HaveVip.transform.FindChild("LabDes").GetComponent<UILabel>();
        labGrowUp = HaveVip.transform.FindChild("LabGrowUp").GetComponent<UILabel>();
        labCountdown = HaveVip.transform.FindChild("LabCountdown").GetComponent<UILabel>();
        titleDes_Yes = HaveVip.transform.FindChild("TitleDes").GetComponent<UILabel>();
        titleIcon_Yes = HaveVip.transform.FindChild("TitleIcon").GetComponent<UISprite>();
        vipIcon = HaveVip.transform.FindChild("VipIcon").GetComponent<UISprite>();
        sliRroportion = HaveVip.transform.FindChild("Slider").GetComponent<UISlider>();
        btnPageUp = HaveVip.transform.FindChild("btn_PageUp").gameObject;
        btnPageDown = HaveVip.transform.FindChild("btn_PageDown").gameObject;
        uiPanel_Yes = HaveVip.transform.FindChild("VipDes").GetComponent<UIPanel>();
        vipDesItem_Yes = HaveVip.transform.FindChild("Item_Des").gameObject;
        labReduced = sliRroportion.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        labPageUp = btnPageUp.transform.FindChild("Lab_PageUp").GetComponent<UILabel>();
        labCurrPage = HaveVip.transform.FindChild("LabCurrPage").GetComponent<UILabel>();
        labPageDown = btnPageDown.transform.FindChild("Lab_PageDown").GetComponent<UILabel>();
        myScrollV = uiPanel_Yes.transform.GetComponent<UIScrollView>();


        CannotReceive = HaveVip.transform.FindChild("Btn_Receive/Cannot").gameObject;
        // A "viprewardweek" value of 1 turns on the Cannot overlay and the Sp_Get marker and uses
        // string 900376 on the label; any other value uses 100223. This is the same state
        // FixedUpdate applies when bGetReward is set.
        CannotReceive.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("viprewardweek") == 1);

        IsReceive = HaveVip.transform.FindChild("Btn_Receive/Lab").GetComponent<UILabel>();
        IsReceive.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("viprewardweek") != 1 ? UnitySingleton<DataManager>.Instance.GetString(100223) : UnitySingleton<DataManager>.Instance.GetString(900376);
        Sp_Get = HaveVip.transform.FindChild("Btn_Preview/Sp_Get").gameObject;
        Sp_Get.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("viprewardweek") == 1);
        ObjPreview = HaveVip.transform.FindChild("ObjPreview");
        ObjPreview.gameObject.SetActive(false);
        Transform ObjPanel = ObjPreview.FindChild("Panel");
        Lab_Preview = ObjPanel.FindChild("Label").GetComponent<UILabel>();
        DayTip_Gou = this.transform.FindChild("Btn_NoTips/Gou").gameObject;
        // The tip check mark always starts unchecked; only Btn_NoTips flips it.
        DayTip_Gou.SetActive(false);
    }

    /// <summary>
    /// Activates the object before Init. If the level is 0 or below but the accumulated m_Vip is
    /// positive, the page falls back to 1. For example, vipLV 0 with m_Vip 50 opens the holder view
    /// at page 1, while vipLV 0 with m_Vip 0 opens the purchase view.
    /// </summary>
    public void NewShow()
    {
        this.gameObject.SetActive(true);
        Init();
        currentPage = MyVip.vipLV;
        if (currentPage <= 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip > 0)
        {
            currentPage = 1;
        }
        if (currentPage > 0)
        {
            ShowHaveVip();
        }
        else
        {
            ShowNoVip();
        }

    }

    #region  Code of  No Vip
    /// <summary>
    /// Fills only the cards whose Type is positive and leaves the others as they were. It then
    /// selects type 1 and puts the check sprite at a fixed position instead of reading the toggle's
    /// position as _OnClick does.
    /// </summary>
    public void ShowNoVip()
    {
        NoVip.SetActive(true);
        HaveVip.SetActive(false);

        List<VipCardInfo> cards = UnitySingleton<DataManager>.Instance.GetVipCardInfoList();
        for (int i = 0; i < 3; i++)
        {
            if (cards[i].Type > 0)
            {
                btnCard[i].Show(cards[i]);
            }
        }
        ShowNoVipInfo(1);
        currCardType = 1;
        currCardPrice = UnitySingleton<DataManager>.Instance.GetCardInfoByType(1).Price;  //货币数量
        sprCheck.localPosition = new Vector3(-302, 190, 0);
    }

    /// <summary>
    /// Description items are pooled. CreateNoItem only grows the pool, and surplus items are
    /// hidden. Each text is the localized string for DesID formatted with DesStr split on the
    /// full-width comma, so "10，20" supplies {0}="10" and {1}="20".
    /// </summary>
    public void ShowNoVipInfo(int type)
    {
        VipCardInfo info = UnitySingleton<DataManager>.Instance.GetCardInfoByType(type); //获取台级卡信息
        if (info != null)
        {
            CreateNoItem(info.vipDes.Count);
            for (int i = 0; i < itemVips_No.Count; i++)
            {
                if (i < info.vipDes.Count)
                {
                    this.itemVips_No[i].Show(string.Format(UnitySingleton<DataManager>.Instance.GetString(info.vipDes[i].DesID), info.vipDes[i].DesStr.Split('，')));
                    itemVips_No[i].transform.localScale = Vector3.one;
                }
                else
                {
                    this.itemVips_No[i].Hide();
                }
            }
            // Asks the UIGrid to lay out again on its next update, so hidden items leave no gaps.
            grid_No.repositionNow = true;
            labNoIconDes.spriteName = info.TopStrName;
            privilegeIcon.spriteName = info.PrivilegeIcon;

            RoleTitleInfo titleInfo = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(info.titleID);//玩家头衔结构
            // With no title found, the icon is hidden and the label emptied; the found branch sets
            // the sprite but does not re-activate the icon.
            if (titleInfo == null)
            {
                titleIcon_No.gameObject.SetActive(false);
                labTitle_No.text = string.Empty;
            }
            else
            {
                titleIcon_No.spriteName = titleInfo.SpiritName;
                labTitle_No.text = "";
            }
        }
    }
    #endregion

    #region Code of Have Vip
    /// <summary>
    /// Order: page buttons for currentPage, then that page's privileges, then progress and
    /// countdown for the player's real level.
    /// </summary>
    public void ShowHaveVip()
    {
        NoVip.SetActive(false);
        HaveVip.SetActive(true);
        this.SetPageItemShow();
        ShowVipInfo(currentPage);
        ShowCountdownInfo();
    }

    /// <summary>
    /// Calls Init itself so it can also run from the FixedUpdate timer. The level is clamped to at
    /// least 1 for the icon name and table lookups.
    /// </summary>
    private void ShowCountdownInfo()
    {
        Init();

        int level = MyVip.vipLV;

        if (level <= 0)
            level = 1;

        vipIcon.spriteName = "V0" + level;
        VipInfo vipInfo = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(level);
        int thisLevel = UnitySingleton<DataManager>.Instance.NextVipAccValue(level);//升级的 总价
        int Recharge = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip;
        // Progress within the current level. If Recharge is below thisLevel, the value is
        // vipInfo.Value minus the remaining gap; otherwise it is the overshoot. With Value 100 and
        // thisLevel 300, Recharge 250 gives 50, shown as "50/100" and slider 0.5, while Recharge
        // 320 gives 20.
        int btn = Recharge < thisLevel ? vipInfo.Value - (thisLevel - Recharge) : (Recharge - thisLevel);
        // Without a real VIP level, the raw accumulated value is shown instead.
        if (MyVip.vipLV <= 0)
            btn = Recharge;

        labReduced.text = btn + "/" + vipInfo.Value;
        sliRroportion.value = (float)btn / (float)vipInfo.Value; //进度条

        CdTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime;
        // Expired when CdTime is not after server time, which shows string 530710. Otherwise the
        // remaining seconds are formatted; that subtraction runs only when CdTime is later, so it
        // stays positive.
        labCountdown.text = CdTime <= Global.ServerTimeForSecond ? UnitySingleton<DataManager>.Instance.GetString(530710) : MySingleton<Helper>.Instance.SetDayTimeShow(CdTime - Global.ServerTimeForSecond, 1);
        // Wraps the text just set in red if expired, else green.
        labCountdown.text = CdTime <= Global.ServerTimeForSecond ? MyColor.GetColor(labCountdown.text, EMyColor.Red) : MyColor.GetColor(labCountdown.text, EMyColor.Green);
        VipGrowUpInfo growupinfo = UnitySingleton<DataManager>.Instance.GetGrowUpInfo();
        // The expired branch shows no growth text and describes the daily decrease at this level.
        // The active branch shows daily growth, spending and growth values.
        labGrowUp.text = CdTime <= Global.ServerTimeForSecond ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(530709), growupinfo.DailyGrowing);
        labHaveDes.text = CdTime <= Global.ServerTimeForSecond ? string.Format(UnitySingleton<DataManager>.Instance.GetString(530707), growupinfo.DailyDecrease, level) : string.Format(UnitySingleton<DataManager>.Instance.GetString(530706), growupinfo.Spending, growupinfo.GrowUp);
    }
    /// <summary>
    /// Uses the player's actual MyVip.vipLV, not the paged level. It builds one line per weekly
    /// reward, each ending in a newline.
    /// </summary>
    private void ShowPreview()
    {
        VipInfo vipInfo = DataManager.GetVipInfo(MyVip.vipLV);
        string str = string.Empty;
        foreach (AweekReward var in vipInfo.AweekRewards)
        {
            str += UnitySingleton<DataManager>.Instance.GetString(var.RewardString) + "\n";
        }
        Lab_Preview.text = str;
        ObjPreview.gameObject.SetActive(true);
    }
    private void HidePreview()
    {
        Lab_Preview.text = string.Empty;
        ObjPreview.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only sends the claim request; the button changes look later, when bGetReward is set.
    /// </summary>
    private void SendGetReward()
    {

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MISC_REWARDVIPWEEK()));
    }
    /// <summary>
    /// Dispatches on the clicked object's name. The prefix check runs before the switch, so card
    /// names fall through to default.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("BtnCard_"))
        {
            // "BtnCard_2" splits to {"BtnCard","2"}, giving card type 2, and the check sprite
            // moves to that toggle's local position.
            string[] strs = name.Split('_');
            int type = int.Parse(strs[1]);
            this.ShowNoVipInfo(type);
            this.currCardType = type;
            this.currCardPrice = UnitySingleton<DataManager>.Instance.GetCardInfoByType(type).Price; //获取对应卡的资费
            sprCheck.localPosition = NoVip.transform.FindChild("Toggles/" + name).transform.localPosition;
        }
        switch (name)
        {
            case "Btn_dredge":
                {
                    // Buys only when gems cover a positive price. A non-positive price with enough
                    // gems only logs an error. Too few gems shows the shortage tip for currency
                    // goods index 52.
                    if ((GameCurrency.Gem >= currCardPrice) && currCardPrice > 0)
                    {
                        MSGC2S_VIP_PURCHASE msg = new MSGC2S_VIP_PURCHASE();
                        msg.nType = currCardType;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                    else if ((GameCurrency.Gem >= currCardPrice) && currCardPrice <= 0)
                    {
                        Debug.LogError("立即开通的代码写错了");
                    }
                    else
                    {

                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52));
                    }
                } break;
            case "btn_PageUp": this.PageUp(); break;
            case "btn_PageDown": this.PageDown(); break;
            case "Btn_Renewal": UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRenewalReco); break;
            case "Btn_Receive":
                {
                    this.SendGetReward();
                }
                break;
            case "Btn_Preview": ShowPreview(); break;
            case "ObjClosePre": HidePreview(); break;
            // Sets the recharge window's wanted tab before opening it, then hides this window.
            case "Btn_YesRecharge": UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE; UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem); Hide(); break;
            case "Btn_Close": Hide(); break;
            case "Btn_NoTips":
            {
                // Flips the check mark locally, then sends its new state: 1 when checked, 0 when
                // unchecked, with type 1.
                DayTip_Gou.SetActive(!DayTip_Gou.activeSelf);
                MSGC2S_MISC_IGNORETODAY msg = new MSGC2S_MISC_IGNORETODAY();
                msg.boolnum = DayTip_Gou.activeSelf == false ? 0 : 1;
                msg.type = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                break;
            }
            default: break;
        }
    }

    /// <summary>
    /// Steps down to no lower than 1. SetPageItemShow then recomputes both buttons, so its result
    /// decides what stays visible.
    /// </summary>
    private void PageUp()
    {
        if (currentPage > 1)
        {
            btnPageDown.SetActive(true);
            currentPage--;
            this.ShowVipInfo(currentPage);
        }
        this.SetPageItemShow();
    }

    /// <summary>
    /// Steps up to no higher than the max level, then recomputes the buttons like PageUp.
    /// </summary>
    private void PageDown()
    {
        if (currentPage < DataManager.GetVipMaxLevel())
        {
            btnPageUp.SetActive(true);
            currentPage++;
            this.ShowVipInfo(currentPage);
        }
        this.SetPageItemShow();
    }

    /// <summary>
    /// Both buttons start visible; up hides below page 2 and down hides exactly at the max. With
    /// max 10, page 1 shows only down and page 10 shows only up.
    /// </summary>
    private void SetPageItemShow()
    {
        btnPageUp.SetActive(true);
        btnPageDown.SetActive(true);
        if (currentPage < 2)
        {
            btnPageUp.SetActive(false);
        }
        if (currentPage == DataManager.GetVipMaxLevel())
        {
            btnPageDown.SetActive(false);
        }
    }

    private void OnRecharge()
    {
        UnitySingleton<UIManager>.Instance.OpenRecharge();
    }
    #endregion

    public void NewHide()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// The three labels use format 530715 with lv-1, lv and lv+1 for the previous, current and next
    /// page.
    /// </summary>
    private void ShowVipInfo(int lv)
    {
        labPageUp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv - 1);
        labCurrPage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv);
        labPageDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530715), lv + 1);

        VipInfo vipInfo = UnitySingleton<DataManager>.Instance.GetInfoByCurrLv(lv);
        if (vipInfo != null)
        {
            RoleTitleInfo titleInfo = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(vipInfo.TitleID);//玩家头衔
            if (titleInfo == null)
            {
                titleIcon_Yes.gameObject.SetActive(false);
                titleDes_Yes.text = string.Empty;
            }
            else
            {
                titleIcon_Yes.spriteName = titleInfo.SpiritName;
                titleDes_Yes.text = "";
            }
            CreateItem(vipInfo.vipDes.Count);
            // Two-column manual layout: x -478 for even indexes and 25 for odd ones, with y = 68 -
            // row*45. sequ rises on each even index from 2 on, so the odd item after it shares its
            // row. Index 2 lands at (-478, 23), 3 at (25, 23) and 4 at (-478, -22).
            int sequ = 0;
            for (int i = 0; i < itemVips_Yes.Count; i++)
            {
                if (i < vipInfo.vipDes.Count)
                {
                    this.itemVips_Yes[i].Show(string.Format(UnitySingleton<DataManager>.Instance.GetString(vipInfo.vipDes[i].DesID), vipInfo.vipDes[i].DesStr.Split('，')));
                    itemVips_Yes[i].transform.localScale = Vector3.one;
                    if (i == 0)
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(-478, 68, 0);
                    }
                    else if (i == 1)
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(25, 68, 0);
                    }
                    else if (i % 2 == 0)
                    {
                        sequ++;
                        itemVips_Yes[i].transform.localPosition = new Vector3(-478, 68 - sequ * 45, 0);
                    }
                    else
                    {
                        itemVips_Yes[i].transform.localPosition = new Vector3(25, 68 - sequ * 45, 0);
                    }
                }
                else
                {
                    this.itemVips_Yes[i].Hide();
                }
            }
            // Stops any spring motion, puts the panel position and clip offset back to their base
            // values, then realigns the scroll view, so each page opens at the same start.
            this.myScrollV.DisableSpring();
            uiPanel_Yes.transform.localPosition = new Vector3(96, -136, 0);
            this.uiPanel_Yes.clipOffset = Vector2.zero;
            this.myScrollV.ResetPosition();
        }
    }

    /// <summary>
    /// Clones the template only when needNum exceeds the pool; it never removes items. Names are
    /// 1-based by list count. Setting transform.parent keeps the world transform, which is why
    /// callers reset localScale to one.
    /// </summary>
    private void CreateItem(int needNum)
    {
        int haveNum = this.itemVips_Yes.Count;
        int newNum = needNum - haveNum;
        for (int i = 0; i < newNum; i++)
        {
            GameObject go = GameObject.Instantiate(vipDesItem_Yes) as GameObject;
            this.itemVips_Yes.Add(go.GetComponent<Item_Vip>());
            go.transform.name = "Item_VipDes_" + itemVips_Yes.Count;
            go.transform.parent = uiPanel_Yes.transform;
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Same pooling as CreateItem, but parented under the grid so UIGrid positions the items.
    /// </summary>
    private void CreateNoItem(int needNum)
    {
        int haveNum = this.itemVips_No.Count;
        int newNum = needNum - haveNum;
        for (int i = 0; i < newNum; i++)
        {
            GameObject go = GameObject.Instantiate(vipDesItem_No) as GameObject;
            this.itemVips_No.Add(go.GetComponent<Item_Vip>());
            go.transform.name = "Item_VipDes_" + itemVips_No.Count;
            go.transform.parent = grid_No.transform;
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Sends a VIP gift purchase request for level lv.
    /// </summary>
    private void SentBuyGift(int lv)
    {

        MSGC2S_MISC_VIPGIFT_BUY request = new MSGC2S_MISC_VIPGIFT_BUY();
        request.nVipLevel = lv;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(request));
    }


    #region public
    /// <summary>
    /// Always opens the purchase view, unlike NewShow, which checks the level first.
    /// </summary>
    public override void Show()
    {
        this.Init();
        this.ShowNoVip();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
    #endregion
    private void FixedUpdate()
    {
        // Unlike NewShow, this takes vipLV as is, with no m_Vip fallback, so level 0 always
        // redraws the purchase view.
        if (bRefreshUI)
        {
            UIVipSystem.bRefreshUI = false;
            if (currentPage != MyVip.vipLV)
            {
                currentPage = MyVip.vipLV;
            }

            if (currentPage > 0)
            {
                ShowHaveVip();
            }
            else
            {
                ShowNoVip();
            }
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the countdown redraws
        // about every ten seconds, the first time ten seconds after start.
        this.updateTime -= Time.deltaTime;
        if (this.updateTime < 0.01f)
        {
            this.updateTime = 10;
            this.ShowCountdownInfo();
        }
        // Applies the same claimed state Init sets when "viprewardweek" is 1.
        if (UIVipSystem.bGetReward)
        {
            UIVipSystem.bGetReward = false;
            CannotReceive.SetActive(true);
            IsReceive.text = UnitySingleton<DataManager>.Instance.GetString(900376);
            Sp_Get.SetActive(true);
        }

    }
}

/// <summary>
/// Fills one card toggle with its localized description, icon and price, caching its children on
/// first use.
/// </summary>
public class Vip_CardInfo : MonoBehaviour
{
    #region VerticalComponent
    private UILabel labDesc;
    private UILabel labNum;
    private UISprite Icon;
    #endregion
    private bool bInit;

    private void Init()
    {
        if (bInit) return;
        bInit = true;

        labDesc = this.transform.FindChild("labDes").GetComponent<UILabel>();
        Icon = transform.FindChild("Icon").GetComponent<UISprite>();
        labNum = this.transform.FindChild("labNum").GetComponent<UILabel>();
    }

    public void Show(VipCardInfo info)
    {
        Init();

        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(info.Str);
        Icon.spriteName = info.Icon;
        labNum.text = info.Price.ToString(); //在立刻开通旁边的收费价格
    }

    /// <summary>
    /// Also fills a renewal label, looked up on each call rather than cached, with the localized
    /// RenewDes string.
    /// </summary>
    public void ShowRenew(VipCardInfo info)
    {
        Init();

        UILabel labRenew = this.transform.FindChild("labRenew").GetComponent<UILabel>();
        labRenew.text = UnitySingleton<DataManager>.Instance.GetString(info.RenewDes);

        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(info.Str);
        Icon.spriteName = info.Icon;
        labNum.text = info.Price.ToString();
    }
}

//vip投资
public class Item_VipInvest : MonoBehaviour
{
    private bool bInit;
    private int curDay;
    private UILabel labDesc;
    private GameObject btnGet;
    private GameObject objIsGet;
    private GameObject objNoBuy;
    private GameObject objIsNotGet;
    /// <summary>
    /// Six reward slots bound to Reward/Item_Goods_1..6; goods past the sixth are not shown.
    /// </summary>
    private Item_Good[] items = new Item_Good[6];

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labDesc = this.transform.FindChild("Label_Des").GetComponent<UILabel>();
        objIsGet = this.transform.FindChild("sprIsGet").gameObject;
        objIsNotGet = this.transform.FindChild("ObjIsNotGet").gameObject;
        objNoBuy = this.transform.FindChild("btn_NoBuy").gameObject;
        btnGet = this.transform.FindChild("btn_Get").gameObject;
        for (int i = 0; i < 6; i++)
        {
            items[i] = this.transform.FindChild("Reward/Item_Goods_" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    /// <summary>
    /// Stores the day for later state checks, shows the row, fills the first slots with goods and
    /// counts, empties the rest, then sets the buttons.
    /// </summary>
    public void SetData(VipInvestDay mcr)
    {
        InitComponent();
        curDay = mcr.day;
        base.gameObject.SetActive(true);

        labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500238), curDay);
        for (int i = 0; i < 6; i++)
        {
            if (i < mcr.goods.Count)
            {
                this.items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(mcr.goods[i].GoodsIndex), mcr.goods[i].GoodsNum);
            }
            else
            {
                this.items[i].ShowEmpty();
            }
        }
        _SetBtnState();
    }

    /// <summary>
    /// Reads the state code for curDay: 1 shows the got marker, 2 the get button, 4 the not-got
    /// marker, and 0 or 3 the no-buy button. Any other code shows none of them.
    /// </summary>
    private void _SetBtnState()
    {
        int stage = UIRechargeSyetem.vipInvestMsg.GetRewardState(curDay);
        objIsGet.SetActive(stage == 1);
        objIsNotGet.SetActive(stage == 4);
        objNoBuy.SetActive((stage == 0) || (stage == 3));
        btnGet.SetActive(stage == 2);
    }

    /// <summary>
    /// Re-evaluates only the button state for the stored day; reward slots keep their contents.
    /// </summary>
    public void Refresh()
    {
        _SetBtnState();
    }

    public void SendGet()
    {
        // Sends the investment reward claim message with its default contents; curDay is not
        // attached here.
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_REWARDVIPINVEST>();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
