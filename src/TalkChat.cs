using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One line of a talk (XMLTalkMovie): the speaker's name and the text (string ids), the model shown
/// (texture: a model id, empty or 0 for the player), its scale and height, the finger after the
/// text.
/// </summary>
public class TalkChat
{
    [XmlAttribute("NameID")] public int nameID;
    [XmlAttribute("StringID")] public int stringID;
    [XmlAttribute("Texture")] public string texture = string.Empty;
    [XmlAttribute("Scale")] public float fScale = 1f;
    [XmlAttribute("PosY")] public float fMPosY;
    [XmlAttribute("HaveFinger")] public int HaveFinger;
    /// <summary>The story movie's extras: 0 the speaker on the left; seconds shown (0: 20); 1 the quest's rewards with claim buttons, 2 its accept panel; the guide finger; the bubble's string id and place; only this occupation (0 all).</summary>
    [XmlAttribute("IsLeft")] public int isLeft;
    [XmlAttribute("Time")] public int time;
    [XmlAttribute("ShowQuestReward")] public int ShowQuestReward;
    [XmlAttribute("HaveGuideFinger")] public int HaveGuideFinger;
    [XmlAttribute("GuideTip")] public int GuideTip;
    [XmlAttribute("PosTalkX")] public float PosTalkX;
    [XmlAttribute("PosTalkY")] public float PosTalkY;
    [XmlAttribute("Limit")] public int Limit;
}

/// <summary>A talk: its id and lines in order.</summary>
public class TalkMovie
{
    [XmlAttribute("ID")] public int ID;
    [XmlElement("Chat")] public List<TalkChat> chats = new List<TalkChat>();
}

[XmlRoot("Root")]
public class XMLTalkMovie : UnityEngine.ScriptableObject
{
    [XmlElement("Talk")] public List<TalkMovie> talks = new List<TalkMovie>();
}
