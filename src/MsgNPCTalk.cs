// The NPC talk messages, built like the code's own: fields in wire order, the id from MessageDefine.

/// <summary>
/// One option of an NPC talk box. _type 1 is a plain choice labelled by string _text; 4 hands in a
/// quest (label string _param_0). _param_3 is the quest option's state (1 accept, 2 conditions not
/// met, 3 conditions met, 4 hand in), _param_4/_param_5 the quest's group and id; _icon an icon id
/// over the quest's; _value what the choice returns to the script.
/// </summary>
public class NewQuestInfo
{
    [Member(0)]
    public int _type;
    [Member(1)]
    public uint _text;
    [Member(2)]
    public int _icon;
    [Member(3)]
    public uint _value;
    [Member(4)]
    public int _param_0;
    [Member(5)]
    public int _param_3;
    [Member(6)]
    public int _param_4;
    [Member(7)]
    public int _param_5;
}

/// <summary>A reward shown in a talk box: goods template and amount.</summary>
public class ServerShowGood
{
    [Member(0)]
    public int nGoodsIndex;
    [Member(1)]
    public int nGoodsNum;
}

/// <summary>An NPC's talk (movie line _talk, formatted with _talkParams) and its options.</summary>
public class MSGS2C_OPENNEWTALKBOX : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nNpcID;
    [Member(1)]
    public int nScriptID;
    [Member(2)]
    public uint _talk;
    [Member(3, 128)]
    public string _talkParams;
    [Member(4, "data")]
    public int num;
    [Member(5)]
    public NewQuestInfo[] data;

    public MSGS2C_OPENNEWTALKBOX()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_OPENNEWTALKBOX)
    {
    }
}

/// <summary>The talk box with the rewards its choice brings.</summary>
public class MSGS2C_OPENNEWTALKBOXEX : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nNpcID;
    [Member(1)]
    public int nScriptID;
    [Member(2)]
    public uint _talk;
    [Member(3, 128)]
    public string _talkParams;
    [Member(4, "data")]
    public int num;
    [Member(5)]
    public NewQuestInfo[] data;
    [Member(6, "goods")]
    public int goodsnum;
    [Member(7)]
    public ServerShowGood[] goods;

    public MSGS2C_OPENNEWTALKBOXEX()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_OPENNEWTALKBOXEX)
    {
    }
}

/// <summary>The option chosen in a talk box (nSelectRet -1: closed without a choice); para[2] is the NPC.</summary>
public class MSGC2S_TALKBOXSELECT : MSGC2LOGIC
{
    [Member(0)]
    public int nScriptID;
    [Member(1)]
    public int nSelectRet;
    [Member(2)]
    public short cmd;
    [Member(3, 3)]
    public int[] para = new int[3];

    public MSGC2S_TALKBOXSELECT()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_TALKBOXSELECT)
    {
    }
}

/// <summary>Asks the server to check a quest for handing in (nType 1) at an NPC.</summary>
public class MSGC2S_QUERYQUESTDETAIL : MSGC2LOGIC
{
    [Member(0)]
    public uint groupID;
    [Member(1)]
    public uint questID;
    [Member(2)]
    public uint npcID;
    [Member(3)]
    public int nType;

    public MSGC2S_QUERYQUESTDETAIL()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_QUERYQUESTDETAIL)
    {
    }
}

/// <summary>
/// The answer to MSGC2S_QUERYQUESTDETAIL: a quest an NPC hands in or offers, its group and the quest
/// as Quest.SetData reads it (BinarySerializer writes it).
/// </summary>
public class MSGS2C_QUERYQUESTDETAIL : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nGroupID;
    [Member(1)]
    public byte[] data;

    public MSGS2C_QUERYQUESTDETAIL()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_QUERYQUESTDETAIL)
    {
    }
}

/// <summary>How to revive after death (type 2: where the player fell).</summary>
public class MSGC2S_RELIVE_SELECT : MSGC2LOGIC
{
    [Member(0)]
    public int type;

    public MSGC2S_RELIVE_SELECT()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_RELIVE_SELECT)
    {
    }
}

/// <summary>
/// The main player fell: type is the revive the server allows (2: where the player fell, after
/// UIOutXuwu's countdown; 0: none, UIOutXuwu counts down to leaving the room).
/// </summary>
public class MSGS2C_RELIVE : MSGS2C_BASEMSG
{
    [Member(0)]
    public int type;

    public MSGS2C_RELIVE()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_RELIVE)
    {
    }
}
