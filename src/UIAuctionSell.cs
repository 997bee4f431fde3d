/*
 * Builds the sell panel from the player's bag and holds the goods being put up for sale. Bag goods
 * that pass the filter are laid out four per Item_SellSList row, and the row pool is reused
 * between shows. The goods picked are kept in the static sellGoods with a count, a price and a
 * sale-time index. Put sets them, SetNum and SetPrice keep them in range, and the sell button
 * opens UIAuction's tip with Sell as its callback. Static flags let other code steer the panel:
 * bShortcut makes Show put the preset sellGoods, while Update polls bRefreshPut and bRefreshCount.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction's sell panel (UISell): the bag's goods that may be sold (rows of Item_SellSList, four
/// a row; a click opens the goods tip, whose consign button puts the goods here), the goods to sell
/// with its count, price and sale time, and my count of goods on sale.
/// </summary>
public class UIAuctionSell : MonoBehaviour
{
    /// <summary>
    /// Static so it can be set before Show and read by Put and Sell.
    /// </summary>
    public static Goods sellGoods;
    /// <summary>
    /// Only on the next Show does sellGoods go into the slot; Show then clears the flag.
    /// </summary>
    public static bool bShortcut = false;
    public static bool bRefreshPut = false;

    /// <summary>My goods on sale and how many I may have (MSGS2C_PERSONALAUCTIONCOUNT).</summary>
    public static int sellingCount;
    public static int sellingMax;
    public static bool bRefreshCount = false;

    /// <summary>
    /// The sale hours Btn_Time cycles through; timeIndex starts at 1, which is 24.
    /// </summary>
    static readonly int[] SellTimes = { 12, 24, 48 };
    const int RowSize = 4;

    /// <summary>
    /// num and price are what the tip, and then Sell, receive; timeIndex indexes SellTimes.
    /// </summary>
    int num, price, timeIndex = 1;
    Transform grid;
    GameObject rowTemplate;
    List<Item_SellSList> rows = new List<Item_SellSList>();

    void Init()
    {
        if (grid != null)
            return;
        grid = transform.FindChild("Panel/Grid");
        rowTemplate = transform.FindChild("Item_SellSList").gameObject;
        rowTemplate.SetActive(false);
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        // Only non-equipment goods with auction state 1, with data, and marked CanBeSale are
        // offered.
        List<Goods> bag = UnitySingleton<PlayerManager>.Instance.MainPlayer.Package.FindAll(g => !g.IsEquip && g.GetAuctionState() == 1 && g.Data != null && g.Data.CanBeSale);
        // Ceiling division: for example, 9 goods at 4 a row make 3 rows, the last holding one.
        int n = (bag.Count + RowSize - 1) / RowSize;
        for (int i = 0; i < n; i++)
        {
            if (i >= rows.Count)
            {
                GameObject go = GameObject.Instantiate(rowTemplate);
                go.transform.parent = grid;
                go.transform.localScale = Vector3.one;
                go.name = "Item_SellSList" + i;
                Item_SellSList row = go.GetComponent<Item_SellSList>();
                row.InitMaxNum(RowSize, GoodsPosType.Auction);
                rows.Add(row);
            }
            // The Min keeps the last slice inside the list; for row 2 of 9 goods, it takes 9 - 8 =
            // 1.
            rows[i].SetData(bag.GetRange(i * RowSize, System.Math.Min(RowSize, bag.Count - i * RowSize)), false);
        }
        for (int i = n; i < rows.Count; i++)
            rows[i].gameObject.SetActive(false);
        grid.GetComponent<UIGrid>().Reposition();
        // Without the shortcut the slot is emptied on every show.
        Put(bShortcut ? sellGoods : null);
        bShortcut = false;
        // Update rewrites the count label on the next frame.
        bRefreshCount = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>The goods to sell (null: none), all of it at the goods' price.</summary>
    void Put(Goods goods)
    {
        sellGoods = goods;
        Item_Good slot = transform.FindChild("Item_SellGoods").GetComponent<Item_Good>();
        if (goods == null)
            slot.ShowEmpty(null);
        else
            slot.SetData(goods, goods.Amount, false);
        // By default, the whole amount of the goods is offered.
        num = goods == null ? 0 : goods.Amount;
        // The price is the recommended unit price, at least 1, times the count. For example,
        // RecPrice 20 and 3 units give 60, and RecPrice 0 and 5 units give 5. With no goods the
        // price is 0, which SetPrice accepts because sellGoods is null.
        SetPrice(goods == null ? 0 : System.Math.Max(1, goods.Data.RecPrice) * num);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = goods == null ? string.Empty : goods.Data.GetName(true);
        // timeIndex is kept from the last sale, so only its label is refreshed.
        ShowTime();
    }

    /// <summary>
    /// A count outside 1 to Amount, or no goods, is ignored. A valid count resets the price to the
    /// recommended price times the count, replacing any price set by hand.
    /// </summary>
    void SetNum(int n)
    {
        if (sellGoods == null || n < 1 || n > sellGoods.Amount)
            return;
        num = n;
        SetPrice(System.Math.Max(1, sellGoods.Data.RecPrice) * num);
    }

    void SetPrice(int p)
    {
        // With goods present, a price under 1 is refused, so Btn_SubPrice stops at 1.
        if (sellGoods != null && p < 1)
            return;
        price = p;
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = num.ToString();
        transform.FindChild("Lab_Price").GetComponent<UILabel>().text = price.ToString();
    }

    void ShowTime()
    {
        transform.FindChild("Btn_Time/Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.Format(9160014, SellTimes[timeIndex]);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_SubNum": SetNum(num - 1); break;
            case "Btn_AddNum": SetNum(num + 1); break;
            case "Btn_SubPrice": SetPrice(price - 1); break;
            case "Btn_AddPrice": SetPrice(price + 1); break;
            case "Btn_Time":
                // Cycles 12, 24, 48, then back to 12.
                timeIndex = (timeIndex + 1) % SellTimes.Length;
                ShowTime();
                break;
            case "Btn_SellGoods":
                // Checks run in order: no goods, then the on-sale limit, then the tip opens as
                // type 2 with the hours and auction id 0.
                if (sellGoods == null)
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150521));
                else if (sellingCount >= sellingMax)
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(9160016));
                else
                    GetComponentInParent<UIAuction>().ShowTip(sellGoods, num, price, 2, SellTimes[timeIndex], 0, Sell);
                break;
            default:
                // Any other name is passed to UIAuction.
                GetComponentInParent<UIAuction>()._OnClick(name);
                break;
        }
    }

    /// <summary>
    /// Tip callback: sends the goods ID, count, price and hours, then empties the slot without
    /// waiting for an answer.
    /// </summary>
    void Sell(Goods goods, int n, int p, int time, uint auctionid)
    {
        MSGC2S_SELLAUCTION msg = new MSGC2S_SELLAUCTION();
        msg.nGoodsID = goods.ID;
        msg.nCount = n;
        msg.nPrice = p;
        msg.nTime = time;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Put(null);
    }

    void Update()
    {
        if (bRefreshPut)
        {
            bRefreshPut = false;
            // Re-putting the same goods resets the count and price to the full amount and the
            // recommended price.
            Put(sellGoods);
        }
        if (bRefreshCount)
        {
            bRefreshCount = false;
            // Shows the count of goods on sale against the limit, as set from
            // MSGS2C_PERSONALAUCTIONCOUNT.
            transform.FindChild("Lab_Count").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.Format(9160015, sellingCount, sellingMax);
        }
    }
}
