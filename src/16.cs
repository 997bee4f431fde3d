/// <summary>
/// Declares the MELEE client request family: a base class that fixes the MessageDefine ID with a
/// sub-type byte, and four requests numbered 1 to 4 as described in the block comments above each.
/// Only sub-type 3 carries fields, which are a role ID, a region ID and a team ID; the other three
/// send the byte alone.
/// </summary>
public class MSGC2S_MELEE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless form yields sub-type 0, which none of the four requests here use.
    /// </summary>
    public MSGC2S_MELEE()
        : this(0)
    {
    }

    public MSGC2S_MELEE(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MELEE)
    {
        msgtype = type;
    }
}

//- 	请求进入战场切磋地图, 
//    -	消息ID：MSGCLIENTTOSERVER_MELEE
//    -	子消息ID：1
//    -	消息结构：MSGC2S_MELEE_TRANSFER
//    -	消息作用：玩家请求进入战场切磋地图
//    -	返回：收到该消息会返回MSGS2C_RGNENTER


public class MSGC2S_MELEE_TRANSFER : MSGC2S_MELEE
{
    public MSGC2S_MELEE_TRANSFER()
        : base(1)
    {
    }
}

//    - 请求进入战场的时间轮数
//    -	消息ID：MSGCLIENTTOSERVER_MELEE
//    -	子消息ID：2
//    -	消息结构：MSGC2S_MELEE_SCHEDULE_REQUEST
//    -	消息作用：玩家请求获取进入战场切磋地图的时间轮数
//    -	返回：MSGS2C_MELEE_SCHEDULE_RESPONSE

public class MSGC2S_MELEE_SCHEDULE_REQUEST : MSGC2S_MELEE
{
    public MSGC2S_MELEE_SCHEDULE_REQUEST()
        : base(2)
    {
    }
}

//- 玩家转发消息给跨服端进入编队培养备战系统
//    -	消息ID：MSGCLIENTTOSERVER_MELEE
//    -	子消息ID：3
//    -	消息结构：MSGC2S_MELEE_ROUNDBATTLE_TRANSFER
//    -	消息作用：玩家请求进入编队培养系统
//    -	返回：MSGS2C_MELEE_ROUNDBATTLE_TRACE

public class MSGC2S_MELEE_ROUNDBATTLE_TRANSFER : MSGC2S_MELEE
{
    /// <summary>
    /// roleid and regionid are unsigned while teamid is signed. All three start at 0, so a request
    /// sent unfilled names role 0, region 0 and team 0.
    /// </summary>
    [Member(0)]
    public uint roleid;
    [Member(1)]
    public uint regionid;  //选择隊伍的時候需要该参数，为了返回子消息4回来
    [Member(2)]
    public int teamid; //队伍ID

    public MSGC2S_MELEE_ROUNDBATTLE_TRANSFER()
        : base(3)
    {
        roleid = 0;
        regionid = 0;
        teamid = 0;
    }
}

//- 玩家转发消息给跨服端请求离开编队培养备战系统
//    -	消息ID：MSGCLIENTTOSERVER_MELEE
//    -	子消息ID：4
//    -	消息结构：MSGC2S_MELEE_ROUNDBATTLE_LEAVE
//    -	消息作用：玩家请求离开编队培养系统
public class MSGC2S_MELEE_ROUNDBATTLE_LEAVE : MSGC2S_MELEE
{
    /// <summary>
    /// Sub-type 4 carries no fields; the player is identified only by whatever the base message
    /// supplies.
    /// </summary>
    public MSGC2S_MELEE_ROUNDBATTLE_LEAVE()
        : base(4)
    {
    }
}
