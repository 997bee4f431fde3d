/*
 * Shows a purchase dialog for extra room time and, on confirm, sends the buy request. Show reads
 * the cost table and the player's purchase count. It then either marks the limit as reached or
 * fills the labels with owned versus needed goods and, when short, the extra price. The bCanBuy
 * flag set there is what _SendMsg later checks. The child labels are looked up once, by Init on
 * the first Show.
 */
using UnityEngine;
using System;

public class UIHSFBBuyTime : UIWindow
{
    /// <summary>
    /// Guards Init so the child lookups run only once for the window's lifetime.
    /// </summary>
    private bool bInit = false;
    private UILabel labInfo;
    private UILabel labNum;
    private Item_Good myGd;
    private UILabel Lab_UseGem;
    /// <summary>
    /// Set by Show from the cost table; zero makes _SendMsg return without sending or hiding.
    /// </summary>
    private int goodID;
    private int grNum;
    /// <summary>
    /// Owned count of the needed goods, compared with stuffCout, the count the next purchase
    /// requires.
    /// </summary>
    private uint curNum;
    private int stuffCout;
    private BuyCostList cInfo;
    private bool bCanBuy;

    public UIHSFBBuyTime() { }

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labInfo = transform.FindChild("Lab_Info").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_num").GetComponent<UILabel>();
        myGd = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        Lab_UseGem = transform.FindChild("Lab_UseGem").GetComponent<UILabel>();
    }

    public override void Show()
    {
        Init();
        cInfo = UnitySingleton<DataManager>.Instance.xmlHSTFData.BuyCostLists;
        grNum = cInfo.MaxBuyCount;
        // Purchases already made; the next purchase is number curdBNum + 1, which selects its cost
        // row.
        int curdBNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("huashengroombuycount");
        goodID = cInfo.NeedGoodsIndex;
        GoodsData mySameGd = UnitySingleton<GoodsManager>.Instance.GetGoods(goodID);
        // With no goods record, Show returns before filling labels or calling base.Show, so the
        // window does not open.
        if (mySameGd == null)
        {
            return;
        }
        if (curdBNum >= grNum)
        {
            labNum.text = null;
            // Replace turns literal backslash-n sequences from the string table into real line
            // breaks.
            labInfo.text = UnitySingleton<DataManager>.Instance.GetString(5701008).Replace("\\n", "\n");
            Lab_UseGem.text = string.Empty;
            bCanBuy = false;
        }
        else
        {
            // PerAddSec / 60 is integer division, so 90 seconds shows as 1.
            labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701012), cInfo.PerAddSec / 60);
            curNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mySameGd.GoodsName);
            stuffCout = cInfo.GetBuyCostByCount(curdBNum + 1).NeedGoodsCount;
            labNum.text = curNum + "/" + stuffCout;
            if (curNum >= stuffCout)
            {
                Lab_UseGem.text = string.Empty;
            }
            else
            {
                // Shortfall priced per missing item: owning 3 of 5 at a Price of 10 shows 20.
                Lab_UseGem.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701013).Replace("\\n", "\n"),
              UnitySingleton<DataManager>.Instance.GetString(mySameGd.TextName),
              cInfo.Price * (stuffCout - curNum));
            }
            bCanBuy = true;
        }
        // The icon shows the needed goods in both branches.
        myGd.SetData(mySameGd, 0, false);
        base.Show();
    }

    public void _SendMsg()
    {
        if (goodID == 0)
        {
            return;
        }
        if (bCanBuy)
        {
            MSGC2S_HUASHEN_BUY_ROOM_TIME msg = new MSGC2S_HUASHEN_BUY_ROOM_TIME();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            // Here the backslash-n sequences are removed rather than turned into line breaks.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701008).Replace("\\n",string.Empty));
        }
        // The window closes after either outcome.
        this.Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
