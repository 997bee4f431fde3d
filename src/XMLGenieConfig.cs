using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The pet's config: the experience of each level, the skills its level screen shows, its forms
/// (GenieEvo), its souls and the goods that give level (Type 1) or evolution (Type 2) experience.
/// </summary>
[XmlRoot("Root")]
public class XMLGenieConfig : ScriptableObject
{
    [XmlElement("Level")]
    public List<GenieLevel> levels = new List<GenieLevel>();
    [XmlElement("Skill")]
    public List<GenieSkill> skills = new List<GenieSkill>();
    [XmlElement("Evo")]
    public List<GenieEvo> evos = new List<GenieEvo>();
    [XmlElement("Soul")]
    public List<RideGenieSoul> souls = new List<RideGenieSoul>();
    [XmlElement("ExpGoods")]
    public List<GenieExpGoods> expGoods = new List<GenieExpGoods>();
}
