using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Mount equipment config: each slot's forge levels (material, success rate and the properties a
/// level gives) and the engraving material by quality. A lookup that finds nothing gives an empty
/// entry (Pos 0, StuffIndex 0), which the screens read as "none".
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class RideEquipConfig
{
    [XmlElement("RideEquipPosUp")]
    public List<RideEquipPosUpInfo> posUpList = new List<RideEquipPosUpInfo>();

    [XmlElement("RideEquipMingKe")]
    public List<RideEquipMingKeInfo> mingKeList = new List<RideEquipMingKeInfo>();

    public RideEquipPosUpInfo GetPosUpInfo(int pos)
    {
        return posUpList.Find(p => p.Pos == pos) ?? new RideEquipPosUpInfo();
    }

    public RideEquipMingKeInfo GetMingKeInfo(int quality)
    {
        return mingKeList.Find(m => m.Quality == quality) ?? new RideEquipMingKeInfo();
    }
}

/// <summary>A mount equipment slot's forge levels, up to MaxLv.</summary>
[Serializable]
public class RideEquipPosUpInfo
{
    [XmlAttribute("Pos")]
    public int Pos;
    [XmlAttribute("MaxLv")]
    public int MaxLv;
    [XmlElement("LevelInfo")]
    public List<RideEquipPosUpInfoList> levelList = new List<RideEquipPosUpInfoList>();

    public RideEquipPosUpInfoList GetrideEquipPosUpInfoListByLv(int lv)
    {
        return levelList.Find(l => l.Lv == lv) ?? new RideEquipPosUpInfoList();
    }
}

/// <summary>One forge level of a slot: what it gives, and the material and success rate of forging it to the next.</summary>
[Serializable]
public class RideEquipPosUpInfoList
{
    [XmlAttribute("Lv")]
    public int Lv;
    [XmlAttribute("StuffIndex")]
    public int StuffIndex;
    [XmlAttribute("StuffCount")]
    public int StuffCount;
    /// <summary>Percent.</summary>
    [XmlAttribute("SuccessRate")]
    public int SuccessRate;
    [XmlElement("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();

    /// <summary>The value of a property type at this level; 0 when the level does not give it.</summary>
    public int GetPropertyValue(int type)
    {
        PropertyBase p = Property.Find(x => x.Type == type);
        return p == null ? 0 : p.Value;
    }
}

/// <summary>The material engraving a piece of a quality takes.</summary>
[Serializable]
public class RideEquipMingKeInfo
{
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("StuffIndex")]
    public int StuffIndex;
    [XmlAttribute("StuffCount")]
    public int StuffCount;
}
