using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop window the cells imply: it opens on the server's listings of a shop (MSGS2C_SHOPOPEN,
/// asked for with MSGC2S_SHOPOPEN, as the prize draw's shop button does). Left, the shop tabs
/// (ItemShopTag, a tab or sub-tab a shop); middle, the listings two a row (Item_ShopB of
/// Item_ShopUI); right, the listing chosen (Item_Shop) with the count and total to buy, and the bag,
/// whose goods sell through their goods tip.
/// </summary>
public class UIShop : UIWindow
{
    /// <summary>The listing a slot was clicked for; the window takes it on its next frame.</summary>
    public static ShopGoods wantShowGood;
    static MSGS2C_SHOPOPEN shopMsg;

    List<ItemShopTag> tags = new List<ItemShopTag>();
    ShopGoods curGood;
    int buyCount = 1;

    public static void AddHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_SHOPOPEN>(OnShopOpen);
        net.AddHandler<MSGS2C_SHOPBUY>(OnShopBuy);
    }

    static void OnShopOpen(MSGS2C_SHOPOPEN msg)
    {
        shopMsg = msg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIShop);
    }

    /// <summary>A listing's stock after a purchase.</summary>
    static void OnShopBuy(MSGS2C_SHOPBUY msg)
    {
        UIShop shop = UnitySingleton<UIManager>.Instance.GetUI<UIShop>(UI_ID_NAME.UIShop);
        if (shop == null || shopMsg == null)
            return;
        Transform panel = shop.transform.Find("Panel");
        for (int i = 0; i < (shopMsg.data.Length + 1) / 2; i++)
            panel.Find("Item_ShopB" + i).GetComponent<Item_ShopB>().UpdateData(msg.lIdx, msg.dwGoodsIndex, msg.nNum);
        if (shop.curGood != null && shop.curGood.lIdx == msg.lIdx && shop.curGood.dwGoodsIndex == msg.dwGoodsIndex)
            shop.ShowChosen();
    }

    public override void InitUI()
    {
        base.InitUI();
        List<MyShopTagF> list = UnitySingleton<DataManager>.Instance.GetShopTags();
        Transform grid = transform.Find("Tags");
        for (int i = 0; i < list.Count; i++)
        {
            ItemShopTag tag = grid.Find("Tag_" + list[i].shopID).GetComponent<ItemShopTag>();
            tag.SetData(list[i]);
            tags.Add(tag);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public override void Show()
    {
        base.Show();
        curGood = null;
        wantShowGood = null;
        int shopID = shopMsg == null ? 0 : shopMsg.nShopID;
        Transform big = transform.Find("Tags/CheckBig");
        Transform small = transform.Find("Tags/CheckSmall");
        foreach (ItemShopTag tag in tags)
            if (tag.SetCheck(shopID, big, small))
                break;
        ShowGoods();
        ShowChosen();
        ShowBag();
    }

    void ShowGoods()
    {
        Transform panel = transform.Find("Panel");
        ShopGoods[] goods = shopMsg == null ? new ShopGoods[0] : shopMsg.data;
        int rows = (goods.Length + 1) / 2;
        byte lIdx = curGood == null ? (byte)0 : curGood.lIdx;
        uint index = curGood == null ? 0u : curGood.dwGoodsIndex;
        for (int i = 0; i < rows; i++)
        {
            Item_ShopB row = panel.Find("Item_ShopB" + i).GetComponent<Item_ShopB>();
            row.gameObject.SetActive(true);
            row.SetData(new List<ShopGoods>(goods).GetRange(i * 2, Mathf.Min(2, goods.Length - i * 2)), lIdx, index);
        }
        for (int i = rows; i < panel.childCount; i++)
            panel.GetChild(i).gameObject.SetActive(false);
        panel.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>The chosen listing, the count and what it costs in all.</summary>
    void ShowChosen()
    {
        Transform buy = transform.Find("Buy");
        buy.gameObject.SetActive(curGood != null);
        if (curGood == null)
            return;
        if (curGood.nNum > 0 && buyCount > curGood.nNum)
            buyCount = curGood.nNum;
        buy.Find("Item_Shop").GetComponent<Item_Shop>().SetData(curGood, System.Array.IndexOf(shopMsg.data, curGood), curGood.lIdx, curGood.dwGoodsIndex);
        buy.Find("Lab_Count").GetComponent<UILabel>().text = buyCount.ToString();
        buy.Find("Lab_Total").GetComponent<UILabel>().text = (curGood.dwPrice * buyCount).ToString();
        buy.Find("Spr_Currency").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(curGood.lPriceType);
    }

    /// <summary>The bag's goods not worn; a click shows the goods tip, whose Btn_Sale sells them.</summary>
    void ShowBag()
    {
        Transform bag = transform.Find("Bag");
        List<Goods> goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.Package.FindAll(g => !g.IsEquip);
        for (int i = 0; i < goods.Count; i++)
        {
            Item_Good cell = bag.Find("Item_Good" + i).GetComponent<Item_Good>();
            cell.gameObject.SetActive(true);
            cell.Init(GoodsPosType.Packet);
            cell.SetData(goods[i], goods[i].Amount);
        }
        for (int i = goods.Count; i < bag.childCount; i++)
            bag.GetChild(i).gameObject.SetActive(false);
        bag.GetComponent<UIGrid>().Reposition();
    }

    void Update()
    {
        if (wantShowGood == null)
            return;
        curGood = wantShowGood;
        wantShowGood = null;
        buyCount = 1;
        Transform panel = transform.Find("Panel");
        for (int i = 0; i < (shopMsg.data.Length + 1) / 2; i++)
            panel.Find("Item_ShopB" + i).GetComponent<Item_ShopB>().JudgeCheck(curGood.lIdx, curGood.dwGoodsIndex);
        ShowChosen();
    }

    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Tag_") || btnName.StartsWith("TS_"))
        {
            // A tab (Tag_<shop>) or a sub-tab (TS_<index>_<shop>) asks for its shop's listings.
            string[] parts = btnName.Split('_');
            MSGC2S_SHOPOPEN msg = new MSGC2S_SHOPOPEN();
            int.TryParse(parts[parts.Length - 1], out msg.nShopID);
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
            return;
        }
        switch (btnName)
        {
            case "Btn_Add":
                // A listing with a stock (nNum above 0) sells no more than it holds.
                if (curGood != null && (curGood.nNum <= 0 || buyCount < curGood.nNum))
                    buyCount++;
                ShowChosen();
                break;
            case "Btn_Sub":
                buyCount = Mathf.Max(1, buyCount - 1);
                ShowChosen();
                break;
            case "Btn_Buy":
                Buy();
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }

    /// <summary>Buys the chosen listing: not when sold out or when the money of its kind is short.</summary>
    void Buy()
    {
        if (curGood == null)
            return;
        DataManager data = UnitySingleton<DataManager>.Instance;
        if (curGood.nNum == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 9150001);
            return;
        }
        if (!GameCurrency.GetCurrencyEnough((EMoneyList)curGood.lPriceType, (int)curGood.dwPrice * buyCount))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, data.Format(9150002, GameCurrency.GetCurrencyName(curGood.lPriceType)));
            return;
        }
        MSGC2S_SHOPBUY msg = new MSGC2S_SHOPBUY();
        msg.nShopID = shopMsg.nShopID;
        msg.lIdx = curGood.lIdx;
        msg.dwGoodsIndex = curGood.dwGoodsIndex;
        msg.nNum = buyCount;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }
}
