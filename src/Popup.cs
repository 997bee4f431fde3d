using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The web activity pop-up's banners (AppConfig.xml): a default texture and the activities, each with its banner and page.</summary>
public class Popup
{
    [XmlAttribute("Texture")] public string Texture;
    [XmlElement("Activity")] public List<PopupActivity> activities = new List<PopupActivity>();
}

/// <summary>A banner and its web page; regionID 1 adds the player's user and zone to the address.</summary>
public class PopupActivity
{
    [XmlAttribute("Texture")] public string Texture;
    [XmlAttribute("WEBAC")] public string WEBAC;
    [XmlAttribute("regionID")] public int regionID;
}
