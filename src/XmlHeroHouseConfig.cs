/*
 * Maps an XML document rooted at "Root" onto a Unity ScriptableObject that holds hero records, a
 * room level table, book records and achievement groups. XmlSerializer fills the public fields.
 * Each list marked with XmlElementAttribute is read from repeated child elements that have no
 * wrapper element. The lookup methods scan their lists front to back. Single-item lookups return
 * the first match or null, and the hero filters return a newly built list. Nothing is indexed, so
 * every call is a full scan, and a duplicate key is hidden behind the earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable, XmlRootAttribute("Root")]
public class XmlHeroHouseConfig : ScriptableObject {
    [XmlElementAttribute("Hero")]
    public List<HeroInfo> Heros = new List<HeroInfo>();
    [XmlElementAttribute("RoomInfo")]
    public CmapInfo cmapInfo = new CmapInfo();
    [XmlElementAttribute("Book")]
    public List<BookInfo> Books = new List<BookInfo>();
    [XmlElementAttribute("Achievement")]
    public YBAchievement YBAchievement = new YBAchievement();

    /// <summary>
    /// Matches on needIndex, which is read from the book's "Index" attribute, and returns null when
    /// no book has that value.
    /// </summary>
    public BookInfo GetBookInfoByNeedGoodID(int id)
    {
        for (int i = 0; i < Books.Count; i++)
        {
            if (Books[i].needIndex == id)
            {
                return Books[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A type of 0 means every type, and in both branches only heroes with a nonzero BookIndex are
    /// kept. Take heroes (type 1, BookIndex 5), (type 2, BookIndex 0) and (type 2, BookIndex 7).
    /// Type 2 yields only the third, and type 0 yields the first and third. The result is always a
    /// new list, which is empty rather than null when nothing matches.
    /// </summary>
    public List<HeroInfo> GetYBHadSD(int type)
    {
        List<HeroInfo> lists = new List<HeroInfo>();
        for (int i = 0; i < Heros.Count; i++)
        {
            if (type == 0)
            {
                if (Heros[i].BookIndex != 0)
                {
                    lists.Add(Heros[i]);
                }
            }
            else
            {
                if (Heros[i].type == type && Heros[i].BookIndex != 0)
                {
                    lists.Add(Heros[i]);    
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// Uses the same type rule as GetYBHadSD but without the BookIndex filter, so type 0 returns a
    /// copy of Heros in file order.
    /// </summary>
    public List<HeroInfo> GetYBListsBytype(int type)
    {
        List<HeroInfo> lists = new List<HeroInfo>();
        for (int i = 0; i < Heros.Count; i++)
        {
            if (type == 0)
            {
                lists.Add(Heros[i]);
            }
            else
            {
                if (Heros[i].type == type)
                {
                    lists.Add(Heros[i]);    
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// Returns the first hero whose heroID equals id, or null.
    /// </summary>
    public HeroInfo GetYBByid(int id)
    {
        for (int i = 0; i < Heros.Count; i++)
        {
            if (Heros[i].heroID == id)
            {
                return Heros[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on BookIndex. Passing 0 returns the first hero whose BookIndex is 0, which is the
    /// value GetYBHadSD excludes.
    /// </summary>
    public HeroInfo GetYBByShengDianIndex(int id)
    {
        for (int i = 0; i < Heros.Count; i++)
        {
            if (Heros[i].BookIndex == id)
            {
                return Heros[i];
            }
        }
        return null;
    }
}

[Serializable]
public class HeroInfo {
    [XmlAttributeAttribute("ID")]
    public int heroID;
    [XmlAttributeAttribute("NameIndex")]
    public int nameIndex;
    [XmlAttributeAttribute("Type")]
    public int type;
    [XmlAttributeAttribute("Quality")]
    public int quality;
    [XmlAttributeAttribute("Position")]
    public int Position;
    [XmlAttributeAttribute("BookIndex")]
    public int BookIndex;
    [XmlAttributeAttribute("SkillIDs")]
    public string skillIDs;
    [XmlAttributeAttribute("HerostoryID")]
    public int storyID;
    /// <summary>
    /// Holds the raw comma-separated text of the "ModelID" attribute, which modelIDs parses.
    /// </summary>
    [XmlAttributeAttribute("ModelID")]
    public string ModelS;
    [XmlAttributeAttribute("HeroIcon")]
    public string HeroIcon;
    [XmlAttributeAttribute("HeroTexture")]
    public string heroTexture;
    [XmlAttributeAttribute("ModelScale")]
    public float modelScale;
    [XmlAttributeAttribute("ModelPosY")]
    public float modelPosY;

    [XmlElementAttribute("LevelInfo")]
    public List<HeroLevelInfo> heroLevelInfos = new List<HeroLevelInfo>();

    /// <summary>
    /// Parses ModelS again on every read and returns a new array. An entry that fails int.TryParse
    /// becomes 0, so "1001,x,1003" gives [1001, 0, 1003] and an empty string gives the one-element
    /// array [0].
    /// </summary>
    public int[] modelIDs
    {
        get
        {
            string[] modelsS = ModelS.Split(',');
            int[] strs = new int[modelsS.Length];
            for (int i = 0; i < modelsS.Length; i++)
            {
                int.TryParse(modelsS[i], out strs[i]);
            }
            return strs;
        }
    }

    /// <summary>
    /// Returns the first level entry whose Level equals lv, or null, and does not assume the XML
    /// order is sorted.
    /// </summary>
    public HeroLevelInfo GetHeroLevelInfoByLv(int lv)
    {
        for (int i = 0; i < heroLevelInfos.Count; i++)
        {
            if (heroLevelInfos[i].Level == lv)
            {
                return heroLevelInfos[i];
            }
        }
        return null;
    }
}


[Serializable]
public class HeroLevelInfo {
    [XmlAttributeAttribute("Lv")]
    public int Level;
    [XmlAttributeAttribute("SkillIDs")]
    public string skillIDs;
    [XmlAttributeAttribute("MaxExp")]
    public int maxExp;

    [XmlElementAttribute("Stuff")]
    public List<HeroLevelStuffInfo> heroLevelStuffs = new List<HeroLevelStuffInfo>();
    [XmlElementAttribute("Prop")]
    public List<LevelProp> heroLevelPorps = new List<LevelProp>();
}
/// <summary>
/// 物品
/// </summary>
[Serializable]
public class HeroLevelStuffInfo {
    [XmlAttributeAttribute("Index")]
    public int StuffIndex;
    /// <summary>
    /// XmlSerializer only assigns attributes that are present, so a Stuff element without Count
    /// keeps this default of 1.
    /// </summary>
    [XmlAttributeAttribute("Count")]
    public int StuffCount = 1;
}

/// <summary>
/// This ID/Value pair is reused by hero levels, room levels and books.
/// </summary>
[Serializable]
public class LevelProp {
    [XmlAttributeAttribute("ID")]
    public int PorpType;
    [XmlAttributeAttribute("Value")]
    public int PorpValue;
}

/// <summary>
/// Read from the "RoomInfo" element. Its level lookup follows the same first-match-or-null rule.
/// </summary>
[Serializable]
public class CmapInfo {
    [XmlElementAttribute("LevelInfo")]
    public List<CmapLevelInfo> cmapLevels = new List<CmapLevelInfo>();

    public CmapLevelInfo GetCmapLevelInfo(int lv)
    {
        for (int i = 0; i < cmapLevels.Count ; i++)
        {
            if (cmapLevels[i].Level == lv)
            {
                return cmapLevels[i];
            }
        }
        return null;
    }
}
[Serializable]
public class CmapLevelInfo {
    [XmlAttributeAttribute("Lv")]
    public int Level;
    [XmlAttributeAttribute("MaxExp")]
    public int maxExp;
    [XmlAttributeAttribute("StuffIndex")]
    public int stuffIndex;
    [XmlElementAttribute("Prop")]
    public List<LevelProp> CmapLevelPorps = new List<LevelProp>();
}
[Serializable]
public class BookInfo
{
    [XmlAttributeAttribute("BookNameID")]
    public int bookNameID;
    [XmlAttributeAttribute("Index")]
    public int needIndex;
    [XmlAttributeAttribute("TextureName")]
    public string BookTexteure;
    [XmlAttributeAttribute("StuffCount")]
    public int needCount;
    [XmlAttributeAttribute("NeedLv")]
    public int needLv;

    [XmlElementAttribute("Prop")]
    public List<LevelProp> BookProps = new List<LevelProp>();
}

[Serializable]
public class YBAchievement
{
    [XmlElementAttribute("Achieve")]
    public List<AchieveInfo> Achieves = new List<AchieveInfo>();

    /// <summary>
    /// Uses only the first group whose type matches and copies its items into a new list. It
    /// returns null when no group matches but an empty list when the matching group has no items,
    /// so callers must handle both.
    /// </summary>
    public List<AchieveItem> GetAchievesByType(int type)
    {
        List<AchieveItem> items = new List<AchieveItem>();
        for (int i = 0; i < Achieves.Count; i++)
        {
            if(Achieves[i].type == type)
            {
                for (int j = 0; j < Achieves[i].achieveItems.Count; j++)
                {
                    items.Add(Achieves[i].achieveItems[j]);
                }
                return items;
            }
        }
        return null;
    }
}

[Serializable]
public class AchieveInfo
{
    [XmlAttributeAttribute("Type")]
    public int type;
    [XmlElementAttribute("Item")]
    public List<AchieveItem> achieveItems = new List<AchieveItem>();
}
[Serializable]
public class AchieveItem
{
    [XmlAttributeAttribute("TaskID")]
    public int ID;
    [XmlAttributeAttribute("TitleID")]
    public int titleIndex;
    [XmlAttributeAttribute("ContentID")]
    public int contentIndex;
    /// <summary>
    /// Kept as raw text from "Contentparm", and nothing here parses it.
    /// </summary>
    [XmlAttributeAttribute("Contentparm")]
    public string contentparm;
    [XmlElementAttribute("Reward")]
    public List<TaskReward> rewards = new List<TaskReward>();
}

[Serializable]
public class TaskReward
{
    [XmlAttributeAttribute("RewardIndex")]
    public int rewardIndex;
    [XmlAttributeAttribute("Count")]
    public int rewardCount;
}
