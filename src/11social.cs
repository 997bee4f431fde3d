/// <summary>
/// Defines three families of client-to-server requests: ELESKILL, MOYIN and GODTREE. Each family
/// has a base class that fixes a MessageDefine ID and stores a sub-type byte, and subclasses that
/// pick that byte through the base constructor and add their own fields. ELESKILL uses sub-types 1
/// to 4, MOYIN uses 1 to 5 and GODTREE uses 1 to 4, and two of the GODTREE requests carry no fields
/// at all. The sub-type is set at construction, so a sender only builds the subclass and fills its
/// fields.
/// </summary>
public class MSGC2S_ELESKILL : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// There is no parameterless constructor, so every subclass must state its sub-type in its base
    /// call. The subclasses below already take 1 to 4.
    /// </summary>
    public MSGC2S_ELESKILL(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_ELESKILL)
    {
        msgtype = type;
    }
}

public class MSGC2S_ELESKILL_INLAY : MSGC2S_ELESKILL
{
    [Member(0)]
    public uint runeid;
    [Member(1)]
    public uint skillid;
    [Member(2)]
    public int position;

    public MSGC2S_ELESKILL_INLAY()
        : base(1)
    {
        runeid = 0;
        skillid = 0;
        position = 0;
    }
}

public class MSGC2S_ELESKILL_DECOMPOSE : MSGC2S_ELESKILL
{
    [Member(0)]
    public uint skillid;
    [Member(1)]
    public int position;
    /// <summary>
    /// Unlike the counted arrays elsewhere, this num's attribute names no array. The constructor
    /// leaves runeid null, so the sender sets runeid and num together.
    /// </summary>
    [Member(2)]
    public int num;
    [Member(3)]
    public uint[] runeid;

    public MSGC2S_ELESKILL_DECOMPOSE()
        : base(2)
    {
        skillid = 0;
        position = 0;
        num = 0;
    }
}

public class MSGC2S_ELESKILL_REMOVE : MSGC2S_ELESKILL
{
    [Member(0)]
    public uint skillid;
    [Member(1)]
    public int position;

    public MSGC2S_ELESKILL_REMOVE()
        : base(3)
    {
        skillid = 0;
        position = 0;
    }
}

public class MSGC2S_ELESKILL_INTENSIFY : MSGC2S_ELESKILL
{
    [Member(0)]
    public uint skillid;
    [Member(1)]
    public uint runeid;

    public MSGC2S_ELESKILL_INTENSIFY()
        : base(4)
    {
        skillid = 0;
        runeid = 0;
    }
}

public class MSGC2S_MOYIN : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The same pattern as ELESKILL applies here: the byte passed by each subclass (1 to 5 below)
    /// ends up in msgtype.
    /// </summary>
    public MSGC2S_MOYIN(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MOYIN)
    {
        msgtype = type;
    }
}

public class MSGC2S_MOYIN_FEED_SOUL : MSGC2S_MOYIN
{
    [Member(0)]
    public uint nSoulID;

    public MSGC2S_MOYIN_FEED_SOUL()
        : base(1)
    {
        nSoulID = 0;
    }
}

public class MSGC2S_MOYIN_STRENGTHENING : MSGC2S_MOYIN
{
    [Member(0)]
    public int type;

    public MSGC2S_MOYIN_STRENGTHENING()
        : base(2)
    {
        type = 0;
    }
}

public class MSGC2S_MOYIN_AUTO_DECOMPOSITIOND : MSGC2S_MOYIN
{
    /// <summary>
    /// The attribute's second argument names data as the array this count belongs to. Neither field
    /// is set here, so sum is 0 and data is null until filled, for example sum 3 with three IDs in
    /// data.
    /// </summary>
    [Member(0, "data")]
    public int sum;
    [Member(1)]
    public uint[] data;

    public MSGC2S_MOYIN_AUTO_DECOMPOSITIOND()
        : base(3)
    {
    }
}

public class MSGC2S_MOYIN_SAVEISAUTODEC : MSGC2S_MOYIN
{
    [Member(0)]
    public int isSave;

    public MSGC2S_MOYIN_SAVEISAUTODEC()
        : base(4)
    {
        isSave = 0;
    }
}

public class MSGC2S_MOYIN_SAVEAUTOCOLOR : MSGC2S_MOYIN
{
    [Member(0)]
    public int color;

    public MSGC2S_MOYIN_SAVEAUTOCOLOR()
        : base(5)
    {
        color = 0;
    }
}

public class MSGC2S_GODTREE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_GODTREE(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_GODTREE)
    {
        msgtype = type;
    }
}

public class MSGC2S_GODTREE_REQUEST_REWARD : MSGC2S_GODTREE
{
    [Member(0)]
    public int type;

    public MSGC2S_GODTREE_REQUEST_REWARD()
        : base(1)
    {
        type = 0;
    }
}

/// <summary>
/// The request is identified by sub-type 2 alone and carries no payload.
/// </summary>
public class MSGC2S_GODTREE_LEVELUP : MSGC2S_GODTREE
{
    public MSGC2S_GODTREE_LEVELUP()
        : base(2)
    {
    }
}

public class MSGC2S_GODTREE_STAGEUP : MSGC2S_GODTREE
{
    [Member(0)]
    public int nGoodsID;

    public MSGC2S_GODTREE_STAGEUP()
        : base(3)
    {
        nGoodsID = 0;
    }
}

/// <summary>
/// Sub-type 4 alone identifies this request, with no fields.
/// </summary>
public class MSGC2S_GODTREE_RIPENING : MSGC2S_GODTREE
{
    public MSGC2S_GODTREE_RIPENING()
        : base(4)
    {
    }
}
