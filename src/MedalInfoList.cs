/*
 * Maps medal configuration from XML into MedalInfo records, answers queries over them, and adds a
 * plain holder for a medal the player owns. Each MedalInfo has a per-level table (List elements),
 * read by GetNeedExpMedalLv, GetAddValueByLv and MaxLv. It also has a skill table, read by
 * myMadalSkillList, GetSkillIDByOrder and GetSkillLvByID. The occupation filters read the main
 * player's byOccupation from PlayerManager when each entry is tested. The single-value lookups
 * scan linearly, return the first match and yield 0 on a miss.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRootAttribute("Root")]
public class XMLMedal : ScriptableObject
{

    [XmlElementAttribute("Medal")]
    public List<MedalInfo> MedalList = new List<MedalInfo>();

}

[System.Serializable]
[XmlRootAttribute("Medal")]
public class MedalInfo
{
    [XmlAttributeAttribute("ID")]
    public int MedalID;
    [XmlAttributeAttribute("NameIndex")]
    public int NameID;
    [XmlAttributeAttribute("HaveSkill")]
    public int HaveSkill;
    [XmlAttributeAttribute("MedalIconName")]
    public string MedalIconName = string.Empty;

    [XmlElementAttribute("Stuff")]
    public List<medalStuffList> madalStuffList = new List<medalStuffList>();
    [XmlElementAttribute("UnlockStuff")]
    public List<medalStuffList> madalUnlockStuffList = new List<medalStuffList>();

    [XmlElementAttribute("Property")]
    public List<MedalProperty> medalProperty = new List<MedalProperty>();
    [XmlElementAttribute("Skill")]
    public List<MedalSkillList> madalSkillList = new List<MedalSkillList>();

    [XmlElementAttribute("List")]
    public List<MedalInfoList> medalInfoList = new List<MedalInfoList>();


    //我拥有的技能
    public List<MedalSkillList> myMadalSkillList
    {
        get
        {
            // A fresh list is built on every read, so callers can keep or change the result
            // without touching madalSkillList. An Occ of 0 marks a skill shared by every
            // occupation; any other value must equal the main player's byOccupation.
            List<MedalSkillList> meanSkill = new List<MedalSkillList>();

            for (int i = 0; i < madalSkillList.Count; i++)
            {
                if (madalSkillList[i].Occ == 0)
                {
                    meanSkill.Add(madalSkillList[i]);
                }
                else if (madalSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    meanSkill.Add(madalSkillList[i]);
                }
            }
            return meanSkill;
    

        }
    }

    /// <summary>
    /// 取得当前称号等级的经验
    /// </summary>
    /// <returns></returns>
    public int GetNeedExpMedalLv(int lv)
    {
        for (int i = 0; i < medalInfoList.Count; i++)
        {
            if(medalInfoList[i].Level == lv)
            {
                return  medalInfoList[i].Exp;
            }
        }
        // When no row has this level, the error is logged only if LOG.LogError is on, and 0 is
        // returned, which callers cannot tell apart from a row whose Exp is 0.
        if (LOG.LogError) { UnityEngine.Debug.LogError("升级需要经验错误，称号ID: " + MedalID + "，称号等级：" + lv); }

        return 0;
    }

    /// <summary>
    /// 取得称号相应属性
    /// </summary>
    /// <param name="lv">等级</param>
    /// <param name="ValueIndex">属性类型</param>
    /// <returns></returns>
    public int GetAddValueByLv(int lv, int ValueIndex)
    {
        for (int i = 0; i < medalInfoList.Count; i++)
        {
            if (medalInfoList[i].Level == lv)
            {
                // ValueIndex 0 to 3 selects Value, Value1, Value2 or Value3. Any other index falls
                // through, so the scan goes on to later rows and ends at 0 if none returns.
                switch (ValueIndex)
                {
                    case 0:
                        return medalInfoList[i].Value;
                    case 1:
                        return medalInfoList[i].Value1;
                    case 2:
                        return medalInfoList[i].Value2;
                    case 3:
                        return medalInfoList[i].Value3;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 取得序号列表的技能ID
    /// </summary>
    /// <param name="order">序列号</param>
    /// <returns></returns>
    public int GetSkillIDByOrder(int order)
    {
        for (int i = 0; i < madalSkillList.Count; i++)
        {
            // Both Order and an exact Occ match are required here. So an Occ 0 entry, which
            // myMadalSkillList treats as shared, is skipped unless byOccupation itself is 0.
            if (madalSkillList[i].Order == order && madalSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
            {
                return madalSkillList[i].SkillID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 通过技能ID，取得学习该技能需要的等级
    /// </summary>
    /// <param name="id">技能ID</param>
    /// <returns></returns>
    public int GetSkillLvByID(int id)
    {
        for (int i = 0; i < madalSkillList.Count; i++)
        {
            // Matches on SkillID alone and ignores Occ, so the first entry with that ID wins even
            // if it belongs to another occupation; a missing ID gives 0.
            if (madalSkillList[i].SkillID == id)
            {
                return madalSkillList[i].LvLimits;
            }
        }
        return 0;
    }

    /// <summary>
    /// 取得最大等级
    /// </summary>
    /// <returns></returns>
    public int MaxLv()
    {
        // Takes the Level of the last row, so this is the maximum only when the List elements are
        // stored in ascending level order. An empty table throws ArgumentOutOfRangeException.
        return medalInfoList[medalInfoList.Count - 1].Level;
    }
}
[System.Serializable]
[XmlRootAttribute("Stuff")]
public class medalStuffList
{
    [XmlAttributeAttribute("StuffID")]
    public int StuffID;
}
[System.Serializable]
[XmlRootAttribute("Property")]
public class MedalProperty
{
    [XmlAttributeAttribute("Type")]
    public int proIndex;
    [XmlAttributeAttribute("Name")]
    public string TypeName;
    [XmlAttributeAttribute("ValueIndex")]
    public int ValueIndex;
}
[System.Serializable]
[XmlRootAttribute("Skill")]
public class MedalSkillList
{
    [XmlAttributeAttribute("Order")]
    public int Order;
    [XmlAttributeAttribute("SkillID")]
    public int SkillID;
    [XmlAttributeAttribute("SkillLv")]
    public int SkillLv;
    [XmlAttributeAttribute("LvLimits")]
    public int LvLimits;
    [XmlAttributeAttribute("Occ")]
    public int Occ;
}

[System.Serializable]
[XmlRootAttribute("List")]
public class MedalInfoList
{
    [XmlAttributeAttribute("Level")]
    public int Level;
    [XmlAttributeAttribute("Exp")]
    public int Exp;
    [XmlAttributeAttribute("Value")]
    public int Value;
    [XmlAttributeAttribute("Value1")]
    public int Value1;
    [XmlAttributeAttribute("Value2")]
    public int Value2;
    [XmlAttributeAttribute("Value3")]
    public int Value3;
}
/// <summary>
/// 玩家已经获得的称号
/// </summary>
[System.Serializable]
public class MyPossessMedalInfo
{
    /// <summary>
    /// State of one medal the player holds (ID, level and experience), exposed through plain
    /// get/set properties with no validation.
    /// </summary>
    private uint mMedalID;
    private int mMedalLevel;
    private int mMedalExp;
    public uint MedalID
    {
        get { return mMedalID; }
        set { mMedalID = value; }
    }
    public int MedalLevel
    {
        get { return mMedalLevel; }
        set { mMedalLevel = value; }
    }

    public int MedalExp
    {
        get { return mMedalExp; }
        set { mMedalExp = value; }
    }
}
