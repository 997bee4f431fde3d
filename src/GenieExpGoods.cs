using System.Xml.Serialization;

/// <summary>Goods that give the pet experience: Type 1 level experience, Type 2 evolution experience.</summary>
public class GenieExpGoods
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Exp")]
    public uint Exp;
}
