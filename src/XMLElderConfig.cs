using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The elders (data/config/XMLElder.xml).</summary>
[XmlRoot("Root")]
public class XMLElderConfig : UnityEngine.ScriptableObject
{
    [XmlElement("Elder")] public List<ElderInfo> elders = new List<ElderInfo>();
}
