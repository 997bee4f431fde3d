/*
 * Displays one shop goods slot. SetData stores the ShopGoods, looks up its GoodsData for icon,
 * quality frame and name, and fills in price, currency, bundle count, stock and an arena-rank tip.
 * The selection highlight depends on a list index and goods index compared with the stored data.
 * UpdateNum re-reads nNum from the stored ShopGoods, so a caller changes stock there and then
 * calls UpdateNum to refresh the remaining-count label and the sold-out mark. Child widgets are
 * looked up by name once, on first use.
 */
using UnityEngine;

public class Item_Shop : MonoBehaviour
{
    private UILabel labNum;
    private UILabel labTip;
    private UILabel labName;
    private UILabel labPrice;
    private bool bInit = false;
    private UISprite sprIcon;
    private UISprite sprQuan;
    private UISprite sprCurrency;
    private GameObject objSelect;
    public bool canBuy;
    public ShopGoods shopGoodData;
    /// <summary>
    /// Holds the list position passed to SetData; it stays -1 until then.
    /// </summary>
    public int iPos = -1;
    private string goodName = string.Empty;


    /// <summary>
    /// Guarded by bInit, so the name lookups happen once. SetCheck, JudgeCheck and SetData each
    /// call this before touching the cached widgets.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("SprQuan").GetComponent<UISprite>();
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

    public void JudgeCheck(byte lIdx,uint goodIndex)
    {
        InitComponent();
        // Highlighted only when both the list index and the goods index match the stored data;
        // with no data stored, the highlight is off.
        objSelect.SetActive(shopGoodData != null && lIdx == shopGoodData.lIdx && goodIndex == shopGoodData.dwGoodsIndex);
    }

    public int NeedTradeLv()
    {
        return shopGoodData.TradeShopLevel;
    }

    public void SetData(ShopGoods sG, int listPos, byte lIdx, uint goodIndex)
    {
        shopGoodData = sG;
        InitComponent();
        iPos = listPos;
        JudgeCheck(lIdx, goodIndex);
        GoodsData goodsData = GoodsManager.Instance.GetGoods((int)sG.dwGoodsIndex);
        // Goods unknown to GoodsManager hide the slot, but shopGoodData and iPos still keep the
        // new values.
        if (goodsData == null)
        {
            Hide();
            return;
        }

        sprIcon.spriteName = goodsData.IconName;
        goodName = goodsData.GetName(true);
        // A bundle of 3 shows as name*3 with LabNum "3"; a count of 1 or less leaves off the
        // suffix and clears LabNum.
        if (sG.buyNum > 1)
            goodName = goodName + "*" + sG.buyNum;
        Helper.SetGoodQualityName(sprQuan,goodsData.Quality);

        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(sG.lPriceType);
        labName.text = goodName;
        labPrice.text = sG.dwPrice.ToString();
        labNum.text = sG.buyNum <= 1 ? string.Empty : sG.buyNum.ToString();

        // Any nonzero stock, negative included, leaves canBuy true; only exactly 0 makes it false.
        canBuy = sG.nNum == 0 ? false : true;
        UpdateNum();
        gameObject.SetActive(true);

        string tip = string.Empty;
        if (sG.nArenaRank != 0)
        {
            tip = string.Format(DataManager.Instance.GetString(150266), sG.nArenaRank);
            // A current rank number larger than the required one paints the tip red; equal or
            // smaller paints it green. With 100 required, 150 is red and 80 is green.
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

    public void UpdateNum()
    {
        // Stock of 0 or below clears the remaining-count label, while BuyEnd appears only at
        // exactly 0.
        if (shopGoodData.nNum <= 0)
        {
            transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(100133), shopGoodData.nNum);
        }
        transform.FindChild("BuyEnd").gameObject.SetActive(shopGoodData.nNum == 0);
    }

    public void ShowGTip()
    {
        // Looks the goods up again by index; if the lookup fails, no tip opens.
        GoodsData data = GoodsManager.Instance.GetGoods((int)shopGoodData.dwGoodsIndex);
        if (data != null)
        {
            UIManager.Instance.ShowGoodsTip(data, GoodsPosType.OtherDefault, null);
        }
    }

    public string GetGoodName()
    {
        return goodName;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
