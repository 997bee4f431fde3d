using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The knight ranks' config.</summary>
public partial class DataManager
{
    [ConfigFile("XMLKnight.xml")] public XMLKnightConfig knightConfig;
}

/// <summary>The knight ranks (data/config/XMLKnight.xml), lowest first.</summary>
[XmlRoot("Root")]
public class XMLKnightConfig
{
    [XmlElement("Knight")] public List<KnightInfo> knights = new List<KnightInfo>();
}
