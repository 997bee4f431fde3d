/*
 * Maps an XML "Root" element onto a ScriptableObject with a vitality stage table and a list of
 * vitality entries, all filled by XmlSerializer with no logic of its own.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[XmlRoot("Root")]
public class XmlVitalityConfig : ScriptableObject
{
    [XmlElement("VitalityStage")]
    public VitalityStages vstage = new VitalityStages();

    /// <summary>
    /// XmlArray places the entries under a single "Vitality" wrapper, and each entry is a "List"
    /// child deserialized as VitalityInfo. IsNullable lets a null entry be written with xsi:nil.
    /// </summary>
    [XmlArray("Vitality"), XmlArrayItem(ElementName = "List", IsNullable = true, Type = typeof(VitalityInfo))]
    public List<VitalityInfo> vitalitys = new List<VitalityInfo>();
}


/// <summary>
/// XmlRoot on a nested type only takes effect when that type is serialized by itself. Inside Root,
/// element names come from the owning field.
/// </summary>
[Serializable, XmlRoot("Vitality")]
public class VitalityInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("SortIndex")]
    public int SortIndex;
    [XmlAttribute("ScriptEnum")]
    public int ScriptEnum;
    [XmlAttribute("FinalValue")]
    public int FinalValue;
    [XmlAttribute("Point")]
    public int Point;
    [XmlAttribute("StringID")]
    public int StringID;
    [XmlAttribute("TextID")]
    public int TextID;
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;

    [XmlAttribute("AppFID")]
    public int AppFID;
    /// <summary>
    /// Read from the "IsPer" attribute despite the field name.
    /// </summary>
    [XmlAttribute("IsPer")]
    public int IsOneGet;


    /// <summary>
    /// Has no initializer, so it stays null when no GOWAY element is present, unlike reward.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;
    [XmlElement("Reward")]
    public ActiveReward reward = new ActiveReward();

}
[Serializable, XmlRoot("VitalityStage")]
public class VitalityStages
{
    [XmlAttribute("MaxGoal")]
    public int MaxGoal;
    [XmlElement("Level")]
    public List<LevelVitalityStage> Level = new List<LevelVitalityStage>();
}

[Serializable, XmlRoot("Level")]
public class LevelVitalityStage
{
    [XmlAttribute("min")]
    public int min;
    [XmlAttribute("max")]
    public int max;
    [XmlAttribute("bMax")]
    public int bMax;

    [XmlElement("List")]
    public List<VitalityStageInfo> stages = new List<VitalityStageInfo>();
}

[Serializable, XmlRoot("List")]
public class VitalityStageInfo
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("Goal")]
    public int Goal;
    [XmlAttribute("JobLimit")]
    public int JobLimit;
    [XmlAttribute("PosX")]
    public int PosX;

    [XmlElement("Reward")]
    public ActiveReward areward = new ActiveReward();
}

[Serializable, XmlRoot("Reward")]
public class ActiveReward
{
    [XmlAttribute("Index")]
    public int GoodIndex;
    [XmlAttribute("Count")]
    public int Count;
}
