using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>An elder (data/config/XMLElderConfig.xml): its name, model and the levels of its enchants.</summary>
public class ElderInfo
{
    [XmlAttribute("ElderID")] public uint ElderID;
    [XmlAttribute("NameIndex")] public int ElderNameIndex;
    [XmlAttribute("ModelID")] public int ModelID;
    [XmlElement("Enchant")] public List<ElderEnchant> enchants = new List<ElderEnchant>();

    /// <summary>The level of an enchant, or null when the enchant has no such level.</summary>
    public ElderEnchant GetEnchantLvInfo(int enchantID, int lv)
    {
        return enchants.Find(e => e.EnchantID == enchantID && e.Lv == lv);
    }
}
