/*
 * VIP investment panel showing the gem price, whether the investment is bought, how many days can
 * still be claimed, and a scrolling list of daily rewards ordered around the current day. All
 * state comes from the static UIRechargeSyetem.vipInvestMsg, where curday -1 marks the investment
 * as not bought. Show runs InitComponent, SetUIData, then ShowUIListData. The static flags
 * bRefreshItem and bRefreshUI are polled in FixedUpdate to refresh entries without moving the
 * list. CheckRed sets the static HaveRedTip.
 */
using UnityEngine;

using System.Collections.Generic;
public class UIVipInvest : MonoBehaviour {
    private const int MaxItemNum = 4;
    public static bool bRefreshItem = false;
    public static bool bRefreshUI = false;
    int CurRechargeDay = 0;
    UILabel labCanGetNum;

    GameObject objIsBuy;
    GameObject btnBuy;
    UILabel labGem;
    int gemCost = 0;
    bool bInit = false;

    public static bool HaveRedTip = false;

    private int maxGetDay;
    private int NeedVipLevel;

    List<VipInvestDay> showList = new List<VipInvestDay>();

    private Item_VipInvest[] items = new Item_VipInvest[MaxItemNum];
    private UIPanel uPanel;
    private SpringPanel springP;
    private UIMyWrapContent myWrap;
    private UIScrollView panelView;

    public static void CheckRed()
    {
        HaveRedTip = false;
        // No message, or curday -1, means there is no tip.
        if (UIRechargeSyetem.vipInvestMsg == null || UIRechargeSyetem.vipInvestMsg.curday == -1)
            return;
        // When curday already appears in getDay, there is no tip.
        if (UIRechargeSyetem.vipInvestMsg.getDay.Contains(UIRechargeSyetem.vipInvestMsg.curday))
            return;
        HaveRedTip = true;
    }

    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
        objIsBuy = transform.FindChild("objIsBuy").gameObject;
        btnBuy = transform.FindChild("btn_Buy").gameObject;
        labCanGetNum = transform.FindChild("Lab_LastGetNum").GetComponent<UILabel>();
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        uPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
		myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        springP = myWrap.GetComponent<SpringPanel>();
        // Reward entries are named item_Reward1 to item_Reward4; OnInitializeItem parses that
        // number back.
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("item_Reward" + (i + 1)).GetComponent<Item_VipInvest>();
        }
    }

    public void Show()
    {
        InitComponent();
        SetUIData();
        ShowUIListData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetUIData()
    {
        // Before purchase the tier comes from the player's byLevel; after purchase, from the
        // buylevel in the message.
        int a = UIRechargeSyetem.vipInvestMsg == null || UIRechargeSyetem.vipInvestMsg.curday == -1 ?
            UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel : UIRechargeSyetem.vipInvestMsg.buylevel;
        VipInvestInfo info = UnitySingleton<DataManager>.Instance.miscConfig.GetVipInvestInfoBuyLevel(a);
        // Missing tier data leaves the previous list, price and buttons untouched.
        if (info == null)
        {
            if (LOG.LogError) Debug.LogError("没有找到VIP投资的等级信息 Level " + a);
            return;
        }
        showList = info.dayInfo;
        gemCost = info.GemCost;
        NeedVipLevel = info.NeedVip;
        maxGetDay = info.MaxDay;
        labCanGetNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500235), UIRechargeSyetem.vipInvestMsg.GetCanGetDay(maxGetDay));
        labGem.text = gemCost.ToString();
        CurRechargeDay = UIRechargeSyetem.vipInvestMsg.curday;
        // CurRechargeDay must be set before sorting, because _Sort reads it.
        showList.Sort(_Sort);

        // Exactly one of the bought marker and the buy button is visible.
        objIsBuy.SetActive(UIRechargeSyetem.vipInvestMsg.curday != -1);
        btnBuy.SetActive(UIRechargeSyetem.vipInvestMsg.curday == -1);
    }

    private int _Sort(VipInvestDay mA, VipInvestDay mB)
    {
        // Not bought: ascending by day. Bought: the current day first, then later days ascending,
        // then earlier days ascending. With curday 3 and days 1 to 5, the order is 3, 4, 5, 1, 2.
        if (CurRechargeDay == -1)
        {
            return mA.day >= mB.day ? 1 : -1;
        }
        if (mA.day == CurRechargeDay && mB.day != CurRechargeDay)
            return -1;
        if (mA.day != CurRechargeDay && mB.day == CurRechargeDay)
            return 1;

        if (mA.day < CurRechargeDay && mB.day >= CurRechargeDay)
            return 1;

        if (mA.day >= CurRechargeDay && mB.day < CurRechargeDay)
            return -1;

        return mA.day >= mB.day ? 1 : -1;
    }

    public void TryBuy()
    {
        // The VIP level is checked first, then the gem count. Only when both pass is the buy
        // message sent; a gem shortfall opens the missing-goods tip instead.
        if (MyVip.VipRealLV < NeedVipLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(500236), NeedVipLevel));
            return;
        }
        if ((long)GameCurrency.Gem >= gemCost)
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_BUYVIPINVEST>();
        else
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52));
    }

    public void SHowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(500234, CommonItemIndex.CommonItemIndex_BTN_Help,NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 界面打开时做的设置。
    /// </summary>
    private void ShowUIListData()
    {
        // With more rewards than entries, the wrap spans 1 - Count to 0 and recycles the four
        // entries. Otherwise each entry shows one reward or is hidden. Entries stack downward by
        // itemSize, so entry 2 sits at -2 * itemSize.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
        }
        // Stops any running spring and resets the scroll view, panel position and clip offset so
        // the list reopens at its top.
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(172f, 101f);
        uPanel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 刷新ITEM 只刷新信息不刷新 位置 主要用来刷新领取状态这种
    /// </summary>
    private void RefreshItem()
    {
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i].Refresh();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Only a list of five or more rewards recycles entries. A reward's realIndex is 0 or below
        // and its absolute value is the reward index, so -5 shows showList[5]. A positive
        // realIndex hides the entry.
        if (showList.Count < MaxItemNum+1 || !bInit) return;
        if (go.name.StartsWith("item_Reward"))
        {
            int cIndex = 0;
            int.TryParse(go.name.Replace("item_Reward", string.Empty), out cIndex);

            if (realIndex > 0)
            {
                items[cIndex-1].gameObject.SetActive(false);
            }
            else
            {
                int rIndex = Mathf.Abs(realIndex);
                if (showList.Count > rIndex)
                {
                    items[cIndex-1].SetData(showList[rIndex]);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // The widgets are not found until the first Show, so the flags wait until then.
        if (!bInit)
        {
            return;
        }
        if (bRefreshItem)
        {
            bRefreshItem = false;
            labCanGetNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500235), UIRechargeSyetem.vipInvestMsg.GetCanGetDay(maxGetDay));
            RefreshItem();
        }
        if (bRefreshUI)
        {
            bRefreshUI = false;
            // Re-reads the tier data and re-sorts showList, but ShowUIListData is not called.
            // Entries therefore keep their assigned rewards and positions and only run Refresh.
            SetUIData();
            RefreshItem();
        }
    }
}
