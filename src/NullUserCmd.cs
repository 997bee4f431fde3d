/// <summary>
/// The header of every message: the command group and, inside it, the message id.
/// </summary>
public class NullUserCmd
{
    /// <summary>
    /// The two values byCmd takes: the game group and the logic group.
    /// </summary>
    public const byte GAME_CMD = 1;
    public const byte LOGIC_CMD = 2;

    /// <summary>
    /// Layout puts base-class fields first, so every message starts on the wire with byCmd and then
    /// byParam.
    /// </summary>
    [Member(0)]
    public byte byCmd;

    [Member(1)]
    public byte byParam;
}

/// <summary>
/// Its only constructor takes the id, so Decode never picks this class itself; the classes below it
/// pass their own id up.
/// </summary>
public class MSGS2C_BASEMSG : NullUserCmd
{
    public MSGS2C_BASEMSG(byte id)
    {
        byCmd = GAME_CMD;
        byParam = id;
    }
}

public class MSGS2C_NEWMOVE : MSGS2C_BASEMSG
{
    public MSGS2C_NEWMOVE(byte id)
        : base(id)
    {
    }
}

/// <summary>
/// Gives the same header bytes as MSGLOGIC2C for the same id; the direction isn't on the wire.
/// </summary>
public class MSGC2LOGIC : NullUserCmd
{
    public MSGC2LOGIC(byte id)
    {
        byCmd = LOGIC_CMD;
        byParam = id;
    }
}

public class MSGLOGIC2C : NullUserCmd
{
    public MSGLOGIC2C(byte id)
    {
        byCmd = LOGIC_CMD;
        byParam = id;
    }
}

public class MSGS2C_SEAL : MSGLOGIC2C
{
    /// <summary>
    /// Index 0 counts only within this class, so msgtype is the third byte, after byCmd and
    /// byParam.
    /// </summary>
    [Member(0)]
    public byte msgtype;

    public MSGS2C_SEAL(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SEAL)
    {
        msgtype = type;
    }
}

public class TradeWarKillRInfo
{
    [Member(0)]
    public uint roleid;
    /// <summary>
    /// A fixed-size string; the extra byte leaves room for the zero the writer always keeps at the
    /// end.
    /// </summary>
    [Member(1, EnumDef.RoleNameMaxSize + 1)]
    public string rolename;
    [Member(2)]
    public int killnum;
}

public class TradeLeagueNpcState
{
    [Member(0)]
    public uint nNpcID;
    [Member(1)]
    public int nState;
}
