/*
 * Declares the HUASHEN client request family. A base class fixes the MessageDefine ID and holds a
 * sub-type byte, and subclasses take their sub-type from the Huashen_C2SMessage enum and carry
 * goods, skill or talent IDs. The reset and room-time purchase requests send the sub-type alone.
 */
using System;

public class MSGC2S_HUASHEN : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless form chains with sub-type 0. The subclasses below bypass it by calling the
    /// byte constructor with an enum value.
    /// </summary>
    public MSGC2S_HUASHEN() : this(0) { }

    public MSGC2S_HUASHEN(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_HUASHEN)
    {
        msgtype = type;
    }
}

public class MSGC2S_HUASHEN_EQUIP : MSGC2S_HUASHEN
{
    [Member(0)]
    public Int32 nGoodsID;            //装备物品的ID 
    /// <summary>
    /// The enum value is cast to byte, so it must lie between 0 and 255 to reach msgtype unchanged.
    /// </summary>
    public MSGC2S_HUASHEN_EQUIP()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_EQUIP)
    {
        nGoodsID = 0;
    }
}

public class MSGC2S_HUASHEN_SKILL : MSGC2S_HUASHEN
{
    [Member(0)]
    public Int32 nGoodsID;			//替换法术的物品ID
    [Member(1)]
    public Int32 nSkillID;            //替换的法术的ID

    /// <summary>
    /// Both IDs are signed Int32 and start at 0; the sender fills the goods ID and the skill ID as
    /// a pair.
    /// </summary>
    public MSGC2S_HUASHEN_SKILL()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_SKILL)
    {
        nGoodsID = 0;
        nSkillID = 0;
    }
}

public class MSGC2S_HUASHEN_DISMANTLE : MSGC2S_HUASHEN
{
    [Member(0)]
    public Int32 nGoodsID;            //装备物品的ID 
    public MSGC2S_HUASHEN_DISMANTLE()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_DISMANTLE)
    {
        nGoodsID = 0;
    }
}

public class MSGC2S_HUASHEN_TIANFU_ACTIVITE : MSGC2S_HUASHEN
{
    [Member(0)]
    public Int32 nTianFuID;             //天赋ID, 大于0倍属性加成天赋ID  

    public MSGC2S_HUASHEN_TIANFU_ACTIVITE()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_TIANFU_ACTIVITE)
    {
        nTianFuID = 0;
    }
}

public class MSGC2S_HUASHEN_TIANFU_LVUP : MSGC2S_HUASHEN
{
    [Member(0)]
    public Int32 nTianFuID;             //天赋ID

    public MSGC2S_HUASHEN_TIANFU_LVUP()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_TIANFU_LVUP)
    {
        nTianFuID = 0;
    }
}

public class MSGC2S_HUASHEN_TIANFU_RESET : MSGC2S_HUASHEN
{
    /// <summary>
    /// Only the sub-type identifies this request; it has no fields of its own.
    /// </summary>
    public MSGC2S_HUASHEN_TIANFU_RESET()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_TIANFU_RESET)
    {

    }
}

public class MSGC2S_HUASHEN_BUY_ROOM_TIME : MSGC2S_HUASHEN
{
    public MSGC2S_HUASHEN_BUY_ROOM_TIME()
        : base((byte)Huashen_C2SMessage.MSGC2SHUASHEN_BUY_ROOM_TIME)
    {

    }
}
