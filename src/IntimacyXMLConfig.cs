/*
 * Declares the XML shape of a configuration rooted at Root with two kinds of repeated children.
 * Level elements become IntimacyInfo records, each carrying repeated Property children, and Flower
 * elements become Flower records. The classes only hold data; no lookup or range check is done
 * here, so minPoint and maxPoint are plain numbers to any reader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("Root")]
[Serializable]
public class XMLIntimacyConfig : ScriptableObject
{
	/// <summary>
	/// The element name Level, not the class name, selects these children. The list is empty rather
	/// than null when none are present.
	/// </summary>
	[System.Xml.Serialization.XmlElementAttribute("Level")]
	public List<IntimacyInfo> intimacyInfoList = new List<IntimacyInfo>();

	[System.Xml.Serialization.XmlElementAttribute("Flower")]
	public List<Flower> flowerList = new List<Flower>();
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Level")]
public class IntimacyInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
	public int id;

    [System.Xml.Serialization.XmlAttributeAttribute("MinPoint")]
    public int minPoint;

	[System.Xml.Serialization.XmlAttributeAttribute("MaxPoint")]
    public int maxPoint;


    [System.Xml.Serialization.XmlAttributeAttribute("DescId")]
    public int descId;

    [System.Xml.Serialization.XmlAttributeAttribute("Quality")]
    public int quality;

    [System.Xml.Serialization.XmlAttributeAttribute("IconName")]
    public string iconName;

    [System.Xml.Serialization.XmlElementAttribute("Property")]
    public List<IntimacyProp> propertyList = new List<IntimacyProp>();
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Property")]
public class IntimacyProp
{
    [System.Xml.Serialization.XmlAttributeAttribute("Type")]
    public int type;

    [System.Xml.Serialization.XmlAttributeAttribute("Name")]
    public string name;

    [System.Xml.Serialization.XmlAttributeAttribute("Value")]
    public int value;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Flower")]
public class Flower
{
    /// <summary>
    /// This ID and the ID in IntimacyInfo are separate attributes on different elements. Nothing in
    /// these classes links a Flower to a Level.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int id;

    [System.Xml.Serialization.XmlAttributeAttribute("GoodsIndex")]
    public int goodsIndex;

    [System.Xml.Serialization.XmlAttributeAttribute("AddValue")]
    public int addValue;

    [System.Xml.Serialization.XmlAttributeAttribute("IconName")]
    public string iconName;

    [System.Xml.Serialization.XmlAttributeAttribute("tipId")]
    public int tipId;

    [System.Xml.Serialization.XmlAttributeAttribute("NotifyEffectID")]
    public int notifyEffectID;
}
