using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>A goods template and amount a hidden area drops.</summary>
public class MiJingGoods
{
    [XmlAttribute("Index")] public int Index;
    [XmlAttribute("num")] public int num;
}

/// <summary>A hidden area (XMLMiJing): its map, the map's name (string id), the boss and normal drops.</summary>
public class MiJingInfo
{
    [XmlAttribute("MapID")] public uint mapID;
    [XmlAttribute("MapNameID")] public int mapNameID;
    [XmlArray("Boss"), XmlArrayItem("Goods")] public List<MiJingGoods> bossGoods = new List<MiJingGoods>();
    [XmlArray("Normal"), XmlArrayItem("Goods")] public List<MiJingGoods> normal = new List<MiJingGoods>();
}

[XmlRoot("Root")]
public class XMLMiJing : UnityEngine.ScriptableObject
{
    [XmlElement("MiJing")] public List<MiJingInfo> list = new List<MiJingInfo>();
}
