/*
 * Declares data holders mapped from XML through System.Xml.Serialization. XMLLinkConfig keeps a
 * list of Link entries, and each entry carries numeric IDs, an icon name and a nested GOWAY
 * element. XMLLocalization keeps Lan entries, each with a type string and three integer fields.
 * Only fields are declared, with no lookup logic.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("LinkConfig")]
public class XMLLinkConfig : ScriptableObject
{
    [XmlElementAttribute("Link")]
    public List<LinkConfig> _links = new List<LinkConfig>();
}

[System.Serializable]
[XmlRootAttribute("Link")]
public class LinkConfig
{
    [XmlAttributeAttribute("ID")]
    public int ID = 0;
    [XmlAttributeAttribute("LanguageID")]
    public int LanguageID = 0;
    [XmlAttributeAttribute("DescID")]
    public int DescID = 0;
    [XmlAttributeAttribute("IconName")]    
    public string IconName;
    [XmlElementAttribute("GOWAY")]
    public GoWayInfo goWay = new GoWayInfo();   
}
[XmlRootAttribute("Root")]
public class XMLLocalization : ScriptableObject
{
    [XmlElementAttribute("Lan")]
    public List<LanInfo> lans = new List<LanInfo>();
    
}

[System.Serializable]
[XmlRootAttribute("Lan")]
public class LanInfo
{
    [XmlAttributeAttribute("type")]
    public string type;
    [XmlAttributeAttribute("desc")]
    public int desc;
    [XmlAttributeAttribute("tip_download")]
    public int tip_download;
    [XmlAttributeAttribute("tip_switch")]
    public int tip_switch;
}
