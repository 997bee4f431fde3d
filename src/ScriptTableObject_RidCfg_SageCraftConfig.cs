/*
 * Holds per-slot refinement settings read from XML. Each RefineProInfo gives a slot's pos, type,
 * name string ID, maximum level and property type, and has one RefineLevelInfo per level. Each
 * RefineLevelInfo lists the goods cost, the current and next rates, the success rate and a
 * downLevel value. The classes only carry data and define no lookups.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 圣痕
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class SagecraftConfig : ScriptableObject
{
    [XmlElement("RefineInfo")]
    public List<RefineProInfo> ReProInfo = new List<RefineProInfo>();
}

/// <summary>
/// 圣痕属性信息
/// </summary>
[Serializable]
public class RefineProInfo
{
    [XmlAttribute("pos")]
    public int pos;
    [XmlAttribute("type")]
    public int type;
    /// <summary>
    /// 名字的语言包ID
    /// </summary>
    [XmlAttribute("msgID")]
    public int nameLanID;
    [XmlAttribute("maxLevel")]
    public int maxLv;
    /// <summary>
    /// 对应属性类型
    /// </summary>
    [XmlAttribute("propery")]
    public int proType;
    /// <summary>
    /// Each Level child element of a RefineInfo becomes one entry here, kept in XML order.
    /// </summary>
    [XmlElement("Level")]
    public List<RefineLevelInfo> ReLvInfo = new List<RefineLevelInfo>();
}
/// <summary>
/// 圣痕等级信息
/// </summary>
[Serializable]
public class RefineLevelInfo
{
    [XmlAttribute("level")]
    public int lv;
    [XmlAttribute("costGoodsID")]
    public int goodId;
    [XmlAttribute("costNum")]
    public int costNum;
    /// <summary>
    /// 强化数值
    /// </summary>
    [XmlAttribute("nowProRate")]
    public float curRate;
    /// <summary>
    /// 下一级的强化数值
    /// </summary>
    [XmlAttribute("nextProRate")]
    public float nextRate;
    /// <summary>
    /// 成功率
    /// </summary>
    [XmlAttribute("nexSucceedRate")]
    public float winRate;
    [XmlAttribute("downLevel")]
    public int downLv;
}
