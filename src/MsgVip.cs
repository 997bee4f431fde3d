using System.Collections.Generic;

// The VIP, VIP investment and rank activity messages, built like the code's own: fields in wire
// order, a group base class carrying the id from MessageDefine and msgtype for the sub-id.

/// <summary>Buys a VIP card (1 to 3).</summary>
public class MSGC2S_VIP_PURCHASE : MSGC2S_MISC
{
    [Member(0)]
    public int nType;

    public MSGC2S_VIP_PURCHASE() : base(60) { }
}

/// <summary>Claims the VIP weekly reward.</summary>
public class MSGC2S_MISC_REWARDVIPWEEK : MSGC2S_MISC
{
    public MSGC2S_MISC_REWARDVIPWEEK() : base(61) { }
}

/// <summary>Sets "no more tips today" for a window (type 1 is the VIP window): boolnum 1 on, 0 off.</summary>
public class MSGC2S_MISC_IGNORETODAY : MSGC2S_MISC
{
    [Member(0)]
    public int boolnum;
    [Member(1)]
    public int type;

    public MSGC2S_MISC_IGNORETODAY() : base(62) { }
}

/// <summary>Buys the gift of a VIP level.</summary>
public class MSGC2S_MISC_VIPGIFT_BUY : MSGC2S_MISC
{
    [Member(0)]
    public int nVipLevel;

    public MSGC2S_MISC_VIPGIFT_BUY() : base(63) { }
}

public class MSGC2S_MISC_BUYVIPINVEST : MSGC2S_MISC
{
    public MSGC2S_MISC_BUYVIPINVEST() : base(64) { }
}

/// <summary>Claims today's VIP investment reward.</summary>
public class MSGC2S_MISC_REWARDVIPINVEST : MSGC2S_MISC
{
    public MSGC2S_MISC_REWARDVIPINVEST() : base(65) { }
}

/// <summary>Recharge and spending rank requests share MSGCLIENTTOSERVER_MC with the first-charge query.</summary>
public class MSGC2S_MC : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MC(byte type)
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_MC)
    {
        msgtype = type;
    }
}

public class MSGC2S_MC_RECHARGERANK_QUESTRANK : MSGC2S_MC
{
    public MSGC2S_MC_RECHARGERANK_QUESTRANK() : base(2) { }
}

public class MSGC2S_MC_COSTRANK_QUESTRANK : MSGC2S_MC
{
    public MSGC2S_MC_COSTRANK_QUESTRANK() : base(3) { }
}

/// <summary>Claims my tier's reward of the recharge (rankType 0) or spending (1) rank activity.</summary>
public class MSGC2S_MC_RANKACTIVE_REWARD : MSGC2S_MC
{
    [Member(0)]
    public int rankType;

    public MSGC2S_MC_RANKACTIVE_REWARD() : base(4) { }
}

/// <summary>The player's VIP: accumulated value, level, real level and end time.</summary>
public class MSGS2C_VIP : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_VIP() : this(0) { }

    public MSGS2C_VIP(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_VIP)
    {
        msgtype = type;
    }
}

public class MSGS2C_VIP_INFO : MSGS2C_VIP
{
    [Member(0)]
    public int nVipValue;
    [Member(1)]
    public int nVipLevel;
    [Member(2)]
    public int nVipRealLevel;
    [Member(3)]
    public uint nVipTime;

    public MSGS2C_VIP_INFO() : base(1) { }
}

/// <summary>The weekly reward was claimed.</summary>
public class MSGS2C_VIP_WEEKREWARD : MSGS2C_VIP
{
    public MSGS2C_VIP_WEEKREWARD() : base(2) { }
}

/// <summary>
/// The VIP investment: curday is today's day of it (-1 before buying), buylevel the player's level
/// when bought, days the days already claimed.
/// </summary>
public class MSGS2C_MISC_VIPINVEST : MSGS2C_VIP
{
    [Member(0)]
    public int curday;
    [Member(1)]
    public int buylevel;
    [Member(2, "days")]
    public int num;
    [Member(3)]
    public int[] days;

    public List<int> getDay = new List<int>();

    public MSGS2C_MISC_VIPINVEST() : base(3)
    {
        curday = -1;
    }

    /// <summary>1 claimed, 2 to claim today, 3 still to come, 4 missed; 0 before buying.</summary>
    public int GetRewardState(int day)
    {
        if (curday == -1)
            return 0;
        if (getDay.Contains(day))
            return 1;
        if (day == curday)
            return 2;
        return day > curday ? 3 : 4;
    }

    /// <summary>The days of the maxDay that can still be claimed.</summary>
    public int GetCanGetDay(int maxDay)
    {
        if (curday == -1)
            return maxDay;
        return System.Math.Max(0, maxDay - curday + 1);
    }
}

/// <summary>One row of a live leaderboard.</summary>
public class MyRECRankI
{
    [Member(0)]
    public int rank;
    [Member(1, 32)]
    public string szName;
    [Member(2)]
    public int nValue;
}

/// <summary>One reward tier of a rank activity: ranks nMinRank to nMaxRank get the goods.</summary>
public class MyRecRankActiveInfo
{
    [Member(0)]
    public int nMinRank;
    [Member(1)]
    public int nMaxRank;
    [Member(2)]
    public int[] goodsIndex;
    [Member(3)]
    public int[] goodsNum;
}

public class MSGS2C_MC : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_MC() : this(0) { }

    public MSGS2C_MC(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_MC)
    {
        msgtype = type;
    }
}

/// <summary>The recharge leaderboard and my own recharge (selfGem).</summary>
public class MSGS2C_MC_RECHARGERANK_ROLELIST : MSGS2C_MC
{
    [Member(0)]
    public int selfGem;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public MyRECRankI[] data;

    public MSGS2C_MC_RECHARGERANK_ROLELIST() : base(1) { }
}

public class MSGS2C_MC_COSTRANK_ROLELIST : MSGS2C_MC
{
    [Member(0)]
    public int selfGem;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public MyRECRankI[] data;

    public MSGS2C_MC_COSTRANK_ROLELIST() : base(2) { }
}

/// <summary>A rank activity: its least amount, its times (server seconds) and its reward tiers.</summary>
public class MSGS2C_MC_RECHARGERANK_INFO : MSGS2C_MC
{
    [Member(0)]
    public int nMinValue;
    [Member(1)]
    public uint nStartTime;
    [Member(2)]
    public uint nEndTime;
    [Member(3)]
    public uint nRewardStartTime;
    [Member(4)]
    public uint nRewardEndTime;
    [Member(5, "data")]
    public int num;
    [Member(6)]
    public MyRecRankActiveInfo[] data;

    public List<MyRecRankActiveInfo> showList = new List<MyRecRankActiveInfo>();

    public MSGS2C_MC_RECHARGERANK_INFO() : base(3) { }
}

public class MSGS2C_MC_COSTRANK_INFO : MSGS2C_MC
{
    [Member(0)]
    public int nMinValue;
    [Member(1)]
    public uint nStartTime;
    [Member(2)]
    public uint nEndTime;
    [Member(3)]
    public uint nRewardStartTime;
    [Member(4)]
    public uint nRewardEndTime;
    [Member(5, "data")]
    public int num;
    [Member(6)]
    public MyRecRankActiveInfo[] data;

    public List<MyRecRankActiveInfo> showList = new List<MyRecRankActiveInfo>();

    public MSGS2C_MC_COSTRANK_INFO() : base(4) { }
}

/// <summary>My rank in a rank activity and my reward state (0 none, 1 to claim, 2 claimed).</summary>
public class MSGS2C_MC_RECHARGERANK_SELFRANK : MSGS2C_MC
{
    [Member(0)]
    public int rank;
    [Member(1)]
    public int rewardstate;

    public MSGS2C_MC_RECHARGERANK_SELFRANK() : base(5) { }
}

public class MSGS2C_MC_COSTRANK_SELFRANK : MSGS2C_MC
{
    [Member(0)]
    public int rank;
    [Member(1)]
    public int rewardstate;

    public MSGS2C_MC_COSTRANK_SELFRANK() : base(6) { }
}

/// <summary>The first recharge's state (UIFirstRecharge.State: 0 none, 1 reward to claim, 2 claimed); the answer to MSGC2S_MC_FSTCHARGE_QUERY.</summary>
public class MSGS2C_MC_FSTCHARGE_INFO : MSGS2C_MC
{
    [Member(0)]
    public int state;

    public MSGS2C_MC_FSTCHARGE_INFO() : base(7) { }
}

/// <summary>Asks to enter the guild's hall.</summary>
public class MSGC2S_FAMILY_ENTERREGION : MSGC2S_MISC
{
    public MSGC2S_FAMILY_ENTERREGION() : base(66) { }
}

/// <summary>Asks to join the match of an activity room.</summary>
public class MSGC2S_CREATEMATCH : MSGC2S_MISC
{
    [Member(0)]
    public int index;

    public MSGC2S_CREATEMATCH() : base(67) { }
}

/// <summary>The player's progress on the daily vitality tasks.</summary>
public class MSGS2C_DAYACTIVE_INFO : MSGS2C_VIP
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public MyDayActiveInfo[] data;

    public MSGS2C_DAYACTIVE_INFO() : base(4) { }
}
