/*
 * Models a three-level equipment foundry menu read from XML: Composetype, then UISetting, then
 * UISettingChild. typeList, curSubtype and curChildType filter each level by the main player's
 * level, keeping entries whose LevelLimits is at most byLevel. All three return an empty list when
 * no main player exists. Lookups by Type scan linearly and return the first match or null. The
 * LabString variants pass the matched entry's Language id to DataManager.GetString.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Text;


//装备合成
[XmlRoot("Root")]
public class XMLEquFoundry : ScriptableObject
{
    [XmlElement("Composetype")]
    public List<EquFComposetype> equFComposetype = new List<EquFComposetype>();
    //等级上限列表
    public List<int> typeList()
    {
        // Example: with byLevel 30 and types whose LevelLimits are 10, 30 and 40, the first two
        // Types are returned in list order, since the comparison is inclusive.
        List<int> typeList = new List<int>();
        // Checked first so the loop can read byLevel without a null player.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return typeList;
        }
        for (int i = 0; i < equFComposetype.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= equFComposetype[i].LevelLimits)
            {
                typeList.Add(equFComposetype[i].Type);
            }
        }
        return typeList;
    }
}
[System.Serializable]
[XmlRoot("PosList")]
public class EquFPosList
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("StringID")]
    public int StringID;
}
[System.Serializable]
[XmlRoot("Composetype")]
public class EquFComposetype
{

    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Language")]
    public int Language;
    [XmlAttribute("LevelLimits")]
    public int LevelLimits;
    /// <summary>
    /// UISetting tags repeat inside each Composetype, and their order sets the order of
    /// curSubtype's result.
    /// </summary>
    [XmlElement("UISetting")]
    public List<EquFUISetting> equFUISetting = new List<EquFUISetting>();

    //根据ID获取分类
    public EquFUISetting GetUISettingByType(int type)
    {
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            if (equFUISetting[i].Type == type)
            {
                return equFUISetting[i];
            }
        }
        return null;
    }
    //根据ID获取语言LabString
    public string GetLabStringByType(int type)
    {
        // Returns null only when no setting has this Type. A match hands its Language to
        // GetString, and that call's result is returned as is.
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            if (equFUISetting[i].Type == type)
            {
                return UnitySingleton<DataManager>.Instance.GetString(equFUISetting[i].Language);
            }
        }
        return null;
    }
    //当前小分类List
    public List<int> curSubtype()
    {
        // Same inclusive level filter as typeList, applied to this node's UISetting entries.
        List<int> typeList = new List<int>();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return typeList;
        }
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= equFUISetting[i].LevelLimits)
            {
                typeList.Add(equFUISetting[i].Type);
            }
        }
        return typeList;
    }
}
[System.Serializable]
[XmlRoot("UISetting")]
public class EquFUISetting
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Language")]
    public int Language;
    [XmlAttribute("LevelLimits")]
    public int LevelLimits;
    [XmlElement("UISettingChild")]
    public List<UISettingChild> equFUISettingChild = new List<UISettingChild>();

    //根据ID获取子分类UISettingChild
    public UISettingChild GetUISettingChildByType(int type)
    {
        // When several children share a Type, the earliest one is returned.
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (equFUISettingChild[i].Type == type)
            {
                return equFUISettingChild[i];
            }
        }
        return null;
    }
    //根据ID获取语言LabString
    public string GetLabStringByType(int type)
    {
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (equFUISettingChild[i].Type == type)
            {
                return UnitySingleton<DataManager>.Instance.GetString(equFUISettingChild[i].Language);
            }
        }
        return null;
    }
    //当前小分类Child
    public List<int> curChildType()
    {
        // Applies the same inclusive byLevel filter one level deeper, to the UISettingChild
        // entries.
        List<int> typeList = new List<int>();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return typeList;
        }
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= equFUISettingChild[i].LevelLimits)
            {
                typeList.Add(equFUISettingChild[i].Type);
            }
        }
        return typeList;
    }
}
