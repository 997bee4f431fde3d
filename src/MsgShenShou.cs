// The divine creatures' (shen shou, "MA") messages, built like the code's own: a group base class carrying
// the id from MessageDefine and msgtype for the sub-id, fields in wire order.

/// <summary>The divine creatures' requests (group MSGLOGIC_SHENSHOU).</summary>
public class MSGC2S_MA : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MA(byte type)
        : base((byte)MessageDefine.MSGLOGIC_SHENSHOU)
    {
        msgtype = type;
    }
}

/// <summary>Sells a creature equipment piece of the bag.</summary>
public class MSGC2S_MA_SELL_GOODS : MSGC2S_MA
{
    [Member(0)]
    public uint nID;

    public MSGC2S_MA_SELL_GOODS() : base(1) { }
}

/// <summary>Puts a piece (by its id) on a creature at its position.</summary>
public class MSGC2S_MA_EQUIP_UP : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;
    [Member(1)]
    public int nPos;
    [Member(2)]
    public uint nGoodsIndex;

    public MSGC2S_MA_EQUIP_UP() : base(2) { }
}

/// <summary>Takes the piece at a position off a creature.</summary>
public class MSGC2S_MA_EQUIP_DOWN : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;
    [Member(1)]
    public int nPos;

    public MSGC2S_MA_EQUIP_DOWN() : base(3) { }
}

/// <summary>The divine creatures' answers (group MSGLOGIC_SHENSHOU).</summary>
public class MSGS2C_MA : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_MA(byte type)
        : base((byte)MessageDefine.MSGLOGIC_SHENSHOU)
    {
        msgtype = type;
    }
}

/// <summary>A property a piece rolled (its extra properties).</summary>
public class MAEquipProData
{
    [Member(0)]
    public int nType;
    [Member(1)]
    public int nValue;
}

/// <summary>A creature equipment piece: its id and goods index, intensify level, grade and position, the creature wearing it (0: the bag) and its rolled properties.</summary>
public class MAEquipData
{
    [Member(0)]
    public uint nID;
    [Member(1)]
    public uint nGoodsIndex;
    [Member(2)]
    public uint nIntensify;
    [Member(3)]
    public int nGrade;
    [Member(4)]
    public int nPos;
    [Member(5)]
    public uint nMAID;
    [Member(6, "pros")]
    public int proNum;
    [Member(7)]
    public MAEquipProData[] pros;
}

/// <summary>A creature: its id and whether it assists the player.</summary>
public class MAData
{
    [Member(0)]
    public uint nMAID;
    [Member(1)]
    public byte bAssist;
}

/// <summary>The player's creatures and their equipment pieces, worn and in the bag. It replaces all of them.</summary>
public class MSGS2C_MA_INFO : MSGS2C_MA
{
    [Member(0, "creatures")]
    public int maNum;
    [Member(1)]
    public MAData[] creatures;
    [Member(2, "equips")]
    public int equipNum;
    [Member(3)]
    public MAEquipData[] equips;

    public MSGS2C_MA_INFO() : base(1) { }
}
