/*
 * Root asset read from a Guides element: repeated Guide children fill GuideList, and Skill items
 * inside a SkillGuide wrapper fill skillGuideList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Guides")]
public class GuideSet : ScriptableObject
{
    [XmlElement("Guide")]
    public List<GuideData> GuideList = new List<GuideData>();
    [XmlArray("SkillGuide")]
    [XmlArrayItem("Skill", IsNullable = true, Type = typeof(SkillGuideData))]
    public List<SkillGuideData> skillGuideList = new List<SkillGuideData>();

    public GuideSet()
    { 
    }
}
