/*
 * Declares the FVE server-to-client replies, all built on a base that stores a sub-type byte under
 * MessageDefine's FVE ID. The replies cover a ranking, a room ranking, the player's own score, a
 * fight result and a reward result, with sub-types taken from Fve_SubMsgId. The two ranking
 * replies pair a count by name with an array of rows, TradeBossRankInfo or MyTradeBossInfo, and
 * each row holds a rank, an ID, a fixed-size name and a score.
 */
using System;


public class MSGS2C_FVE : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless constructor gives sub-type 0, so the base can be created before it is
    /// known which reply it is.
    /// </summary>
    public MSGS2C_FVE() : this(0) { }

    public MSGS2C_FVE(byte utype)
        : base((byte)MessageDefine.MSGSRVTOCLIENT_FVE)
    {
        msgtype = utype;
    }
}


//- 返回洛阳活动排行榜信息
//    -	子消息ID：1
//    -	消息结构：MSGS2C_FVE_RANKINFO
//    -	消息作用：返回洛阳活动排行榜信息
public class MSGS2C_FVE_RANKINFO : MSGS2C_FVE
{
    [Member(0)]
    public byte type;	// 参加类型(参加 or 个人观看 or 组队观看详)
    [Member(1)]
    public uint selfscore;
    [Member(2)]
    public uint selffamilyscore;
    [Member(3)]
    public uint selffamilyscorerecord;	// 昨日（或以前）家族成绩
    [Member(4)]
    public byte recordisenter;
    [Member(5)]
    public Int32 selfrank;
    [Member(6)]
    public uint familytakepartnum;	// 一共参加人数
    [Member(7)]
    public uint familymembernum;		// 家族成员数
    /// <summary>
    /// num is tied by name to data. The constructor zeroes num but leaves data null, so code
    /// reading data must handle null when no rows arrive.
    /// </summary>
    [Member(8, "data")]
    public Int32 num;
    [Member(9)]
    public TradeBossRankInfo[] data;

    /// <summary>
    /// type, selffamilyscorerecord and recordisenter are not set here and keep the C# default of 0.
    /// </summary>
    public MSGS2C_FVE_RANKINFO()
        : base((byte)Fve_SubMsgId.MSGSERVERTOCLIENT_FVE_RANKINFO)
    {
        selfscore = 0;
        selffamilyscore = 0;
        selfrank = 0;
        familytakepartnum = 0;
        familymembernum = 0;
        num = 0;
    }
}

/// <summary>
/// This row type defines no constructor, so szname is null and every number is 0 until the row is
/// filled.
/// </summary>
public class TradeBossRankInfo
{
    [Member(0)]
    public Int32 rank;
    [Member(1)]
    public uint id;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string szname;
    [Member(3)]
    public byte occ;
    [Member(4)]
    public uint level;
    [Member(5)]
    public uint score;
}

//- 返回洛阳活动房间玩家排名
//    -	子消息ID：2
//    -	消息结构：MSGS2C_FVE_ROOMPLAYERRANK
//    -	消息作用：返回洛阳活动房间玩家排名
public class MSGS2C_FVE_ROOMPLAYERRANK : MSGS2C_FVE
{
    [Member(0)]
    public uint selfscore;
    [Member(1, "data")]
    public Int32 num;
    [Member(2)]
    public MyTradeBossInfo[] data;

    /// <summary>
    /// The layout matches the ranking reply: an own score first, then a count naming data, with
    /// data left null here.
    /// </summary>
    public MSGS2C_FVE_ROOMPLAYERRANK()
        : base((byte)Fve_SubMsgId.MSGSERVERTOCLIENNT_FVE_ROOMPLAYERRANK)
    {
        selfscore = 0;
        num = 0;
    }
}

public class MyTradeBossInfo
{
    [Member(0)]
    public Int32 rank;
    [Member(1)]
    public uint roleID;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string rolename;
    [Member(3)]
    public uint rolescore;
}

// 返回洛阳活动自己积分
//    -	子消息ID：3
//    -	消息结构：MSGS2C_FVE_SCORE
//    -	消息作用：返回活动自己积分
public class MSGS2C_FVE_SCORE : MSGS2C_FVE
{
    [Member(0)]
    public uint score;

    public MSGS2C_FVE_SCORE()
        : base((byte)Fve_SubMsgId.MSGSERVERTOCLIENNT_FVE_SCORE)
    {
        score = 0;
    }
}

public class MSGS2C_FVE_FIGHTRESULT : MSGS2C_FVE
{
    [Member(0)]
    public uint currscore;
    [Member(1)]
    public uint dayscore;
    [Member(2)]
    public uint dayfamilyscore;

    /// <summary>
    /// All three scores are unsigned and start at 0, so none of them can carry a negative value.
    /// </summary>
    public MSGS2C_FVE_FIGHTRESULT()
        : base((byte)Fve_SubMsgId.MSGS2C_FVE_FIGHTRESULT)
    {
        currscore = 0;
        dayscore = 0;
        dayfamilyscore = 0;
    }
}

public class MSGS2C_FVE_GETREWARDRESULT : MSGS2C_FVE
{
    [Member(0)]
    public byte state;

    /// <summary>
    /// state is a single byte, so only values 0 to 255 fit.
    /// </summary>
    public MSGS2C_FVE_GETREWARDRESULT()
        : base((byte)Fve_SubMsgId.MSGS2C_FVE_REWARDRESULT)
    {
        state = 0;
    }
}
