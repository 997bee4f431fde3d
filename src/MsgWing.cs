// Messages of the wing window: the requests its tabs send (client to server) and the player's wing
// data and the answers (server to client). One group id (MessageDefine.MSGLOGIC_WING) with the
// sub-id in msgtype, like the first commit's groups.

#region Client to server

public class MSGC2S_WING : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_WING(byte type)
        : base((byte)MessageDefine.MSGLOGIC_WING)
    {
        msgtype = type;
    }
}

/// <summary>Makes (or advances) a wing by a recipe: the wing put in, and the equipment that raise the rate.</summary>
public class MSGC2S_WING_COMPOSE : MSGC2S_WING
{
    [Member(0)]
    public uint nListID;
    [Member(1)]
    public uint nWingID;
    [Member(2, "nEquipID")]
    public int num;
    [Member(3)]
    public uint[] nEquipID;

    public MSGC2S_WING_COMPOSE() : base(1) { }
}

/// <summary>Refines the worn wing.</summary>
public class MSGC2S_WING_EVOLUTION : MSGC2S_WING
{
    [Member(0)]
    public uint nWingID;

    public MSGC2S_WING_EVOLUTION() : base(2) { }
}

public class MSGC2S_WING_FEED_SOUL : MSGC2S_WING
{
    [Member(0)]
    public uint nSoulID;

    public MSGC2S_WING_FEED_SOUL() : base(3) { }
}

/// <summary>Raises the wing system's level with one of its goods.</summary>
public class MSGC2S_WING_SYSTEM_UPGRADE : MSGC2S_WING
{
    [Member(0)]
    public uint nStuffID;

    public MSGC2S_WING_SYSTEM_UPGRADE() : base(4) { }
}

/// <summary>Raises a JL line with one of its goods.</summary>
public class MSGC2S_WING_JL : MSGC2S_WING
{
    [Member(0)]
    public uint nListID;
    [Member(1)]
    public uint nStuffID;

    public MSGC2S_WING_JL() : base(5) { }
}

#endregion

#region Server to client

public class MSGS2C_WING : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_WING(byte type)
        : base((byte)MessageDefine.MSGLOGIC_WING)
    {
        msgtype = type;
    }
}

/// <summary>How often a wing soul has been fed.</summary>
public class WingSoulUse
{
    [Member(0)]
    public uint nSoulID;
    [Member(1)]
    public uint nUseNum;
}

/// <summary>The player's wing data: the system level and experience, the JL lines, the souls fed.</summary>
public class MSGS2C_WING_INFO : MSGS2C_WING
{
    [Member(0)]
    public uint nSystemLevel;
    [Member(1)]
    public uint nSystemExp;
    [Member(2, "jlList")]
    public int jlNum;
    [Member(3)]
    public ServerWingInfo[] jlList;
    [Member(4, "souls")]
    public int soulNum;
    [Member(5)]
    public WingSoulUse[] souls;

    public MSGS2C_WING_INFO() : base(1) { }
}

/// <summary>The refine values of one of the player's wings.</summary>
public class MSGS2C_WING_PROPERTY : MSGS2C_WING
{
    [Member(0)]
    public uint nWingID;
    [Member(1)]
    public int nHp;
    [Member(2)]
    public int nRaiseRate;

    public MSGS2C_WING_PROPERTY() : base(2) { }
}

/// <summary>The answer to a request of the wing window: its msgtype (1 compose ... 5 JL) and 1 for success.</summary>
public class MSGS2C_WING_RESULT : MSGS2C_WING
{
    [Member(0)]
    public byte byType;
    [Member(1)]
    public byte byResult;

    public MSGS2C_WING_RESULT() : base(3) { }
}

#endregion
