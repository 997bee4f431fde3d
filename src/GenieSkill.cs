using System.Xml.Serialization;

/// <summary>A pet skill: its name, icon and the level (of the pet or the form) that opens it.</summary>
public class GenieSkill
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("Icon")]
    public string Icon;
    [XmlAttribute("NeedLevel")]
    public uint NeedLevel;
}
