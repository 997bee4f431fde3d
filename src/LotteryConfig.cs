using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The prize draw's config (data/config/LotteryConfig.xml): a pool's board at each level from which
/// it opens, its cost goods (one draw, ten draws, what one missing goods costs in gems), its prizes
/// by place on the board; and the shop tags (data/config/ShopTagConfig.xml).
/// </summary>
[XmlRoot("Root")]
public class LotteryConfig
{
    [XmlElement("Lottery")]
    public List<Lottery_NewBase> list = new List<Lottery_NewBase>();
}

/// <summary>One pool's board at a level (the player's level from which it can be chosen).</summary>
public class Lottery_NewBase
{
    [XmlAttribute("Type")] public byte type;
    [XmlAttribute("Level")] public int level;
    [XmlAttribute("CostGoods")] public int costGoodsIndex;
    [XmlAttribute("CostNum")] public int costGoodsNum;
    [XmlAttribute("CostTenNum")] public int costGoodsTenNum;
    [XmlAttribute("GoodsGem")] public int oneGoodsEqualGem;
    [XmlElement("Item")] public List<LotteryItem> list = new List<LotteryItem>();
}

/// <summary>A prize on the board: its place, goods and count; tag marks a rare one (the end effect), effectID its light.</summary>
public class LotteryItem
{
    [XmlAttribute("Pos")] public int position;
    [XmlAttribute("Goods")] public int goodsIndex;
    [XmlAttribute("Num")] public int num = 1;
    [XmlAttribute("Tag")] public int tag;
    [XmlAttribute("Effect")] public int effectID;
}

/// <summary>A prize won, as the result slots show it.</summary>
public class LotteryReward
{
    public int goodsIndex;
    public int num;
    public int effectID;
}

/// <summary>What a draw costs against what the player holds (UILottery.CheckCost).</summary>
public class LotteryTipData
{
    public bool isEnough;
    public string costGoodsName;
    public int costGoodsNeed;
    public int GemNeed;
}

[XmlRoot("Root")]
public class ShopTagConfig
{
    [XmlElement("Tag")]
    public List<MyShopTagF> list = new List<MyShopTagF>();
}

/// <summary>A shop tab: its shop and name, and its sub-tabs (each a shop of its own).</summary>
public class MyShopTagF
{
    [XmlAttribute("ShopID")] public int shopID;
    [XmlAttribute("Name")] public int TagNameIndex;
    [XmlElement("Sub")] public List<MyShopTagS> mShopTagS = new List<MyShopTagS>();
}

public class MyShopTagS
{
    [XmlAttribute("Index")] public int index;
    [XmlAttribute("ShopID")] public int shopID;
    [XmlAttribute("Name")] public int TagNameIndex;
}
