/*
 * Holds comparison-category rows from XML. Each CompareFightType carries display ids and filters
 * by fight type and occupation, plus its own FightInfo rows of three integer values keyed by
 * Index.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("Root")]
public class XMLFightPowerConfig : ScriptableObject
{
    [XmlElement("CompareFightType")]
    public List<CompareFightType> cFightInfo = new List<CompareFightType>();
}

/// <summary>
/// Every field is filled by XmlSerializer from the matching attribute name; an attribute absent
/// from the data leaves 0 or null.
/// </summary>
[System.Serializable]
public class CompareFightType
{
    [XmlAttribute("ID")]
    public int id;
    [XmlAttribute("NameID")]
    public int nameID;
    [XmlAttribute("IconName")]
    public string iconName;
    [XmlAttribute("InfoStateID")]
    public int infoStateID;

    [XmlAttribute("FightType")]
    public int fightType;    
    [XmlAttribute("Occ")]
    public int occ;          
    [XmlAttribute("num")]
    public int num;          
    

    [XmlElement("Info")]
    public List<FightInfo> TypeInfo = new List<FightInfo>();
}

[System.Serializable]
public class FightInfo
{
    [XmlAttribute("Index")]
    public int index;
    [XmlAttribute("Info_1")]
    public int info_1;          
    [XmlAttribute("Info_2")]
    public int info_2;          
    [XmlAttribute("Info_3")]
    public int info_3;   
}
