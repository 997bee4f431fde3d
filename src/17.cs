/// <summary>
/// Declares the NEICEFANLI client request family under MessageDefine's NEICE_WELFARE ID. A base
/// class holds a sub-type byte, and two field-less requests take their sub-types from the
/// NeiceWelfareCTSMessage enum.
/// </summary>
public class MSGC2S_NEICEFANLI : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_NEICEFANLI()
        : this(0)
    {
    }

    /// <summary>
    /// Both subclasses pass an enum value cast to byte, so msgtype is the only thing that tells the
    /// two requests apart.
    /// </summary>
    public MSGC2S_NEICEFANLI(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_NEICE_WELFARE)
    {
        msgtype = type;
    }
}

// 请求查询内测返利相关信息
// -	消息ID：MSGCLIENTTOSERVER_NEICE_WELFARE
// -	子消息ID：1
// 消息结构：MSGC2S_NEICEFANLI_CONDITION
public class MSGC2S_NEICEFANLI_CONDITION : MSGC2S_NEICEFANLI
{
    public MSGC2S_NEICEFANLI_CONDITION()
        : base((byte)NeiceWelfareCTSMessage.MSGCLIENTTOSERVER_NEICE_CONDITION)
    {
    }
}

//========================================

// 请求领取积分返利
// -	消息ID：MSGCLIENTTOSERVER_NEICE_WELFARE
//       -	子消息ID：2
//    -	消息结构：MSGC2S_NEICEFANLI_RECEIVE
public class MSGC2S_NEICEFANLI_RECEIVE : MSGC2S_NEICEFANLI
{
    /// <summary>
    /// Like the condition request, this one adds no fields; only its enum-derived sub-type differs.
    /// </summary>
    public MSGC2S_NEICEFANLI_RECEIVE()
        : base((byte)NeiceWelfareCTSMessage.MSGCLIENTTOSERVER_NEICE_RECEIVE)
    {
    }
}
