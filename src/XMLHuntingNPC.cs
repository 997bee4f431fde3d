/*
 * Holds several XML-mapped configuration models: ApPartyInfo with reward tiers and GoList entries,
 * ActiveElderInfo with its AeElderInfo entries, a starter gift keyed by day, and charm-value goods
 * grouped by type. Beyond plain fields, the classes offer linear lookups that return the first
 * entry with a matching id or type, or null. They also offer views that filter reward lists by the
 * main player's byOccupation from PlayerManager. ApPartyReward carries a runtime RewardState that
 * is changed through its owning ApPartyInfo. The filtered views build a new list on every access,
 * but the entries in it are the same objects held in the config.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;

//海选ＬＵＲＫ
[System.Serializable]
[XmlRoot("PartyInfo")]
public class ApPartyInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("StringID")]
    public int StringID;
    //开始时间
    [XmlAttribute("StartDay")]
    public int StartDay;
    //截止时间
    [XmlAttribute("EndDay")]
    public int EndDay;
    //列表显示
    [XmlAttribute("RightDes1")]
    public int RightDes1;
    [XmlAttribute("RightDes2")]
    public int RightDes2;
    [XmlAttribute("RightDes3")]
    public int RightDes3;
    //是否是排名活动
    [XmlAttribute("bRanking")]
    public int bRanking;
    /// <summary>
    /// Each List tag is one reward tier with its own id and RewardState.
    /// </summary>
    [XmlElement("List")]
    public List<ApPartyReward> ApPartyReward = new List<ApPartyReward>();
    [XmlAttribute("HelpDesID")]
    public int HelpDesID;
    [XmlElement("GoList")]
    public List<ApPartyGoWay> ApPartyGoWay = new List<ApPartyGoWay>();







    /// <summary>
    /// Linear scan that returns the first GoList entry with this id, or null when none matches.
    /// </summary>
    public ApPartyGoWay GetApPartyGoWayByID(int id)
    {
        for (int i = 0; i < ApPartyGoWay.Count; i++)
        {
            if (ApPartyGoWay[i].id == id)
            {
                return ApPartyGoWay[i];

            }

        }

        return null;



    }


    //做活动开始时间内判定
    public bool GetOpenState(int dayNum)
    {
        // Only StartDay is compared, inclusively. With StartDay 3, day 2 gives false and day 3 or
        // later gives true; EndDay is not read here.
        return dayNum >= StartDay;

    }

    //根据ID更改领取状态
    public void UpdateRewardState(int id, int state)
    {

        // Every tier with a matching id is updated, so duplicate ids all change; an unknown id
        // changes nothing.
        for (int i = 0; i < ApPartyReward.Count; i++)
        {
            if (ApPartyReward[i].id == id)
            {
                ApPartyReward[i].RewardState = state;
            }
        }
    }






}

[System.Serializable]
[XmlRoot("List")]
public class ApPartyReward
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("Des")]
    public int Des;
    [XmlElement("Reward")]
    public List<ApPartyRewardList> ApPartyRewardList = new List<ApPartyRewardList>();

    /// <summary>
    /// Not mapped to an XML attribute. It starts at 0 and is changed at runtime through
    /// UpdateRewardState.
    /// </summary>
    public int RewardState = 0;


    /// <summary>
    /// Builds a new list on each read. Entries with Occ 0 are kept for everyone, and others only
    /// when Occ equals the main player's byOccupation. Example: Occ values 0, 2 and 3 with
    /// occupation 2 yield the first two entries.
    /// </summary>
    public List<ApPartyRewardList> GetRewardList
    {
        get
        {
            List<ApPartyRewardList> ApPartyRewardList1 = new List<ApPartyRewardList>();
            for (int i = 0; i < ApPartyRewardList.Count; i++)
            {
                if (ApPartyRewardList[i].Occ == 0)
                {
                    ApPartyRewardList1.Add(ApPartyRewardList[i]);
                }
                else
                {
                    if (ApPartyRewardList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    {
                        ApPartyRewardList1.Add(ApPartyRewardList[i]);
                    }
                }



            }

            return ApPartyRewardList1;

        }

    }



}

[System.Serializable]
[XmlRoot("Reward")]
public class ApPartyRewardList
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("Count")]
    public int Count;
    //职业限定   0代表没有职业限制
    [XmlAttribute("Occ")]
    public int Occ;


}


[System.Serializable]
[XmlRoot("GoList")]
public class ApPartyGoWay
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("name")]
    public int name;

    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    /// <summary>
    /// Defaults to an empty string, so an entry without spIcon still holds a non-null value.
    /// </summary>
    [XmlAttribute("spIcon")]
    public string spIcon = string.Empty;


}
















//法师在召唤大群精英怪
[System.Serializable]
[XmlRoot("ActiveElder")]
public class ActiveElderInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlElement("ElderInfo")]
    public List<AeElderInfo> AeElderInfoList = new List<AeElderInfo>();

    /// <summary>
    /// Returns the first ElderInfo with this id, or null.
    /// </summary>
    public AeElderInfo GetAeElderInfoByID(int id)
    {
        for (int i = 0; i < AeElderInfoList.Count; i++)
        {
            if (AeElderInfoList[i].id == id)
            {
                return AeElderInfoList[i];
            }
        }

        return null;

    }



}

[System.Serializable]
[XmlRoot("ElderInfo")]
public class AeElderInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("StringID")]
    public int StringID;
    [XmlElement("RewardSill")]
    public List<AeElderSkill> AeElderSkillList = new List<AeElderSkill>();
    [XmlAttribute("skillid")]
    public int skillid;
    [XmlAttribute("tipid")]
    public int tipid;
    [XmlElement("dist")]
    public List<AeElderDist> AeElderInfoList = new List<AeElderDist>();
    [XmlAttribute("lastid")]
    public int lastid;//用于结束击杀进度打开关闭用的

    /// <summary>
    /// Returns the skillid of the first RewardSill whose Occ equals the main player's byOccupation,
    /// or 0 when none matches. Unlike the reward views, there is no Occ 0 entry here that applies
    /// to every occupation.
    /// </summary>
    public int MySkillID
    {
        get
        {

            for (int i = 0; i < AeElderSkillList.Count; i++)
            {
                if (AeElderSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    return AeElderSkillList[i].skillid;
                }


            }

            return 0;

        }




    }



}

[System.Serializable]
[XmlRoot("RewardSill")]
public class AeElderSkill
{
    [XmlAttribute("Occ")]
    public int Occ;
    [XmlAttribute("skillid")]
    public int skillid;
}



[System.Serializable]
[XmlRoot("dist")]
public class AeElderDist
{
    [XmlAttribute("did")]
    public int did;
    [XmlAttribute("type")]
    public int type;
    [XmlAttribute("value")]
    public int value;
    [XmlAttribute("rewardcointype")]
    public int rewardcointype;
    [XmlAttribute("rewardnum")]
    public int rewardnum;
    [XmlAttribute("StringID")]
    public int StringID;
    [XmlElement("dreward")]
    public List<AeElderDistGoods> AeElderInfoList = new List<AeElderDistGoods>();


    /// <summary>
    /// Same occupation filter as GetRewardList, keyed on occlimit. A value of 0 keeps the goods for
    /// every occupation, and any other value keeps them only for the matching byOccupation; a new
    /// list is built on each read.
    /// </summary>
    public List<AeElderDistGoods> MyWardList
    {

        get
        {
            List<AeElderDistGoods> AeElderDistGoodsList1 = new List<AeElderDistGoods>();

            for (int i = 0; i < AeElderInfoList.Count; i++)
            {
                if (AeElderInfoList[i].occlimit == 0)
                {
                    AeElderDistGoodsList1.Add(AeElderInfoList[i]);
                }
                else
                {
                    if (AeElderInfoList[i].occlimit == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    {
                        AeElderDistGoodsList1.Add(AeElderInfoList[i]);
                    }
                }
            }

            return AeElderDistGoodsList1;

        }



    }


}

[System.Serializable]
[XmlRoot("dreward")]
public class AeElderDistGoods
{
    [XmlAttribute("goodsindex")]
    public int goodsindex;
    //职业限制用 0代表无个职业限制的物品
    [XmlAttribute("occlimit")]
    public int occlimit;








}
/// <summary>
/// 新手礼包
/// </summary>
[XmlRoot("Root")]
public class XMLBeginGift : ScriptableObject
{

    /// <summary>
    /// Initialized, so ModelInfo is non-null even before a Model element is read.
    /// </summary>
    [XmlElement("Model")]
    public BeginGiftModelInFo ModelInfo = new BeginGiftModelInFo();
    [XmlElement("Day")]
    public List<BGiftDayInfo> DayInfoList = new List<BGiftDayInfo>();

}

[System.Serializable]
[XmlRoot("Model")]
public class BeginGiftModelInFo
{
    [XmlAttribute("ID")]
    public int ModelID;
    [XmlAttribute("fScale")]
    public float ModelfScale;
}

[System.Serializable]
[XmlRoot("Day")]
public class BGiftDayInfo
{
    //第几天
    [XmlAttribute("DayID")]
    public int DayID;
    //最受欢迎物品栏位
    [XmlAttribute("BestGoodsID")]
    public int BestGoodsID;
    //最受欢迎物品是否为共享物品
    [XmlAttribute("Bocc")]
    public int Bocc;
    /// <summary>
    /// One GoodsList wrapper element per day holds the repeated Goods, and myGoodsInfo gives the
    /// player's view of them.
    /// </summary>
    [XmlElement("GoodsList")]
    public BeginGoodsList GoodsList = new BeginGoodsList();

}
//GoodsList
[System.Serializable]
[XmlRoot("GoodsList")]
public class BeginGoodsList
{
    [XmlElement("Goods")]
    public List<BeginGoodsInfo> GoodsInfo = new List<BeginGoodsInfo>();

    /// <summary>
    /// Occ 0 goods are included even without a main player. Goods tied to an occupation are skipped
    /// when MainPlayer is null, and otherwise kept only on an exact byOccupation match.
    /// </summary>
    public List<BeginGoodsInfo> myGoodsInfo
    {
        get
        {
            List<BeginGoodsInfo> goodsInfo = new List<BeginGoodsInfo>();
            for (int i = 0; i < this.GoodsInfo.Count; i++) {
                if (this.GoodsInfo[i].Occ == 0)
                {
                    goodsInfo.Add(this.GoodsInfo[i]);
                    continue;
                }
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null) {
                    continue;
                }
                if (this.GoodsInfo[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation) {
                    goodsInfo.Add(this.GoodsInfo[i]);
                }
            }
            return goodsInfo;
        }
    }

    /// <summary>
    /// Counts the goods tied to an occupation; Occ is a byte, so any nonzero value counts. Example:
    /// Occ 0, 1 and 2 gives 2.
    /// </summary>
    public int OccNum() {
        int a = 0;
        for (int i = 0; i < this.GoodsInfo.Count; i++) {
            if (this.GoodsInfo[i].Occ > 0) {
                a++;
            }
        }
        return a;
    }
}

[System.Serializable]
[XmlRoot("Goods")]
public class BeginGoodsInfo
{
    [XmlAttribute("name")]
    private string name;
    //物品ID
    [XmlAttribute("GoodsID")]
    public int GoodsID;
    //物品数量
    [XmlAttribute("GoodsNum")]
    public long GoodsNum;
    [XmlAttribute("Occ")]
    public byte Occ;

    //检查当前物品栏是否有职业限定
    private byte GetOccLook() {
        // Substitutes the player's occupation only for shared goods (Occ 0) when a main player
        // exists. Otherwise the stored Occ is returned, which is 0 for shared goods when there is
        // no player.
        if (Occ == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer != null) {
            return UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        }
        return Occ;
    }

}
/// <summary>
/// 魅力值
/// </summary>
[XmlRoot("Root")]
public class XMLCharmValueConfig : ScriptableObject
{
    [XmlElement("Info")]
    public List<CharmValueDataInfo> DateInfo = new List<CharmValueDataInfo>();

    /// <summary>
    /// Matches on the Type field rather than an ID field and returns the first hit, or null.
    /// </summary>
    public CharmValueDataInfo GetCharmValueByID(int ID)
    {
        for (int i = 0; i < this.DateInfo.Count; i++)
        {
            if (DateInfo[i].Type == ID)
            {
                return DateInfo[i];
            }
        }
        return null;
    }

}
[System.Serializable]
[XmlRoot("Info")]
public class CharmValueDataInfo
{
    //类型  0:送花、送巧克力等
    [XmlAttribute("Type")]
    public int Type;
    [XmlElement("Goods")]
    public List<ChValueDataInfoGood> GoodsDateInfo = new List<ChValueDataInfoGood>();

}

[System.Serializable]
[XmlRoot("Goods")]
public class ChValueDataInfoGood
{
    //序列
    [XmlAttribute("ID")]
    public int ID;
    //物品ID
    [XmlAttribute("GoodsID")]
    public int GoodsID;
    //描述ID
    [XmlAttribute("GoodsDesID")]
    public int GoodsDesID;
    //增加的魅力值
    [XmlAttribute("ValueChange")]
    public int ValueChange;
}
