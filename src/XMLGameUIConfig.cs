/*
 * Lists UI window settings read from XML, one MyGameUIInfo per window with its id, sound, layout,
 * depth, open type and asset name.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[XmlRoot("GameUISet")]
public class XMLGameUIConfig : ScriptableObject
{
    [XmlElement("GameUIInfo")]
    public List<MyGameUIInfo> uiList = new List<MyGameUIInfo>();
}

[System.Serializable]
[XmlRoot("GameUIInfo")]
public class MyGameUIInfo
{
    [XmlAttribute("ID")]
    public int id;
    [XmlAttribute("SoundID")]
    public int soundID;
    /// <summary>
    /// Defaults to an empty string, so an element without this attribute yields empty rather than
    /// null; UIAssetName does the same.
    /// </summary>
    [XmlAttribute("Name")]
    public string name = string.Empty;
    [XmlAttribute("Layout")]
    public int Layout;
    [XmlAttribute("Deep")]
    public int Deep;
    [XmlAttribute("OpenType")]
    public int OpenType;
    [XmlAttribute("UIType")]
    public int uiType;
    [XmlAttribute("AssetName")]
    public string UIAssetName = string.Empty;
    [XmlAttribute("KeyKodeBackNeedHide")]
    public int KeyKodeBackNeedHide;
}
