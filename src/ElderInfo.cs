using System.Xml.Serialization;

/// <summary>An elder (data/config/XMLElder.xml): its id, name (string id) and model, as a room result that unlocks it shows them.</summary>
public class ElderInfo
{
    [XmlAttribute("ID")] public uint ElderID;
    [XmlAttribute("NameIndex")] public int ElderNameIndex;
    [XmlAttribute("ModelID")] public int ModelID;
}
