using System.Collections.Generic;

// The auction's requests and answers, in the auction group (MSGCLIENTTOSERVER_AUCTION, whose
// sub-id 1 is MSGC2S_PERSONALAUCTIONCOUNT of MsgUI.cs); the answers carry the same group number.

/// <summary>One goods on sale: its goods, the price of the lot, the seconds left and the seller.</summary>
public class AuctionInfo
{
    [Member(0)]
    public uint auctionid;
    [Member(1)]
    public GoodsInfo goodsInfo;
    [Member(2)]
    public int TagMaxPrice;
    [Member(3)]
    public uint lefttime;
    [Member(4)]
    public uint strSellerId;

    Goods _goods;

    public Goods goods
    {
        get { return _goods ?? (_goods = new Goods(goodsInfo ?? new GoodsInfo())); }
    }

    /// <summary>The price of one.</summary>
    public float unitPrice
    {
        get { return goods.Amount > 0 ? (float)TagMaxPrice / goods.Amount : TagMaxPrice; }
    }
}

/// <summary>One line of the auction log: a goods bought or sold, its price, tax and time.</summary>
public class AuctionLogInfo
{
    [Member(0)]
    public int nGoodIndex;
    [Member(1)]
    public int nGoodCount;
    [Member(2)]
    public int nCoinNum;
    [Member(3)]
    public int nTax;
    /// <summary>Server second of the deal.</summary>
    [Member(4)]
    public uint nLogTime;
    /// <summary>0 sold (money in), 1 bought (money out).</summary>
    [Member(5)]
    public int nType;
}

/// <summary>The confirm of the auction's tip: the goods, count, price, sale time and listing.</summary>
public delegate void AuctionHandler(Goods goods, int num, int price, int time, uint auctionid);

public class MSGC2S_AUCTION : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_AUCTION(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_AUCTION)
    {
        msgtype = type;
    }
}

/// <summary>Asks for my goods on sale.</summary>
public class MSGC2S_PERSONALAUCTION : MSGC2S_AUCTION
{
    public MSGC2S_PERSONALAUCTION() : base(2) { }
}

/// <summary>Asks for the log of my deals.</summary>
public class MSGC2S_LOGAUCTION : MSGC2S_AUCTION
{
    public MSGC2S_LOGAUCTION() : base(3) { }
}

/// <summary>Asks for the goods on sale of a buy type (-1 all).</summary>
public class MSGC2S_QUESTAUCTION : MSGC2S_AUCTION
{
    [Member(0)]
    public int nType;

    public MSGC2S_QUESTAUCTION() : base(4) { }
}

/// <summary>Buys a listing.</summary>
public class MSGC2S_BUYAUCTION : MSGC2S_AUCTION
{
    [Member(0)]
    public uint auctionid;

    public MSGC2S_BUYAUCTION() : base(5) { }
}

/// <summary>Puts a goods of the bag on sale: count, price of the lot and the sale time (hours).</summary>
public class MSGC2S_SELLAUCTION : MSGC2S_AUCTION
{
    [Member(0)]
    public uint nGoodsID;
    [Member(1)]
    public int nCount;
    [Member(2)]
    public int nPrice;
    [Member(3)]
    public int nTime;

    public MSGC2S_SELLAUCTION() : base(6) { }
}

/// <summary>Takes one of my listings off sale.</summary>
public class MSGC2S_CANCELAUCTION : MSGC2S_AUCTION
{
    [Member(0)]
    public uint auctionid;

    public MSGC2S_CANCELAUCTION() : base(7) { }
}

public class MSGS2C_AUCTION : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_AUCTION() : this(0) { }

    public MSGS2C_AUCTION(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_AUCTION)
    {
        msgtype = type;
    }
}

/// <summary>How many goods I have on sale and how many I may.</summary>
public class MSGS2C_PERSONALAUCTIONCOUNT : MSGS2C_AUCTION
{
    [Member(0)]
    public int nCount;
    [Member(1)]
    public int nMaxCount;

    public MSGS2C_PERSONALAUCTIONCOUNT() : base(1) { }
}

/// <summary>My goods on sale.</summary>
public class MSGS2C_PERSONALAUCTION : MSGS2C_AUCTION
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public AuctionInfo[] data;

    public MSGS2C_PERSONALAUCTION() : base(2) { }
}

/// <summary>The log of my deals.</summary>
public class MSGS2C_LOGAUCTION : MSGS2C_AUCTION
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public AuctionLogInfo[] data;

    public MSGS2C_LOGAUCTION() : base(3) { }
}

/// <summary>The goods on sale of the buy type asked for.</summary>
public class MSGS2C_QUESTAUCTION : MSGS2C_AUCTION
{
    [Member(0)]
    public int nType;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public AuctionInfo[] data;

    public MSGS2C_QUESTAUCTION() : base(4) { }
}

/// <summary>A listing is gone (bought or taken off).</summary>
public class MSGS2C_BUYAUCTION : MSGS2C_AUCTION
{
    [Member(0)]
    public uint auctionid;

    public MSGS2C_BUYAUCTION() : base(5) { }
}
