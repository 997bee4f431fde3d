/// <summary>
/// Declares the HEROROOM client request family. Sub-type 1 enters a room with a hero index and a
/// list of S_Proper convoy indices, sub-type 2 sends a hero index, and sub-type 3 sends the byte
/// alone.
/// </summary>
public class MSGC2S_HEROROOM : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_HEROROOM()
        : this(0)
    {
    }

    public MSGC2S_HEROROOM(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_HEROROOM)
    {
        msgtype = type;
    }
}

public class MSGC2S_HEROROOM_SINGLE_ENTER : MSGC2S_HEROROOM
{
    [Member(0)]
    public int heroindex;
    /// <summary>
    /// num's attribute names no array, and data stays null until assigned, so the sender sets num
    /// and data together.
    /// </summary>
    [Member(1)]
    public int num;
    [Member(2)]
    public S_Proper[] data;

    public MSGC2S_HEROROOM_SINGLE_ENTER()
        : base(1)
    {
        heroindex = 0;
        num = 0;
    }
}

public class S_Proper
{
    [Member(0)]
    public int convoyindex;

    /// <summary>
    /// S_Proper has only this one-argument constructor, so each entry is built with its index, for
    /// example new S_Proper(2).
    /// </summary>
    public S_Proper(int con)
    {
        convoyindex = con;
    }
}

public class MSGC2S_HEROROOM_RADIS : MSGC2S_HEROROOM
{
    /// <summary>
    /// 请求雷达信息
    /// </summary>
    [Member(0)]
    public int heroindex;

    public MSGC2S_HEROROOM_RADIS()
        : base(2)
    {
        heroindex = 0;
    }
}
public class MSGC2S_HEROROOM_BUYCOUNT : MSGC2S_HEROROOM
{
    public MSGC2S_HEROROOM_BUYCOUNT()
        : base(3)
    {
    }
}
