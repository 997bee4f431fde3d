using System.Xml.Serialization;

/// <summary>A material of an elder enchant level: the goods, how many, and the rate it adds (in hundredths of a percent).</summary>
public class ElderUpGood
{
    [XmlAttribute("GoodIndex")] public int GoodIndex;
    [XmlAttribute("Count")] public int UpStuffCount;
    [XmlAttribute("AddRatio")] public int UpaDDStuffRatio;
}
