/*
 * Describes equipment compose settings read by XmlSerializer. A UISettingChild holds the filters
 * for which equipment qualifies and a list of EquFComposeInfo recipes keyed by ResultPos, and each
 * recipe carries Probability rows and required materials. Callers find a recipe by result
 * position, then query a probability value by goods index.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("UISettingChild")]
public class UISettingChild
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Language")]
    public int Language;
    [XmlAttribute("equipCount")]
    public int equipCount;
    [XmlAttribute("LevelLimits")]
    public int LevelLimits;

    [XmlAttribute("equipStar")]
    public int equipStar;
    [XmlAttribute("bAngelArms")]
    public int bAngelArms;
    [XmlAttribute("equipColor")]
    public int equipColor;
    [XmlAttribute("equipStep")]
    public int equipStep;
    [XmlAttribute("equipOcc")]
    public int equipOcc;
    [XmlAttribute("equipPosition")]
    public int equipPosition;

    /// <summary>
    /// The XML attribute is equipIndex while the field is needEquipId, so data files must use the
    /// attribute name.
    /// </summary>
    [XmlAttribute("equipIndex")]
    public int needEquipId;
    
    [XmlElement("ComposeList")]
    public List<EquFComposeInfo> equFComposeList = new List<EquFComposeInfo>();


    /// <summary>
    /// Linear search that returns the first recipe whose ResultPos equals pos, or null when none
    /// does.
    /// </summary>
    public EquFComposeInfo GetEquFComposeByPos(int pos)
    {
        for (int i = 0; i < equFComposeList.Count; i++)
        {
            if (equFComposeList[i].ResultPos == pos)
            {
                return equFComposeList[i];
            }
        }
        return null;
    }

    public List<int> PosList
    {
        get
        {
            // A new list is built on every read, in recipe order and keeping duplicate positions,
            // so callers may change it without touching the recipes.
            List<int> myList = new List<int>();
            for (int i = 0; i < equFComposeList.Count; i++)
            {
                myList.Add(equFComposeList[i].ResultPos);
            }
            return myList;
        }
    }


}

[System.Serializable]
[XmlRoot("ComposeList")]
public class EquFComposeInfo
{
    [XmlAttribute("HelpIndex")]
    public int HelpIndex;
    [XmlAttribute("Property")]
    public int Property;
    [XmlAttribute("ResultItems")]
    public int ResultItems;
    [XmlAttribute("ResultPos")]
    public int ResultPos;

    [XmlAttribute("goodsindex")]
    public int goodsindex;
    [XmlAttribute("goodsnum")]
    public int goodsnum;
    
    [XmlElement("Probability")]
    public List<EquFComposeInfoProbability> equFComposeList = new List<EquFComposeInfoProbability>();

    [XmlElement("materialList")]
    public List<EquFComposeMaterialList> materialList = new List<EquFComposeMaterialList>();

    /// <summary>
    /// Returns the Property of the first Probability row whose goodsindex matches id. No match
    /// gives 0, which a caller cannot tell apart from a row whose Property is 0.
    /// </summary>
    public int GetEquFCompose(int id)
    {
        for (int i = 0; i < equFComposeList.Count; i++)
        {
            if (equFComposeList[i].goodsindex == id)
            {
                return equFComposeList[i].Property;
            }
        }

        return 0;
    }
}


[System.Serializable]
[XmlRoot("Probability")]
public class EquFComposeInfoProbability
{
    [XmlAttribute("goodsindex")]
    public int goodsindex;
    [XmlAttribute("Property")]
    public int Property;
    [XmlAttribute("goodsnum")]
    public int goodsnum;
}

[System.Serializable]
[XmlRoot("materialList")]
public class EquFComposeMaterialList
{
    [XmlAttribute("goodsindex")]
    public int goodsindex;
    [XmlAttribute("goodsnum")]
    public int goodsnum;
}
