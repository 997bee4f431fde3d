/*
 * Holds the request a confirm shows and hands it back unchanged. ShowTip stores the goods, count,
 * price, time, auction id and callback, then fills the labels. Btn_OK calls the callback with
 * those stored values before the tip hides.
 */
using UnityEngine;

/// <summary>The auction's confirm (UITip): the goods, count and price of a buy (type 1), a sale (2) or a take-off (3).</summary>
public class UIAuctionTip : MonoBehaviour
{
    Goods goods;
    int num, price, time;
    uint auctionid;
    AuctionHandler handler;

    public void ShowTip(Goods goods, int sellNum, int Price, int type, int sellTime, uint auctionid, AuctionHandler handler)
    {
        this.goods = goods;
        num = sellNum;
        price = Price;
        time = sellTime;
        this.auctionid = auctionid;
        this.handler = handler;
        DataManager data = UnitySingleton<DataManager>.Instance;
        transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(goods, sellNum, false);
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = gd == null ? string.Empty : gd.GetName(true);
        // The title string is chosen by type, as an offset from 9160010.
        transform.FindChild("Lab_Title").GetComponent<UILabel>().text = data.GetString(9160010 + type);
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = sellNum.ToString();
        transform.FindChild("Lab_Price").GetComponent<UILabel>().text = Price.ToString();
        // Only a sale, type 2, shows a time.
        transform.FindChild("Lab_Time").GetComponent<UILabel>().text = type == 2 ? data.Format(9160014, sellTime) : string.Empty;
        gameObject.SetActive(true);
    }

    public void _OnClick(string name)
    {
        // With no handler, OK only hides the tip, as Cancel does.
        if (name == "Btn_OK" && handler != null)
            handler(goods, num, price, time, auctionid);
        if (name == "Btn_OK" || name == "Btn_Cancel")
            gameObject.SetActive(false);
    }
}
