using System.Xml.Serialization;

/// <summary>One goods a split gives: its template name, how many, and 1 when it is a random result.</summary>
public class SplitShow
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("OrcName")]
    public string orcName;
    [XmlAttribute("Count")]
    public int count;
    [XmlAttribute("IsRand")]
    public int isRand;
}
