/*
 * Fills one auction row with either a live listing, through SetData(AuctionInfo, bool), or a trade
 * log entry, through SetData(AuctionLogInfo, int). Hide clears whichever record is bound and hides
 * the row. Child widgets are looked up once, on the first SetData call. While a live listing is
 * bound, FixedUpdate counts its remaining time down about once a second and refreshes the time
 * label.
 */
using UnityEngine;

public class Item_Auction : MonoBehaviour
{
    private bool bInit;
    Item_Good itemGoods;

    private UILabel labName;
    private UILabel labUnitPrice;
    private UILabel labTotalPrice;
    private UILabel labTime;
    private UILabel objMyTip;
    // 当驻留倒计时
    private float updatetime = 1f;

    

    public AuctionInfo curInfo; 

    public AuctionLogInfo logInfo; 

    /// <summary>
    /// Child widgets are looked up only on the first call. On later calls it drops the previously
    /// bound listing and log entry instead, so a reused row never keeps the old record.
    /// </summary>
    private void Init()
    {
        if(bInit)
        {
            curInfo = null;
            logInfo = null;
            return;
        }
        bInit = true;
        itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labTotalPrice = transform.FindChild("Label_totalprice").GetComponent<UILabel>();
        labTime = transform.FindChild("Label_Time").GetComponent<UILabel>();
        labUnitPrice = transform.FindChild("Label_unitprice").GetComponent<UILabel>();
        objMyTip = transform.FindChild("LabMy").GetComponent<UILabel>();
    }

    public void SetData(AuctionInfo info, bool showBuy)
    {
        Init();

        this.curInfo = info;
        gameObject.SetActive(true);
        itemGoods.SetData(info.goods, info.goods.Amount, false);
        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(info.goods.OrgName);
        labName.text = goodsData.GetName(true);
        labTotalPrice.text = info.TagMaxPrice.ToString();
        // The total price turns red when the player's gem balance is below the listing's max
        // price.
        labTotalPrice.color = (long)GameCurrency.GetCurrency(EMoneyList.EML_GEM) < info.TagMaxPrice ? Color.red : Color.white;
        // A unit price below 1, such as 0.5, is shown as "<1".
        labUnitPrice.text = info.unitPrice >= 1 ? info.unitPrice.ToString() : "<1";
        labTime.text = Helper.GetAuctionTimeShow((int)info.lefttime);
        itemGoods.GetComponent<BoxCollider>().enabled = true;
        objMyTip.text = string.Empty;
        if(info.goods.BaseScore != 0)
            objMyTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531231), info.goods.BaseScore);
        // This runs after the score tip, so a listing sold by the main player shows the
        // own-listing text in its place.
        if (info.strSellerId == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            objMyTip.text = UnitySingleton<DataManager>.Instance.GetString(150551);
        info = null;
    }

    public void Hide()
    {
        curInfo = null;
        logInfo = null;
        gameObject.SetActive(false);
    }

    public void SetData(AuctionLogInfo info, int ShowType)
    {
        Init();

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(info.nGoodIndex);
        // When the goods index has no data, the method returns before activating or filling the
        // row, so the row keeps its previous state.
        if (goodsData == null)
            return;
        gameObject.SetActive(true);

        this.logInfo = info;
        itemGoods.SetData(goodsData, info.nGoodCount, false);
        labName.text = goodsData.GetName(true);
        // ShowType 0 shows the coin amount in white; any other value adds a minus sign and colours
        // it red.
        labTotalPrice.text = ShowType == 0 ? info.nCoinNum.ToString() : "-"+info.nCoinNum.ToString();
        labTotalPrice.color = ShowType == 0 ? Color.white : Color.red;
        labUnitPrice.text = info.nTax <= 0 ? UnitySingleton<DataManager>.Instance.GetString(150352) : info.nTax.ToString();
        labTime.text = Helper.GetLastTime(info.nLogTime);
        // Log rows disable the item's collider, while live listings enable it.
        itemGoods.GetComponent<BoxCollider>().enabled = false;
        objMyTip.text = string.Empty;
        info = null;
    }

    void FixedUpdate()
    {
        updatetime -= Time.deltaTime;
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so this fires about once a second,
        // and the 0.01 margin absorbs float drift. With no listing bound, updatetime keeps
        // falling, so the first tick after binding fires at once.
        if(updatetime < 0.01f && curInfo != null)
        {
            updatetime = 1;
            // For example, lefttime 2 shows 1 and then 0 on the next two ticks, and the tick after
            // that shows the expired text.
            if((int)curInfo.lefttime > 0)
            {
                curInfo.lefttime--;
                labTime.text = Helper.GetAuctionTimeShow((int)curInfo.lefttime);
            }
            else
                labTime.text = UnitySingleton<DataManager>.Instance.GetString(150635);
        }
    }
}
