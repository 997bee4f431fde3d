/*
 * Lists auction entries in one reused pool of Item_Auction rows under Panel/Grid, in one of three
 * modes. The modes are the listings of a buy type, filtered from DataManager.AuctionAllList into
 * AuctionGoodsList, the player's own listings, or the log. Every show goes through Draw, which
 * fills the first count rows through Row, cloning the hidden template as needed, and hides the
 * rest. A row click opens the parent UIAuction's tip with Buy or TakeOff as its callback, and that
 * callback sends the request. UpdateGoods, and the static UIAuction.refreshAuc flag polled in
 * Update, redraw the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction's list panel (UIBuy): the goods on sale of a buy type, my goods on sale, or my log,
/// one Item_Auction row each. A row of the buy list asks to buy it, one of my goods on sale to take
/// it off, through the auction's tip.
/// </summary>
public class UIAuctionBuy : MonoBehaviour
{
    /// <summary>
    /// Chooses what a row click does and which list UpdateGoods and Update redraw.
    /// </summary>
    enum Mode { Buy, Selling, Record }

    Mode mode = Mode.Buy;
    /// <summary>
    /// The goods type Filter keeps when no goods name is given; only ShowBuy sets it.
    /// </summary>
    int buyType;
    Transform grid;
    GameObject itemTemplate;
    /// <summary>
    /// Row pool, grown by Row and never shrunk; rows past the drawn count are hidden, so clones are
    /// reused across all three modes.
    /// </summary>
    List<Item_Auction> items = new List<Item_Auction>();

    void Init()
    {
        // A found grid means the lookups already ran, so every Show method can call Init first.
        if (grid != null)
            return;
        grid = transform.FindChild("Panel/Grid");
        itemTemplate = transform.FindChild("Item_Auction").gameObject;
        // The template stays hidden; only its clones show as rows.
        itemTemplate.SetActive(false);
    }

    /// <summary>The goods on sale of a type; ask sends for them.</summary>
    public void ShowBuy(int type, bool ask)
    {
        Init();
        gameObject.SetActive(true);
        mode = Mode.Buy;
        buyType = type;
        // Without ask, the list is rebuilt from the AuctionAllList already held.
        if (ask)
        {
            MSGC2S_QUESTAUCTION msg = new MSGC2S_QUESTAUCTION();
            msg.nType = type;
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
        }
        Filter(null);
    }

    /// <summary>The goods on sale of the same kind as goods.</summary>
    public void SelectByGoods(Goods goods)
    {
        Filter(goods.OrgName);
    }

    /// <summary>
    /// Rebuilds the shared AuctionGoodsList from AuctionAllList. With orgName, only listings of
    /// that goods name are kept; with null, only those whose GoodsData type equals buyType. For
    /// example, buyType 3 keeps a listing whose G_Type is 3, whatever its name. Listings whose
    /// goods have no GoodsData are always dropped.
    /// </summary>
    void Filter(string orgName)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        // Cleared first, so the list holds only this filter's result.
        data.AuctionGoodsList.Clear();
        foreach (AuctionInfo info in data.AuctionAllList)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(info.goods.OrgName);
            if (gd != null && (orgName != null ? info.goods.OrgName == orgName : gd.G_Type == buyType))
                data.AuctionGoodsList.Add(info);
        }
        // The buy list passes true to its rows, while ShowSelling passes false.
        Draw(data.AuctionGoodsList.Count, i => Row(i).SetData(data.AuctionGoodsList[i], true));
    }

    /// <summary>
    /// Draws DataManager.AuctionSellingList as it is, with no filter.
    /// </summary>
    public void ShowSelling()
    {
        Init();
        gameObject.SetActive(true);
        mode = Mode.Selling;
        List<AuctionInfo> list = UnitySingleton<DataManager>.Instance.AuctionSellingList;
        Draw(list.Count, i => Row(i).SetData(list[i], false));
    }

    public void ShowRecord()
    {
        Init();
        gameObject.SetActive(true);
        mode = Mode.Record;
        List<AuctionLogInfo> list = UnitySingleton<DataManager>.Instance.AuctionLogList;
        // Each log row gets the entry's own nType.
        Draw(list.Count, i => Row(i).SetData(list[i], list[i].nType));
    }

    /// <summary>A listing is gone: out of the lists and the rows.</summary>
    public void UpdateGoods(uint auctionid)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        // Removing by id from both lists keeps them in step; an id not present removes nothing.
        data.AuctionAllList.RemoveAll(a => a.auctionid == auctionid);
        data.AuctionSellingList.RemoveAll(a => a.auctionid == auctionid);
        // Only the Buy and Selling modes are redrawn here; the log stays as drawn.
        if (mode == Mode.Buy)
            Filter(null);
        else if (mode == Mode.Selling)
            ShowSelling();
    }

    /// <summary>
    /// Returns row i, cloning the template until the pool has i+1 rows. For example, asking for row
    /// 2 with an empty pool clones rows 0, 1 and 2.
    /// </summary>
    Item_Auction Row(int i)
    {
        while (items.Count <= i)
        {
            GameObject go = GameObject.Instantiate(itemTemplate);
            // The grid parent lets UIGrid.Reposition lay the row out; the scale is reset to one
            // after reparenting.
            go.transform.parent = grid;
            go.transform.localScale = Vector3.one;
            go.name = "Item_Auction" + items.Count;
            items.Add(go.GetComponent<Item_Auction>());
        }
        return items[i];
    }

    /// <summary>
    /// Fills rows 0 to count-1 through set, hides the rest and repositions the grid. With count 0,
    /// every row is hidden.
    /// </summary>
    void Draw(int count, System.Action<int> set)
    {
        for (int i = 0; i < count; i++)
            set(i);
        for (int i = count; i < items.Count; i++)
            items[i].Hide();
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A click with no listing behind it goes to UIAuction as a button name; a listing row opens
    /// the tip.
    /// </summary>
    public void _OnClick(GameObject obj)
    {
        Item_Auction row = obj.GetComponentInParent<Item_Auction>();
        UIAuction auction = GetComponentInParent<UIAuction>();
        if (row == null || row.curInfo == null)
        {
            if (auction != null)
                auction._OnClick(obj.name);
            return;
        }
        AuctionInfo info = row.curInfo;
        // In Buy mode, a listing of the main player's own opens nothing. Types 1 and 3 are the
        // tip's buy and take-off. Record mode opens nothing.
        if (mode == Mode.Buy && info.strSellerId != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            auction.ShowTip(info.goods, info.goods.Amount, info.TagMaxPrice, 1, (int)info.lefttime, info.auctionid, Buy);
        else if (mode == Mode.Selling)
            auction.ShowTip(info.goods, info.goods.Amount, info.TagMaxPrice, 3, (int)info.lefttime, info.auctionid, TakeOff);
    }

    /// <summary>
    /// Tip callback for a buy; it checks the gem currency against the price before sending.
    /// </summary>
    void Buy(Goods goods, int num, int price, int time, uint auctionid)
    {
        if ((long)GameCurrency.GetCurrency(EMoneyList.EML_GEM) < price)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(9160010));
            return;
        }
        MSGC2S_BUYAUCTION msg = new MSGC2S_BUYAUCTION();
        // Only the auction id goes into the message.
        msg.auctionid = auctionid;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    void TakeOff(Goods goods, int num, int price, int time, uint auctionid)
    {
        // Tip callback for taking a listing off; only the auction id is sent.
        MSGC2S_CANCELAUCTION msg = new MSGC2S_CANCELAUCTION();
        msg.auctionid = auctionid;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>The goods on sale arrived: the buy list shows them.</summary>
    void Update()
    {
        // The flag is cleared even when the panel is hidden or in another mode, so the redraw
        // happens at most once.
        if (UIAuction.refreshAuc)
        {
            UIAuction.refreshAuc = false;
            if (mode == Mode.Buy && gameObject.activeSelf)
                Filter(null);
        }
    }
}
