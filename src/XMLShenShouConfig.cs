using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>The divine creatures' equipment positions: the property intensifying a position raises, and by how much a level.</summary>
[XmlRoot("Root")]
public class XMLShenShouConfig : ScriptableObject
{
    [XmlElement("EquipPos")]
    public List<ShenShouEquipPos> equipPos = new List<ShenShouEquipPos>();
}

/// <summary>A creature equipment position: its intensify property (type) and the value each level adds.</summary>
public class ShenShouEquipPos
{
    [XmlAttribute("Pos")] public int Pos;
    [XmlAttribute("ProType")] public int ProType;
    [XmlAttribute("LevelValue")] public int LevelValue;
}
