/*
 * Holds the hero room activity table from XML and the lookups that run over it. HeroRoomList
 * carries global limits, a purchase price table and the HeroRoom entries, and each HeroRoom nests
 * convoy limits, properties, drop bands, NPC spawn points and cross conditions. Callers filter
 * rooms by time limit, find a room by its target hero index and price a purchase from a count.
 * They also pick drop goods by a profic value, and that lookup edits the stored drop list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("Root")]
public class XMLHeroRoom : ScriptableObject
{
    [XmlElement("HeroRoomList")]
    public HeroRoomList HeroRoomLists = new HeroRoomList();
}

/// <summary>
/// This is the single settings block under the root, and its attributes apply to all rooms. Its
/// room list and price table start empty, so lookups on an instance made in code return no match
/// rather than throwing.
/// </summary>
[System.Serializable]
[XmlRoot("HeroRoomList")]
public class HeroRoomList
{
    [XmlAttribute("PerProfic")]
    public int PerProfic;
    [XmlAttribute("MaxProfic")]
    public int MaxProfic;
    [XmlAttribute("BuyCost")]
    public int BuyCost;
    [XmlAttribute("DailyMaxCount")]
    public int DailyMaxCount;

    /// <summary>
    /// 比活动开始提前多少时间
    /// </summary>
    [XmlAttribute("BeforeTime")]
    public int BeforeTime;

    /// <summary>
    /// 活动开始后多久关闭入口
    /// </summary>
    [XmlAttribute("RemainTime")]
    public int RemainTime;


    [XmlElement("BuyCostList")]
    public HeroBuyCostList HeroBuyCostList = new HeroBuyCostList();

    [XmlElement("HeroRoom")]
    public List<HeroRoom> HeroRooms = new List<HeroRoom>();

    /// <summary>
    /// Returns a new list of the rooms whose IsTimeLimit equals Limit, in file order; no match
    /// gives an empty list, never null.
    /// </summary>
    public List<HeroRoom> GetHeroRooms(int Limit)
    {
        List<HeroRoom> _list = new List<HeroRoom>();
        for (int i = 0; i < HeroRooms.Count; i++)
        {
            if (HeroRooms[i].IsTimeLimit == Limit)
                _list.Add(HeroRooms[i]);
        }
        return _list;
    }

    public int GetBuyCostByCount(int count)
    {
        // Matches the row whose Count equals count + 1, so passing 2 returns the Cost of the
        // BuyCost row with Count 3. With no such row the result is 0.
        for (int i = 0; i < HeroBuyCostList.HeroBuyCosts.Count; i++)
        {
            if (HeroBuyCostList.HeroBuyCosts[i].Count == count + 1)
            {
                return HeroBuyCostList.HeroBuyCosts[i].Cost;
            }
        }
        return 0;
    }

    /// <summary>
    /// 此方法 可以用于 NPC 寻路 的 条件 要求!!!!!!!!!!!!!!!!!!!!
    /// </summary>
    public HeroRoom GetHeroRoomById(int id)
    {
        // Rooms are matched on TargetHeroIndex, not on a separate id; the first match is returned,
        // or null.
        for (int i = 0; i < HeroRooms.Count;i++ )
        {
            if (HeroRooms[i].TargetHeroIndex == id)
                return HeroRooms[i];
        }
        return null;
    }
}

[System.Serializable]
[XmlRoot("BuyCostList")]
public class HeroBuyCostList
{
    [XmlElement("BuyCost")]
    public List<HeroBuyCost> HeroBuyCosts = new List<HeroBuyCost>();
}

/// <summary>
/// One price row; Count is the number that GetBuyCostByCount compares against count + 1.
/// </summary>
[System.Serializable]
[XmlRoot("BuyCost")]
public class HeroBuyCost
{
    [XmlAttribute("Count")]
    public int Count;
    [XmlAttribute("Cost")]
    public int Cost;
}

[System.Serializable]
[XmlRoot("HeroRoom")]
public class HeroRoom
{
    [XmlAttribute("TargetHeroIndex")]
    public int TargetHeroIndex;
    [XmlAttribute("RegionID")]
    public int RegionID;
    [XmlAttribute("IsTimeLimit")]
    public int IsTimeLimit;
    [XmlAttribute("PlayerNum")]
    public int PlayerNum;
    [XmlAttribute("MinConvoyCount")]
    public int MinConvoyCount;
    [XmlAttribute("MaxConvoyCount")]
    public int MaxConvoyCount;
    [XmlAttribute("PlayerInitPosX")]
    public int PlayerInitPosX;
    [XmlAttribute("PlayerInitPosZ")]
    public int PlayerInitPosZ;
    [XmlAttribute("RadisGoodsName")]
    public string RadisGoodsName;
    [XmlAttribute("RaidsGoodsCount")]
    public int RaidsGoodsCount;
    [XmlAttribute("Name")]
    public int Name;
    [XmlAttribute("Lv")]
    public int Lv;
    [XmlAttribute("Type")]
    public int Type;
    /// <summary>
    /// Comma-separated integers read through the mID property; fscale below is the float
    /// counterpart read through fScale.
    /// </summary>
    [XmlAttribute("mID")]
    public string mid;
    [XmlAttribute("fScale")]
    public string fscale;
    [XmlAttribute("Distance")]
    public float Distance;
    [XmlAttribute("Icon")]
    public string Icon;

    /// <summary>
    /// 显示的开始时间：小时
    /// </summary>
    [XmlAttribute("StartHour")]
    public int StartHour;

    /// <summary>
    /// 显示的开始时间：分钟
    /// </summary>
    [XmlAttribute("StartMin")]
    public int StartMin;

    /// <summary>
    /// 显示的结束时间：小时
    /// </summary>
    [XmlAttribute("EndHour")]
    public int EndHour;

    /// <summary>
    /// 显示的结束时间：分钟
    /// </summary>
    [XmlAttribute("EndMin")]
    public int EndMin;

    /// <summary>
    /// 对于can_play确定的文件的提示时间
    /// </summary>
    [XmlAttribute("Suggest")]
    public int Suggest;



    /// <summary>
    /// These five nested lists have no initializer, so they stay null when their element is absent
    /// from the data.
    /// </summary>
    [XmlElement("ConvoyLimitList")]
    public ConvoyLimitList convoyLimitList;

    [XmlElement("PropList")]
    public PropList PropList;

    [XmlElement("DropList")]
    public DropList DropList;

    [XmlElement("NpcInitPosList")]
    public NpcInitPosList NpcInitPosList;

    [XmlElement("CrossCondList")]
    public CrossCondList CrossCondList;

    public int[] mID
    {
        get
        {
            // The string is split and parsed on every read; for example, "101,102" gives {101,
            // 102}. A null mid throws, and an empty piece such as a trailing comma makes int.Parse
            // throw FormatException.
            string[] strs = mid.Split(',');
            int[] mids =  new int[strs.Length];
            for (int i = 0; i < strs.Length;i++ )
            {
                mids[i] = int.Parse(strs[i]);
            }
            return mids;
        }

    }
    /// <summary>
    /// float.Parse uses the invariant culture, so "1.5,2" parses the same whatever the device
    /// locale.
    /// </summary>
    public float[] fScale
    {
        get
        {
            // For example, "0.8,1.2" yields {0.8f, 1.2f}. As with mID, a null string or an empty
            // piece throws instead of returning a partial array.
            string[] strs = fscale.Split(',');
            float[] fscles = new float[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                fscles[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
            }
            return fscles;
        }
    }
    /// <summary>
    /// 获得根据 身价 掉落物品
    /// </summary>
    public List<HeroGoods> GetDropGoodsByProfic(int Profic)
    {
        // Bands are tried in list order and their bounds are inclusive, so with bands 0–99 and
        // 100–199 a Profic of 100 picks the second. DropList must not be null here.
        for (int i = 0; i < DropList.Profics.Count; i++)
        {
            if (Profic >= DropList.Profics[i].MinProfic && Profic <= DropList.Profics[i].MaxProfic)
            {
                for (int j = 0; j < DropList.Profics[i].Goodss.Count;j++ )
                {
                    // Goods with ClientShow 0 are removed from the stored band itself, so they are
                    // gone for every later caller. j is stepped back because the removal shifts
                    // the next item into the current index.
                    if (DropList.Profics[i].Goodss[j].ClientShow == 0)
                    {
                        DropList.Profics[i].Goodss.Remove(DropList.Profics[i].Goodss[j]);
                        j--;
                    }
                }
                // Returns the band's own list rather than a copy, so changes the caller makes also
                // land in the configuration. When no band matches, the result is null.
                return DropList.Profics[i].Goodss;
            }
        }
        return null;
    }
}

[System.Serializable]
[XmlRoot("ConvoyLimitList")]
public class ConvoyLimitList
{
    [XmlElement("ConvoyLimit")]
    public List<ConvoyLimit> ConvoyLimits = new List<ConvoyLimit>();
}

[System.Serializable]
[XmlRoot("ConvoyLimit")]
public class ConvoyLimit
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("MinCount")]
    public int MinCount;
    [XmlAttribute("MaxCount")]
    public int MaxCount;
}

[System.Serializable]
[XmlRoot("PropList")]
public class PropList
{
    [XmlAttribute("Feature")]
    public int Feature;// 点数特征。Feature >= 0为正点数 否则为负点数。每个特征值提升的属性点数为xml里2，5，8，13 最后/10000。
    //     1--力量（2）----敏捷（5）----活力（8）----智力（13）

    //     物攻：1*力量 +2*敏捷+1*智力
    //     物防：0.5*力量+0.5*敏捷+1*活力
    //     魔攻：2*智力
    //     魔防：力量/2+敏捷/2+活力+智力
    //     命中：敏捷*2
    //     闪避：敏捷*2
    //     生命：活力*15
    //     魔法：智力*15
    //     暴击：敏捷*2+智力*1
    [XmlElement("Property")]
    public List<HeroProperty> Propertys = new List<HeroProperty>();
}

[System.Serializable]
[XmlRoot("Property")]
public class HeroProperty
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Value")]
    public int Value;
}

[System.Serializable]
[XmlRoot("DropList")]
public class DropList
{
    /// <summary>
    /// If bands overlap, GetDropGoodsByProfic uses the first one in file order.
    /// </summary>
    [XmlElement("Profic")]
    public List<Profic> Profics = new List<Profic>(); //身价概念

}

[System.Serializable]
[XmlRoot("Profic")]
public class Profic
{
    [XmlAttribute("MinProfic")]
    public int MinProfic;
    [XmlAttribute("MaxProfic")]
    public int MaxProfic;

    [XmlElement("Goods")]
    public List<HeroGoods> Goodss = new List<HeroGoods>();

}

[System.Serializable]
[XmlRoot("Goods")]
public class HeroGoods
{
    /// <summary>
    /// scriptvar 掉落物 （用T）
    /// </summary>
    [XmlAttribute("Name")]
    public string Name;
    [XmlAttribute("Count")]
    public int Count;
    /// <summary>
    /// 是否在客户端随机显示
    /// </summary>
    [XmlAttribute("ClientShow")]
    public int ClientShow;
    /// <summary>
    /// 随机出现的比例
    /// </summary>
    [XmlAttribute("Ratio")]
    public int Ratio;
}

[System.Serializable]
[XmlRoot("NpcInitPosList")]
public class NpcInitPosList
{
    [XmlElement("NpcInitPos")]
    public List<NpcInitPos> NpcInitPoss = new List<NpcInitPos>();
}

[System.Serializable]
[XmlRoot("NpcInitPos")]
public class NpcInitPos
{
    [XmlAttribute("PosX")]
    public int PosX;
    [XmlAttribute("PosZ")]
    public int PosZ;
}

[System.Serializable]
[XmlRoot("CrossCondList")]
public class CrossCondList
{
    [XmlElement("CrossCond")]
    public List<CrossCond> CrossConds = new List<CrossCond>();
}

[System.Serializable]
[XmlRoot("CrossCond")]
public class CrossCond
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Value")]
    public int Value;
}
