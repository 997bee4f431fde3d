using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The VIP levels and cards (XMLVip), the role titles they give, and the VIP investment tiers.</summary>
public partial class DataManager
{
    [ConfigFile("XMLRoleTitle.xml")] public XMLRoleTitle roleTitleConfig;

    public List<VipCardInfo> GetVipCardInfoList()
    {
        return vipConfig.VipCardList;
    }

    public VipCardInfo GetCardInfoByType(int type)
    {
        return vipConfig.VipCardList.Find(c => c.Type == type);
    }

    public VipInfo GetInfoByCurrLv(int level)
    {
        return GetVipInfo(level);
    }

    /// <summary>The accumulated value that completes this level (its row's AccValue; Value is the level's own span).</summary>
    public int NextVipAccValue(int level)
    {
        VipInfo info = GetVipInfo(level);
        return info == null ? 0 : info.AccValue;
    }

    public VipGrowUpInfo GetGrowUpInfo()
    {
        return vipConfig.vipGrowUpInfo;
    }

    public static int GetVipMaxLevel()
    {
        int max = 0;
        foreach (VipInfo info in Instance.vipConfig.VipList)
            max = System.Math.Max(max, info.Level);
        return max;
    }

    public RoleTitleInfo GetRoleTitleByID(int id)
    {
        return roleTitleConfig == null ? null : roleTitleConfig.list.Find(t => t.ID == id);
    }
}

[XmlRoot("Root")]
public class XMLRoleTitle
{
    [XmlElement("Title")] public List<RoleTitleInfo> list = new List<RoleTitleInfo>();
}

public class RoleTitleInfo
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("SpiritName")] public string SpiritName;
}

public partial class MiscConfig
{
    [XmlElement("VipInvest")] public List<VipInvestInfo> vipInvests = new List<VipInvestInfo>();

    /// <summary>The investment tier for a player level: the one with the highest MinLevel at or below it.</summary>
    public VipInvestInfo GetVipInvestInfoBuyLevel(int level)
    {
        VipInvestInfo found = null;
        foreach (VipInvestInfo info in vipInvests)
            if (info.MinLevel <= level && (found == null || info.MinLevel > found.MinLevel))
                found = info;
        return found;
    }
}

/// <summary>A VIP investment tier: its gem cost, the VIP level it needs, its days and their rewards.</summary>
public class VipInvestInfo
{
    [XmlAttribute("MinLevel")] public int MinLevel;
    [XmlAttribute("GemCost")] public int GemCost;
    [XmlAttribute("NeedVip")] public int NeedVip;
    [XmlAttribute("MaxDay")] public int MaxDay;
    [XmlElement("Day")] public List<VipInvestDay> dayInfo = new List<VipInvestDay>();
}

public class VipInvestDay
{
    [XmlAttribute("day")] public int day;
    [XmlElement("Goods")] public List<VipInvestGoods> goods = new List<VipInvestGoods>();
}

public class VipInvestGoods
{
    [XmlAttribute("GoodsIndex")] public int GoodsIndex;
    [XmlAttribute("GoodsNum")] public int GoodsNum;
}
