/*
 * Defines XML-mapped configuration tables and player-state holders for several game systems:
 * pokedex levels and conversion rules, activity targets, VIP levels and cards, element skills with
 * runes, and a god tree. The ScriptableObject roots (XMLViiTarget, XMLVip, XMLYsSkillConfig,
 * XmlGodTree) hold lists whose public fields XmlSerializer fills from matching attributes and
 * repeated child elements. Lookup helpers scan those lists in order and return the first match, or
 * a fixed fallback when nothing matches. VipInfo and VipCardInfo keep their Func entries in a
 * private dictionary that only SetVipFunDic fills, so it must run after loading and before any
 * count lookup. The player-side rune classes read live state through PlayerManager, DataManager
 * and GameCurrency to build goods data and decide whether a rune slot can be filled or upgraded.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

//宠物图鉴 
//属性
[Serializable]
[XmlRoot("Level")]
public class PokedexInfolevel
{
    /// <summary>
    /// Read as uint, so a negative lv value in the XML cannot be parsed and deserialization fails.
    /// </summary>
    [XmlAttribute("lv")]
    public uint lv;

    [XmlAttribute("UpCost")]
    public int UpCost;

    /// <summary>
    /// The Property elements repeat directly under Level with no wrapper element, and each one is
    /// appended here in document order.
    /// </summary>
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor, and the field initializer still
    /// runs, so proList exists before child elements are added.
    /// </summary>
    public PokedexInfolevel()
    {

    }

}

//培养规则
[Serializable]
[XmlRoot("PokedexFJ")]
public class PokedexFJInfo
{
    //编号
    [XmlAttribute("ID")]
    public int ID;

    //类型
    [XmlAttribute("Type")]
    public int Type;

    //消耗物品ID
    [XmlAttribute("goodsID")]
    public int goodsID;

    [XmlAttribute("MoneyType")]
    public int MoneyType;

    //转化前物品id
    [XmlAttribute("BefoGoodsID")]
    public int BefoGoodsID;

    //转化前消耗数量
    [XmlAttribute("BefoNum")]
    public uint BefoNum;

    //转化后物品id
    [XmlAttribute("AfterGoodsID")]
    public int AfterGoodsID;

    //转化后获得图鉴数量
    [XmlAttribute("AfterNum")]
    public int AfterNum;


}

/// <summary>
/// Has no XML mapping attributes and only wraps per-entry player values in get/set properties with
/// no checks.
/// </summary>
[Serializable]
public class PlayerPokedexInfo
{
    private uint mTuJianID;
    public uint TuJianID
    {
        get { return mTuJianID; }
        set { this.mTuJianID = value; }
    }

    private int mTuJianQuality;
    public int TuJianQuality
    {
        get { return mTuJianQuality; }
        set { this.mTuJianQuality = value; }
    }

    private int mTuJianHaveNum;
    public int TuJianHaveNum
    {
        get { return mTuJianHaveNum; }
        set { this.mTuJianHaveNum = value; }
    }

    private uint mTuJianLv;
    public uint TuJianLv
    {
        get { return mTuJianLv; }
        set { this.mTuJianLv = value; }
    }
}

/// <summary>
/// Pairs a quality value with a count and wraps both in unchecked properties.
/// </summary>
[Serializable]
public class PlayerPokedexQualityStageNum
{
    private int mQuality;
    public int Quality
    {
        get { return mQuality; }
        set { this.mQuality = value; }
    }

    private int mNum;
    public int Num
    {
        get { return mNum; }
        set { this.mNum = value; }
    }
}


//目标(重要的几个活动以类型名保存成资源)
[XmlRoot("Root")]
public class XMLViiTarget : UnityEngine.ScriptableObject
{
    /// <summary>
    /// Each List element under Root becomes one TargetInfo, kept in XML order.
    /// </summary>
    [XmlElement("List")]
    public List<TargetInfo> targetInfo = new List<TargetInfo>();
}

[Serializable]
[XmlRoot("List")]
public class TargetInfo
{
    //活动类型
    [XmlAttribute("TargetType")]
    public int TargetType;

    //类型名
    [XmlAttribute("TargetDesID")]
    public int TargetDesID;

    //开启等级
    [XmlAttribute("TargetLv")]
    public int TargetLv;

    //活动介绍图片名
    [XmlAttribute("TargetImageName")]
    public string TargetImageName;

    //优惠活动
    [XmlAttribute("DesSpecial")]
    public int DesSpecial;

    //前往界面信息
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    //领奖条件
    [XmlAttribute("DesNum")]
    public int DesNum = 1;

    //文字描述
    [XmlElement("Detailed")]
    public List<ParaInfo> detailedInfo = new List<ParaInfo>();

    /// <summary>
    /// Scans detailedInfo in order and resolves the IndexDes of the first entry whose Index matches
    /// through DataManager.Instance.GetString, so a duplicate Index is never reached. For example,
    /// entries (Index 1, IndexDes 50) and (Index 2, IndexDes 60) with index 2 look up string 60.
    /// With no match it returns an empty string.
    /// </summary>
    public string GetIndexDesc(int index)
    {
        for (int i = 0; i < detailedInfo.Count; ++i)
        {
            if (detailedInfo[i].Index == index)
            {
                return DataManager.Instance.GetString(detailedInfo[i].IndexDes);
            }
        }

        return string.Empty;
    }
}

[Serializable]
[XmlRoot("Detailed")]
public class ParaInfo
{
    //参数索引
    [XmlAttribute("Index")]
    public int Index;

    //文字描述
    [XmlAttribute("IndexDes")]
    public int IndexDes;
}
//-------------------------------------------------
//VIP的东西

[XmlRoot("Root")]
public class XMLVip : UnityEngine.ScriptableObject
{
    /// <summary>
    /// Initialized here so the field is not null even when the XML has no GrowUpInfo element.
    /// </summary>
    [XmlElement("GrowUpInfo")] public VipGrowUpInfo vipGrowUpInfo = new VipGrowUpInfo();

    [XmlElement("List")] public List<VipInfo> VipList = new List<VipInfo>();

    [XmlElement("CardType")] public List<VipCardInfo> VipCardList = new List<VipCardInfo>();



    //升某一级之前的总的累计数值
    public int BeforeCuLvAllValue(int lv)
    {
        int result = 0;
        for (int i = 0; i < VipList.Count; i++)
        {
            if (VipList[i].Level < lv)
            {
                result += VipList[i].Value;
            }
        }

        return result;
    }

    /// <summary>
    /// Picks the second-to-last entry by list position, which is the XML order, not by Level. The
    /// list must hold at least two entries, or the index falls outside it and an
    /// ArgumentOutOfRangeException is thrown.
    /// </summary>
    public int GetLastButOneAccValue()
    {
        return VipList[VipList.Count - 2].AccValue;
    }
}

[Serializable]
[XmlRoot("GrowUpInfo")] //贵族信息
public class VipGrowUpInfo
{
    [XmlAttribute("DailyGrowing")] public int DailyGrowing;
    [XmlAttribute("DailyDecrease")] public int DailyDecrease;
    [XmlAttribute("Spending")] public int Spending;
    [XmlAttribute("GrowUp")] public int GrowUp;

}

[Serializable]
[XmlRoot("List")]
public class VipInfo
{
    //Vip等级
    [XmlAttribute("Level")] public int Level;

    //升到该等级需充入的成长值
    [XmlAttribute("Value")] public int Value;

    //累计值
    [XmlAttribute("AccValue")] 
    public int AccValue;

    //称号
    [XmlAttribute("TitleID")] 
    public int TitleID;

    //功能
    [XmlElement("Func")] 
    public List<VipFunc> vipFunc = new List<VipFunc>();

    /// <summary>
    /// Private and a Dictionary, so XmlSerializer neither reads nor writes it, and it stays empty
    /// until SetVipFunDic runs.
    /// </summary>
    private Dictionary<int, int> VipFunDic = new Dictionary<int, int>();

    //文字描述
    [XmlElement("Des")]
    public List<VipDes> vipDes = new List<VipDes>();

    //需要显示的Buff
    [XmlElement("BuffShow")] public List<VipBuffInfo> buffs = new List<VipBuffInfo>();

    //每周福利，按照xml表顺序读取
    [XmlElement("AweekReward")] public List<AweekReward> AweekRewards = new List<AweekReward>(); 



    /// <summary>
    /// Copies each Func Index to its Coun into VipFunDic. On a duplicate Index the first value is
    /// kept, and an error is logged only when LOG.LogError is set. A second call sees an empty
    /// vipFunc and leaves the dictionary unchanged.
    /// </summary>
    public void SetVipFunDic()
    {
        for (int i = 0; i < vipFunc.Count; i++)
        {
            if (VipFunDic.ContainsKey(vipFunc[i].Index))
            {
                if (LOG.LogError)
                {
                    UnityEngine.Debug.LogError("Key Have Same In " + vipFunc[i].Index);
                }
            }
            else
            {
                VipFunDic.Add(vipFunc[i].Index, vipFunc[i].Coun);
            }
        }
        // After this clear the dictionary is the only record of the function values, so any later
        // reads of vipFunc find nothing.
        vipFunc.Clear();
    }
    //过溢出时间返回0
    public int GetVipCountByIndex(int index)
    {
        if (PlayerManager.Instance.MainPlayer.m_VipTime > Global.ServerTimeForSecond)
        {
            if (VipFunDic.ContainsKey(index))
            {
                return VipFunDic[index];
            }

            return 0;
        }

        return 0;

    }

    //不过溢出时间
    public int GetVipCountByIndexOutTime(int index)
    {
        if (VipFunDic.ContainsKey(index))
        {
            return VipFunDic[index];
        }

        return 0;
    }
}

[Serializable]
public class AweekReward
{
    //道具
    [XmlAttribute("goodsIndex")] public uint goodsIndex;
    //道具数量
    [XmlAttribute("goodsNum")] public uint goodsNum;
    [XmlAttribute("RewardString")]
    public int RewardString;
}

[Serializable]
public class VipBuffInfo
{
    [XmlAttribute("ID")] public uint ID;

    [XmlAttribute("Level")] public int Level;
};

[Serializable]
[XmlRoot("Func")]
public class VipFunc
{
    //功能名称
    [XmlAttribute("Index")] public int Index;

    //该功能的值
    [XmlAttribute("Count")] public int Coun;
}

[Serializable]
[XmlRoot("Des")]
public class VipDes
{
    //功能名称
    [XmlAttribute("Index")] public int Index;

    //该功能的值
    [XmlAttribute("DesID")] public int DesID;

    [XmlAttribute("DesStr")] public string DesStr;
}

[Serializable]
[XmlRoot("CardType")]
public class VipCardInfo
{
    //类型
    [XmlAttribute("Type")] public int Type;

    [XmlAttribute("Icon")] public string Icon;

    [XmlAttribute("Str")] public int Str;

    /// <summary>
    /// Stays an empty string rather than null when the TopStrName attribute is absent.
    /// </summary>
    [XmlAttribute("TopStrName")] public string TopStrName = string.Empty;
        
    [XmlAttribute("Price")] public int Price;

    [XmlAttribute("titleID")] public int titleID;

    [XmlAttribute("PrivilegeIcon")] public string PrivilegeIcon;

    [XmlAttribute("RenewDes")] public int RenewDes;

    //功能
    [XmlElement("Func")] public List<VipFunc> vipFunc = new List<VipFunc>();

    /// <summary>
    /// Filled only by this class's SetVipFunDic, and works the same way as the dictionary in
    /// VipInfo.
    /// </summary>
    private Dictionary<int, int> VipFunDic = new Dictionary<int, int>();

    //文字描述
    [XmlElement("Des")] public List<VipDes> vipDes = new List<VipDes>();

    /// <summary>
    /// Keeps the first value for a duplicate Index and logs later duplicates when LOG.LogError is
    /// set, then clears vipFunc, as VipInfo does.
    /// </summary>
    public void SetVipFunDic()
    {
        for (int i = 0; i < vipFunc.Count; i++)
        {
            if (VipFunDic.ContainsKey(vipFunc[i].Index))
            {
                if (LOG.LogError)
                {
                    UnityEngine.Debug.LogError("Key Have Same In " + vipFunc[i].Index);
                }
            }
            else
            {
                VipFunDic.Add(vipFunc[i].Index, vipFunc[i].Coun);
            }
        }
        vipFunc.Clear();
    }


    /// <summary>
    /// Has no time check, and returns 0 for a missing index or before SetVipFunDic has filled the
    /// dictionary.
    /// </summary>
    public int GetExperVipCount(int index)
    {
        if (VipFunDic.ContainsKey(index))
        {
            return VipFunDic[index];
        }
        return 0;
    }

}
//----------------------------------------
//元素技能系统

[XmlRoot("Root")]
public class XMLYsSkillConfig : UnityEngine.ScriptableObject
{
    [XmlAttribute("elementTypeNum")]
    public int elementTypeNum;

    [XmlElement("elementTypeInfo")]
    public List<YsSkillTypeInfo> ysSkillTypeInfo = new List<YsSkillTypeInfo>();

    [XmlElement("SkillHole")]
    public List<YsSkillHoleInfo> ysSkillHoleInfo = new List<YsSkillHoleInfo>();

    [XmlElement("Skill")]
    public List<YsSkillInfo> ysSkillInfo = new List<YsSkillInfo>();

    /// <summary>
    /// Initialized so that rune lookups work on an empty upgrade list even when the Rune element is
    /// missing.
    /// </summary>
    [XmlElement("Rune")]
    public YsSkillRuneInfo ysSkillRuneInfo = new YsSkillRuneInfo();




    /// <summary>
    /// Returns the ColorID of the first entry whose elementType matches, and 1 when no entry
    /// matches.
    /// </summary>
    public int GetYsSkillColorID(int type)
    {
        for(int i=0;i< ysSkillTypeInfo.Count; i++)
        {
            if (ysSkillTypeInfo[i].elementType== type)
            {
                return ysSkillTypeInfo[i].ColorID;
            }
        }
        return 1;

    }

    /// <summary>
    /// Wraps the first matching ColorDesString in square brackets, so "ff0000" becomes "[ff0000]".
    /// With no match it gives "[ffffff]", the same as the field's default value in brackets.
    /// </summary>
    public string GetYsSkillColorDesString(int type)
    {
        for (int i = 0; i < ysSkillTypeInfo.Count; i++)
        {
            if (ysSkillTypeInfo[i].elementType == type)
            {
                return "[" + ysSkillTypeInfo[i].ColorDesString + "]";
            }
        }
        return "[ffffff]";

    }

    /// <summary>
    /// Returns true when the main player's byLevel is below the level the hole requires, and
    /// outputs that required level. For example, with a hole needing lv 30, byLevel 25 gives true
    /// with lv 30, while byLevel 30 gives false. An unknown hole gives false with lv 0.
    /// </summary>
    public bool CheckYsPlayerLvbyHoleID(int pos,out int lv)
    {
        // An out parameter must be assigned on every path, and this early assignment is what the
        // no-match path returns.
        lv = 0;
        for(int i=0;i< ysSkillHoleInfo.Count; i++)
        {
            if(ysSkillHoleInfo[i].Holeindex == pos)
            {
                lv = ysSkillHoleInfo[i].lv;
                return PlayerManager.Instance.MainPlayer.byLevel< ysSkillHoleInfo[i].lv;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the NameID of the first skill whose index matches, and 0 when none matches.
    /// </summary>
    public int GetYsSkillNameID(int id)
    {
        for (int i = 0; i < ysSkillInfo.Count; i++)
        {
            if (ysSkillInfo[i].index == id)
            {
                return ysSkillInfo[i].NameID;
            }
        }
        return 0;
    }
}






[Serializable]
[XmlRoot("elementTypeInfo")]
public class YsSkillTypeInfo
{
    [XmlAttribute("elementType")]
    public int elementType;

    [XmlAttribute("DesID")]
    public int DesID;

    [XmlAttribute("ColorID")]
    public int ColorID;

    [XmlAttribute("ColorDesString")]
    public string ColorDesString = "ffffff";


}

[Serializable]
[XmlRoot("SkillHole")]
public class YsSkillHoleInfo
{
    [XmlAttribute("Holeindex")]
    public int Holeindex;

    [XmlAttribute("lv")]
    public int lv;

}

[Serializable]
[XmlRoot("Skill")]
public class YsSkillInfo
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("elementType")]
    public int elementType;

    [XmlAttribute("NameID")]
    public int NameID;

    [XmlAttribute("IconName")]
    public string IconName = string.Empty;

    [XmlElement("Level")]
    public List<YsSkillLvInfo> ysSkillLvInfo = new List<YsSkillLvInfo>();
}


[Serializable]
[XmlRoot("Level")]
public class YsSkillLvInfo
{
    [XmlAttribute("lv")]
    public int lv;

    [XmlAttribute("DesID")]
    public int desID;
}


[Serializable]
[XmlRoot("Rune")]
public class YsSkillRuneInfo
{
    [XmlElement("UpGrade")]
    public List<YsSkillRuneInfoUpGrade> ysSkillLvInfoUpGrade = new List<YsSkillRuneInfoUpGrade>();



    /// <summary>
    /// Returns the first UpGrade entry with the given quality, or null when none matches, so
    /// callers must check for null.
    /// </summary>
    public YsSkillRuneInfoUpGrade GetYsSkillRuneUpInfoByQuailty(int quailty)
    {
        for (int i = 0; i < ysSkillLvInfoUpGrade.Count; i++)
        {
            if (ysSkillLvInfoUpGrade[i].quailty == quailty)
            {
                return ysSkillLvInfoUpGrade[i];
            }
        }

        return null;
    }
}
[Serializable]
[XmlRoot("UpGrade")]
public class YsSkillRuneInfoUpGrade
{

    [XmlAttribute("quailty")]
    public int quailty;

    [XmlAttribute("goodsIndex")]
    public int goodsIndex;

    [XmlAttribute("removeCost")]
    public int removeCost;


    [XmlElement("Level")]
    public List<YsSkillLvInfoUpGradeLv> ysSkillLvInfoUpGradeLv = new List<YsSkillLvInfoUpGradeLv>();

    /// <summary>
    /// Never returns null. A level with no entry yields a new object whose lv, cost and Decompose
    /// are all 0.
    /// </summary>
    public YsSkillLvInfoUpGradeLv GetUpInfoByLv(int lv)
    {
        for (int i = 0; i < ysSkillLvInfoUpGradeLv.Count; i++)
        {
            if (ysSkillLvInfoUpGradeLv[i].lv == lv)
            {
                return ysSkillLvInfoUpGradeLv[i];
            }
        }

        return new YsSkillLvInfoUpGradeLv();
    }
}
[Serializable]
[XmlRoot("Level")]
public class YsSkillLvInfoUpGradeLv
{
    [XmlAttribute("lv")]
    public int lv;

    [XmlAttribute("cost")]
    public int cost;

    [XmlAttribute("Decompose")]
    public int Decompose;
}

[Serializable]
public class PlayerYsRuneInfo
{
    private uint mRuneID;
    public uint RuneID
    {
        get { return mRuneID; }
        set { this.mRuneID = value; }
    }

    private int mRuneQuality;
    public int RuneQuality
    {
        get { return mRuneQuality; }
        set { this.mRuneQuality = value; }
    }

    private int mRuneStar;
    public int RuneStar
    {
        get { return mRuneStar; }
        set { this.mRuneStar = value; }
    }


    private int mRuneLv;
    public int RuneLv
    {
        get { return mRuneLv; }
        set { this.mRuneLv = value; }
    }

    private int mRuneName;
    public int RuneName
    {
        get { return mRuneName; }
        set { this.mRuneName = value; }
    }

    private string mRuneIconName=string.Empty;
    public string RuneIconName
    {
        get { return mRuneIconName; }
        set { this.mRuneIconName = value; }
    }

    private List<PropertyBase> mBaseProList = new List<PropertyBase>();

    public List<PropertyBase> BaseProList
    {
        get { return mBaseProList; }
        set { this.mBaseProList = value; }
    }

    private List<PropertyBase> mExceProList = new List<PropertyBase>();

    public List<PropertyBase> ExceProList
    {
        get { return mExceProList; }
        set { this.mExceProList = value; }
    }

    /// <summary>
    /// Builds a GoodsData from this rune's state. It copies the ID, star, level, name and icon, and
    /// sets G_Type to 9. It then merges BaseProList and ExceProList into additionIndex, keyed by
    /// each property's Type cast to EGOODS_ADDON_PRO.
    /// </summary>
    public GoodsData GetThisGoodsData()
    {
        GoodsData data = new GoodsData();
        data.YsRuneID = this.RuneID;
        // Qualities below 2 are kept, and higher ones are shifted up by one, so 0 stays 0, 1 stays
        // 1, 2 becomes 3 and 3 becomes 4.
        data.Quality = (byte)(this.RuneQuality < 2 ? (byte)RuneQuality : (byte)(RuneQuality+1));
        data.StarLv = this.RuneStar;
        data.YsRuneLv = this.mRuneLv;
        data.TextName = this.RuneName;
        data.IconName = this.RuneIconName;
        data.G_Type = 9;
        data.additionIndex = new System.Collections.Generic.Dictionary<EGOODS_ADDON_PRO, PropertyBase>();

        // The first property of each type is stored by reference, not copied. PropertyBase must be
        // a class, since its indexer result is assigned to. Later properties of the same type
        // therefore overwrite Value and YsRuneNextValue on the rune's own list element.
        for (var i=0; i < this.BaseProList.Count; i++)
        {
            if (data.additionIndex.ContainsKey((EGOODS_ADDON_PRO)this.BaseProList[i].Type))
            {
                data.additionIndex[(EGOODS_ADDON_PRO)this.BaseProList[i].Type].Value = this.BaseProList[i].Value;
                data.additionIndex[(EGOODS_ADDON_PRO)this.BaseProList[i].Type].YsRuneNextValue = this.BaseProList[i].YsRuneNextValue;
            }
            else
            {
                data.additionIndex.Add((EGOODS_ADDON_PRO)this.BaseProList[i].Type, this.BaseProList[i]);
            }
        }

        // Runs after the base list, so for a type present in both lists the excellent values win.
        // For example, base Type 5 with Value 10 and then excellent Type 5 with Value 20 leave the
        // entry at 20.
        for (var i = 0; i < this.ExceProList.Count; i++)
        {
            if (data.additionIndex.ContainsKey((EGOODS_ADDON_PRO)this.ExceProList[i].Type))
            {
                data.additionIndex[(EGOODS_ADDON_PRO)this.ExceProList[i].Type].Value = this.ExceProList[i].Value;
                data.additionIndex[(EGOODS_ADDON_PRO)this.ExceProList[i].Type].YsRuneNextValue = this.ExceProList[i].YsRuneNextValue;
            }
            else
            {
                data.additionIndex.Add((EGOODS_ADDON_PRO)this.ExceProList[i].Type, this.ExceProList[i]);
            }
        }



        return data;
    }
}

[Serializable]
public class PlayerYsSkillInfo
{
    private uint mID;
    public uint ID
    {
        get { return mID; }
        set { this.mID = value; }
    }

    private uint mSkillIndex;
    public uint SkillIndex
    {
        get { return mSkillIndex; }
        set { this.mSkillIndex = value; }
    }

    private int mElementType;
    public int ElementType
    {
        get { return mElementType; }
        set { this.mElementType = value; }
    }

    private int mLv;
    public int Lv
    {
        get { return mLv; }
        set { this.mLv = value; }
    }

    private List<PropertyBase> mBaseProList = new List<PropertyBase>();

    public List<PropertyBase> BaseProList
    {
        get { return mBaseProList; }
        set { this.mBaseProList = value; }
    }

    private List<PropertyBase> mAllProList = new List<PropertyBase>();

    public List<PropertyBase> AllProList
    {
        get { return mAllProList; }
        set { this.mAllProList = value; }
    }

    private List<PlayerYsSkillFsPosInfo> mRuneList = new List<PlayerYsSkillFsPosInfo>();

    public  List<PlayerYsSkillFsPosInfo> RuneList
    {
        get { return mRuneList; }
        set { this.mRuneList = value; }
    }

    /// <summary>
    /// Finds the first slot at pos and fetches that slot's rune from the main player by ID. When no
    /// slot matches, it returns a new empty PlayerYsRuneInfo whose RuneID is 0.
    /// </summary>
    public PlayerYsRuneInfo GetRuneInfobyPos(int pos)
    {
        for(int i=0;i< RuneList.Count; i++)
        {
            if (RuneList[i].Pos == pos)
            {
                return PlayerManager.Instance.MainPlayer.GetmyYsRuneInfoByID(RuneList[i].ID);
            }
        }
        return new PlayerYsRuneInfo();
    }
    
    /// <summary>
    /// Returns true as soon as any slot reports it can be filled or upgraded, and false when
    /// RuneList is empty.
    /// </summary>
    public bool HaveRedTip()
    {
        for (int i = 0; i < RuneList.Count; i++)
        {
            if (RuneList[i].CanUpOrAdd())
            {
                return true;
           }
        }
        return false;
    }
}

[Serializable]
public class PlayerYsSkillFsPosInfo
{
    private int mPos;
    public int Pos
    {
        get { return mPos; }
        set { this.mPos = value; }
    }

    private uint mID;
    public uint ID
    {
        get { return mID; }
        set { this.mID = value; }
    }
    /// <summary>
    /// An empty slot qualifies when its hole is not level-locked and the player's FuShiBei pack
    /// holds at least one item. A filled slot qualifies when its rune exists, the first base
    /// property has a YsRuneNextValue above 0, and the rune currency covers the upgrade cost for
    /// the rune's quality and level.
    /// </summary>
    public bool CanUpOrAdd()
    {
        // ID is a uint, so this branch is taken only when ID is exactly 0, meaning the slot holds
        // no rune.
        if(ID <= 0)
        {
            int playerlv = 0;
            bool checkLv = false;
            checkLv= DataManager.Instance.CheckYsPlayerLvbyHoleID(Pos, out playerlv);
            // The check is false both when the player meets the hole's level and when DataManager
            // has no entry for this hole.
            if (!checkLv)
            {
                if (PlayerManager.Instance.MainPlayer.GetYsFuShiBeiPack().Count > 0)
                {
                    return true;
                }
            }
        }
        else
        {
            PlayerYsRuneInfo info1 = PlayerManager.Instance.MainPlayer.GetmyYsRuneInfoByID(ID);
            if (info1.RuneID != 0)
            {
                // The rune must have at least one base property, because the first element is read
                // without a count check.
                if (info1.BaseProList[0].YsRuneNextValue > 0)
                {
                    // The new object is replaced at once by the result of the DataManager lookup
                    // on the next line.
                    YsSkillRuneInfoUpGrade upinfo = new YsSkillRuneInfoUpGrade();
                    upinfo = DataManager.Instance.GetYsSkillRuneUpInfoByQuailty(info1.RuneQuality);
                    // A level missing from the table gives cost 0 through GetUpInfoByLv, so any
                    // currency balance passes the check that follows.
                    int cost = upinfo.GetUpInfoByLv(info1.RuneLv).cost;
                    uint num = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE);
                    // Widening to long compares the uint balance with the int cost without sign
                    // trouble. For example, a balance of 500 against a cost of 300 returns true.
                    if ((long)num >= cost)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}

//------------------
//众神圣树

[XmlRoot("Root")]
public class XmlGodTree : UnityEngine.ScriptableObject
{
    [XmlElement("Base")]
    public GodTreeLand landBase;

    [XmlElement("SpecialReward")]
    public List<GodTreeSpecialReward> listSpecialReward;

    [XmlElement("LevelInfo")]
    public List<GodTreeLevelInfo> listLevelInfo;

    [XmlElement("UpGoods")]
    public List<GodTreeStageUpGoods> listStageUpGoods;

    [XmlElement("StageInfo")]
    public List<GodTreeStageInfo> listStageInfo;

}

[Serializable]
[XmlRoot("Base")]
public class GodTreeLand
{
    [XmlAttribute("RipeningTime")]
    public int nRipeningTime;
    [XmlAttribute("RipeningCount")]
    public int nRipeningCount;
    [XmlAttribute("NeedGem")]
    public int nNeedGem;
    /// <summary>
    /// The XML attribute is OpenSecond, but the field is named nOpenSecondLevel.
    /// </summary>
    [XmlAttribute("OpenSecond")]
    public int nOpenSecondLevel;
}

[Serializable]
[XmlRoot("SpecialReward")]
public class GodTreeSpecialReward
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Time")]
    public int time;
    [XmlAttribute("GoodsID")]
    public int goodsID;
    [XmlAttribute("GoodsCount")]
    public int goodsCount;
    [XmlAttribute("MaxStage")]
    public int maxStage;
    [XmlAttribute("MinStage")]
    public int minStage;
    [XmlAttribute("IsRare")]
    public int isRare;
}

[Serializable]
[XmlRoot("LevelInfo")]
public class GodTreeLevelInfo
{
    [XmlAttribute("Lv")]
    public int lv;
    [XmlAttribute("GoodsID")]
    public int goodsID;
    [XmlAttribute("GoodsCount")]
    public int goodsCount;
    [XmlElement("Reward")]
    public List<GodTreeReward> listReward;
}

[Serializable]
[XmlRoot("StageInfo")]
public class GodTreeStageInfo
{
    /// <summary>
    /// The XML attribute StageLv maps to the field lv.
    /// </summary>
    [XmlAttribute("StageLv")]
    public int lv;
    [XmlAttribute("NeedExp")]
    public int nNeedExp;
    [XmlAttribute("GoodsID")]
    public int goodsID;
    [XmlAttribute("GoodsCount")]
    public int goodsCount;
    [XmlElement("Property")]
    public List<GodTreeStageProperty> listProperty;
}

[Serializable]
[XmlRoot("Reward")]
public class GodTreeReward
{
    [XmlAttribute("RewardGoodsID")]
    public int rewardGoodsID;
    [XmlAttribute("Count")]
    public int count;
    [XmlAttribute("UnitTime")]
    public int unitTime;
    [XmlAttribute("MaxTime")]
    public int maxTime;
}

[Serializable]
[XmlRoot("Property")]
public class GodTreeStageProperty
{
    [XmlAttribute("Type")]
    public int type;
    [XmlAttribute("Name")]
    public string name;
    [XmlAttribute("Value")]
    public int value;
}

[Serializable]
[XmlRoot("UpGoods")]
public class GodTreeStageUpGoods
{
    [XmlAttribute("StuffID")]
    public int nStuffID;
    [XmlAttribute("AddExp")]
    public int nAddExp;
}
