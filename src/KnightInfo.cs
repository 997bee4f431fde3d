using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>A knight rank: its id, name and the property bonuses it gives.</summary>
public class KnightInfo
{
    [XmlAttribute("ID")]
    public int KnightID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlElement("Add")]
    public List<HeroProperty> addList = new List<HeroProperty>();
}
