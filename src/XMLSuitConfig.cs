using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>The equipment suits (SuitInfo rows), by the suit ids of GoodsData.SuitID1..4.</summary>
[XmlRoot("Root")]
public class XMLSuitConfig : ScriptableObject
{
    [XmlElement("Suit")]
    public List<SuitInfo> suits = new List<SuitInfo>();
}
