using System.Collections.Generic;

// The welfare window's messages, built like the code's own: [Member] fields in wire order, a group
// base class carrying the id from MessageDefine (MSGLOGIC_WELFARE, requests and answers alike) and
// the sub-id in msgtype. The daily prayer's request is of the MISC group.

#region Client to server

public class MSGC2S_WELFARE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_WELFARE(byte type)
        : base((byte)MessageDefine.MSGLOGIC_WELFARE)
    {
        msgtype = type;
    }
}

/// <summary>Asks for the level rewards (answer MSGS2C_MC_LEVEL_QUERY).</summary>
public class MSGC2S_MC_LEVEL_QUERY : MSGC2S_WELFARE
{
    public MSGC2S_MC_LEVEL_QUERY() : base(1) { }
}

/// <summary>Claims the reward of a level.</summary>
public class MSGC2S_MC_LEVEL_REWARD : MSGC2S_WELFARE
{
    [Member(0)]
    public int nLevel;

    public MSGC2S_MC_LEVEL_REWARD() : base(2) { }
}

/// <summary>Asks for the power rewards (answer MSGS2C_MC_FIGHTPWR_QUERY).</summary>
public class MSGC2S_MC_FIGHTPWR_QUERY : MSGC2S_WELFARE
{
    public MSGC2S_MC_FIGHTPWR_QUERY() : base(3) { }
}

/// <summary>Claims the reward of a power.</summary>
public class MSGC2S_MC_FIGHTPWR_REWARD : MSGC2S_WELFARE
{
    [Member(0)]
    public int fightpwr;

    public MSGC2S_MC_FIGHTPWR_REWARD() : base(4) { }
}

/// <summary>Claims the timing reward of a type (1 Monday, 2 evening).</summary>
public class MSGC2S_MC_GETACTIVITY : MSGC2S_WELFARE
{
    [Member(0)]
    public int type;

    public MSGC2S_MC_GETACTIVITY() : base(5) { }
}

/// <summary>Prays: nType 0 for gold, 1 for experience.</summary>
public class MSGC2S_MISC_WELPRAY : MSGC2S_MISC
{
    [Member(0)]
    public int nType;

    public MSGC2S_MISC_WELPRAY() : base(100) { }
}

/// <summary>Binds the invite code of the friend who invited the player.</summary>
public class MSGC2S_INVITECODE_BIND : MSGC2S_WELFARE
{
    [Member(0, 16)]
    public string invitecode;

    public MSGC2S_INVITECODE_BIND() : base(6) { }
}

/// <summary>Claims the rebate of an invited friend's recharge.</summary>
public class MSGC2S_INVITECODE_GETREWARD : MSGC2S_WELFARE
{
    [Member(0)]
    public int seqid;

    public MSGC2S_INVITECODE_GETREWARD() : base(7) { }
}

/// <summary>Claims the new-player gift of the online time reached.</summary>
public class MSGC2S_MISC_GETFIRSTONLINEREWARD : MSGC2S_MISC
{
    [Member(0)]
    public int id;

    public MSGC2S_MISC_GETFIRSTONLINEREWARD() : base(101) { }
}

/// <summary>The evaluation page was answered: type 2 went to evaluate.</summary>
public class MSGC2S_MISC_EVALUATE : MSGC2S_MISC
{
    [Member(0)]
    public int type;

    public MSGC2S_MISC_EVALUATE() : base(102) { }
}

/// <summary>Claims the opening gift of a day.</summary>
public class MSGC2S_MISC_AREAGIFT_GET : MSGC2S_MISC
{
    [Member(0)]
    public int day;

    public MSGC2S_MISC_AREAGIFT_GET() : base(103) { }
}

#endregion

#region Server to client

public class MSGS2C_WELFARE : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_WELFARE() : this(0) { }

    public MSGS2C_WELFARE(byte type)
        : base((byte)MessageDefine.MSGLOGIC_WELFARE)
    {
        msgtype = type;
    }
}

/// <summary>
/// One level reward: nState 1 open, 2 claimed; nAmountLimit the claims left to all players (-1 no
/// limit); the goods and their numbers.
/// </summary>
public class LevelWelfareReward
{
    [Member(0)]
    public int nLevel;
    [Member(1)]
    public int nState;
    [Member(2)]
    public int nAmountLimit;
    [Member(3)]
    public int[] nRwdID;
    [Member(4)]
    public int[] nRwdCount;
}

/// <summary>One power reward, as LevelWelfareReward with the power it needs.</summary>
public class PowerWelfareReward
{
    [Member(0)]
    public int nFightpwr;
    [Member(1)]
    public int nState;
    [Member(2)]
    public int nAmountLimit;
    [Member(3)]
    public int[] nRwdID;
    [Member(4)]
    public int[] nRwdCount;
}

/// <summary>The level rewards; showList holds them once handled.</summary>
public class MSGS2C_MC_LEVEL_QUERY : MSGS2C_WELFARE
{
    [Member(0, "list")]
    public int num;
    [Member(1)]
    public LevelWelfareReward[] list;

    public List<LevelWelfareReward> showList = new List<LevelWelfareReward>();

    public MSGS2C_MC_LEVEL_QUERY() : base(1) { }
}

/// <summary>A level reward was claimed: its new state and claims left.</summary>
public class MSGS2C_MC_LEVEL_REWARD : MSGS2C_WELFARE
{
    [Member(0)]
    public int nLevel;
    [Member(1)]
    public int nState;
    [Member(2)]
    public int nAmountLimit;

    public MSGS2C_MC_LEVEL_REWARD() : base(2) { }
}

/// <summary>The power rewards; showList holds them once handled.</summary>
public class MSGS2C_MC_FIGHTPWR_QUERY : MSGS2C_WELFARE
{
    [Member(0, "list")]
    public int num;
    [Member(1)]
    public PowerWelfareReward[] list;

    public List<PowerWelfareReward> showList = new List<PowerWelfareReward>();

    public MSGS2C_MC_FIGHTPWR_QUERY() : base(3) { }
}

/// <summary>A power reward was claimed: its new state and claims left.</summary>
public class MSGS2C_MC_FIGHTPWR_REWARD : MSGS2C_WELFARE
{
    [Member(0)]
    public int fightpwr;
    [Member(1)]
    public int nState;
    [Member(2)]
    public int nAmountLimit;

    public MSGS2C_MC_FIGHTPWR_REWARD() : base(4) { }
}

/// <summary>A goods and its number.</summary>
public class ActivityGoods
{
    [Member(0)]
    public int nGoodsIndex;
    [Member(1)]
    public int nGoodsNum;
}

/// <summary>The five goods of a timing reward of a type (1 Monday, 2 evening).</summary>
public class ActivityReward
{
    [Member(0)]
    public int type;
    [Member(1, 5)]
    public ActivityGoods[] data;
}

/// <summary>The timing rewards on offer (whether each was claimed: MonActivity, EveningActivity of the int data).</summary>
public class MSGS2C_MC_REFRESH_GETACTIVITY : MSGS2C_WELFARE
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public ActivityReward[] data;

    public MSGS2C_MC_REFRESH_GETACTIVITY() : base(5) { }
}

/// <summary>A prayer was made (nType 0 gold, 1 experience); its counts come in the int data.</summary>
public class MSGS2C_MISC_WELPRAY : MSGS2C_WELFARE
{
    [Member(0)]
    public int nType;

    public MSGS2C_MISC_WELPRAY() : base(6) { }
}

/// <summary>
/// The new-player gift on offer: its id, end 1 when it is the last one, the seconds of online time
/// still to wait, and its five goods (index 0 for none).
/// </summary>
public class MSGS2C_MISC_FIRSTREWARDINFO : MSGS2C_WELFARE
{
    [Member(0)]
    public int id;
    [Member(1)]
    public int end;
    [Member(2)]
    public int time;
    [Member(3, 5)]
    public int[] goodsindex;
    [Member(4, 5)]
    public int[] goodscount;

    public MSGS2C_MISC_FIRSTREWARDINFO() : base(7) { }
}

/// <summary>The server asks the player to evaluate the game (the evaluation page opens).</summary>
public class MSGS2C_MISC_EVALUATE : MSGS2C_WELFARE
{
    public MSGS2C_MISC_EVALUATE() : base(8) { }
}

/// <summary>A day of the opening gift: state as NewAreaState.</summary>
public class NewAreaGiftInfo
{
    [Member(0)]
    public int state;
}

/// <summary>The opening gift's days (the player's day of it is NewAreaStatis of the int data).</summary>
public class MSGS2C_MISC_NEWAREAGIFT_INFO : MSGS2C_WELFARE
{
    [Member(0, "newAreaInfo")]
    public int num;
    [Member(1)]
    public NewAreaGiftInfo[] newAreaInfo;

    public MSGS2C_MISC_NEWAREAGIFT_INFO() : base(9) { }
}

/// <summary>A player who bound the main player's invite code.</summary>
public class InvitedRole
{
    [Member(0, EnumDef.RoleNameMaxSize + 1)]
    public string szBeInviteRoleName;
}

/// <summary>The player's invite code, the code and name of the friend bound (empty for none), the players invited.</summary>
public class MSGS2C_INVITECODE_INFO : MSGS2C_WELFARE
{
    [Member(0, 16)]
    public string szSelfInviteCode;
    [Member(1, 16)]
    public string szBindInviteCode;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string szBindInviteName;
    [Member(3, "data")]
    public int num;
    [Member(4)]
    public InvitedRole[] data;

    public MSGS2C_INVITECODE_INFO() : base(10) { }
}

/// <summary>An invite code was bound: its code and the friend's name.</summary>
public class MSGS2C_INVITECODE_BINDRESULT : MSGS2C_WELFARE
{
    [Member(0, 16)]
    public string szBindInviteCode;
    [Member(1, EnumDef.RoleNameMaxSize + 1)]
    public string szBindInviteName;

    public MSGS2C_INVITECODE_BINDRESULT() : base(11) { }
}

/// <summary>A player bound the main player's invite code.</summary>
public class MSGS2C_INVITECODE_ADDPLAYER : MSGS2C_WELFARE
{
    [Member(0, EnumDef.RoleNameMaxSize + 1)]
    public string szBeInviteRoleName;

    public MSGS2C_INVITECODE_ADDPLAYER() : base(12) { }
}

/// <summary>The rebates of invited friends' recharges.</summary>
public class MSGS2C_INVITECODE_REWARDLIST : MSGS2C_WELFARE
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public MyFriendsRebateInfo[] data;

    public MSGS2C_INVITECODE_REWARDLIST() : base(13) { }
}

/// <summary>A new rebate (state 0 to claim).</summary>
public class MSGS2C_INVITECODE_ADDREWARD : MSGS2C_WELFARE
{
    [Member(0)]
    public int seqid;
    [Member(1)]
    public int state;

    public MSGS2C_INVITECODE_ADDREWARD() : base(14) { }
}

/// <summary>A rebate was claimed.</summary>
public class MSGS2C_INVITECODE_GETREWARDRESULT : MSGS2C_WELFARE
{
    [Member(0)]
    public int seqid;

    public MSGS2C_INVITECODE_GETREWARDRESULT() : base(15) { }
}

#endregion
