/*
 * Holds a list of OneShenMo entries, one for each GodRage element read from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 神魔
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class ShenMoConfig : ScriptableObject
{
    [XmlElement("GodRage")]
    public List<OneShenMo> shenMoList = new List<OneShenMo>();
}
