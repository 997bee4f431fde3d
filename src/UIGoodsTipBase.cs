using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel of the goods tip (UIGoodsTips): the goods' cell, name, type, level, description and
/// properties. The main panel (SetData with bMain) lays out the tip and its buttons for where the
/// tip was opened; the comparison panel only shows.
/// </summary>
public class UIGoodsTipBase : MonoBehaviour
{
    protected UIGoodsTips uiTips;
    protected GoodsData goodsData;
    protected Goods goods;

    protected Item_Good itemGood;
    protected UILabel labName;
    protected UILabel labType;
    protected UILabel labLevel;
    protected UILabel labDesc;
    protected UILabel labPro;
    protected UILabel labCount;

    /// <summary>Height of the panel; a line more for each property.</summary>
    public int ItemSize
    {
        get { return 300 + 24 * (goodsData == null ? 0 : goodsData.addInfo.Count); }
    }

    public virtual void Init(UIGoodsTips tips)
    {
        uiTips = tips;
        itemGood = transform.Find("Item_Good").GetComponent<Item_Good>();
        itemGood.Init(GoodsPosType.OtherDefault, false);
        labName = transform.Find("Lab_Name").GetComponent<UILabel>();
        labType = transform.Find("Lab_Type").GetComponent<UILabel>();
        labLevel = transform.Find("Lab_Level").GetComponent<UILabel>();
        labDesc = transform.Find("Lab_Desc").GetComponent<UILabel>();
        labPro = transform.Find("Lab_Pro").GetComponent<UILabel>();
        labCount = transform.Find("Lab_Count").GetComponent<UILabel>();
    }

    public virtual void SetData(GoodsData gd)
    {
        SetData(gd, null, true);
    }

    public virtual void SetData(GoodsData gd, Goods gs)
    {
        SetData(gd, gs, true);
    }

    /// <summary>Fills the panel; the main panel then lays out the tip's buttons.</summary>
    public virtual void SetData(GoodsData gd, Goods gs, bool bMain)
    {
        goodsData = gd;
        goods = gs;
        gameObject.SetActive(true);
        if (gd == null)
            return;
        DataManager dm = UnitySingleton<DataManager>.Instance;
        if (gs != null)
            itemGood.SetData(gs, gs.Amount);
        else
            itemGood.SetData(gd);
        labName.text = gd.GetName(true);
        labType.text = TypeText(gd);
        labLevel.text = dm.Format(StringID.GoodsLevel, gd.LevelLimit > 0 ? gd.LevelLimit : gd.GoodLevel);
        labDesc.text = gd.DescString;
        labPro.text = PropertyText(gd, gs);
        labCount.text = gs != null && gs.Amount > 1 ? dm.Format(StringID.GoodsCount, gs.Amount) : string.Empty;
        if (bMain)
        {
            ShowWays(gd);
            uiTips.SetUIPos();
            uiTips.SetBtnState(0);
        }
    }

    /// <summary>
    /// The ways to the goods: a row (`Ways/Item_Way_N`: icon, name, description) for each link of
    /// XMLLinkConfig that GoodsData.LinkListStr names (ids split by ','); a click closes the tip and
    /// follows the link's way.
    /// </summary>
    void ShowWays(GoodsData gd)
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        Transform ways = transform.Find("Ways");
        int n = 0;
        foreach (string id in (gd.LinkListStr ?? string.Empty).Split(','))
        {
            LinkConfig link = dm.linkConfig._links.Find(l => l.ID.ToString() == id.Trim());
            if (link == null)
                continue;
            GameObject row = ways.Find("Item_Way_" + n++).gameObject;
            row.SetActive(true);
            row.transform.Find("Icon").GetComponent<UISprite>().spriteName = link.IconName;
            row.transform.Find("Lab_Name").GetComponent<UILabel>().text = dm.GetString(link.LanguageID);
            row.transform.Find("Lab_Desc").GetComponent<UILabel>().text = dm.GetString(link.DescID);
            row.GetComponent<UIEventListener>().onClick = go =>
            {
                uiTips.Hide();
                link.goWay.GoWay(0);
            };
        }
        ways.gameObject.SetActive(n > 0);
        for (int i = n; i < ways.childCount; i++)
            ways.GetChild(i).gameObject.SetActive(false);
    }

    /// <summary>The slot of an equipment; the kind of any other goods.</summary>
    protected virtual string TypeText(GoodsData gd)
    {
        string pos = gd.GetGoodsPosName();
        return string.IsNullOrEmpty(pos) ? gd.GetGoodsTypeName() : pos;
    }

    /// <summary>One line per property: its name and value (upgrade levels add 5% each on a player's goods).</summary>
    protected virtual string PropertyText(GoodsData gd, Goods gs)
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        List<string> lines = new List<string>();
        int upgrade = gs == null ? 0 : gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        foreach (PropertyBase p in gd.addInfo)
        {
            if (p.Type <= (int)EGOODS_ADDON_PRO.EGAP_BASE_ATK_ADD_CLIENT || p.Type >= 100)
            {
                int value = Mathf.CeilToInt(p.Value * (1f + 0.05f * upgrade));
                lines.Add(dm.Format(StringID.PropertyBase + p.Type, value));
            }
        }
        bool bind = gs != null ? gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0 : (gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) == 1 || gd.ShowBind);
        if (bind)
            lines.Add(dm.GetString(StringID.GoodsBind));
        return string.Join("\n", lines.ToArray());
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Shows a panel filled by its own setter (moling, totem, rune, moying) and lays out the tip's buttons.</summary>
    public virtual void SetMoling()
    {
        gameObject.SetActive(true);
        uiTips.SetBtnState(0);
    }
}

/// <summary>The tip panel of ordinary goods.</summary>
public class UIGoodsTipNormal : UIGoodsTipBase
{
}

/// <summary>The tip panel of an equipment, and of the worn one it is compared with.</summary>
public class UIGoodsTipEquip : UIGoodsTipBase
{
    /// <summary>0 when the player can wear it; 3 when the level or occupation does not allow it.</summary>
    public int EquipErrType()
    {
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (p == null || goodsData == null)
            return 3;
        if (goodsData.LevelLimit > p.byLevel)
            return 3;
        if (goodsData.OccLimit != 0 && goodsData.OccLimit != p.byOccupation)
            return 3;
        return 0;
    }

    /// <summary>Tells why the equipment cannot be worn.</summary>
    public void ShowEquipTip()
    {
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90098));
    }
}

/// <summary>The tip panel of a moling crystal.</summary>
public class UIGoodsTipMoling : UIGoodsTipBase
{
    public void SetMolingData(MolDInfo info, int level, int molID)
    {
        goodsData = null;
        gameObject.SetActive(true);
        if (info == null)
            return;
        labName.text = info.GetNameWithQuality();
        labLevel.text = "Lv." + level;
        labType.text = string.Empty;
        labDesc.text = string.Empty;
        labPro.text = string.Empty;
        labCount.text = string.Empty;
        itemGood.ShowMyMolInfo(info.Index, level, molID);
    }
}

/// <summary>The tip panel of a totem.</summary>
public class UIGoodsTipTherion : UIGoodsTipBase
{
    public void SetTherionData(GoodsData gd)
    {
        SetData(gd, null, false);
    }
}

/// <summary>The tip panel of an element rune.</summary>
public class UIGoodsTipFuShi : UIGoodsTipBase
{
    public void SetThisData(GoodsData gd)
    {
        SetData(gd, null, false);
    }
}
