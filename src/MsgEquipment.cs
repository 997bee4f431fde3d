// The equipment screens' messages, built like the code's own: fields in wire order, a group base class
// carrying the id from MessageDefine and msgtype for the sub-id.

/// <summary>The equipment answers (group MSGSERVERTOCLIENT_EQUIP).</summary>
public class MSGS2C_EQUIP_BASE : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_EQUIP_BASE() : this(0) { }

    public MSGS2C_EQUIP_BASE(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_EQUIP)
    {
        msgtype = type;
    }
}

/// <summary>
/// The upgrade of a worn piece: its id, its upgrade level, the next level's success rate (percent), the
/// money it costs and the material (goods index, count); the equipment window's upgrade tab shows it.
/// </summary>
public class MSGS2C_UPGRADEINFO : MSGS2C_EQUIP_BASE
{
    [Member(0)]
    public uint nGoodsID;
    [Member(1)]
    public int nLevel;
    [Member(2)]
    public int nRate;
    [Member(3)]
    public int nMoney;
    [Member(4)]
    public int nNeedIndex;
    [Member(5)]
    public int nNeedNum;

    public MSGS2C_UPGRADEINFO() : base(1) { }
}

/// <summary>The answer to a foundry compose (MSGC2S_MISC_EQUIP_FOUNDRY): byResult 1 made, 0 failed.</summary>
public class MSGS2C_EQUIP_FOUNDRY : MSGS2C_EQUIP_BASE
{
    [Member(0)]
    public byte byResult;

    public MSGS2C_EQUIP_FOUNDRY() : base(2) { }
}

/// <summary>Splits an equipment piece of the bag into what UIUnrealColor previews.</summary>
public class MSGC2S_EQUIP_SPLIT : MSGC2S_MISC
{
    [Member(0)]
    public uint nGoodsID;

    public MSGC2S_EQUIP_SPLIT() : base(160) { }
}

/// <summary>Composes a foundry recipe's result from the pieces put in and the chosen rate material (0: none).</summary>
public class MSGC2S_MISC_EQUIP_FOUNDRY : MSGC2S_MISC
{
    [Member(0, "nEquipID")]
    public uint num;
    [Member(1)]
    public uint[] nEquipID;
    [Member(2)]
    public uint resultItemID;
    [Member(3)]
    public uint nMaterialIndex;

    public MSGC2S_MISC_EQUIP_FOUNDRY() : base(161) { }
}
