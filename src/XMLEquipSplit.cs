using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>What an equipment piece splits into (SplitShow rows), by the split index of GoodsData.split.</summary>
[XmlRoot("Root")]
public class XMLEquipSplit : ScriptableObject
{
    [XmlElement("Split")]
    public List<SplitShow> splits = new List<SplitShow>();
}
