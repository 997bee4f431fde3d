using System.Xml.Serialization;

/// <summary>A pet level (or a form's level): the experience to the next, and for a form its score and attack.</summary>
public class GenieLevel
{
    [XmlAttribute("Level")]
    public uint Level;
    [XmlAttribute("Exp")]
    public uint Exp;
    [XmlAttribute("Score")]
    public int Score;
    [XmlAttribute("Atk")]
    public int Atk;
}
