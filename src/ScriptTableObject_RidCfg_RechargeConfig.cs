/*
 * Holds the recharge catalogue read from XML: a list of channels, each with its RechargeInfo
 * items, plus month-card, first-recharge and first-recharge background settings. Every catalogue
 * lookup and update scans the channels in order and considers only those whose reType equals
 * BaseData.PlatformRechargeType. Within those channels it acts on the first matching item. Data
 * from the SDK and from server messages is written straight onto those same RechargeInfo objects:
 * the SDK tag, shown price and currency, visibility, daily cap and reward goods. Because
 * RechargeInfo is a class, lists returned earlier hold references and see these changes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("root")]
public class RechargeConfig : ScriptableObject
{
    [XmlAttribute("ShowRedTipID")]
    public int showRedTipID = 0;

    [XmlAttribute("ShowRedTip")]
    public string showRedTip = string.Empty;

    /// <summary>
    /// 充值列表
    /// </summary>
    [XmlElement("Channel")]
    public List<ChannelRechargeInfo> RechargeList = new List<ChannelRechargeInfo>();

    /// <summary>
    /// Starts as an empty MonthCardInfo, so MonthCardReward below has an object to call into until
    /// something replaces this field.
    /// </summary>
    [XmlElement("MonthCard")]
    public MonthCardInfo monthCard = new MonthCardInfo();

    [XmlElement("FirstRecharge")]
    public FirstRechargeInfo firstRecharge = new FirstRechargeInfo();

    /// <summary>
    /// 新增首充礼包的背景
    /// </summary>
    [XmlElement("FirstRechargeBg")]
    public FirstRechargeBg FirstRechargeBg = new FirstRechargeBg();

    /// <summary>
    /// 返回充值细列表
    /// </summary>
    /// <returns></returns>
    public List<RechargeInfo> GetRechargeList()
    {
        // Builds a new list on each call, keeping only the items the current player may see.
        // Changing the returned list does not change the catalogue, though the items inside it are
        // shared.
        List<RechargeInfo> retList = new List<RechargeInfo>(); ;
        // Reads the main player's level through the PlayerManager singleton, so a main player must
        // exist before this is called.
        int playerLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        //根据平台返回充值列表
        for (int i = 0; i < RechargeList.Count; i++)
        {
            // This is a plain equality test, so a channel with reType 0 is included only when the
            // platform value is itself 0.
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    // LevelLimit is inclusive: a level-20 player gets items with LevelLimit 20 but
                    // not those with 25.
                    if (playerLevel >= RechargeList[i].rechargeList[j].LevelLimit)//等级要求
                    {
                        // RechargeType defaults to 1, so only items configured above 1 can be
                        // dropped by the function check.
                        if (RechargeList[i].rechargeList[j].RechargeType > 1 && !DataManager.AppConfig.FunctionCanUse(34)) continue;//是否打开聚宝功能

                        // An item appears if its AlwaysShow attribute is 1 or if
                        // SetGameZGRechargeInfo has flagged it. Any other item stays hidden even
                        // when it passes the level check.
                        if (RechargeList[i].rechargeList[j].bAlwaysShow == 1 || RechargeList[i].rechargeList[j].bShowInList)
                        {
                            retList.Add(RechargeList[i].rechargeList[j]);
                        }
                    }
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// 返回充值列表
    /// </summary>
    /// <returns></returns>
    public List<RechargeInfo> GetAllRechargeList()
    {
        // Uses the same platform filter as GetRechargeList but applies no level, function or
        // visibility checks, so hidden items are returned too.
        List<RechargeInfo> retList = new List<RechargeInfo>(); ;
        //根据平台返回充值列表
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    retList.Add(RechargeList[i].rechargeList[j]);
                }
            }
        }

        return retList;
    }

    /// <summary>
    /// 通过产品ID返回充值信息
    /// </summary>
    /// <returns></returns>
    public RechargeInfo GetGameRechargeInfo(string productID)
    {
        // Matches productName with string.Equals, which is an ordinal, case-sensitive comparison,
        // and returns the first match or null.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        return RechargeList[i].rechargeList[j];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 通过服务器中产品ID返回充值信息  
    /// </summary>
    /// <returns></returns>
    public RechargeInfo GetGameRechargeInfoByID(int reID)
    {
        // Same search, keyed on the numeric ProductID from the productId attribute.
        // SetGameZGRechargeInfo matches server messages on this same key.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].ProductID == reID)
                    {
                        return RechargeList[i].rechargeList[j];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 搜索无限充的ID
    /// </summary>
    /// <param name="gem">无限充材料的钻数数</param>
    /// <returns></returns>
    public string GetProductNameByGem(int gem)
    {
        // Returns the productName of the first platform item whose GemNum equals gem exactly. With
        // no match the result is string.Empty rather than null, so callers must test for an empty
        // name.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].GemNum == gem)
                    {
                        return RechargeList[i].rechargeList[j].productName;
                    }
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// 通过产品ID返回SDK标志
    /// </summary>
    /// <returns></returns>
    public int GetGameRechargeSDKBuyTag(string productID)
    {
        // Returns -1 when no item matches, which is also the value SDKBuyTag holds before anything
        // sets it, so a missing product and an untouched tag look the same.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        return RechargeList[i].rechargeList[j].SDKBuyTag;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 通过产品ID设置SDK标志
    /// </summary>
    /// <returns></returns>
    public void SetGameRechargeSDKBuyTag(string productID, int Tag)
    {
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        // Only the first matching item is updated; an unknown productID changes
                        // nothing and reports nothing.
                        RechargeList[i].rechargeList[j].SDKBuyTag = Tag;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 通过产品ID设置SDK返回的价格
    /// </summary>
    /// <returns></returns>
    public void SetGameRechargeCurrency(string productID, string CurrencySymbol, float CurrencyPrice)
    {
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        RechargeList[i].rechargeList[j].currencytype = CurrencySymbol;
                        // Goes through the showPrice setter into _ShowPrice. A CurrencyPrice at or
                        // below Mathf.Epsilon makes showPrice fall back to the configured price,
                        // while currencytype is still replaced.
                        RechargeList[i].rechargeList[j].showPrice = CurrencyPrice;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化返利值
    /// </summary>
    public void ClearGameZGRechargeInfo()
    {
        // Reverses what SetGameZGRechargeInfo applies, but only for items whose AlwaysShow is 0.
        // Other items keep their reward goods, and every item keeps its DayMaxBuyNum.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].bAlwaysShow == 0)
                    {
                        RechargeList[i].rechargeList[j].bShowInList = false;
                        RechargeList[i].rechargeList[j].rgi.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 给充值充入返利信息
    /// </summary>
    /// <param name="zgMsg"></param>
    public void SetGameZGRechargeInfo(MSGS2C_MC_REALMONEYBUY_INFO zgMsg)
    {
        // Finds the first platform item whose ProductID equals zgMsg.productId and makes it
        // visible to GetRechargeList. It then copies the message's maxcount into DayMaxBuyNum and
        // rebuilds the reward goods. A message for a product not in the catalogue is ignored.
        for (int i = 0; i < RechargeList.Count; i++)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].ProductID == zgMsg.productId)
                    {
                        RechargeList[i].rechargeList[j].bShowInList = true;
                        RechargeList[i].rechargeList[j].DayMaxBuyNum = zgMsg.maxcount;

                        // Cleared first so that a repeated message for the same product replaces
                        // the rewards instead of appending to them.
                        RechargeList[i].rechargeList[j].rgi.Clear();
                        for (int k = 0; k < zgMsg.rewardgood.Length; k++)
                        {
                            // Only entries with both gIndex and num above 0 are kept: (0, 5) and
                            // (1001, 0) are dropped, while (1001, 3) is added.
                            if (zgMsg.rewardgood[k].gIndex > 0 && zgMsg.rewardgood[k].num > 0)
                            {
                                RechargeList[i].rechargeList[j].rgi.Add(zgMsg.rewardgood[k]);
                            }
                        }
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Delegates to monthCard, which returns the coupon amount for the given day or 0 when that day
    /// has no entry.
    /// </summary>
    public int MonthCardReward(int day)
    {
        return monthCard.MonthCardReward(day);
    }
}

/// <summary>
/// 充值信息列表
/// </summary>
[Serializable]
public class ChannelRechargeInfo
{
    /// <summary>
    /// 0:all  1 IOS  2 android
    /// </summary>
    [XmlAttribute("reType")]
    public int reType;

    /// <summary>
    /// Each recharge element under a Channel becomes one RechargeInfo in this list.
    /// </summary>
    [XmlElement("recharge")]
    public List<RechargeInfo> rechargeList = new List<RechargeInfo>();
}

/// <summary>
/// 单个充值信息
/// </summary>
[Serializable]
[XmlRoot("recharge")]
public class RechargeInfo
{
    /// <summary>
    /// 增加得多不一定得显示在list，也可能因为返利得显示
    /// </summary>
    public bool bShowInList;

    /// <summary>
    /// 显示红点 Boolean 1/0
    /// </summary>
    [XmlAttribute("bShowRed")]
    public byte bShowRed;

    /// <summary>
    /// 商品name
    /// </summary>
    [XmlAttribute("productName")]
    public string productName;

    /// <summary>
    /// 商品描述，用于服务器传给sdk的透传参数
    /// </summary>
    [XmlAttribute("productDesc")]
    public int productDesc;

    /// <summary>
    /// 商品显示 Name
    /// </summary>
    [XmlAttribute("productShowName")]
    public string productShowName;

    /// <summary>
    /// 商品显示描述
    /// </summary>
    [XmlAttribute("productShowDesc")]
    public string productShowDesc;

    /// <summary>
    /// 提示ID1
    /// </summary>
    [XmlAttribute("tipStringID1")]
    public int tipStringID1;

    /// <summary>
    /// 提示ID2
    /// </summary>
    [XmlAttribute("tipStringID2")]
    public int tipStringID2;

    /// <summary>
    /// 提示ID3
    /// </summary>
    [XmlAttribute("tipStringID3")]
    public int tipStringID3;

    /// <summary>
    /// 显示标记  int  1是W  2是M
    /// </summary>
    [XmlAttribute("productWandM")]
    public int productWandM;

    /// <summary>
    /// 首冲双倍数字
    /// </summary>
    [XmlAttribute("firstgem")]
    public int firstgem;

    /// <summary>
    /// 充值价格
    /// </summary>
    [XmlAttribute("price")]
    public float price;

    /// <summary>
    /// 充值类型   (UMpay是3  (原来是小额支付) )  区分充值类型字段
    /// </summary>
    [XmlAttribute("RechargeType")]
    public int RechargeType = 1;

    /// <summary>
    /// 跳转充值界面标志
    /// </summary>
    [XmlAttribute("GoToThirdRechargeWeb")]
    public byte GoToThirdRechargeWeb;

    /// <summary>
    /// 等级限制
    /// </summary>
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;

    /// <summary>
    /// Logo图标名
    /// </summary>
    [XmlAttribute("LogoIconName")]
    public string LogoIconName;

    /// <summary>
    /// SDK返回标志,初始化为-1，有价格返回,或者预约价格返回时，值根据返回的产品ID的返利值置（0>=是否为NEW,0<不为NEW）
    /// </summary>
    public int SDKBuyTag = -1;

    /// <summary>
    /// SDK返回的价格
    /// </summary>
    float _ShowPrice = 0;


    /// <summary>
    /// GM以后这个是默认顺序  跟排版那个没得关系！！
    /// 
    /// 顺序标记
    /// </summary>
    [XmlAttribute("gemNum")]
    public int GemNum;

    /// <summary>
    /// (SDK返回，Gm写入)	显示价格货币符号
    /// </summary>
    [XmlAttribute("currencytype")]
    public string currencytype;

    /// <summary>
    /// 非0 卡充直购 直接证充值卡类型
    /// </summary>
    [XmlAttribute("cardID")]
    public int cardID;

    /// <summary>
    /// 非匹配小额  充值小图标（充值界面分类图标）
    /// </summary>
    [XmlAttribute("icon")]
    public string icon;

    /// <summary>
    /// 服务器中的产品ID
    /// </summary>
    [XmlAttribute("productId")]
    public int ProductID;

    /// <summary>
    /// 大图标(充值琰晶碎片图标)   界面充值图标放大
    /// </summary>
    [XmlAttribute("iconScale")]
    public int iconScale;

    /// <summary>
    /// 充值卡图标
    /// </summary>
    [XmlAttribute("cardicon")]
    public string cardicon;

    /// <summary>
    /// 双倍类型
    /// </summary>
    [XmlAttribute("FirstDoubleScript")]
    public string FirstDoubleScript;

    /// <summary>
    /// 判断日最大购买次数是否为0 0表示不显示
    /// </summary>
    [XmlAttribute("DayMaxBuyNum")]
    public int DayMaxBuyNum;

    /// <summary>
    /// 显示折扣文字			
    /// </summary>
    [XmlAttribute("BuyScript")]
    public string BuyScript;

    /// <summary>
    /// 赠送神珊瑚数额   购买额外赠送星魂礼券的数量
    /// </summary>
    [XmlAttribute("free")]
    public int free;

    /// <summary>
    /// 独家购买			
    /// </summary>
    [XmlAttribute("excoupons")]
    public int excoupons;

    //月卡
    [XmlAttribute("AlwaysShow")]
    public byte bAlwaysShow;


    /// <summary>
    /// Filled from recGood XML elements at load time. At run time ClearGameZGRechargeInfo and
    /// SetGameZGRechargeInfo replace its contents.
    /// </summary>
    [XmlElement("recGood")]
    public List<RechargeGoodI> rgi = new List<RechargeGoodI>();

    /// <summary>
    /// 価格，有sdk时，是SDK给出的
    /// </summary>
    public float showPrice
    {
        // Values below Mathf.Epsilon count as unset. With _ShowPrice at 0 and price 6 this returns
        // 6; after the SDK sets 0.99 it returns 0.99.
        get
        {
            if (_ShowPrice < Mathf.Epsilon)
            {
                return price;
            }
            else
            {
                return _ShowPrice;
            }
        }
        set
        {
            _ShowPrice = value;
        }
    }
}

/// <summary>
/// Instances come both from recGood XML elements and from the rewardgood array that
/// SetGameZGRechargeInfo copies into rgi.
/// </summary>
[Serializable]
public class RechargeGoodI
{
    [Member(0)]
    [XmlAttribute("gIndex")]
    public int gIndex;

    [Member(1)]
    [XmlAttribute("num")]
    public int num;
}


/// <summary>
/// 月卡相关信息
/// </summary>
[Serializable]
[XmlRoot("MonthCard")]
public class MonthCardInfo
{
    /// <summary>
    /// 支持的每周结尾数字
    /// </summary>
    [XmlAttribute("weekScript")]
    public string weekScript;

    /// <summary>
    /// 支持的每月结尾数字
    /// </summary>
    [XmlAttribute("monthScript")]
    public string monthScript;

    /// <summary>
    /// 月卡消耗的钻数
    /// </summary>
    [XmlAttribute("GemCost")]
    public int GemCost;

    [XmlElement("MonthCI")]
    public List<MonthCardReward> mcr = new List<MonthCardReward>();

    /// <summary>
    /// 月卡领奖追加的优惠券
    /// </summary>
    /// <param name="day">当前天数</param>
    /// <returns></returns>
    public int MonthCardReward(int day)
    {
        // Linear scan in list order where the first entry with an equal day wins, so a duplicated
        // day uses the earlier Coupon. For example, day 7 with no entry returns 0.
        for (int i = 0; i < mcr.Count; i++)
        {
            if (mcr[i].day == day)
            {
                return mcr[i].Coupon;
            }
        }
        return 0;
    }
}

[Serializable]
public class MonthCardReward
{
    [XmlAttribute("day")]
    public int day;

    [XmlAttribute("Coupon")]
    public int Coupon;
}

[Serializable]
[XmlRoot("FirstRechargeBg")]
public class FirstRechargeBg
{
    /// <summary>
    /// 改变背景的值
    /// </summary>
    [XmlAttribute("Change_Value")]
    public uint Change_Value;

    /// <summary>
    /// 首充背景改变前的背景图片url相对路径
    /// </summary>
    [XmlAttribute("First_TexBg")]
    public string First_TexBg;

    /// <summary>
    /// 首充背景改变后的背景图片url相对路径
    /// </summary>
    [XmlAttribute("Second_TexBg")]
    public string Second_TexBg;

}
