/*
 * Maps an XML Root element to a list of ElderInfo, one entry per Elder child element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The elders' config (data/config/XMLElderConfig.xml).</summary>
[XmlRoot("Root")]
public class XMLElderConfig
{
    [XmlElement("Elder")] public List<ElderInfo> elders = new List<ElderInfo>();
}
