/*
 * Holds melee mode settings read from XML: a MiscInfo element with the round fight, pre-start
 * ready and interval times. A Reward element lists reward tiers, each with a sequence number, a
 * condition description ID and the goods it grants. Only data is declared, with no lookups or
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRootAttribute("Root")]
public class XMLMelee : ScriptableObject
{
    [XmlElementAttribute("MiscInfo")]
    public MeleeMiscInfo miscInfo;

    [XmlElementAttribute("Reward")]
    public MeleeRewardData meleeRewardData;
}


[System.Serializable]
[XmlRootAttribute("MiscInfo")]
public class MeleeMiscInfo
{
    //回合战斗时间(秒)
    [XmlAttributeAttribute("RoundFightTime")]
    public int roundFightTime;
    //开始之前准备时间
    [XmlAttributeAttribute("BeginReadyTime")]
    public int roundreadyTime;
    //休息时间  准备时间
    [XmlAttributeAttribute("IntervalTime")]
    public int IntervalTime;
}

[System.Serializable]
[XmlRootAttribute("Reward")]
public class MeleeRewardData
{
    [XmlElementAttribute("RewardList")]
    public List<MeleeRewardList> rewardLevelList;
}

[System.Serializable]
[XmlRootAttribute("RewardList")]
public class MeleeRewardList
{
    //序号
    [XmlAttributeAttribute("seq")]
    public int nSeq;
    //条件描述
    [XmlAttributeAttribute("ConditionDesc")]
    public int nConditionDesc;
    //奖励列表
    [XmlElementAttribute("Goods")]
    public List<MeleeRewardGood> listRewardGoods;
}

[System.Serializable]
[XmlRootAttribute("Goods")]
public class MeleeRewardGood
{
    //物品ID
    [XmlAttributeAttribute("goodsid")]
    public int nGoodsId;
    //物品数量
    [XmlAttributeAttribute("goodsnum")]
    public int  nGoodsNum;
}
