using System.Xml.Serialization;

/// <summary>The gold island's settings (data/ui_misc.xml): the named numbers of its totals and robberies, the robbery limit, the island's time.</summary>
public class GoldIslandConfig
{
    [XmlAttribute("ScriptCount")] public string scriptCount;
    [XmlAttribute("MaxCount")] public int MaxCount;
    [XmlAttribute("ScriptExp")] public string scriptExp;
    [XmlAttribute("ScriptGold")] public string scriptGold;
    [XmlAttribute("ScriptLiLian")] public string scriptLiLian;
    [XmlAttribute("TotalTime")] public float totalTime;
}

public partial class MiscConfig
{
    [XmlElement("GoldIsland")] public GoldIslandConfig goldIslandInfo;
}
