/// <summary>
/// Declares the HEROHOUSE client request family. A base class stores a sub-type byte, and seven
/// subclasses numbered 1 to 7 carry hero, goods or task IDs. Sub-types 2, 6 and 7 send the byte
/// alone, and sub-types 1 and 5 share the same heroID and goodsID pair.
/// </summary>
public class MSGC2S_HEROHOUSE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless form builds sub-type 0, which none of the seven requests here use.
    /// </summary>
    public MSGC2S_HEROHOUSE()
        : this(0)
    {
    }

    /// <summary>
    /// The message ID is passed as the literal 139 rather than through MessageDefine, so a search
    /// for MessageDefine members will not find this family.
    /// </summary>
    public MSGC2S_HEROHOUSE(byte type)
        : base(139)
    {
        msgtype = type;
    }
}

public class MSGC2S_HEROHOUSE_UPHERO : MSGC2S_HEROHOUSE
{
    [Member(0)]
    public int heroID;
    [Member(1)]
    public int goodsID;

    public MSGC2S_HEROHOUSE_UPHERO()
        : base(1)
    {
        heroID = 0;
        goodsID = 0;
    }
}

public class MSGC2S_HEROHOUSE_UPROOM : MSGC2S_HEROHOUSE
{
    public MSGC2S_HEROHOUSE_UPROOM()
        : base(2)
    {
    }
}

public class MSGC2S_HEROHOUSE_ACTIVATION_BOOK : MSGC2S_HEROHOUSE
{
    [Member(0)]
    public int heroID;

    public MSGC2S_HEROHOUSE_ACTIVATION_BOOK()
        : base(3)
    {
        heroID = 0;
    }
}

public class MSGC2S_HEROHOUSE_GETREWARD : MSGC2S_HEROHOUSE
{
    [Member(0)]
    public int taskType;
    [Member(1)]
    public int taskID;

    /// <summary>
    /// taskType and taskID travel together as two signed ints and both start at 0.
    /// </summary>
    public MSGC2S_HEROHOUSE_GETREWARD()
        : base(4)
    {
        taskType = 0;
        taskID = 0;
    }
}

public class MSGC2S_HEROHOUSE_ACTIVATION_HERO : MSGC2S_HEROHOUSE
{
    [Member(0)]
    public int heroID;
    [Member(1)]
    public int goodsID;

    public MSGC2S_HEROHOUSE_ACTIVATION_HERO()
        : base(5)
    {
        heroID = 0;
        goodsID = 0;
    }
}

public class MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT : MSGC2S_HEROHOUSE
{
    public MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT()
        : base(6)
    {
    }
}

public class MSGC2S_HEROHOUSE_UPPOINT : MSGC2S_HEROHOUSE
{
    public MSGC2S_HEROHOUSE_UPPOINT()
        : base(7)
    {
    }
}
