/*
 * Maps an XML "Root" element onto a ScriptableObject for talent skills. It holds category entries
 * per occupation with their branches, skill trees that contain talents and their per-level data,
 * and the cost of resetting skills. XmlSerializer fills all fields, and the only logic is a
 * per-level lookup on each talent.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable, XmlRoot("Root")]
public class talentskillconfig : ScriptableObject
{
    [XmlElement("TalentOcc")]
    public List<TalentOccInfo> talentOcc = new List<TalentOccInfo>();//分类信息
    [XmlElement("TalentSKill")]
    public List<TalentSkillTree> talents = new List<TalentSkillTree>();//每一类技能列表
    /// <summary>
    /// A single Reset element. The initializer means a missing element leaves zero costs rather
    /// than null.
    /// </summary>
    [XmlElement("Reset")]
    public TalentReset resetCost = new TalentReset(); //技能重置的消耗；
}

[Serializable]
public class TalentReset
{
    [XmlAttribute("goodsID")]
    public int goodsID;//重置技能需要的材料
    [XmlAttribute("goodsCost")]
    public int goodsCost;//重置技能需要的材料消耗数量
    [XmlAttribute("gemCost")]
    public int gemCost;//重置技能钻石消耗；
}

/// <summary>
/// One skill tree. Its talents come from repeated Talent child elements.
/// </summary>
[Serializable]
public class TalentSkillTree
{
    [XmlAttribute("TalentBranchID")]
    public int TalentBranchID; //技能树ID
    [XmlAttribute("occ")]
    public int occ; //大类ID
    [XmlAttribute("branch")]
    public int branch;//小类ID
    [XmlAttribute("TalentTreeNameIndex")]
    public int TalentTreeNameIndex;//技能树名称
    [XmlAttribute("needProType")]
    public int needProType;//开启技能需要的技能点类型
    [XmlAttribute("needProNum")]
    public int needProNum;//开启技能需要的技能点数

    [XmlElementAttribute("Talent")]
    public List<MyTalentSkill> talents = new List<MyTalentSkill>(); //所有的技能点

}

[Serializable]
public class MyTalentSkill
{
    [XmlAttribute("id")]
    public int TalentID;//技能ID
    [XmlAttribute("SkillName")]
    public int SkillName;//技能名字
    [XmlAttribute("maxLevel")]
    public int maxLevel;//技能最大等级
    [XmlAttribute("SkillIcon")]
    public string SkillIcon;//技能图标
    [XmlAttribute("column")]
    public int mX; //技能点位置X
    [XmlAttribute("row")]
    public int mY; //技能点所在的行
    /// <summary>
    /// Parsed as a byte, so the attribute text must be an integer from 0 to 255 or deserialization
    /// fails.
    /// </summary>
    [XmlAttributeAttribute("ThisNoSkill")]
    public byte IsLock;  //解锁当前技能
    [XmlAttributeAttribute("sprLType")]
    public int sprLType;  //连线类型
    /// <summary>
    /// Position and scale are kept as raw strings, and nothing here parses them.
    /// </summary>
    [XmlAttributeAttribute("sprLPos")]
    public string sprLPos;  //连线位置
    [XmlAttributeAttribute("sprLScale")]
    public string sprLScale;  //连线缩放
    [XmlAttributeAttribute("sprLRZ")]
    public int sprLRZ;  //连线旋转
    [XmlAttributeAttribute("bSprFlip")]
    public int bSprFlip;  //是否翻转
    
    /// <summary>
    /// Has no XML attribute, so XmlSerializer reads it from a child element named TalentBranchID.
    /// It stays 0 when that element is absent.
    /// </summary>
    public int TalentBranchID;
    [XmlElement("LvInfo")]
    public List<MyTalentLevelInfo> myTLI = new List<MyTalentLevelInfo>();  //所有技能点的信息 

    /// <summary>
    /// Returns the first level entry whose level equals Level, or null when the talent has no data
    /// for that level.
    /// </summary>
    public MyTalentLevelInfo GetlevelInfoByLevel(int Level)
    {
        for (int i = 0; i < myTLI.Count; i++)
        {
            if (myTLI[i].level == Level)
            {
                return myTLI[i];
            }
        }
        return null;
    }
}
/// <summary>
/// Not marked Serializable and not held by any config class here, so it is never filled from this
/// XML.
/// </summary>
public class TalentSkillProInfo
{
    public int SkillID;//专精技能ID
    public int CDDown;//参加CD缩减效果操作的等级差

}

[Serializable]
public class MyTalentLevelInfo
{
    [XmlAttribute("level")]
    public int level;//技能等级
    [XmlAttribute("needProPoint")]
    public int needProPoint;//技能点消耗
    [XmlAttribute("preSkillID")]
    public int preSkillID;//技能前置技能
    [XmlAttribute("preSkillLv")]
    public int preSkillLv;//前置技能需要等级
    [XmlAttribute("SkillLvDesc")]
    public int SkillLvDesc;//技能描述；
    [XmlAttribute("SkillLvDescPro")]
    public string SkillLvDescPro;//技能描述；
    [XmlAttribute("NeedBrachID")]
    public int NeedBrachID;    
    [XmlAttribute("NeedBranchType")]
    public int NeedBranchType;    
    [XmlAttribute("NeedBranchPoint")]
    public int NeedBranchPoint;
    [XmlAttribute("LearnCost")]
    public int LearnCost;
}

[Serializable]
public class TalentOccInfo  //大分类信息
{
    [XmlAttribute("Occ")]
    public int occ;//职业id
    [XmlAttribute("NameIndex1")]
    public int NameIndex1;//分类名字
    [XmlAttribute("NameIndex2")]
    public int NameIndex2;//专精成长属性2

    [XmlElementAttribute("branch")]
    public List<TalentBrach> brachInfo = new List<TalentBrach>(); //列表


}

/// <summary>
/// Read from repeated "branch" elements under a TalentOccInfo. Each carries a type and two
/// skill-tree IDs.
/// </summary>
[Serializable]
public class TalentBrach //小分类信息
{
    [XmlAttribute("type")]
    public int type;//对应大分类枚举型的类型  仙DPS/仙坦克/仙法师
    [XmlAttribute("TalentBranchID_1")]
    public int TalentBranchID_1;   //技能树ID;
    [XmlAttribute("TalentBranchID_2")]
    public int TalentBranchID_2;   //技能树ID;


}
