/*
 * Maps a seal configuration Root onto nested serializable classes. These are fire stage colours,
 * Sealed entries with their upgrade goods, skill levels and levelled properties, a Psychic
 * position table with per-level upgrades, and PsychicSkill entries. Everything is read through
 * XmlSerializer attributes, and the only logic is StageColor dividing its stored channels by 255.
 * Per-level data such as SkillLevel, Prop and PsychicUp is kept as lists of level/value records
 * and is not indexed or sorted here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;
[System.Serializable]
[XmlRoot("Root")]
public class XMLDevilSealedConfig : ScriptableObject
{
    [XmlElement("FireColor")]
    public FireColor fireColor;
    /// <summary>
    /// Repeated Sealed tags sit directly under Root, one DevilSealed per tag.
    /// </summary>
    [XmlElement("Sealed")]
    public List<DevilSealed> SeadledList = new List<DevilSealed>();
    [XmlElement("Psychic")]
    public Psychic psychicData;
    /// <summary>
    /// 法师灵魂印记上的主动技能,人族固定死了
    /// </summary>
    [XmlElement("PsychicSkill")]
    public List<PsychicSkill> PsychicSkills;
}

[System.Serializable]
[XmlRoot("FireColor")]
public class FireColor
{
    [XmlElement("StageColor")]
    public List<StageColor> stageColors = new List<StageColor>();
}

/// <summary>
/// One colour per FireStage value. The lower-case fields keep the raw XML numbers, and the
/// capitalised properties return them scaled.
/// </summary>
[System.Serializable]
[XmlRoot("StageColor")]
public class StageColor
{
    [XmlAttribute("FireStage")]
    public int FireStage;
    [XmlAttribute("Red")]
    public float red;
    [XmlAttribute("Green")]
    public float green;
    [XmlAttribute("Blue")]
    public float blue;
    [XmlAttribute("Alpha")]
    public float alpha;


    /// <summary>
    /// Computed on each read by dividing by 255, so a stored 255 gives 1.0 and 128 gives about
    /// 0.502. Values above 255 are not clamped and yield more than 1.
    /// </summary>
    public float Red
    {
        get {
            return red / 255;
        }
    }

    public float Green
    {
        get
        {
            return green / 255;
        }
    }

    public float Blue
    {
        get
        {
            return blue / 255;
        }
    }

    public float Alpha
    {
        get
        {
            return alpha / 255;
        }
    }

   
}

/// <summary>
/// One seal entry. Its child elements give the upgrade goods, the skill with per-level values and
/// the property tracks, while its attributes carry the unlock level and the enhancement caps.
/// </summary>
[System.Serializable]
[XmlRoot("Sealed")]
public class DevilSealed
{
    /// <summary>
    /// 00.法师印记, 0001.火属性, 01.火1级, 001.火印1, 011. 火印1强化等级
    /// </summary>
    [XmlAttribute("ID")]
    public uint Id;
	// 灵魂印记名称
    [XmlAttribute("NameIndex")]
    public int NameIndex;
	// 图片资源名
    [XmlAttribute("Sprite")]
    public string Sprite;
	// 灵魂印记等级
    [XmlAttribute("UnlockLevel")]
    public int UnlockLevel;
	// 灵魂印记，强化最大等级
    [XmlAttribute("TopLevel")]
    public int TopLevel;
    /// <summary>
    /// 灵魂印记火焰已达阶段
    /// </summary>
    [XmlAttribute("FlameStageLevel")]
    public int FlameStageLevel;
    /// <summary>
    /// 灵魂印记火焰阶段等级的最大等级【对应强化等级】
    /// </summary>
    [XmlAttribute("FlameTopLevel")]
    public int FlameTopLevel;
    /// <summary>
    /// 外观效果ID
    /// </summary>
    [XmlAttribute("EffectID")]
    public int EffectID;
    [XmlAttribute("EffectLevelLimit")]
    public int EffectLevelLimit;
    /// <summary>
    /// Holds a single UpgradeGoods element whose Goods children are the per-level entries. The
    /// field has no initializer, so it is null when the tag is absent.
    /// </summary>
    [XmlElement("UpgradeGoods")]
    public SealedUpGrade SealedUpGreade;
    [XmlElement("SealedSkill")]
    public SealedSkill SealedSkill;
    /// <summary>
    /// Property elements repeat directly inside Sealed, and unlike most lists here this field has
    /// no initializer.
    /// </summary>
    [XmlElement("Property")]
    public List<SealedProperty> SealedProperties;
}

[System.Serializable]
[XmlRoot("UpgradeGoods")]
public class SealedUpGrade
{
    [XmlElement("Goods")]
    public List<SealedUpgradeGoods> GoodsList = new List<SealedUpgradeGoods>();
}
[System.Serializable]
[XmlRoot("Goods")]
public class SealedUpgradeGoods
{
	// 等级
    [XmlAttribute("Level")]
    public int Level;
	// 图标
    [XmlAttribute("Icon")]
    public string Icon;
	// 消耗
    [XmlAttribute("Cost")]
    public int Cost;
    //基础Index
    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex;

}

[System.Serializable]
[XmlRoot("SealedSkill")]
public class SealedSkill
{
	// 灵魂印记名称
    [XmlAttribute("NameIndex")]
    public int NameIndex;
	// 图片资源名
    [XmlAttribute("IconName")]
    public string IconName;
	// 灵魂印记等级
    [XmlAttribute("UnlockLevel")]
    public int UnlockLevel;
	// 灵魂印记，强化最大等级
    [XmlAttribute("TopLevel")]
    public int TopLevel;
    // 上限等级(玩家等级)
    [XmlAttribute("UpgradeCondition")]
    public int UpgradeCondition;
	// 技能描述ID
    [XmlAttribute("DescIndex")]
    public int DescIndex;
	// 技能开启描述ID
    [XmlAttribute("OpenConditionDesc")]
    public int OpenConditionDesc;
    /// <summary>
    /// Each SkillLevel row pairs a level with an integer value; nothing here sorts the rows or
    /// checks that the levels are contiguous.
    /// </summary>
    [XmlElement("SkillLevel")]
    public List<SkillLevel> SkillLevelList = new List<SkillLevel>();
}

[System.Serializable]
[XmlRoot("SkillLevel")]
public class SkillLevel
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Value")]
    public int Value;
}
[System.Serializable]
[XmlRoot("Property")]
public class SealedProperty
{
    [XmlAttribute("PropIndex")]
    public int PropIndex;
	// 灵魂印记属性名称
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    /// <summary>
    /// Each Prop row gives the value of this property at one Level.
    /// </summary>
    [XmlElement("Prop")]
    public List<Prop> PropList = new List<Prop>();
}
[System.Serializable]
[XmlRoot("Prop")]
public class Prop
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Value")]
    public int Value;
}

[System.Serializable]
[XmlRoot("PsychicSkill")]
public class PsychicSkill
{
    [XmlAttribute("SealID")]
    public uint nSealedID;
    [XmlAttribute("SkillID")]
    public int nSkillID;
    [XmlAttribute("SkillName")]
    public int nSkillName;
    [XmlAttribute("SkillDesc")]
    public int nSkillDesc;
    [XmlAttribute("PsychicLevel")]
    public int nPsychicUnLockLevel;
    [XmlAttribute("Icon")]
    public string nIconName;
    /// <summary>
    /// Value is read as text, unlike the integer Value attributes of SkillLevel and Prop.
    /// </summary>
    [XmlAttribute("Value")]
    public string strValue;
}


[System.Serializable]
[XmlRoot("Psychic")]
public class Psychic
{
    [XmlAttribute("Max")]
    public int nMaxCount;
    [XmlElement("Position")]
    public List<PsychicPosition> Position;
}

[System.Serializable]
[XmlRoot("Postion")]
public class PsychicPosition
{
    [XmlAttribute("SealID")]
    public int nSealID;
    [XmlAttribute("Pos")]
    public int nPos;
    [XmlAttribute("nCostType")]
    public int nCostType;
    /// <summary>
    /// Each PsychicUp row gives the cost and the attack, HP and armour amounts for one Lv of this
    /// position.
    /// </summary>
    [XmlElement("PsychicUp")]
    public List<PsychicUp> PsychicUpData;
}

[System.Serializable]
[XmlRoot("PsychicUp")]
public class PsychicUp
{
    [XmlAttribute("Lv")]
    public int nLv;
    [XmlAttribute("Cost")]
    public int nCost;
    [XmlAttribute("Atk")]
    public int nAtk;
    [XmlAttribute("HP")]
    public int nHP;
    [XmlAttribute("Armor")]
    public int nArmor;
}
