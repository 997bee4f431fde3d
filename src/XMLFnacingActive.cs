/*
 * Defines the equipment activation table: a root polish quality value plus three lists, for
 * stones, enchanting and polishing. Each list is made of ActCondition rows that pair a NeedValue
 * with a list of ActProperty type, name and value rows.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("Root")]
public class XMLEquipactiveConfig : ScriptableObject
{
    [XmlAttribute("PolishQuality")]
    public int polishQuality; // 开启抛光需要装备的品质

    [XmlElement("StoneActList")]
    public StoneActList stoneActList;

    [XmlElement("EnchantActList")]
    public EnchantActList enchantActList;

    [XmlElement("PolishActList")]
    public PolishActList polishActList;
}

[System.Serializable]
[XmlRoot("StoneActList")]
public class StoneActList
{
    /// <summary>
    /// None of these lists has an initializer, so an instance created in code holds null until
    /// XmlSerializer reads matching elements.
    /// </summary>
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[System.Serializable]
[XmlRoot("EnchantActList")]
public class EnchantActList
{
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[System.Serializable]
[XmlRoot("PolishActList")]
public class PolishActList
{
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[System.Serializable]
[XmlRoot("ActCondition")]
public class ActCondition
{
    [XmlAttribute("NeedValue")]
    public int needValue;

    [XmlElement("Property")]
    public List<ActProperty> propertyList;
}

[System.Serializable]
[XmlRoot("Property")]
public class ActProperty
{
    [XmlAttribute("Type")]
    public int type;

    [XmlAttribute("Name")]
    public string name;

    [XmlAttribute("Value")]
    public int value;
}
