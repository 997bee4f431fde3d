using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One level of an elder's enchant (data/config/XMLElderConfig.xml): what raising the enchant to it
/// needs (role level, a prerequisite enchant's level, experience points, materials) and its base success
/// rate in hundredths of a percent. One material is required; several are a choice of one.
/// </summary>
public class ElderEnchant
{
    [XmlAttribute("EnchantID")] public int EnchantID;
    [XmlAttribute("Lv")] public int Lv;
    [XmlAttribute("MaxLv")] public int MaxLv;
    [XmlAttribute("NameIndex")] public int NameIndex;
    [XmlAttribute("NeedRoleLevel")] public int NeedRoleLevel;
    [XmlAttribute("PreEnchantID")] public int PreEnchantID;
    [XmlAttribute("PreEnchantLv")] public int PreEnchantLv;
    [XmlAttribute("NeedLiLian")] public uint NeedLiLian;
    [XmlAttribute("BaseRatio")] public int BaseRatio;
    [XmlElement("Good")] public List<ElderUpGood> elderUpG = new List<ElderUpGood>();
}
