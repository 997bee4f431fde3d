// The bounty quests' requests and answers (group MSGLOGIC_REWARDQUEST).

public class MSGC2S_REWARDQUEST : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_REWARDQUEST(byte type)
        : base((byte)MessageDefine.MSGLOGIC_REWARDQUEST)
    {
        msgtype = type;
    }
}

/// <summary>Asks for the bounty in hand (the answer opens the bounty window).</summary>
public class MSGC2S_QUERYREWARDQUESTDETAIL : MSGC2S_REWARDQUEST
{
    public MSGC2S_QUERYREWARDQUESTDETAIL() : base(1) { }
}

/// <summary>Raises the stars: nType 0 one refresh, 1 straight to full.</summary>
public class MSGC2S_REFRESHSTARREWARDQUEST : MSGC2S_REWARDQUEST
{
    [Member(0)]
    public int nType;

    public MSGC2S_REFRESHSTARREWARDQUEST() : base(2) { }
}

/// <summary>Claims the reward of the finished bounty.</summary>
public class MSGC2S_ACHIEVEREWARDQUEST : MSGC2S_REWARDQUEST
{
    public MSGC2S_ACHIEVEREWARDQUEST() : base(3) { }
}

/// <summary>Finishes the bounty at once, for its price.</summary>
public class MSGC2S_QSHELLOUTREWARDQUEST : MSGC2S_REWARDQUEST
{
    public MSGC2S_QSHELLOUTREWARDQUEST() : base(4) { }
}

/// <summary>Turns the automatic star raise on (1) or off (0).</summary>
public class MSGC2S_AUTO_UPDATE_STAR : MSGC2S_REWARDQUEST
{
    [Member(0)]
    public int nState;

    public MSGC2S_AUTO_UPDATE_STAR() : base(5) { }
}

public class MSGS2C_REWARDQUEST : MSGS2C_BASEMSG
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_REWARDQUEST() : this(0) { }

    public MSGS2C_REWARDQUEST(byte type)
        : base((byte)MessageDefine.MSGLOGIC_REWARDQUEST)
    {
        msgtype = type;
    }
}

/// <summary>The bounty in hand: its quest, monster, texts, stars, rewards and the prices of refresh, finish and full star.</summary>
public class MSGS2C_QUERYREWARDQUESTDETAIL : MSGS2C_REWARDQUEST
{
    [Member(0)] public int nGroupID;
    [Member(1)] public int nQuestID;
    [Member(2)] public int nMonsterID;
    [Member(3)] public int nIconID;
    [Member(4)] public int nDescID;
    [Member(5)] public int nStarLv;
    [Member(6)] public ulong nRewardExp;
    [Member(7)] public ulong nFullRewardExp;
    [Member(8)] public ulong nRewardGold;
    [Member(9)] public int nFreeFresh;
    [Member(10)] public int nPayFreshType;
    [Member(11)] public int nPayFreshCost;
    [Member(12)] public int nQfinshType;
    [Member(13)] public int nQfinshCost;
    [Member(14)] public int nQFullStarType;
    [Member(15)] public int nQFullStarCost;

    public MSGS2C_QUERYREWARDQUESTDETAIL() : base(1) { }
}

/// <summary>The stars after a refresh, the reward they give and the next refresh's price.</summary>
public class MSGS2C_REFRESHSTARREWARDQUEST : MSGS2C_REWARDQUEST
{
    [Member(0)] public int nStarLv;
    [Member(1)] public ulong nRewardExp;
    [Member(2)] public int nFreeFresh;
    [Member(3)] public int nPayFreshType;
    [Member(4)] public int nPayFreshCost;

    public MSGS2C_REFRESHSTARREWARDQUEST() : base(2) { }
}

/// <summary>The automatic star raise is on (1) or off (0).</summary>
public class MSGS2C_AUTO_UPDATE_STAR : MSGS2C_REWARDQUEST
{
    [Member(0)] public int nState;

    public MSGS2C_AUTO_UPDATE_STAR() : base(3) { }
}
