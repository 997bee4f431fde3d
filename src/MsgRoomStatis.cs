// The dungeon room's result, built like the code's own: fields in wire order, the id from MessageDefine.

/// <summary>A goods reward of a finished room.</summary>
public class RoomRewardGood
{
    [Member(0)]
    public int nRewardGoodIndex;
    [Member(1)]
    public int nRewardGoodCount;
}

/// <summary>
/// A dungeon room finished: the room (index), won (ucRet 1) or lost, the elder and map it unlocks,
/// the score (ucStageid, a ScoreType), the time taken (seconds), monsters killed, experience (and
/// the best before), rating experience, gold, souls, kill essence and up to six goods.
/// </summary>
public class MSGS2C_ROOMSTATISINFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nRoomIndex;
    [Member(1)]
    public byte ucRet;
    [Member(2)]
    public uint nElderidunlock;
    [Member(3)]
    public byte ucStageid;
    [Member(4)]
    public uint nCrossTime;
    [Member(5)]
    public int nKillMonsterCount;
    [Member(6)]
    public long nRewardPlayerExp;
    [Member(7)]
    public long nHighPlayerExp;
    [Member(8)]
    public long nRewardPlayerPJExp;
    [Member(9)]
    public long nRewardPlayerGold;
    [Member(10)]
    public uint nMapidunlock;
    [Member(11)]
    public long nRewardPlayerSoul;
    [Member(12)]
    public long nspecgold;
    [Member(13, "data")]
    public int num;
    [Member(14)]
    public RoomRewardGood[] data = new RoomRewardGood[0];
    /// <summary>A room with cards: the seconds of the first pick, the paid picks and the reveal, and the price of each further card (the first is free).</summary>
    [Member(15, 3)]
    public uint[] stageTime = new uint[3];
    [Member(16, "moneyCost")]
    public int costNum;
    [Member(17)]
    public MoneyCost[] moneyCost = new MoneyCost[0];

    public MSGS2C_ROOMSTATISINFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ROOMSTATISINFO)
    {
    }
}

/// <summary>A card the player opened: its position (1 to 4), goods, and how many cards are open now.</summary>
public class MSGS2C_ROOMSTATISSELECT : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte ucPos;
    [Member(1)]
    public uint nGoodsIndex;
    [Member(2)]
    public uint nGoodsNumber;
    [Member(3)]
    public int count;

    public MSGS2C_ROOMSTATISSELECT()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ROOMSTATISSELECT)
    {
    }
}

/// <summary>A card of the reveal: its position (1 to 4) and goods.</summary>
public class RoomCardGood
{
    [Member(0)]
    public uint nPos;
    [Member(1)]
    public uint nGoodsIndex;
    [Member(2)]
    public uint nNumber;
}

/// <summary>The picking is over: every card's goods.</summary>
public class MSGS2C_ROOMSTATISS_ALLGOODS : MSGS2C_BASEMSG
{
    [Member(0, "rewards")]
    public int num;
    [Member(1)]
    public RoomCardGood[] rewards = new RoomCardGood[0];

    public MSGS2C_ROOMSTATISS_ALLGOODS()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ROOMSTATISS_ALLGOODS)
    {
    }
}

/// <summary>Opens the card at a position (1 to 4); after the first, each costs its price.</summary>
public class MSGC2S_ROOMSTATISSELECT : MSGC2S_MISC
{
    [Member(0)]
    public int nPos;

    public MSGC2S_ROOMSTATISSELECT() : base(200) { }
}

/// <summary>The paid picks' time ran out: asks for the reveal.</summary>
public class MSGC2S_ROOMSTATISQUERY : MSGC2S_MISC
{
    public MSGC2S_ROOMSTATISQUERY() : base(201) { }
}
