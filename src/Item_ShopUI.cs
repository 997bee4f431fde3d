/*
 * Shows one shop goods slot, drawing the goods through an Item_Good child and adding name, price,
 * currency, bundle count, stock and an arena-rank tip. Hide clears shopGoodData, and the null
 * guards in JudgeCheck, UpdateData and UpdateNum let a row owner keep calling the slot afterwards.
 * Clicking a filled slot publishes its goods through UIShop.wantShowGood. Stock changes arrive
 * through UpdateData, which writes nNum into the stored ShopGoods and redraws the stock label.
 */
using UnityEngine;

public class Item_ShopUI : MonoBehaviour
{
    private UILabel labNum;
    private UILabel labTip;
    private Item_Good itemG;
    private UILabel labName;
    private UILabel labPrice;
    private bool bInit = false;
    private UISprite sprCurrency;
    private GameObject objSelect;
    public bool canBuy;
    public ShopGoods shopGoodData;
    private string goodName = string.Empty;

    /// <summary>
    /// Runs its name lookups once, guarded by bInit. SetCheck, JudgeCheck and SetData call it
    /// before using the cached widgets.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        sprCurrency = transform.FindChild("SprCurrency").GetComponent<UISprite>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labPrice = transform.FindChild("LabPrice").GetComponent<UILabel>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        labTip = transform.FindChild("LabTips").GetComponent<UILabel>();
        objSelect = transform.FindChild("sprCheckItem").gameObject;
    }

    public void SetCheck(bool showC)
    {
        InitComponent();
        objSelect.SetActive(showC);
    }

    public void JudgeCheck(byte lIdx, uint goodIndex)
    {
        InitComponent();
         // The highlight needs both indices to match the stored data, so a slot cleared by Hide
         // never shows it.
         objSelect.SetActive( shopGoodData != null && lIdx == shopGoodData.lIdx && goodIndex == shopGoodData.dwGoodsIndex);
    }

    public int NeedTradeLv()
    {
        return shopGoodData.TradeShopLevel;
    }

    public void SetData(ShopGoods sG, byte lIdx, uint goodIndex)
    {
        shopGoodData = sG;
        InitComponent();
        JudgeCheck(lIdx, goodIndex);
        GoodsData goodsData = GoodsManager.Instance.GetGoods((int)sG.dwGoodsIndex);
        if (goodsData == null)
        {
            // Goods unknown to GoodsManager hide the slot, which also clears shopGoodData.
            Hide();
            return;
        }
        // 调用物品的赋值
        goodsData.ShowBind = sG.bBind == 1;
        itemG.SetData(goodsData, 0, false);

        goodName = goodsData.GetName(true);
        // A bundle of 3 shows as name*3 with LabNum "3"; a count of 1 or less leaves off the
        // suffix and clears LabNum.
        if (sG.buyNum > 1)
            goodName = goodName + "*" + sG.buyNum;

        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(sG.lPriceType);
        labName.text = goodName;
        labPrice.text = sG.dwPrice.ToString();
        labNum.text = sG.buyNum <= 1 ? string.Empty : sG.buyNum.ToString();

        // Any nonzero stock, negative included, leaves canBuy true.
        canBuy = sG.nNum == 0 ? false : true;
        UpdateNum();
        gameObject.SetActive(true);

        string tip = string.Empty;
        if (sG.nArenaRank != 0)
        {
            tip = string.Format(DataManager.Instance.GetString(150266), sG.nArenaRank);
            // A current rank number above the required one makes the tip red, otherwise green;
            // with 100 required, 150 is red and 80 is green.
            if (DataManager.Instance.arenaRankInfo.rank > sG.nArenaRank)
            {
                tip = MyColor.GetColor(tip, EMyColor.Red);
            }
            else
            {
                tip = MyColor.GetColor(tip, EMyColor.Green);
            }
        }

        labTip.text = tip;
    }

    public void UpdateData(byte lIdx, uint goodIndex, int amoutNum)
    {
        // Only the slot whose list index and goods index both match takes the new stock (a hidden,
        // cleared slot none). An amoutNum of 0 turns on the BuyEnd mark.
        if (shopGoodData != null && shopGoodData.lIdx == lIdx && shopGoodData.dwGoodsIndex == goodIndex)
        {
            shopGoodData.nNum = amoutNum;
            UpdateNum();
        }
    }

    public void UpdateNum()
    {
        // A hidden, cleared slot has no stock to show.
        if (shopGoodData == null)
            return;
        // Stock of 0 or below clears the remaining-count label, and BuyEnd appears only at exactly
        // 0.
        if (shopGoodData.nNum <= 0)
        {
            transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(530028), shopGoodData.nNum);
        }
        transform.FindChild("BuyEnd").gameObject.SetActive(shopGoodData.nNum == 0);
    }

    public void ShowGTip()
    {
        // Reads shopGoodData without a null guard, so it relies on a filled slot.
        GoodsData data = GoodsManager.Instance.GetGoods((int)shopGoodData.dwGoodsIndex);
        if (data != null)
        {
            UIManager.Instance.ShowGoodsTip(data, GoodsPosType.OtherDefault, null);
        }
    }

    /// <summary>
    /// Click handler; an empty slot changes nothing, otherwise its goods become the shop's
    /// wantShowGood.
    /// </summary>
    void OnClick()
    {
        if (shopGoodData != null)
        {
            UIShop.wantShowGood = shopGoodData;
        }
    }
    public string GetGoodName()
    {
        return goodName;
    }

    public void Hide()
    {
        // Clearing the data before deactivating makes later JudgeCheck calls leave the highlight
        // off and OnClick do nothing.
        shopGoodData = null;
        gameObject.SetActive(false);
    }
}
