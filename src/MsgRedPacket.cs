// The guild red packets' requests and answers (group MSGLOGIC_REDPACKET).

public class MSGC2S_REDPACKET : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_REDPACKET(byte type)
        : base((byte)MessageDefine.MSGLOGIC_REDPACKET)
    {
        msgtype = type;
    }
}

/// <summary>Opens a packet.</summary>
public class MSGC2S_REDPACKET_GET : MSGC2S_REDPACKET
{
    [Member(0)]
    public uint Index;

    public MSGC2S_REDPACKET_GET() : base(1) { }
}

/// <summary>Sends a packet: Index 0 a new one, else the system packet of that index; nMoney is the total over nCount.</summary>
public class MSGC2S_REDPACKET_GETINFO : MSGC2S_REDPACKET
{
    [Member(0)]
    public uint Index;
    [Member(1)]
    public int nCount;
    [Member(2)]
    public int nMoney;
    [Member(3)]
    public string congratulations;

    public MSGC2S_REDPACKET_GETINFO() : base(2) { }
}

public class MSGS2C_REDPACKET : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_REDPACKET() : this(0) { }

    public MSGS2C_REDPACKET(byte type)
        : base((byte)MessageDefine.MSGLOGIC_REDPACKET)
    {
        msgtype = type;
    }
}

/// <summary>A packet of the guild: state 0 gone, 1 to open, 2 a system packet to send, 3 opened.</summary>
public class MSGS2C_REDPACKET_STATE : MSGS2C_REDPACKET
{
    [Member(0)]
    public uint Index;
    [Member(1)]
    public int state;
    [Member(2, 32)]
    public string szName;
    [Member(3)]
    public int nCount;
    [Member(4)]
    public int nMoney;
    [Member(5)]
    public int languageid;
    [Member(6)]
    public string congratulations;

    public MSGS2C_REDPACKET_STATE() : base(1) { }
}

/// <summary>Who got how much of one packet.</summary>
public class HongBaoGetInfo
{
    [Member(0, 32)]
    public string szName;
    [Member(1)]
    public int value;

    /// <summary>The most of the packet, marked when all are taken.</summary>
    public bool IsBest;
}

/// <summary>An opened packet: what I got (0 none), its sender's look, count, total and who got what.</summary>
public class MSGS2C_REDPACKET_RECEIVED : MSGS2C_REDPACKET
{
    [Member(0)]
    public uint Index;
    [Member(1)]
    public int receiveMoney;
    [Member(2)]
    public byte occ;
    [Member(3)]
    public uint occstage;
    [Member(4)]
    public int nCount;
    [Member(5)]
    public int nMoney;
    [Member(6, "data")]
    public int num;
    [Member(7)]
    public HongBaoGetInfo[] data;

    public MSGS2C_REDPACKET_RECEIVED() : base(2) { }
}

/// <summary>A line of the packets' log: who sent (type 0) or got (type 1) how much.</summary>
public class MSGS2C_REDPACKET_NOTICE : MSGS2C_REDPACKET
{
    [Member(0)]
    public int nType;
    [Member(1, 32)]
    public string szName;
    [Member(2)]
    public int nMoney;

    public MSGS2C_REDPACKET_NOTICE() : base(3) { }

    public override string ToString()
    {
        return UnitySingleton<DataManager>.Instance.Format(nType == 0 ? 9160001 : 9160002, szName, nMoney);
    }
}

/// <summary>How much of today's packet limit I have used.</summary>
public class MSGS2C_REDPACKET_SENDCOUNT : MSGS2C_REDPACKET
{
    [Member(0)]
    public int nMoney;

    public MSGS2C_REDPACKET_SENDCOUNT() : base(4) { }
}

/// <summary>The player's guild (0 none), which the red packets go to.</summary>
public class MSGS2C_MYTRADEINFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint familyid;

    public MSGS2C_MYTRADEINFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_MYTRADEINFO)
    {
    }
}
