using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>One bonus step of a suit: the pieces it needs and the properties it gives.</summary>
public class SuitCollectInfoList
{
    [XmlAttribute("Count")]
    public int Count;
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
}
