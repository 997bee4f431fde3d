/*
 * Maps a Root document that holds one ClientConfig element. Its attributes carry top-level
 * settings, and its repeated Active children each carry their own integer settings. The three time
 * values under ClientConfig are kept as raw strings, while the Active durations are unsigned
 * integers, so any parsing or unit handling happens in whatever reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;


[Serializable]
[XmlRoot("Root")]
public class XMLKFQYConfig : ScriptableObject
{
    /// <summary>
    /// This field has no initializer, unlike the root fields of the other configs here, so it stays
    /// null when the document has no ClientConfig element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("ClientConfig")]
    public KFQY_Config kfqyConfig;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("ClientConfig")]
public class KFQY_Config
{
    [System.Xml.Serialization.XmlAttributeAttribute("ActiveID")]
    public int activeID;

    [System.Xml.Serialization.XmlAttributeAttribute("BeforehandTime")]
    public string beforehandTime;

    [System.Xml.Serialization.XmlAttributeAttribute("StartTime")]
    public string startTime;

    [System.Xml.Serialization.XmlAttributeAttribute("DurationTime")]
    public string durationTime;

    [System.Xml.Serialization.XmlAttributeAttribute("LeftRankLength")]
    public int leftRankLength;

    [System.Xml.Serialization.XmlAttributeAttribute("BigRankLength")]
    public int bigRankLength;

    [System.Xml.Serialization.XmlAttributeAttribute("TransferType")]
    public int transferType;

    [System.Xml.Serialization.XmlElementAttribute("Active")]
    public List<KFQY_Active_Config> activeConfig;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Active")]
public class KFQY_Active_Config
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int ID;

    /// <summary>
    /// durationTime and oneAnswerTime are uint, so a negative value in the XML fails to parse and
    /// aborts deserialization instead of loading.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("DurationTime")]
    public uint durationTime;

    [System.Xml.Serialization.XmlAttributeAttribute("TotalQuestionCount")]
    public int totalQuestionCount;

    [System.Xml.Serialization.XmlAttributeAttribute("OneAnswerTime")]
    public uint oneAnswerTime;

    [System.Xml.Serialization.XmlAttributeAttribute("SelectTime")]
    public int selectTime;

    [System.Xml.Serialization.XmlAttributeAttribute("SelectColor")]
    public int selectColor;

    [System.Xml.Serialization.XmlAttributeAttribute("AckTime")]
    public int ackTime;

    [System.Xml.Serialization.XmlAttributeAttribute("AckColor")]
    public int ackColor;

    [System.Xml.Serialization.XmlAttributeAttribute("StatTime")]
    public int statTime;

    [System.Xml.Serialization.XmlAttributeAttribute("StatColor")]
    public int statColor;

    [System.Xml.Serialization.XmlAttributeAttribute("TipInterval")]
    public int tipInterval;
}
