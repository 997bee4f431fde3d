using UnityEngine;

/// <summary>
/// One of the player's goods as MSGS2C_GOODS_LIST brings it (a GoodsInfo): beside Goods.cs's id,
/// template and amount, where it lies and its own properties.
/// </summary>
public partial class Goods
{
    /// <summary>Place in the bag (or the equipment slot of a worn goods).</summary>
    public int PackegPos;
    public bool IsEquip;
    /// <summary>Server second at which a timed goods stops working; 0 for none.</summary>
    public uint TimeOut;

    readonly System.Collections.Generic.Dictionary<EGOODS_ADDON_PRO, int> addValues = new System.Collections.Generic.Dictionary<EGOODS_ADDON_PRO, int>();

    public Goods(GoodsInfo info)
    {
        SetData(info);
    }

    public void SetData(GoodsInfo info)
    {
        ID = info.nID;
        GoodIndex = info.nGoodsIndex;
        GoodsData gd = Data;
        OrgName = gd == null ? string.Empty : gd.GoodsName;
        Amount = info.nAmount;
        PackegPos = info.nPos;
        IsEquip = info.bEquip != 0;
        TimeOut = info.nTimeOut;
        addValues.Clear();
        SetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY, info.nQuality);
        SetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE, info.nBind);
        SetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL, info.nUpgradeLevel);
        SetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT, (int)info.nTimeOut);
        SetAddValue(EGOODS_ADDON_PRO.EGAP_MK_STATE, info.nMkState);
    }

    public void SetAddValue(EGOODS_ADDON_PRO type, int value)
    {
        addValues[type] = value;
    }

    /// <summary>The goods' own value of a property; the template's when it has none of its own.</summary>
    public int GetAddValue(EGOODS_ADDON_PRO type)
    {
        int v;
        if (addValues.TryGetValue(type, out v))
            return v;
        GoodsData gd = Data;
        return gd == null ? 0 : gd.GetAddValue(type);
    }

    /// <summary>False once a timed goods has run out.</summary>
    public bool GoodsIsEffective
    {
        get { return TimeOut == 0 || TimeOut > Global.ServerTimeForSecond; }
    }

    public int BaseScore
    {
        get
        {
            GoodsData gd = Data;
            return gd == null ? 0 : gd.BaseScore;
        }
    }

    /// <summary>The power of the template's properties plus 5% a level of upgrade.</summary>
    public int GetGoodsFightPower()
    {
        GoodsData gd = Data;
        if (gd == null)
            return 0;
        return Mathf.CeilToInt(gd.GetGoodsFightPower(0) * (1f + 0.05f * GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL)));
    }

    /// <summary>Seconds of the goods' use cooldown: its cooldown type's (data/ui_misc.xml, GoodsCD).</summary>
    public float GoodsCDTime
    {
        get
        {
            GoodsData gd = Data;
            GoodsCDInfo cd = gd == null ? null : UnitySingleton<DataManager>.Instance.miscConfig.goodsCDs.Find(c => c.Type == gd.CoolDownType);
            return cd == null ? 0f : cd.Time;
        }
    }

    /// <summary>1 when the goods may go to the auction: not bound.</summary>
    public int GetAuctionState()
    {
        return GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) == 0 ? 1 : 0;
    }

    public EQUIP_MOYINPOS GetMoYinPos()
    {
        GoodsData gd = Data;
        return gd == null ? EQUIP_MOYINPOS.MOYIN_POS_UNKNOW : gd.MoYinPosType;
    }
}
