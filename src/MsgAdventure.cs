// The adventures' requests (MSGC2S_MISC sub-ids) and the player's adventures (MSGSERVERTOCLIENT_ADVENTURE).

/// <summary>Goes to an adventure's NPC (starts the adventure).</summary>
public class MSGC2S_MISC_ADVENTURE_PATHWAYNPC : MSGC2S_MISC
{
    [Member(0)]
    public int id;

    public MSGC2S_MISC_ADVENTURE_PATHWAYNPC() : base(140) { }
}

/// <summary>Claims the reward of an adventure's star level.</summary>
public class MSGC2S_MISC_ADVENTURE_GETREWARD : MSGC2S_MISC
{
    [Member(0)]
    public int id;
    [Member(1)]
    public byte star;

    public MSGC2S_MISC_ADVENTURE_GETREWARD() : base(141) { }
}

/// <summary>The player's progress in one adventure: stars, cohesion and the star levels whose reward waits.</summary>
public class AdventureInfo
{
    [Member(0)]
    public int id;
    [Member(1)]
    public int star;
    [Member(2)]
    public int cohesion;
    [Member(3)]
    public int[] rewards;

    public System.Collections.Generic.List<int> rewardList
    {
        get { return new System.Collections.Generic.List<int>(rewards ?? new int[0]); }
    }
}

/// <summary>The player's adventures and the one in progress (0 none); sent again when they change.</summary>
public class MSGS2C_ADVENTURE_INFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public int adventureID;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public AdventureInfo[] data;

    public MSGS2C_ADVENTURE_INFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ADVENTURE)
    {
    }
}
