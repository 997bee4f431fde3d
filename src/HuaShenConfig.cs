/*
 * Describes the XML layout of a configuration whose document element is Root. XMLHuaShenTianFu
 * holds HuaShenTianFuList entries keyed by occ, HuaShenFuBen entries and a single BuyCostList.
 * Lookups walk down the tree: GetHSTFSByOcc picks a HuaShenTianFuList, then GetHuaShenTianFuByID
 * or GetHuaShenTianFuByPos picks a HuaShenTianFu, then GetHuaShenTianFuLvInFoByLv picks one level
 * row. HuaShenPosInfo and HuaShenMaterInfo are standalone records with no lookup here. Every
 * lookup is a linear scan that returns the first match, or null on a miss.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// The C# field SpendMoney is bound to the XML attribute Dismantle. Renaming the field does not
/// change the file format, but changing the attribute string does.
/// </summary>
[Serializable]
public class HuaShenPosInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("EquipType")]
    public Int32 EquipType;

    [System.Xml.Serialization.XmlAttributeAttribute("BaseValue")]
    public Int32 BaseValue;

    [System.Xml.Serialization.XmlAttributeAttribute("QihuaValue")]
    public Int32 QihuaValue;

    [System.Xml.Serialization.XmlAttributeAttribute("Dismantle")]
    public Int32 SpendMoney;

    [System.Xml.Serialization.XmlElementAttribute("Material")]
    public List<HuaShenMaterInfo> materInfo = new List<HuaShenMaterInfo>();
}

[Serializable]
public class HuaShenMaterInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("goodsIndex")]
    public Int32 goodsIndex;

    [System.Xml.Serialization.XmlAttributeAttribute("goodsNum")]
    public Int32 goodsNeedNum;
}

/// <summary>
/// XmlRoot("Root") means XmlSerializer expects the document element to be named Root when this type
/// is the one being deserialized.
/// </summary>
[XmlRoot("Root")]
public class XMLHuaShenTianFu : ScriptableObject
{
    [System.Xml.Serialization.XmlElementAttribute("HuaShenTianFuList")]
    public List<HuaShenTianFuList> HuaShenTianFuLists = new List<HuaShenTianFuList>();

    [System.Xml.Serialization.XmlElementAttribute("HuaShenFuBen")]
    public List<HuaShenFuBen> HuaShenFuBens = new List<HuaShenFuBen>();

    /// <summary>
    /// A single BuyCostList element is read. If it is absent, the initializer leaves an instance
    /// whose numbers are all zero and whose BuyCosts list is empty.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("BuyCostList")]
    public BuyCostList BuyCostLists = new BuyCostList();

    /// <summary>
    /// Compares the byte argument with each list's occ. The first equal entry wins, and null means
    /// no list has that value.
    /// </summary>
    public HuaShenTianFuList GetHSTFSByOcc(byte Occ)
    {
        for (int i = 0; i < HuaShenTianFuLists.Count; i++)
        {
            if (HuaShenTianFuLists[i].occ == Occ)
            {
                return HuaShenTianFuLists[i];
            }
        }
        return null;
    }
}

//职业类
[Serializable]
[System.Xml.Serialization.XmlRootAttribute("HuaShenTianFuList")]
public class HuaShenTianFuList
{
    /// <summary>
    /// The XmlRoot attribute on this class applies only when it is serialized on its own. Inside
    /// XMLHuaShenTianFu, the element name comes from the XmlElement on the owning field.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("occ")]
    public byte occ;

    [System.Xml.Serialization.XmlAttributeAttribute("ResetGoodsIndex")]
    public int ResetGoodsIndex;

    [System.Xml.Serialization.XmlAttributeAttribute("ResetGoodsCount")]
    public int ResetGoodsCount;

    [System.Xml.Serialization.XmlAttributeAttribute("ResetPrice")]
    public int ResetPrice;

    [System.Xml.Serialization.XmlElementAttribute("HuaShenTianFu")]
    public List<HuaShenTianFu> HuaShenTianFus = new List<HuaShenTianFu>();


    public HuaShenTianFu GetHuaShenTianFuByID(int ID)
    {
        for (int i = 0; i < HuaShenTianFus.Count; i++)
        {
            if (HuaShenTianFus[i].id == ID)
            {
                return HuaShenTianFus[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Recomputed on every read by scanning all entries. It starts at 0, so an empty list, or one
    /// with only zero or negative Pos values, yields 0. For Pos values 1, 3, 2 it returns 3.
    /// </summary>
    public int MaxPos
    {
        get
        {
            int _MaxPos = 0;
            for (int i = 0; i < HuaShenTianFus.Count; i++)
            {
                if (_MaxPos < HuaShenTianFus[i].Pos)
                {
                    _MaxPos = HuaShenTianFus[i].Pos;
                }
            }
            return _MaxPos;
        }
    }

    /// <summary>
    /// Returns true with the first entry whose Pos equals pos. Otherwise it returns false with
    /// thetianFu set to null, since the out parameter must be assigned on both paths.
    /// </summary>
    public bool GetHuaShenTianFuByPos(int pos, out HuaShenTianFu thetianFu)
    {
        for (int i = 0; i < HuaShenTianFus.Count; i++)
        {
            if (pos == HuaShenTianFus[i].Pos)
            {
                thetianFu = HuaShenTianFus[i];
                return true;
            }
        }

        thetianFu = null;
        return false;
    }
}

//XML天赋类
[Serializable]
[System.Xml.Serialization.XmlRootAttribute("HuaShenTianFu")]
public class HuaShenTianFu
{
    /// <summary>
    /// An integer attribute missing from an element keeps the default 0. A non-numeric value makes
    /// XmlSerializer throw, which aborts the whole load.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("id")]
    public int id;

    [System.Xml.Serialization.XmlAttributeAttribute("Pos")]
    public int Pos;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillName")]
    public int SkillName;

    [System.Xml.Serialization.XmlAttributeAttribute("MaxLevel")]
    public int MaxLevel;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillIcon")]
    public string SkillIcon;

    [System.Xml.Serialization.XmlAttributeAttribute("Desc")]
    public string Desc;

    [System.Xml.Serialization.XmlAttributeAttribute("PreTianFuID")]
    public int PreTianFuID;

    [System.Xml.Serialization.XmlAttributeAttribute("PreTianFuLv")]
    public int PreTianFuLv;

    [System.Xml.Serialization.XmlAttributeAttribute("PreTianFuID2")]
    public int PreTianFuID2;

    [System.Xml.Serialization.XmlAttributeAttribute("PreTianFuLv2")]
    public int PreTianFuLv2;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedGoodsIndex")]
    public int NeedGoodsIndex;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedGoodsCount")]
    public int NeedGoodsCount;

    [System.Xml.Serialization.XmlElementAttribute("LvInfo")]
    public List<LvInFo_HuaShenTianFu> LvInfos = new List<LvInFo_HuaShenTianFu>();

    /// <summary>
    /// Matches the level attribute exactly and does not consult MaxLevel, so a level that has no
    /// row returns null.
    /// </summary>
    public LvInFo_HuaShenTianFu GetHuaShenTianFuLvInFoByLv(int Level)
    {
        for (int i = 0; i < LvInfos.Count; i++)
        {
            if (LvInfos[i].level == Level)
            {
                return LvInfos[i];
            }
        }
        return null;
    }
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("LvInfo")]
public class LvInFo_HuaShenTianFu
{
    [System.Xml.Serialization.XmlAttributeAttribute("level")]
    public int level;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedTianFu")]
    public int NeedTianFu;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillID")]
    public int SkillID;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillLevel")]
    public int SkillLevel;

    [System.Xml.Serialization.XmlAttributeAttribute("SkillLvDesc")]
    public int SkillLvDesc;

    /// <summary>
    /// The initializer keeps this empty rather than null when the attribute is absent, so callers
    /// can use it as a string without a null check.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("SkillLvDescPro")]
    public string SkillLvDescPro =string.Empty;
}

//进入的条件配置表
[Serializable]
[System.Xml.Serialization.XmlRootAttribute("HuaShenFuBen")]
public class HuaShenFuBen
{
    [System.Xml.Serialization.XmlAttributeAttribute("id")]
    public int id;

    [System.Xml.Serialization.XmlAttributeAttribute("FuBenDesc")]
    public int FuBenDesc;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedLv")]
    public int NeedLv;

    [System.Xml.Serialization.XmlAttributeAttribute("Type")]
    public int Type;

    /// <summary>
    /// Monster and OutPut are single wrapper elements whose own list fields hold the repeated
    /// MonsterInfo and Goods children. Both are pre-created, so they are non-null even when the XML
    /// omits them.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Monster")]
    public MonsterList_HuaShenFuBen Monster = new MonsterList_HuaShenFuBen();

    [System.Xml.Serialization.XmlElementAttribute("OutPut")]
    public OutPutList OutPut = new OutPutList();

}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Monster")]
public class MonsterList_HuaShenFuBen
{
    [System.Xml.Serialization.XmlElementAttribute("MonsterInfo")]
    public List<MonsterInfo_HuaShenFuBen> MonsterInfos = new List<MonsterInfo_HuaShenFuBen>();
}
[Serializable]
[System.Xml.Serialization.XmlRootAttribute("MonsterInfo")]
public class MonsterInfo_HuaShenFuBen
{
    [System.Xml.Serialization.XmlAttributeAttribute("Monsterid")]
    public int Monsterid;

    [System.Xml.Serialization.XmlAttributeAttribute("TextIcon")]
    public string TextIcon;

    [System.Xml.Serialization.XmlAttributeAttribute("MonsterTexture")]
    public string MonsterTexture;

    [System.Xml.Serialization.XmlAttributeAttribute("MonsterDesc")]
    public int MonsterDesc;

    [System.Xml.Serialization.XmlAttributeAttribute("HightPropertyCount")]
    public int HightPropertyCount;

    [System.Xml.Serialization.XmlAttributeAttribute("HightProperty")]
    public string HightProperty;

}


[Serializable]
[System.Xml.Serialization.XmlRootAttribute("OutPut")]
public class OutPutList
{
    [System.Xml.Serialization.XmlElementAttribute("Goods")]
    public List<Goods_HuaShenFuBen> Goods = new List<Goods_HuaShenFuBen>();
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Goods")]
public class Goods_HuaShenFuBen
{
    [System.Xml.Serialization.XmlAttributeAttribute("Index")]
    public int Index;

    [System.Xml.Serialization.XmlAttributeAttribute("num")]
    public int num;
}


[Serializable]
[System.Xml.Serialization.XmlRootAttribute("BuyCostList")]
public class BuyCostList
{
    [System.Xml.Serialization.XmlAttributeAttribute("MaxBuyCount")]
    public int MaxBuyCount;

    [System.Xml.Serialization.XmlAttributeAttribute("PerAddSec")]
    public int PerAddSec;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedGoodsIndex")]
    public int NeedGoodsIndex;

    [System.Xml.Serialization.XmlAttributeAttribute("Price")]
    public int Price;

    [System.Xml.Serialization.XmlElementAttribute("BuyCost")]
    public List<BuyCost> BuyCosts = new List<BuyCost>();

    /// <summary>
    /// Finds the BuyCost whose Count equals the argument exactly. A count with no row returns null,
    /// including any count above MaxBuyCount, so a price exists only for counts that have their own
    /// BuyCost row.
    /// </summary>
    public BuyCost GetBuyCostByCount(int count)
    {
        for (int i = 0; i < BuyCosts.Count; i++)
        {
            if (BuyCosts[i].Count == count)
            {
                return BuyCosts[i];
            }
        }
        return null;
    }
}
[Serializable]
[System.Xml.Serialization.XmlRootAttribute("BuyCost")]
public class BuyCost
{
    [System.Xml.Serialization.XmlAttributeAttribute("Count")]
    public int Count;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedGoodsCount")]
    public int NeedGoodsCount;

}
