/*
 * Describes mount data read from XML: level steps, two lists of appearance entries, soul items and
 * skills, most of them carrying property lists. It also defines small classes for mount state that
 * come from the server. RideConfig's lookups are linear scans that return the first entry matching
 * the key, so duplicate keys resolve by list order. GetRideLevelInfo, GetRideIllusionInfo and
 * GetCurRideRankByLevel also log an error on a miss when LOG.LogError is set. The two string
 * helpers turn a level or rank into display text through DataManager's localized strings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML elements named RideModel fill rideFashionList and those named RideFashion fill
/// rideIllusionList, and both hold RideIllsionInfo. GetRideModelInfo reads the first list and
/// GetRideIllusionInfo the second.
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class RideConfig : ScriptableObject
{
    /// <summary>
    /// 坐骑阶级信息
    /// </summary>
    [XmlElement("RideInfo")]
    public List<RideLevelInfo> rideLevelList = new List<RideLevelInfo>();

    /// <summary>
    /// 坐骑时装
    /// </summary>
    [XmlElement("RideModel")]
    public List<RideIllsionInfo> rideFashionList = new List<RideIllsionInfo>();

    /// <summary>
    ///  坐骑幻化
    /// </summary>
    [XmlElement("RideFashion")]//个数不会变 所以不需要额外存
    public List<RideIllsionInfo> rideIllusionList = new List<RideIllsionInfo>();

    /// <summary>
    /// 将魂信息
    /// </summary>
    [XmlElement("RideSoul")]
    public List<RideGenieSoul> rideISoul = new List<RideGenieSoul>();

    /// <summary>
    /// 坐骑技能列表
    /// </summary>
    [XmlElement("RideSkillList")]
    public RideSkillList rideSkilllist = new RideSkillList();

    /// <summary>
    /// rideSkilllist starts non-null, so with no skills loaded both skill lookups just return null.
    /// </summary>
    public RideSkill GetRideSkillbyID(uint id)
    {
        for (int i = 0; i < rideSkilllist.rideskill.Count; i++)
        {
            if (id == rideSkilllist.rideskill[i].skillID)
            {
                return rideSkilllist.rideskill[i];
            }
        }
        return null;
    }

    /// <summary>
    /// String == is an ordinal, case-sensitive match, and a null name matches only a skill whose
    /// skillName is also null.
    /// </summary>
    public RideSkill GetRideSkillbyName(string name)
    {
        for (int i = 0; i < rideSkilllist.rideskill.Count; i++)
        {
            if (name == rideSkilllist.rideskill[i].skillName)
            {
                return rideSkilllist.rideskill[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches Level exactly. On a miss it logs through Debug.LogError only when LOG.LogError is
    /// true and still returns null, so callers need a null check.
    /// </summary>
    public RideLevelInfo GetRideLevelInfo(uint level)
    {
        for (int i = 0; i < this.rideLevelList.Count; i++)
        {
            if (this.rideLevelList[i].Level == level)
            {
                return this.rideLevelList[i];
            }
        }
        if (LOG.LogError) Debug.LogError("没有找到Level为" + level + "坐骑信息");
        return null;
    }

    /// <summary>
    /// Keyed on SoulID; it returns null on a miss without logging.
    /// </summary>
    public RideGenieSoul GetRideSoulInfo(uint soulID)
    {
        for (int i = 0; i < this.rideISoul.Count; i++)
        {
            if (this.rideISoul[i].SoulID == soulID)
            {
                return this.rideISoul[i];
            }
        }
        return null;
    }



    /// <summary>
    /// Compares the argument with the Rank of rideFashionList entries, not with FashionID, and
    /// returns null without logging when nothing matches.
    /// </summary>
    public RideIllsionInfo GetRideModelInfo(uint IllID)
    {
        for (int i = 0; i < this.rideFashionList.Count; i++)
        {
            if (this.rideFashionList[i].Rank == IllID)
            {
                return this.rideFashionList[i];
            }
        }
        return null;

    }

    /// <summary>
    /// Keyed on FashionID in rideIllusionList; it logs like GetRideLevelInfo when nothing matches.
    /// </summary>
    public RideIllsionInfo GetRideIllusionInfo(uint IllID)
    {
        for (int i = 0; i < this.rideIllusionList.Count; i++)
        {
            if (this.rideIllusionList[i].FashionID == IllID)
            {
                return this.rideIllusionList[i];
            }
        }
        if (LOG.LogError) Debug.LogError("没有找到Illusion为" + IllID + "坐骑信息");
        return null;

    }

    /// <summary>
    /// The int argument and the uint Level are both widened to long before comparing, so a negative
    /// lv never matches. A miss logs and then returns 0.
    /// </summary>
    public int GetCurRideRankByLevel(int lv)
    {
        for (int i = 0; i < this.rideLevelList.Count; i++)
        {
            if (this.rideLevelList[i].Level == lv)
            {
                return this.rideLevelList[i].Rank;
            }
        }
        if (LOG.LogError) Debug.LogError("没有找到Level为" + lv + "坐骑信息");
        return 0;
    }

    /// <summary>
    /// find the rideRank by it's lv
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetRideRankSlvBylv(uint level)
    {
        // Fills the localized format string with Rank as argument {0} and SLevel as {1}; Rank 3
        // and SLevel 5 put 3 and 5 into the text. An unknown level yields string.Empty.
        for (int i = 0; i < this.rideLevelList.Count; i++)
        {
            if (this.rideLevelList[i].Level == level)
            {
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(531115), rideLevelList[i].Rank, rideLevelList[i].SLevel);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// find the rideRank name by it's rank
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public string GetNameByRank(int rank)
    {
        // Several level entries can carry the same Rank, so the first in list order supplies
        // NameIndex. An unmatched rank gives string.Empty.
        for (int i = 0; i < this.rideLevelList.Count; i++)
        {
            if (this.rideLevelList[i].Rank == rank)
            {
                return UnitySingleton<DataManager>.Instance.GetString(this.rideLevelList[i].NameIndex);
            }
        }
        return string.Empty;
    }
}

//坐骑等级信息
[Serializable]
public class RideLevelInfo
{
    [XmlAttribute("Level")]
    public uint Level;
    [XmlAttribute("SLevel")]
    public uint SLevel;
    [XmlAttribute("Rank")]
    public int Rank;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("MaxPoint")]
    public int MaxPoint;
    [XmlAttribute("UpRankLv")]
    public int UpRankLv;
    [XmlAttribute("Stuffid")]
    public int Stuffid;
    [XmlAttribute("StuffCount")]
    public int StuffCount;
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// Returns the Value of the first property whose Type equals index. It returns 0 both when the
    /// type is absent and when it is configured as 0, so the two cases cannot be told apart.
    /// </summary>
    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < this.proList.Count; i++)
        {
            if (this.proList[i].Type == index)
            {
                return this.proList[i].Value;
            }
        }
        return 0;
    }
}

[Serializable]
public class RideIllsionInfo
{
    #region 写配置文件逻辑用的参数
    [XmlAttribute("FashionID")]
    public uint FashionID;
    [XmlAttribute("UnLockType")]
    public int UnLockType;
    [XmlAttribute("UnLockGoodsID")]
    public int UnLockGoodsID;
    [XmlAttribute("UnLockPreID")]
    public uint UnLockPreID;
    [XmlAttribute("UnLockPreLv")]
    public int UnLockPreLv;
    [XmlAttribute("UnLockGoodsNum")]
    public int UnLockGoodsNum;
    [XmlAttribute("Rank")]
    public int Rank;
    [XmlAttribute("GetRank")]
    public int GetRank;
    [XmlAttribute("GetLv")]
    public int GetLv;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("UnLockTip")]
    public int UnLockTip;
    [XmlAttribute("ModelID")]
    public int ModelID;
    [XmlAttribute("RideRunActionID")]
    public int RideRunActionID;
    [XmlAttribute("RideStandActionID")]
    public int RideStandActionID;
    [XmlAttribute("ModelScale")]
    public float ModelScale;
    [XmlAttribute("RideNamePosY")]
    public float RideNamePosY;
    [XmlAttribute("ModelPosY")]
    public float ModelPosY;

    [XmlAttribute("DevilSealedEffectScale")]
    public string DevilSealedEffectScale;

    [XmlElement("RideInfo")]
    public List<RideIllusionLevelInfo> levelInfo = new List<RideIllusionLevelInfo>();

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
    #endregion

    /// <summary>
    /// Exact match on Level in levelInfo; it returns null when the level has no entry.
    /// </summary>
    public RideIllusionLevelInfo GetIllusionLevelInfoByLevel(uint lv)
    {
        for (int i = 0; i < this.levelInfo.Count; i++)
        {
            if (this.levelInfo[i].Level == lv)
            {
                return this.levelInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same first-match property lookup as RideLevelInfo.getProValueByIndex, including 0 for an
    /// absent type.
    /// </summary>
    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < this.proList.Count; i++)
        {
            if (this.proList[i].Type == index)
            {
                return this.proList[i].Value;
            }
        }
        return 0;
    }
}

[Serializable]
public class RideIllusionLevelInfo
{
    [XmlAttribute("Level")]
    public uint Level;
    /// <summary>
    /// UpExp is filled from the XML attribute named MaxPoint.
    /// </summary>
    [XmlAttribute("MaxPoint")]
    public uint UpExp;
    [XmlAttribute("Stuffid")]
    public int Stuffid;
    [XmlAttribute("StuffCount")]
    public int StuffCount;
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
    /// <summary>
    /// Same first-match property lookup, with 0 when the type is absent.
    /// </summary>
    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < this.proList.Count; i++)
        {
            if (this.proList[i].Type == index)
            {
                return this.proList[i].Value;
            }
        }
        return 0;
    }
}


//坐骑将魂属性
[Serializable]
public class RideGenieSoul
{
    [XmlAttribute("SoulID")]
    public uint SoulID;//编号
    [XmlAttribute("Stuffid")]
    public int Stuffid;//物品ID
    [XmlAttribute("NeedRank")]
    public int NeedRideRank;//坐骑阶级要求
    [XmlAttribute("UnLockPreID")]
    public uint NeedGenieEvoID;//前置将魂
    [XmlAttribute("StuffCount")]
    public int StuffCount;//物品个数
    [XmlAttribute("MaxUseNum")]
    public int MaxUseNum;//每天可以使用个数
    [XmlAttribute("RankRadio")]
    public float rankRadio;//年兽神装百分比
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
    /// <summary>
    /// Same first-match property lookup, with 0 when the type is absent.
    /// </summary>
    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < this.proList.Count; i++)
        {
            if (this.proList[i].Type == index)
            {
                return this.proList[i].Value;
            }
        }
        return 0;
    }
}


/// <summary>
/// These server-state holders carry no XML attributes and are not marked Serializable, unlike the
/// config classes around them.
/// </summary>
public class ServerRideIllusion
{
    public uint IllusionID;
    public uint CurExp;
    public uint CurLevel;
}


public class ServerRideSkillInfo
{
    public uint rideSkillID;
    public uint rideSkillLevel;

}

/// <summary>
/// 服务器返回坐骑信息
/// </summary>
public class MyRideInfo
{
    public uint ID;//id
    public int rank;//阶级
    public int star;//星级
    public int curpoint;//当前修为点
    /// <summary>
    /// Sets each field to 0, which matches the values the fields would default to anyway.
    /// </summary>
    public MyRideInfo()
    {
        ID = 0;
        rank = 0;
        star = 0;
        curpoint = 0;
    }
}

/// <summary>
/// Wraps the RideSkill elements found under a single RideSkillList element.
/// </summary>
[Serializable]
public class RideSkillList
{
    [XmlElement("RideSkill")]
    public List<RideSkill> rideskill = new List<RideSkill>();
}

/// <summary>
/// 技能配置信息
/// </summary>
[Serializable]
public class RideSkill
{
    [XmlAttribute("SkillID")]
    public uint skillID;
    [XmlAttribute("SkillName")]
    public string skillName;
    [XmlAttribute("MaxLevel")]
    public uint MaxLevel;
    [XmlAttribute("Rank")]
    public int rankneed;
    [XmlAttribute("SkillNameText")]
    public int skillNameId;
    [XmlAttribute("PvpType")]
    public int skilltype;
    [XmlAttribute("IconName")]
    public string skillspr;
    [XmlAttribute("Quality")]
    public int quality = 0;

    [XmlElement("LevelInfo")]
    public List<RideSkillInfo> skillLevel = new List<RideSkillInfo>();

    /// <summary>
    /// level is an int and lv a uint, so both are widened to long before comparing, and a negative
    /// configured level never matches. A miss returns null.
    /// </summary>
    public RideSkillInfo GetRideSkillInfoByLevel(uint lv)
    {
        for (int i = 0; i < skillLevel.Count; i++)
        {
            if (skillLevel[i].level == lv)
            {
                return skillLevel[i];
            }
        }
        return null;
    }
}

[Serializable]
public class RideSkillInfo
{
    [XmlAttribute("Level")]
    public int level;
    [XmlAttribute("StuffIndex")]
    public int needGoodIndex;
    [XmlAttribute("StuffCount")]
    public int needGoodcount;
    [XmlAttribute("EffectType")]
    public uint effectType;
    [XmlAttribute("Ratio")]
    public uint Ratio;
    [XmlAttribute("CdSec")]
    public string cdsec;
    [XmlAttribute("EffectDesc")]
    public int effectDescId;
    [XmlAttribute("EffectParam")]
    public string effectParam;
}
