// The prize draw and shop messages, built like the code's own: fields in wire order, a group base
// class carrying the id from MessageDefine and msgtype for the sub-id.

/// <summary>Draws from a pool (type of eItemLotteryType) at a board level: consflag 0 once, 1 ten times.</summary>
public class MSGC2S_MISC_LOTTERY : MSGC2S_MISC
{
    [Member(0)]
    public byte type;
    [Member(1)]
    public byte consflag;
    [Member(2)]
    public int level;

    public MSGC2S_MISC_LOTTERY() : base(120) { }
}

/// <summary>Asks for the draw record.</summary>
public class MSGC2S_MISC_LOTTERY_RECORD : MSGC2S_MISC
{
    public MSGC2S_MISC_LOTTERY_RECORD() : base(121) { }
}

/// <summary>Asks to open a shop; the server answers with its goods (MSGS2C_SHOPOPEN).</summary>
public class MSGC2S_SHOPOPEN : MSGC2S_MISC
{
    [Member(0)]
    public int nShopID;

    public MSGC2S_SHOPOPEN() : base(122) { }
}

/// <summary>Buys nNum times one listing (list index and goods index) of a shop.</summary>
public class MSGC2S_SHOPBUY : MSGC2S_MISC
{
    [Member(0)]
    public int nShopID;
    [Member(1)]
    public byte lIdx;
    [Member(2)]
    public uint dwGoodsIndex;
    [Member(3)]
    public int nNum;

    public MSGC2S_SHOPBUY() : base(123) { }
}

/// <summary>The prize draw answers.</summary>
public class MSGS2C_LOTTERY : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_LOTTERY(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_LOTTERY)
    {
        msgtype = type;
    }
}

/// <summary>One prize of a draw: its place on the board and its goods.</summary>
public class LotteryReward_S2C
{
    [Member(0)]
    public int nPosition;
    [Member(1)]
    public int nGoodsIndex;
}

/// <summary>
/// A draw's prizes (ntype is the pool, eItemLotteryType), the pool's new lottery value and the
/// points it gave (nCredit; nRuneSigil the totem pool's pieces).
/// </summary>
public class MSGS2C_MISC_LOTTERY : MSGS2C_LOTTERY
{
    [Member(0)]
    public int ntype;
    [Member(1)]
    public int nCredit;
    [Member(2)]
    public int nRuneSigil;
    [Member(3)]
    public int nLotteryValue;
    [Member(4, "data")]
    public int num;
    [Member(5)]
    public LotteryReward_S2C[] data;

    public MSGS2C_MISC_LOTTERY() : base(1) { }
}

/// <summary>One line of the draw record: who drew which goods, how many.</summary>
public class LotteryRecord
{
    [Member(0, 32)]
    public string szName;
    [Member(1)]
    public int nGoodsIndex;
    [Member(2)]
    public int nNum;
}

public class MSGS2C_MISC_LOTTERY_RECORD : MSGS2C_LOTTERY
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public LotteryRecord[] data;

    public MSGS2C_MISC_LOTTERY_RECORD() : base(2) { }
}

public class TotemLoResult
{
    [Member(0)]
    public int nPosition;
    [Member(1)]
    public int nGoodsIndex;
}

public class MSGS2C_TOTEM_LOTTERY : MSGS2C_LOTTERY
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public TotemLoResult[] data;

    public MSGS2C_TOTEM_LOTTERY() : base(3) { }
}

/// <summary>
/// One listing of a shop: its list index, goods, how many a purchase gives (buyNum), price and its
/// money kind (lPriceType, EMoneyList), stock (nNum: 0 sold out, below 0 unlimited), the arena rank
/// it needs (0 none), bound or not and the trade shop level it needs.
/// </summary>
public class ShopGoods
{
    [Member(0)]
    public byte lIdx;
    [Member(1)]
    public uint dwGoodsIndex;
    [Member(2)]
    public int buyNum;
    [Member(3)]
    public int lPriceType;
    [Member(4)]
    public uint dwPrice;
    [Member(5)]
    public int nNum;
    [Member(6)]
    public int nArenaRank;
    [Member(7)]
    public byte bBind;
    [Member(8)]
    public int TradeShopLevel;
}

public class MSGS2C_SHOP : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_SHOP(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SHOP)
    {
        msgtype = type;
    }
}

/// <summary>A shop's listings, the answer to MSGC2S_SHOPOPEN: the shop window opens on it.</summary>
public class MSGS2C_SHOPOPEN : MSGS2C_SHOP
{
    [Member(0)]
    public int nShopID;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public ShopGoods[] data;

    public MSGS2C_SHOPOPEN() : base(1) { }
}

/// <summary>A listing's new stock after a purchase.</summary>
public class MSGS2C_SHOPBUY : MSGS2C_SHOP
{
    [Member(0)]
    public byte lIdx;
    [Member(1)]
    public uint dwGoodsIndex;
    [Member(2)]
    public int nNum;

    public MSGS2C_SHOPBUY() : base(2) { }
}
