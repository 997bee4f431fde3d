// Messages of the mount screens: the mount's data (server to client) and the requests of the mount
// window, its skills, fashion, illusion, soul feeding and mount equipment (client to server). Built
// like the first commit's logic messages: one group id from MessageDefine, the sub-id in msgtype, then
// the [Member] fields in wire order. Equipping and unequipping a piece are goods requests
// (MSGC2S_RIDE_EQUIP, MSGC2S_RIDE_UNEQUIP of MsgUI.cs).

#region Client to server

public class MSGC2S_RIDES : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_RIDES(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_RIDES)
    {
        msgtype = type;
    }
}

/// <summary>Feeds the material of the mount's level: experience, and the next level when it fills.</summary>
public class MSGC2S_RIDES_LEVELUP : MSGC2S_RIDES
{
    public MSGC2S_RIDES_LEVELUP() : base(1) { }
}

/// <summary>Levels the mount up at once; ucType 0 pays the missing material with gems.</summary>
public class MSGC2S_RIDES_AUTOMATIC_LEVELUP : MSGC2S_RIDES
{
    [Member(0)]
    public byte ucType;

    public MSGC2S_RIDES_AUTOMATIC_LEVELUP() : base(2) { }
}

/// <summary>Gets on or off the mount.</summary>
public class MSGC2S_RIDES_STATE_CHANGE : MSGC2S_RIDES
{
    public MSGC2S_RIDES_STATE_CHANGE() : base(3) { }
}

/// <summary>Shows the mount as an appearance: a rank's fashion, or an illusion's FashionID.</summary>
public class MSGC2S_RIDES_CHANGE_MODEL : MSGC2S_RIDES
{
    [Member(0)]
    public int nModelID;

    public MSGC2S_RIDES_CHANGE_MODEL() : base(4) { }
}

/// <summary>Learns or levels up a mount skill.</summary>
public class MSGC2S_RIDES_UPGRADE_SKILL : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSkillID;

    public MSGC2S_RIDES_UPGRADE_SKILL() : base(5) { }
}

/// <summary>Feeds one soul material to the mount.</summary>
public class MSGC2S_RIDES_FEED_SOUL : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSoulID;

    public MSGC2S_RIDES_FEED_SOUL() : base(6) { }
}

/// <summary>Unlocks an illusion.</summary>
public class MSGC2S_RIDES_ILLUSION_UNLOCK : MSGC2S_RIDES
{
    [Member(0)]
    public uint nIllusionID;

    public MSGC2S_RIDES_ILLUSION_UNLOCK() : base(7) { }
}

/// <summary>Feeds the material of an illusion's level.</summary>
public class MSGC2S_RIDES_ILLUSION_LEVELUP : MSGC2S_RIDES
{
    [Member(0)]
    public uint nIllusionID;

    public MSGC2S_RIDES_ILLUSION_LEVELUP() : base(8) { }
}

/// <summary>Forges the slot of a worn mount equipment piece one level up.</summary>
public class MSGC2S_RIDES_UPGRADE_EQUIP : MSGC2S_RIDES
{
    [Member(0)]
    public uint nEquipID;

    public MSGC2S_RIDES_UPGRADE_EQUIP() : base(9) { }
}

/// <summary>Engraves a worn mount equipment piece.</summary>
public class MSGC2S_RIDES_EQUIP_MINGKE : MSGC2S_RIDES
{
    [Member(0)]
    public uint nEquipID;

    public MSGC2S_RIDES_EQUIP_MINGKE() : base(10) { }
}

/// <summary>Feeds one soul material to the pet (Item_RideJP's other use).</summary>
public class MSGC2S_PET_FEED_SOUL : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSoulID;

    public MSGC2S_PET_FEED_SOUL() : base(11) { }
}

#endregion

#region Server to client

public class MSGS2C_RIDES : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_RIDES(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_RIDES)
    {
        msgtype = type;
    }
}

/// <summary>A learned mount skill.</summary>
public class RideSkillData
{
    [Member(0)]
    public uint nSkillID;
    [Member(1)]
    public uint nLevel;
}

/// <summary>An unlocked illusion.</summary>
public class RideIllusionData
{
    [Member(0)]
    public uint nIllusionID;
    [Member(1)]
    public uint nLevel;
    [Member(2)]
    public uint nExp;
}

/// <summary>How many of a soul were fed to the mount.</summary>
public class RideSoulData
{
    [Member(0)]
    public uint nSoulID;
    [Member(1)]
    public int nNum;
}

/// <summary>The forge level of a mount equipment slot (RIDE_GOODS_POS).</summary>
public class RideEquipPosData
{
    [Member(0)]
    public int nPos;
    [Member(1)]
    public int nLevel;
}

/// <summary>
/// The mount: its level and experience, the appearance shown (a rank, or an illusion's FashionID of
/// 1000 and up), whether the player rides it, its skills, illusions, souls fed and the forge levels
/// of its equipment slots. It replaces all of them.
/// </summary>
public class MSGS2C_RIDES_INFO : MSGS2C_RIDES
{
    [Member(0)]
    public uint nLevel;
    [Member(1)]
    public uint nExp;
    [Member(2)]
    public uint nUseModelID;
    [Member(3)]
    public byte bOnRide;
    [Member(4, "skills")]
    public int skillNum;
    [Member(5)]
    public RideSkillData[] skills;
    [Member(6, "illusions")]
    public int illusionNum;
    [Member(7)]
    public RideIllusionData[] illusions;
    [Member(8, "souls")]
    public int soulNum;
    [Member(9)]
    public RideSoulData[] souls;
    [Member(10, "equipPos")]
    public int equipPosNum;
    [Member(11)]
    public RideEquipPosData[] equipPos;

    public MSGS2C_RIDES_INFO() : base(1) { }
}

#endregion
