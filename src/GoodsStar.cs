/*
 * Root asset listing property bonuses per level: repeated GoodsStarAct elements each hold a Level
 * attribute and Property children.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;


[XmlRoot("Root")]
public class GoodsStar : ScriptableObject
{
    [XmlElement("GoodsStarAct")]
    public List<ActivateInfoList> activateInfoList = new List<ActivateInfoList>();

}


[System.Serializable]
public class ActivateInfoList
{
    [XmlAttribute("Level")]
    public int level;

    [XmlElement("Property")]
    public List<PropertyBase> LevelPropety = new List<PropertyBase>();
}
