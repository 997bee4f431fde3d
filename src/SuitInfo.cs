using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One equipment suit: its bonus steps (how many pieces bring which properties) and the per-mille
/// rate by which an awakened (huashen) piece raises them.
/// </summary>
public class SuitInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("HuashenValue")]
    public int HuashenValue;
    [XmlElement("Collect")]
    public List<SuitCollectInfoList> scil = new List<SuitCollectInfoList>();
}
