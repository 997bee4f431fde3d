/*
 * Maps the MoYin configuration XML into one root and offers lookups over each part: position
 * texts, soul entries, per-position upgrade tables, activation thresholds and suit data. Each
 * lookup scans its list and returns the first match. On a miss most return a newly built object
 * whose numbers are 0 and whose lists are empty, so callers can read fields without a null check.
 * GetMoYinSuitInfoConfig instead returns null. GetMoYinUpgradeAct treats NeedValue as ascending
 * thresholds and reports both the reached tier and the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
/// <summary>
/// 魔印全部信息
/// </summary>
[XmlRootAttribute("Root")]
public class XMLMoYinConfig : ScriptableObject
{
    [XmlElementAttribute("PosTypeInfo")]
    public List<MoYinPosTypeInfo> moYinPosTypeInfo = new List<MoYinPosTypeInfo>();//魔印位置ID对应的文本

    [XmlElementAttribute("SoulList")]
    public MoYinJinPoConfig moYinJinPoConfig = new MoYinJinPoConfig();//进魄部分的配置

    [XmlElementAttribute("UpgradeList")]
    public MoYinUpgradeConfig moYinUpgradeConfig = new MoYinUpgradeConfig();//升级的配置

    [XmlElementAttribute("UpgradeActList")]
    public UpgradeActListConfig UpgradeActListConfig = new UpgradeActListConfig();//激活的条件配置

    [XmlElementAttribute("SuitList")]
    public MoYinSuitListConfig MoYinComposeConfig = new MoYinSuitListConfig();//合成的信息配置


    /// <summary>
    /// 根据魔印位置取得魔印魔印对应的文本
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public MoYinPosTypeInfo GetMoYinPosConfigInfo(int pos)
    {
        for (int i = 0; i < moYinPosTypeInfo.Count; i++)
        {
            if (moYinPosTypeInfo[i].Pos == pos)
            {
                return moYinPosTypeInfo[i];
            }
        }
        // On a hit the stored entry itself is returned, so changes to it persist. On a miss a new
        // entry with Pos and DesID 0 is returned.
        return new MoYinPosTypeInfo();
    }
}


[System.Serializable]
[XmlRootAttribute("PosTypeInfo")]
public class MoYinPosTypeInfo
{
    [XmlAttributeAttribute("Pos")]
    public int Pos;

    [XmlAttributeAttribute("DesID")]
    public int DesID;
}

[System.Serializable]
[XmlRootAttribute("SoulList")]
public class MoYinJinPoConfig
{
    [XmlElementAttribute("Soul")]
    public List<MoYinJinPoConfigList> moYinPosTypeInfo = new List<MoYinJinPoConfigList>();

    /// <summary>
    /// 根据SoulID取得进魄对应的信息
    /// </summary>
    /// <param name="sID"></param>
    /// <returns></returns>
    public MoYinJinPoConfigList GetMoYinJinPoConfigInfo(int sID)
    {
        for (int i = 0; i < moYinPosTypeInfo.Count; i++)
        {
            if (moYinPosTypeInfo[i].SoulID == sID)
            {
                return moYinPosTypeInfo[i];
            }
        }
        // Same miss behaviour as the position lookup: a new entry with SoulID 0 and an empty
        // Property list.
        return new MoYinJinPoConfigList();
    }

}
/// <summary>
/// 魔印进魄的配置
/// </summary>
[System.Serializable]
[XmlRootAttribute("Soul")]
public class MoYinJinPoConfigList
{
    [XmlAttributeAttribute("SoulID")]
    public int SoulID;

    [XmlAttributeAttribute("Stuffid")]
    public int Stuffid;

    [XmlAttributeAttribute("StuffCount")]
    public int StuffCount;

    [XmlAttributeAttribute("MaxUseNum")]
    public int MaxUseNum;

    [XmlElementAttribute("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();
}
[System.Serializable]
[XmlRootAttribute("UpgradeList")]
public class MoYinUpgradeConfig
{
    [XmlElementAttribute("MoYinPos")]
    public List<MoYinUpgradePosList> moYinUpgradePosList = new List<MoYinUpgradePosList>();

    /// <summary>
    /// 根据魔印位置取得魔印升级对应的信息
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public MoYinUpgradePosList GetMoYinPosConfigByPos(int pos)
    {
        for (int i = 0; i < moYinUpgradePosList.Count; i++)
        {
            if (moYinUpgradePosList[i].pos == pos)
            {
                return moYinUpgradePosList[i];
            }
        }
        return new MoYinUpgradePosList();
    }

    public MoYinUpgradePosUpInfoList GetMoYinPosConfigByPosLv(int pos, int lv)
    {
        for (int i = 0; i < moYinUpgradePosList.Count; i++)
        {
            if (moYinUpgradePosList[i].pos == pos)
            {
                // Delegates to the first entry with this pos. If that entry lacks the level, the
                // empty row comes from GetMoYinPosConfigByLv, and later entries with the same pos
                // are not searched.
                return moYinUpgradePosList[i].GetMoYinPosConfigByLv(lv);
            }
        }
        return new MoYinUpgradePosUpInfoList();
    }
}

/// <summary>
/// 魔印升级的配置
/// </summary>
[System.Serializable]
[XmlRootAttribute("MoYinPos")]
public class MoYinUpgradePosList
{
    [XmlAttributeAttribute("pos")]
    public int pos;

    [XmlAttributeAttribute("UnLockLevel")]
    public int UnLockLevel;

    [XmlAttributeAttribute("MaxLv")]
    public int MaxLv;

    [XmlElementAttribute("GoodsUp")]
    public List<MoYinUpgradePosUpInfoList> moYinUpgradePosUpInfoList = new List<MoYinUpgradePosUpInfoList>();

    /// <summary>
    /// 根据魔印级别取得魔印升级对应的信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public MoYinUpgradePosUpInfoList GetMoYinPosConfigByLv(int lv)
    {
        for (int i = 0; i < moYinUpgradePosUpInfoList.Count; i++)
        {
            if (moYinUpgradePosUpInfoList[i].Level == lv)
            {
                return moYinUpgradePosUpInfoList[i];
            }
        }
        // A level missing from this position's GoodsUp rows yields a new row whose Level,
        // NeedCoinType and NeedCoinNum are 0 and whose GetProperty gives 0 for any type.
        return new MoYinUpgradePosUpInfoList();
    }
}


[System.Serializable]
[XmlRootAttribute("GoodsUp")]
public class MoYinUpgradePosUpInfoList
{
    [XmlAttributeAttribute("Level")]
    public int Level;

    [XmlAttributeAttribute("NeedCoinType")]
    public int NeedCoinType;

    [XmlAttributeAttribute("NeedCoinNum")]
    public int NeedCoinNum;

    [XmlElementAttribute("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();

    public int GetProperty(int type)
    {
        for (int i = 0; i < Property.Count; i++)
        {
            if (Property[i].Type == type)
            {
                // Returns the Value of the first property whose Type matches. A missing type and a
                // stored value of 0 both give 0.
                return Property[i].Value;
            }
        }
        return 0;
    }
}

[System.Serializable]
[XmlRootAttribute("UpgradeActList")]
public class UpgradeActListConfig
{
    [XmlElementAttribute("ActCondition")]
    public List<UpgradeActCondition> UpgradeActCondition = new List<UpgradeActCondition>();

    /// <summary>
    /// 根据魔印等级（移魂）取得激活对应的信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public UpgradeActCondition GetMoYinUpgradeAct(int lv, ref UpgradeActCondition Nexlv)
    {
        // Nexlv is reset first, so every path leaves it set: either to the next tier or, past the
        // top tier or on an empty list, to an empty condition.
        Nexlv = new UpgradeActCondition();
        for (int i = 0; i < UpgradeActCondition.Count; i++)
        {
            // Below the first threshold nothing is active yet, so the first tier becomes Nexlv and
            // an empty condition is returned. With NeedValues 10, 20, 30 and lv 5, Nexlv is the 10
            // entry.
            if (lv < UpgradeActCondition[i].NeedValue)
            {
                Nexlv = UpgradeActCondition[i];
                return new UpgradeActCondition();
            }
            // Between two thresholds the lower tier is active and the upper one is next. With lv
            // 15 and thresholds 10, 20, 30, the 10 entry is returned and Nexlv becomes the 20
            // entry. The index check keeps i + 1 inside the list.
            if (i != (UpgradeActCondition.Count - 1) && lv >= UpgradeActCondition[i].NeedValue && lv < UpgradeActCondition[i + 1].NeedValue)
            {
                Nexlv = UpgradeActCondition[i + 1];
                return UpgradeActCondition[i];
            }
            
            // At the last tier, an lv at or above its NeedValue returns that tier while Nexlv
            // stays empty, so lv 35 returns the 30 entry with no next tier. This relies on
            // NeedValue ascending through the list.
            if (i == (UpgradeActCondition.Count - 1))
            {
                if (lv >= UpgradeActCondition[i].NeedValue)
                {
                    return UpgradeActCondition[i];
                }

            }

        }
        return new UpgradeActCondition();
    }
}

[System.Serializable]
[XmlRootAttribute("ActCondition")]
public class UpgradeActCondition
{
    [XmlAttributeAttribute("NeedValue")]
    public int NeedValue;

    [XmlElementAttribute("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();
}

[System.Serializable]
[XmlRootAttribute("SuitList")]
public class MoYinSuitListConfig
{
    [XmlElementAttribute("SuitInfo")]
    public List<MoYinSuitInfo> MoYinSuitInfo = new List<MoYinSuitInfo>();

    public MoYinSuitInfo GetMoYinSuitInfoConfig(int suitID)
    {
        for (int i = 0; i < MoYinSuitInfo.Count; i++)
        {
            if (MoYinSuitInfo[i].SuitID == suitID)
            {
                return MoYinSuitInfo[i];
            }
        }
        // Unlike the other lookups here, a missing suitID yields null, so callers must check
        // before reading fields.
        return null;
    }
}

[System.Serializable]
[XmlRootAttribute("SuitInfo")]
public class MoYinSuitInfo
{
    [XmlAttributeAttribute("SuitID")]
    public int SuitID;
    [XmlAttributeAttribute("DesID")]
    public int DesID;

    [XmlElementAttribute("ComposeList")]
    public List<MoYinSuitInfoCompose> MoYinSuitInfoCompose = new List<MoYinSuitInfoCompose>();

    [XmlElementAttribute("List")]
    public List<MoYinSuitInfoAddList> MoYinSuitInfoAddList = new List<MoYinSuitInfoAddList>();
}


[System.Serializable]
[XmlRootAttribute("ComposeList")]
public class MoYinSuitInfoCompose
{
    [XmlAttributeAttribute("targetgoodsindex")]
    public int targetgoodsindex;
    [XmlAttributeAttribute("PosType")]
    public int PosType;
}

[System.Serializable]
[XmlRootAttribute("List")]
public class MoYinSuitInfoAddList
{
    [XmlAttributeAttribute("Count")]
    public int Count;
    [XmlAttributeAttribute("Score")]
    public int Score;
    [XmlElementAttribute("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();
}
