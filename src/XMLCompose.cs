/*
 * Describes, for XmlSerializer, a compose config whose Root element holds repeated UISetting and
 * ComposeList entries, each recipe listing its Material children. The classes only carry data;
 * nothing here reads, filters or validates it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;

[XmlRoot("Root")]
public class XMLCompose : ScriptableObject
{
    /// <summary>
    /// Because XmlElement sits on a list, each UISetting appears as its own child of Root with no
    /// wrapping element.
    /// </summary>
    [XmlElement("UISetting")]
    public List<MyComposeUISetting> mc_uis = new List<MyComposeUISetting>();
    [XmlElement("ComposeList")]
    public List<MyCompose> composes = new List<MyCompose>();
}
[System.Serializable]
public class MyComposeUISetting
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Language")]
    public int Language;
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
}
/// <summary>
/// One recipe, mapped from a ComposeList element: its attributes hold the output, odds, cost and UI
/// grouping, and the repeated Material children hold its inputs.
/// </summary>
[System.Serializable]
public class MyCompose
{
    //序列
    [XmlAttribute("listid")]
    public int listid;
    //配方产出道具
    [XmlAttribute("targetgoodsindex")]
    public int targetgoodsindex;
    [XmlAttribute("targetgoodsname")]
    public string targetgoodsname;
    //成功概率
    [XmlAttribute("successodds")]
    public int successodds;
    //消耗类型
    [XmlAttribute("cost_type2")]
    public int cost_type2;
    //消耗数量
    [XmlAttribute("cost_value2")]
    public int cost_value2;
    //合成界面类型  0:战斗组  1:魔幻组  2:骑士组
    [XmlAttribute("UIType")]
    public int UIType;
    //合成界面类型  0:骑士武器  1:装备打造  2:道具打造  3:药水打造
    [XmlAttribute("UISubType")]
    public int UISubType;
    //限时限量合成类型  0:限时  1:限量
    [XmlAttribute("TimeType")]
    public int TimeType;
    //限时限量合成类型  限时限量时间
    [XmlAttribute("TimeLimit")]
    public long TimeLimit;
    //其他组合成时使用  其他组标准合成次数
    [XmlAttribute("BaseTime")]
    public int BaseTime;
    /// <summary>
    /// Each Material tag sits directly inside its ComposeList element, and the list starts out
    /// empty.
    /// </summary>
    [XmlElement("Material")]
    public List<GoodsMaterial> goods_materials = new List<GoodsMaterial>();
}

[System.Serializable]
public class GoodsMaterial
{
    //材料道具
    [XmlAttribute("goodsindex")]
    public int goodsindex;
    [XmlAttribute("goodsname")]
    public string goodsname;
    [XmlAttribute("goodsnum")]
    public int goodsnum;
    //合成时是否使用  0:不使用, 的材料在tips上显示 1:强化时增加 2:合成时增加
    [XmlAttribute("rawMaterial")]
    public int rawMaterial;
    //作为材料时的分类  0: 材料1, 1: 材料2, 2:其他( 装备类 ), 3:其他( 药水等 )
    [XmlAttribute("MainMaterial")]
    public int MainMaterial;
}
