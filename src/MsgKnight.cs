// The player's knight rank, which no message of the first commit brings. Built like the first
// commit's message groups: a base class carrying the id from MessageDefine and the sub-id in msgtype.

public class MSGS2C_KNIGHT : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_KNIGHT()
        : this(0)
    {
    }

    public MSGS2C_KNIGHT(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_KNIGHT)
    {
        msgtype = type;
    }
}

/// <summary>The player's knight rank (MainPlayer.KnightID).</summary>
public class MSGS2C_KNIGHT_INFO : MSGS2C_KNIGHT
{
    [Member(0)]
    public int knightid;

    public MSGS2C_KNIGHT_INFO()
        : base(1)
    {
    }
}
