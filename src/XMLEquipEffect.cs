/*
 * Holds the enhancement-effect table read from XML and turns a matched level band into render
 * values. Each _EffectColorInfo groups EffectLevel rows, and a caller picks the row whose
 * InLevelZone accepts its level. That row is passed to EffectEquipInfo: UpdateEffectStar copies
 * colour and power into the rim fields, and UpdateEffectSuit copies image and power into the light
 * fields. The Clear methods zero those fields, so a later update starts from a known state.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[XmlRoot("Root")]
//强化等级影响；
public class XMLEquipEffect:ScriptableObject
{
    /// <summary>
    /// 强化等级对应名称和颜色
    /// </summary>
    [XmlElement("Effect")]
    public List<_EffectColorInfo> effect_qianghua=new List<_EffectColorInfo>();

    [XmlElement("ImageList")]
    public List<BaseString> imageList = new List<BaseString>();
}

[System.Serializable]
public class EquipEffect
{
    [XmlAttribute("ID")]
    public int ID;

    /// <summary>
    /// 特效id
    /// </summary>
    [XmlAttribute("EffectID")]
    public int EffectID;
}

// 等级对特效的影响
[System.Serializable]
public class _EffectColorInfo
{
    [XmlAttribute("ID")]
    public int ID;
    
    [XmlElement("EffectQ")]
    public List<EffectLevel> Levels=new List<EffectLevel>();
}


[System.Serializable]
public class EffectLevel
{
    /// <summary>
    /// 范围
    /// </summary>
    [XmlAttribute("Level")]
    public string level;

    /// <summary>
    /// 颜色
    /// </summary>
	[XmlAttribute("ColorR")]
	public byte colorR;
	[XmlAttribute("ColorG")]
	public byte colorG;
	[XmlAttribute("ColorB")]
	public byte colorB;
	[XmlAttribute("ColorA")]
	public byte colorA;
    
    /// <summary>
    /// 流光图片
    /// </summary>
	[XmlAttribute("Image")]
	public string image;
    
    /// <summary>
    /// 流光
    /// </summary>
	[XmlAttribute("Power")]
	public float power;

    /// <summary>
    /// 武器特效文件
    /// </summary>
	[XmlAttribute("Effect")]
	public string effect;


    /// <summary>
    /// These are private, so neither XmlSerializer nor Unity fills them; -1 in both means the band
    /// has not yet been parsed from level.
    /// </summary>
    int MinLevel = -1;
    int MaxLevel = -1;
    public bool InLevelZone(int level)
    {
        // The band is parsed on first use and then cached. For example, level "3,7" gives MinLevel
        // 3 and MaxLevel 7, so levels 3 through 7 inclusive return true.
        TrySetLevelZone();
        if (MinLevel <= level && MaxLevel >= level)
            return true;
        return false;
    }

    void TrySetLevelZone()
    {
        if (MinLevel == -1 && MaxLevel == -1 && !string.IsNullOrEmpty(level))
        {
            string[] levels = level.Split(',');
            // Only a string with exactly two comma parts is parsed; null, empty or other shapes
            // leave both bounds at -1, so only a level of -1 would match.
            if (levels.Length == 2)
            {
                int.TryParse(levels[0],out MinLevel);
                int.TryParse(levels[1],out MaxLevel);
            }
        }
    }
}

/// <summary>
/// 动态加载资源装备特效数据
/// </summary>
public class EffectEquipInfo
{
    public float power_rim;
    public float power_light;
    public Color color_rim;
    public string image_light;
    public string str_effect;   // 武器的额外特效

    public EffectEquipInfo()
    {
        color_rim = Color.black;
        image_light = string.Empty;
        str_effect = string.Empty;
        // Clear does not touch color_rim, so the black set above stays until UpdateEffectStar
        // replaces it.
        Clear();
    }

    public void Clear()
    {
        power_rim = 0;
        power_light = 0;
        image_light = string.Empty;
        str_effect = string.Empty;
    }
    public void ClearRim()
    {
        power_rim = 0;
    }
    public void ClearLight()
    {
        power_light = 0;
        image_light = string.Empty;
    }

    public void ClearAddEffect() {
        str_effect = string.Empty;
    }
    /// <summary>
    /// 刷新强化边缘光效果
    /// </summary>
    public void UpdateEffectStar(EffectLevel data,bool isWeapon)
    {
        if (isWeapon) {
            str_effect = data.effect;
        }

        // Color32 converts to Color by dividing each byte by 255, so colorR 255 becomes 1.0 and
        // 128 about 0.5.
        color_rim = new Color32(data.colorR, data.colorG, data.colorB, data.colorA);
        power_rim = data.power;
    }

    /// <summary>
    /// 更新套装光效果
    /// </summary>
    public void UpdateEffectSuit(EffectLevel data)
    {
        power_light = data.power;
        image_light = data.image;
    }
}
