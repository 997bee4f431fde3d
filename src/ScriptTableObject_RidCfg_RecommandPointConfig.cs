/*
 * Holds recommended attribute-point entries read from XML, each with Index, Occ and level keys,
 * plus three string attributes on the root element. GetCommandPoindGroup packs an entry's four
 * point values into an array.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("Root")]
public class RecommandPointConfig : ScriptableObject
{
    [XmlAttribute("TJZS")]
    public string strZS;

    [XmlAttribute("TJGS")]
    public string strGS;

    [XmlAttribute("TJFS")]
    public string strFS;

    [XmlElement("RePoint")]
    public List<RecommandPointInfo> rpi = new List<RecommandPointInfo>();

}

[Serializable]
public class RecommandPointInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("Occ")]
    public int Occ;

    [XmlAttribute("level")]
    public int level = 0;

    [XmlAttribute("strength")]
    public int strength = 0;

    [XmlAttribute("agile")]
    public int agile = 0;

    [XmlAttribute("physique")]
    public int physique = 0;

    [XmlAttribute("intelligence")]
    public int intelligence = 0;

    public int[] GetCommandPoindGroup()
    {
        // Returns a new array on each call, always ordered strength, agile, physique,
        // intelligence, so callers may edit it without changing the entry.
        int[] package = new int[4];
        package[0] = strength;
        package[1] = agile;
        package[2] = physique;
        package[3] = intelligence;
        return package;
    }
}
