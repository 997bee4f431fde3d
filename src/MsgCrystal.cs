// Messages of the crystal battle (a map of type REGIONAI_TYPE_CRYSTALMARK): the sync of the crystals,
// the teams and the kill ranking that the battle panels draw (UIBattle_ResP, UIBattle_TInfo), and the
// round with its time left. Built like the first commit's message groups: a base class carrying the id
// from MessageDefine and the sub-id in msgtype, then [Member] fields in wire order.

public class MSGS2C_CRYSTAL : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_CRYSTAL()
        : this(0)
    {
    }

    public MSGS2C_CRYSTAL(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_CRYSTAL)
    {
        msgtype = type;
    }
}

/// <summary>The resource bar: points 0..100 and which way it moves (below 0 left, 0 still, above 0 right).</summary>
public class MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int points;
    [Member(1)]
    public int dir;

    public MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS()
        : base(1)
    {
    }
}

/// <summary>Crystals held and resources gathered by the red and the blue team.</summary>
public class MSGS2C_CRYSTAL_SYNC_TEAMSTATUS : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int redCrystalNum;
    [Member(1)]
    public int blueCrystalNum;
    [Member(2)]
    public int redResourceNum;
    [Member(3)]
    public int blueResourceNum;

    public MSGS2C_CRYSTAL_SYNC_TEAMSTATUS()
        : base(2)
    {
    }
}

/// <summary>The kill ranking, best first, and the player's own kills and rank (0 when unranked).</summary>
public class MSGS2C_CRYSTAL_KILLRANKLIST : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int selfkillnum;
    [Member(1)]
    public int selfrank;
    [Member(2, "twrInfo")]
    public int num;
    [Member(3)]
    public CrystalKillRank[] twrInfo;

    public MSGS2C_CRYSTAL_KILLRANKLIST()
        : base(3)
    {
    }
}

public class CrystalKillRank
{
    [Member(0, EnumDef.RoleNameMaxSize + 1)]
    public string rolename;
    [Member(1)]
    public int killnum;
}

/// <summary>The battle's round and the seconds it has left (TradeManager.GetTradeWarRound).</summary>
public class MSGS2C_CRYSTAL_ROUND : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int round;
    [Member(1)]
    public int lasttime;

    public MSGS2C_CRYSTAL_ROUND()
        : base(4)
    {
    }
}
