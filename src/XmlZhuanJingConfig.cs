/*
 * Maps an XML "Root" element onto a ScriptableObject. It holds specialization types with their
 * level and special-property lists, a HuLing level table and a FlySkyMap level table.
 * XmlSerializer fills every field, and the helper methods scan lists linearly. Single lookups
 * return the first match, or null or 0 when nothing matches, and list queries build a new list on
 * each call. Several lookups key on a different attribute than their parameter name suggests, as
 * noted on each method.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 魔灵元素相关配置
/// </summary>
[Serializable, XmlRoot("Root")]
public class ZhuanJingConfig : ScriptableObject
{
    [XmlElement("zhuanjingType")]
    public List<ZhuanJingType> zjTypeList = new List<ZhuanJingType>();
    [XmlElement("HULingInfo")]
    public HuLingInfos hlInfos = new HuLingInfos();
    [XmlElement("FlySkyMap")]
    public FlySkyMapInfo fsmInfo = new FlySkyMapInfo();
    
}

/// <summary>
/// One specialization type. Its two lists come from repeated ZjLevel and SpecialProp child
/// elements.
/// </summary>
[Serializable]
public class ZhuanJingType
{
    [XmlAttribute("ID")]
    public int id;
    [XmlAttribute("Type")]
    public int type;
    [XmlAttribute("curMaxLv")]
    public int maxLv;
    [XmlAttribute("Barrier")]
    public int barrier;
    [XmlElement("ZjLevel")]
    public List<ZhuanJingLevel> zjLvList = new List<ZhuanJingLevel>();
    [XmlElement("SpecialProp")]
    public List<ZhuanJingSP> zjProList = new List<ZhuanJingSP>();

    /// <summary>
    /// Keeps the levels whose zjClass, read from the "class" attribute, equals type. The Clear on a
    /// fresh list has no effect.
    /// </summary>
    public List<ZhuanJingLevel> GetZJCurClassAllListByClass(int type)
    {
        List<ZhuanJingLevel> zjInfoList = new List<ZhuanJingLevel>();
        zjInfoList.Clear();
        for (int i = 0; i < zjLvList.Count; i++)
        {
            if (type == zjLvList[i].zjClass)
            {
                zjInfoList.Add(zjLvList[i]);
            }
        }
        return zjInfoList;
    }

    /// <summary>
    /// Matches on index, read from the "id" attribute, not on the lv field, and returns null when
    /// no entry matches.
    /// </summary>
    public ZhuanJingLevel GetZJLvInfoBylv(int lv)
    {
        for (int i = 0; i < zjLvList.Count; i++)
        {
            if (lv == zjLvList[i].index)
            {
                return zjLvList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A cumulative filter that includes every special property whose class is at most type. With
    /// classes 1, 2 and 3 present, type 2 returns the first two in list order.
    /// </summary>
    public List<ZhuanJingSP> GetNewSPListByType(int type)
    {
        List<ZhuanJingSP> zjSpList = new List<ZhuanJingSP>();
        zjSpList.Clear();
        for (int i = 0; i < zjProList.Count; i++)
        {
            if (zjProList[i].zjCs <= type)
            {
                zjSpList.Add(zjProList[i]);
            }
        }
        return zjSpList;
    }
}

/// <summary>
/// One level row. lv and index are separate attributes, and GetZJLvInfoBylv looks up by index.
/// </summary>
[Serializable]
public class ZhuanJingLevel
{
    [XmlAttribute("id")]
    public int index;
    [XmlAttribute("lv")]
    public int lv;
    [XmlAttribute("needValue")]
    public int ndVaule;
    [XmlAttribute("InitProp")]
    public int IProp;
    [XmlAttribute("class")]
    public int zjClass;
    [XmlAttribute("CLanguage")]
    public int cLanID;
    [XmlAttribute("Barrier")]
    public int barrier;
}

[Serializable]
public class ZhuanJingSP
{
    [XmlAttribute("index")]
    public int Id;
    [XmlAttribute("class")]
    public int zjCs;
    [XmlAttribute("needLan")]
    public int ndLan;//需求次数
    [XmlAttribute("LvLan")]
    public int lvLan;//提示
    [XmlAttribute("PropLan")]
    public int ProLan;//传承属性提示
    [XmlAttribute("EffLv")]
    public int effID;//特效
    [XmlAttribute("ndLimit")]
    public int ndLimit;//减少魔灵次数

    [XmlElement("Property")]
    public List<ProperInfo> proList = new List<ProperInfo>();
}

[Serializable]
public class ProperInfo
{
    [XmlAttribute("Type")]
    public int type;
    [XmlAttribute("Value")]
    public int value;
}

/// <summary>
/// 魔灵配置类型
/// </summary>
[Serializable]
public class HuLingInfos
{
    [XmlAttribute("MaxLevel")]
    public int maxLv;//最大等级开放值
    [XmlElement("HuLing")]
    public List<HuLingList> hlList = new List<HuLingList>();
}

[Serializable]
public class HuLingList
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("level")]
    public int lv;
    [XmlAttribute("needNum")]
    public int ndNum;

    [XmlElement("Property")]
    public List<HuLingPropList> hlProList = new List<HuLingPropList>();

    /// <summary>
    /// Returns the value of the first property with this type, or 0 when none matches. A missing
    /// type and a configured value of 0 therefore look the same.
    /// </summary>
    public int GetOneProValueByType(int type)
    {
        for (int i = 0; i < hlProList.Count; i++)
        {
            if (type == hlProList[i].type)
            {
                return hlProList[i].value;
            }
        }
        return 0;
    }

}

[Serializable]
public class HuLingPropList
{
    [XmlAttribute("Type")]
    public int type;
    [XmlAttribute("Value")]
    public int value;
}

/// <summary>
/// 离开天空之城之后的奖励属性值和等级
/// </summary>
[Serializable]
public class FlySkyMapInfo
{
    [XmlAttribute("MaxLv")]
    public int maxLv;//最大等级开放值,缩减方式可以调整循环次数
    [XmlElementAttribute("FlySkyInfo")]
    public List<FlySkyOneInfo> fsInfoList = new List<FlySkyOneInfo>();

    /// <summary>
    /// Keyed on id, not showLv, and an unmatched lv yields 0.
    /// </summary>
    public int GetFSCurTypeByLv(int lv)//通过当前等级 获取当前类型；
    {
        for (int i = 0; i < fsInfoList.Count; i++)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i].cType;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns showLv, read from the "lv" attribute, for the entry whose id equals lv, or 0.
    /// </summary>
    public int GetFSCurIDByLv(int lv)//通过当前等级 获取显示等级；
    {
        for (int i = 0; i < fsInfoList.Count; i++)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i].showLv;
            }
        }

        return 0;
    }

    /// <summary>
    /// Uses the same id match as the two methods above but returns the whole entry, or null.
    /// </summary>
    public FlySkyOneInfo GetFSCurInfoByLv(int lv)//获取等级所对应的信息
    {
        for (int i = 0; i < fsInfoList.Count; i++)
        {
            if (lv == fsInfoList[i].id)
            {
                return fsInfoList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Collects every entry whose cType equals type, in list order, and returns an empty list when
    /// none match.
    /// </summary>
    public List<FlySkyOneInfo> GetFSNewInfoListByType(int type)
    {
        List<FlySkyOneInfo> fsInfo = new List<FlySkyOneInfo>();
        fsInfo.Clear();
        for (int i = 0; i < fsInfoList.Count; i++)
        {
            if (type == fsInfoList[i].cType)
            {
                fsInfo.Add(fsInfoList[i]);
            }
        }
        return fsInfo;
    }
    


}

[Serializable]
public class FlySkyOneInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("lv")]
    public int showLv;
    [XmlAttribute("hbGoodID")]
    public int hbGoodId;
    [XmlAttribute("expGoodID")]
    public int expGoodId;
    [XmlAttribute("hbValue")]
    public int hbValue;
    /// <summary>
    /// The only unsigned 64-bit field here; the other numeric values are int.
    /// </summary>
    [XmlAttribute("expValue")]
    public ulong expValue;
    [XmlAttribute("TexIcon1")]
    public string TexIcon1;
    [XmlAttribute("TexIcon2")]
    public string TexIcon2;
    [XmlAttribute("isBoss")]
    public int isBoss;
    [XmlAttribute("cType")]
    public int cType;
    [XmlAttribute("NameLan")]
    public int nameLanId;
    /// <summary>
    /// Repeated CanZJType children, each giving one language ID.
    /// </summary>
    [XmlElement("CanZJType")]
    public List<CanZJLanList> lanList = new List<CanZJLanList>();
}

[Serializable]
public class CanZJLanList
{
    [XmlAttribute("stateLanID")]
    public int lanID;
}
