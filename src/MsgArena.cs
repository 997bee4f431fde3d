// Messages of the arena match: the player's arena score and rank, the opponent of a match (which brings
// up the match header, UIArena_Top) and the request that the fight has begun. Built like the first
// commit's message groups: a base class carrying the id from MessageDefine and the sub-id in msgtype.

public class MSGS2C_NEWARENA : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_NEWARENA()
        : this(0)
    {
    }

    public MSGS2C_NEWARENA(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_NEWARENA)
    {
        msgtype = type;
    }
}

/// <summary>The player's arena score and rank (DataManager.arenaRankInfo).</summary>
public class MSGS2C_NEWARENA_RANKINFO : MSGS2C_NEWARENA
{
    [Member(0)]
    public int score;
    [Member(1)]
    public int rank;

    public MSGS2C_NEWARENA_RANKINFO()
        : base(1)
    {
    }
}

/// <summary>The opponent of the match about to start (DataManager.arenaSufferInfo).</summary>
public class MSGS2C_NEWARENA_SUFFERINFO : MSGS2C_NEWARENA
{
    [Member(0, EnumDef.RoleNameMaxSize + 1)]
    public string name;
    [Member(1)]
    public int lvl;
    [Member(2)]
    public byte occ;
    [Member(3)]
    public int score;
    [Member(4)]
    public int rank;

    public MSGS2C_NEWARENA_SUFFERINFO()
        : base(2)
    {
    }
}

public class MSGC2S_NEWARENA : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_NEWARENA(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_NEWARENA)
    {
        msgtype = type;
    }
}

/// <summary>The match's countdown is over: the fight begins.</summary>
public class MSGC2S_NEWARENA_BEGIN : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_BEGIN()
        : base(1)
    {
    }
}
