using System;

// Messages of the main screen and the shared screens: the player's data, goods, quests, buffs,
// achievements, offline experience and the new-function preview (server to client), and the
// requests those screens send (client to server). Built like the first commit's messages: [Member]
// fields in wire order, a base class carrying the id from MessageDefine and, for a request group, the
// sub-id in msgtype.

#region Server to client: the player's data

/// <summary>The main player: who they are and their bars, power, VIP and money.</summary>
public class MSGS2C_MAINPLAYER_INFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint dwID;
    [Member(1, EnumDef.RoleNameMaxSize + 1)]
    public string szName;
    [Member(2)]
    public int byLevel;
    [Member(3)]
    public byte byOccupation;
    [Member(4)]
    public int OccStage;
    [Member(5)]
    public byte bySex;
    [Member(6)]
    public int Hp;
    [Member(7)]
    public int MaxHP;
    [Member(8)]
    public int Mp;
    [Member(9)]
    public int MaxMP;
    [Member(10)]
    public int PowerValue;
    /// <summary>The PK mode (0 peace).</summary>
    [Member(11)]
    public byte eAttackModel;
    [Member(12)]
    public int vipLevel;
    [Member(13)]
    public int vipRealLevel;
    /// <summary>Server second at which the VIP (or trial VIP) ends; 0 for none.</summary>
    [Member(14)]
    public ulong vipTime;
    [Member(15)]
    public ulong Gold;
    [Member(16)]
    public ulong Gem;
    [Member(17)]
    public ulong Coupons;
    /// <summary>The server's clock, in milliseconds since 1970 (UTC).</summary>
    [Member(18)]
    public ulong serverTime;
    [Member(19)]
    public uint carriageID;
    [Member(20)]
    public int SHLevel;
    [Member(21)]
    public int SHHP;
    [Member(22)]
    public int SHStairs;
    [Member(23)]
    public int SHStar;
    [Member(24)]
    public int RState;

    public MSGS2C_MAINPLAYER_INFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_MAINPLAYER)
    {
    }
}

/// <summary>One named number of the player's data (flags, counters, red dots).</summary>
public class PlayerIntData
{
    [Member(0, 32)]
    public string szName;
    [Member(1)]
    public int nValue;
}

/// <summary>Named numbers of the player's data; each one replaces the value of its name.</summary>
public class MSGS2C_PLAYER_INTDATA : MSGS2C_BASEMSG
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public PlayerIntData[] data;

    public MSGS2C_PLAYER_INTDATA()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_PLAYERDATA)
    {
    }
}

/// <summary>One of the player's goods.</summary>
public class GoodsInfo
{
    [Member(0)]
    public uint nID;
    /// <summary>Template index in the goods table.</summary>
    [Member(1)]
    public int nGoodsIndex;
    [Member(2)]
    public int nAmount;
    /// <summary>Place in the bag; for a worn goods, its equipment slot.</summary>
    [Member(3)]
    public int nPos;
    /// <summary>1 when worn.</summary>
    [Member(4)]
    public byte bEquip;
    [Member(5)]
    public int nQuality;
    [Member(6)]
    public int nBind;
    [Member(7)]
    public int nUpgradeLevel;
    /// <summary>Server second at which a timed goods stops working; 0 for none.</summary>
    [Member(8)]
    public uint nTimeOut;
    /// <summary>1 once a mount equipment piece is engraved.</summary>
    [Member(9)]
    public int nMkState;
}

/// <summary>The player's goods, bag and equipment. bAll replaces all of them; otherwise each entry replaces the goods of its id (an amount of 0 removes it).</summary>
public class MSGS2C_GOODS_LIST : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte bAll;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public GoodsInfo[] data;

    public MSGS2C_GOODS_LIST()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_GOODSLIST)
    {
    }
}

/// <summary>
/// One quest: its group, how far it is (current, needed; 0, 0 when it counts nothing) and the quest
/// itself as Quest.SetData reads it (BinarySerializer writes it).
/// </summary>
public class QuestInfo
{
    [Member(0)]
    public int nGroupID;
    [Member(1)]
    public int nCur;
    [Member(2)]
    public int nMax;
    [Member(3)]
    public byte[] data;
}

/// <summary>The player's quests. bAll replaces all of them; otherwise each entry replaces the quest of its ids (state NONE or FAILED takes it off the player's list; NONE is a quest the player can take).</summary>
public class MSGS2C_QUEST_LIST : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte bAll;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public QuestInfo[] data;

    public MSGS2C_QUEST_LIST()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_QUESTLIST)
    {
    }
}

/// <summary>A buff on the player.</summary>
public class BuffInfoMsg
{
    [Member(0)]
    public uint id;
    [Member(1)]
    public int Level;
    /// <summary>Server seconds when it began and when it ends.</summary>
    [Member(2)]
    public uint begintime;
    [Member(3)]
    public long lastTime;
    /// <summary>Which of the buff's stacking parameters applies; -1 for none.</summary>
    [Member(4)]
    public int OverLayIndex = -1;
}

/// <summary>A server-wide event buff (double experience days and the like).</summary>
public class ServerActiveBuffInfo
{
    [Member(0)]
    public int buffID;
    [Member(1)]
    public ulong endTime;
    [Member(2)]
    public int value1;
    [Member(3)]
    public int value2;
    [Member(4)]
    public int value3;
}

/// <summary>The player's buffs and the server-wide event buffs, the answer to MSGC2S_BUFFSHOW.</summary>
public class MSGS2C_BUFFSHOW : MSGS2C_BASEMSG
{
    [Member(0, "buffdatas")]
    public int num;
    [Member(1)]
    public BuffInfoMsg[] buffdatas;
    [Member(2, "activebuffs")]
    public int activenum;
    [Member(3)]
    public ServerActiveBuffInfo[] activebuffs;

    public MSGS2C_BUFFSHOW()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_BUFFSHOW)
    {
    }
}

/// <summary>Progress of one achievement script.</summary>
public class AchieveValueInfo
{
    [Member(0)]
    public int nScriptIdx;
    [Member(1)]
    public int nValue;
}

/// <summary>One achievement (script and queue entry).</summary>
public class AchieveIdInfo
{
    [Member(0)]
    public int nScriptIdx;
    [Member(1)]
    public int nQueueIdx;
}

/// <summary>The player's achievements: progress per script, those finished and those with a reward still to claim.</summary>
public class MSGS2C_ACHIEVE_INFO : MSGS2C_BASEMSG
{
    [Member(0, "values")]
    public int valueNum;
    [Member(1)]
    public AchieveValueInfo[] values;
    [Member(2, "finished")]
    public int finishNum;
    [Member(3)]
    public AchieveIdInfo[] finished;
    [Member(4, "rewards")]
    public int rewardNum;
    [Member(5)]
    public AchieveIdInfo[] rewards;

    public MSGS2C_ACHIEVE_INFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ACHIEVEINFO)
    {
    }
}

/// <summary>An achievement was reached: it is finished, its reward waits, and it pops up.</summary>
public class MSGS2C_ACHIEVE_REACH : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nScriptIdx;
    [Member(1)]
    public int nQueueIdx;
    [Member(2)]
    public int nValue;

    public MSGS2C_ACHIEVE_REACH()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ACHIEVEREACH)
    {
    }
}

/// <summary>Experience waiting from the time offline; a positive amount opens the claim window, 0 closes it.</summary>
public class MSGS2C_OFFLINEEXP : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nExp;

    public MSGS2C_OFFLINEEXP()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_OFFLINEEXP)
    {
    }
}

/// <summary>The next function to unlock, previewed in UINewFunction; 0 closes the preview.</summary>
public class MSGS2C_NEWFUNCTION : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nID;

    public MSGS2C_NEWFUNCTION()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_NEWFUNCTION)
    {
    }
}

/// <summary>A pre-paid gift offered between two server seconds.</summary>
public class MSGS2C_PRE_PRIVILEGEGOODS : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nID;
    [Member(1)]
    public uint nStartTime;
    [Member(2)]
    public uint nEndTime;

    public MSGS2C_PRE_PRIVILEGEGOODS()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_PRE_PRIVILEGEGOODS)
    {
    }
}

#endregion

#region Client to server: misc

public class MSGC2S_MISC : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MISC(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MISC)
    {
        msgtype = type;
    }
}

/// <summary>Claims the reward of one achievement.</summary>
public class MSGC2S_MISC_ACHIEVEREWARD : MSGC2S_MISC
{
    [Member(0)]
    public int nScriptIdx;
    [Member(1)]
    public int nQueneIdx;

    public MSGC2S_MISC_ACHIEVEREWARD() : base(1) { }
}

/// <summary>Claims every achievement reward waiting.</summary>
public class MSGC2S_MISC_ALLACHIEVEREWARD : MSGC2S_MISC
{
    public MSGC2S_MISC_ALLACHIEVEREWARD() : base(2) { }
}

/// <summary>Clears one of the player's red dots (REDPOINT_DATA).</summary>
public class MSGC2S_MISC_CLIENT_REDPOINT : MSGC2S_MISC
{
    [Member(0)]
    public int nID;

    public MSGC2S_MISC_CLIENT_REDPOINT() : base(3) { }
}

public class MSGC2S_MISC_DEVILLACEY_MOVE : MSGC2S_MISC
{
    [Member(0)]
    public uint nNpcID;

    public MSGC2S_MISC_DEVILLACEY_MOVE() : base(4) { }
}

/// <summary>Claims the reward of the function just unlocked.</summary>
public class MSGC2S_MISC_NEWFUNC_ACHIEVE : MSGC2S_MISC
{
    [Member(0)]
    public uint nID;

    public MSGC2S_MISC_NEWFUNC_ACHIEVE() : base(5) { }
}

/// <summary>Claims the offline experience: nType 0 free, 1 for gold, 2 for crystal/coupons.</summary>
public class MSGC2S_MISC_OFFLINEFOREXP_ADDEXP : MSGC2S_MISC
{
    [Member(0)]
    public int nType;

    public MSGC2S_MISC_OFFLINEFOREXP_ADDEXP() : base(6) { }
}

/// <summary>Asks for the player's buffs (answered by MSGS2C_BUFFSHOW).</summary>
public class MSGC2S_BUFFSHOW : MSGC2S_MISC
{
    public MSGC2S_BUFFSHOW() : base(7) { }
}

/// <summary>Puts a goods on a hotkey.</summary>
public class MSGC2S_MISC_SETHOTKEY : MSGC2S_MISC
{
    [Member(0)]
    public uint nKey;
    [Member(1)]
    public uint nValue;

    public MSGC2S_MISC_SETHOTKEY() : base(8) { }
}

/// <summary>Carries the player to a place of another map (the find-way mark's move button); the answer is MSGS2C_RGNENTER.</summary>
public class MSGC2S_MISC_TRANSFER : MSGC2S_MISC
{
    [Member(0)]
    public uint mapid;
    [Member(1)]
    public float x;
    [Member(2)]
    public float z;

    public MSGC2S_MISC_TRANSFER() : base(9) { }
}

#endregion

#region Client to server: goods

public class MSGC2S_GOODS : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_GOODS(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_GOODS)
    {
        msgtype = type;
    }
}

public class MSGC2S_EQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public int nBackPackPosIndex;

    public MSGC2S_EQUIP() : base(1) { }
}

public class MSGC2S_UNEQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nPos;

    public MSGC2S_UNEQUIP() : base(2) { }
}

public class MSGC2S_SHOPSELL : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodsID;
    [Member(1)]
    public uint nGoodsNum;

    public MSGC2S_SHOPSELL() : base(3) { }
}

public class MSGC2S_DEPOT_IN : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public byte ucAutoFind;
    [Member(2)]
    public int nDepotPosIndex;
    [Member(3)]
    public int nNum;

    public MSGC2S_DEPOT_IN() : base(4) { }
}

public class MSGC2S_DEPOT_OUT : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public byte ucAutoFind;
    [Member(2)]
    public int nBackPackPosIndex;
    [Member(3)]
    public int bNum;

    public MSGC2S_DEPOT_OUT() : base(5) { }
}

public class MSGC2S_INHERIT_GOODS : MSGC2S_GOODS
{
    [Member(0)]
    public uint srcgoodsid;
    [Member(1)]
    public uint dstgoodsid;
    [Member(2)]
    public byte isupgrade;
    [Member(3)]
    public byte isinlay;
    [Member(4)]
    public byte ispolish;
    [Member(5)]
    public byte issuit;

    public MSGC2S_INHERIT_GOODS() : base(6) { }
}

public class MSGC2S_ORNAMENT_EQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nBackPackPosIndex;

    public MSGC2S_ORNAMENT_EQUIP() : base(7) { }
}

public class MSGC2S_ORNAMENT_UNEQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nPos;

    public MSGC2S_ORNAMENT_UNEQUIP() : base(8) { }
}

public class MSGC2S_RIDE_EQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nBackPackPosIndex;

    public MSGC2S_RIDE_EQUIP() : base(9) { }
}

public class MSGC2S_RIDE_UNEQUIP : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nPos;

    public MSGC2S_RIDE_UNEQUIP() : base(10) { }
}

/// <summary>Uses a goods from the bag.</summary>
public class MSGC2S_USEGOODS : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public int nNum;

    public MSGC2S_USEGOODS() : base(11) { }
}

/// <summary>Decomposes goods of the bag.</summary>
public class MSGC2S_DECOMPOSE : MSGC2S_GOODS
{
    [Member(0, "nGoodID")]
    public int num;
    [Member(1)]
    public uint[] nGoodID;

    public MSGC2S_DECOMPOSE() : base(12) { }
}

/// <summary>Splits nNum goods off a stack.</summary>
public class MSGC2S_SPLITGOODS : MSGC2S_GOODS
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public int nNum;

    public MSGC2S_SPLITGOODS() : base(13) { }
}

#endregion

#region Client to server: moling, seals, seal marks

public class MSGC2S_MOLING : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MOLING(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MOLING)
    {
        msgtype = type;
    }
}

/// <summary>nType 0 equips, 1 unequips.</summary>
public class MSGC2S_MOLING_EQUIP : MSGC2S_MOLING
{
    [Member(0)]
    public int nID;
    [Member(1)]
    public int nType;

    public MSGC2S_MOLING_EQUIP() : base(1) { }
}

public class MSGC2S_MOLING_DECOMPOSE : MSGC2S_MOLING
{
    [Member(0, "nOtherID")]
    public int num;
    [Member(1)]
    public int[] nOtherID;

    public MSGC2S_MOLING_DECOMPOSE() : base(2) { }
}

public class MSGC2S_MOLING_SPLIT : MSGC2S_MOLING
{
    [Member(0)]
    public int nID;

    public MSGC2S_MOLING_SPLIT() : base(3) { }
}

public class MSGS2C_MOLING : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_MOLING(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MOLING)
    {
        msgtype = type;
    }
}

/// <summary>A moling of the player: its id, config index, level, and bEquip 1 when it is equipped.</summary>
public class MolingData
{
    [Member(0)]
    public int nID;
    [Member(1)]
    public int nIndex;
    [Member(2)]
    public int nLevel;
    [Member(3)]
    public byte bEquip;
}

/// <summary>The player's molings, all of them (after an equip, decompose or recast too).</summary>
public class MSGS2C_MOLING_INFO : MSGS2C_MOLING
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public MolingData[] data;

    public MSGS2C_MOLING_INFO() : base(1) { }
}

public class MSGC2S_MOYIN_EQUIP : MSGC2S_MOYIN
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nBackPackPosIndex;

    public MSGC2S_MOYIN_EQUIP() : base(6) { }
}

public class MSGC2S_MOYIN_UNEQUIP : MSGC2S_MOYIN
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nPos;

    public MSGC2S_MOYIN_UNEQUIP() : base(7) { }
}

public class MSGC2S_SEAL : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_SEAL(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SEAL)
    {
        msgtype = type;
    }
}

public class MSGC2S_SEAL_PSYCHIC_EQUIP : MSGC2S_SEAL
{
    [Member(0)]
    public uint nID;

    public MSGC2S_SEAL_PSYCHIC_EQUIP() : base(4) { }
}

public class MSGC2S_SEAL_PSYCHIC_UNEQUIP : MSGC2S_SEAL
{
    [Member(0)]
    public uint nSealID;
    [Member(1)]
    public int nPos;

    public MSGC2S_SEAL_PSYCHIC_UNEQUIP() : base(5) { }
}

/// <summary>A seal mark and how many of it to decompose.</summary>
public class PsychicDecompose
{
    [Member(0)]
    public uint nGoodsID;
    [Member(1)]
    public int nCount;

    public PsychicDecompose()
    {
    }

    public PsychicDecompose(uint index, int num)
    {
        nGoodsID = index;
        nCount = num;
    }
}

public class MSGC2S_SEAL_PSYCHIC_DECOMPOSE : MSGC2S_SEAL
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public PsychicDecompose[] data;

    public MSGC2S_SEAL_PSYCHIC_DECOMPOSE() : base(7) { }
}

#endregion

#region Client to server: rooms, activities

public class MSGC2S_COPYROOM : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_COPYROOM(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_COPYROOM)
    {
        msgtype = type;
    }
}

public class MSGC2S_LEAVECOPYROOM : MSGC2S_COPYROOM
{
    public MSGC2S_LEAVECOPYROOM() : base(1) { }
}

public class MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT : MSGC2S_COPYROOM
{
    [Member(0)]
    public int type;

    public MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT() : base(2) { }
}

public class MSGC2S_MC_FSTCHARGE_QUERY : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MC_FSTCHARGE_QUERY()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MC)
    {
        msgtype = 1;
    }
}

public class MSGC2S_MSERVERISLAND : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MSERVERISLAND(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MSERVERISLAND)
    {
        msgtype = type;
    }
}

public class MSGC2S_MSERVERISLAND_GETRANKLIST : MSGC2S_MSERVERISLAND
{
    public MSGC2S_MSERVERISLAND_GETRANKLIST() : base(1) { }
}

public class MSGC2S_MSERVERISLAND_GETEXPBUFF : MSGC2S_MSERVERISLAND
{
    public MSGC2S_MSERVERISLAND_GETEXPBUFF() : base(2) { }
}

public class MSGC2S_PERSONALAUCTIONCOUNT : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_PERSONALAUCTIONCOUNT()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_AUCTION)
    {
        msgtype = 1;
    }
}

#endregion
