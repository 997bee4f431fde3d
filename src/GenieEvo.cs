using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A form of the pet: its name, quality text and model, how it is unlocked (type 1: a form's level,
/// type 2: goods), the level at which the pet may show as it, its levels and skills.
/// </summary>
public class GenieEvo
{
    [XmlAttribute("ID")] public uint ID;
    [XmlAttribute("SortIndex")] public int SortIndex;
    [XmlAttribute("NameIndex")] public int NameIndex;
    [XmlAttribute("strQuality")] public int strQuality;
    [XmlAttribute("ModelID")] public int ModelID;
    [XmlAttribute("ModelPosY")] public float ModelPosY;
    [XmlAttribute("ModelScale")] public float ModelScale = 1;
    [XmlAttribute("UseModeNeedLevel")] public uint UseModeNeedLevel;
    [XmlAttribute("UnLockIndex")] public int UnLockIndex;
    [XmlAttribute("MaxSocre")] public int MaxSocre;
    [XmlAttribute("UnLockType")] public int UnLockType;
    [XmlAttribute("UnLockPreID")] public uint UnLockPreID;
    [XmlAttribute("UnLockPreLv")] public uint UnLockPreLv;
    [XmlAttribute("UnLockStuffID")] public int UnLockStuffID;
    [XmlAttribute("UnLockStuffCount")] public int UnLockStuffCount;
    [XmlAttribute("MLevel")] public uint MLevel;
    [XmlElement("Level")] public List<GenieLevel> levels = new List<GenieLevel>();
    [XmlElement("Skill")] public List<GenieSkill> skills = new List<GenieSkill>();

    GenieLevel GetLevel(uint lv)
    {
        return levels.Find(l => l.Level == lv);
    }

    public uint GetEvoMaxLevel()
    {
        return MLevel;
    }

    /// <summary>The evolution experience from a level to the next.</summary>
    public uint GetUpNeedExp(uint lv)
    {
        GenieLevel l = GetLevel(lv);
        return l != null ? l.Exp : 0;
    }

    public int GetCurScore(uint lv)
    {
        GenieLevel l = GetLevel(lv);
        return l != null ? l.Score : 0;
    }

    /// <summary>A property of a level with its name ("Pet attack +50"); the attack is the one a form has.</summary>
    public string GetPropertyStr(EGOODS_ADDON_PRO type, uint lv)
    {
        GenieLevel l = GetLevel(lv);
        return DataManager.Instance.GetAddtionProFomatString(type, l != null ? l.Atk : 0);
    }
}
