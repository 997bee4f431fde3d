/// <summary>One hero the player owns, in MSGS2C_HEROHOUSE_INFO.</summary>
public class YBHeroData
{
    [Member(0)]
    public int heroID;
    [Member(1)]
    public int level;
    [Member(2)]
    public long lvExp;
    /// <summary>1 when the hero's sanctuary book is active.</summary>
    [Member(3)]
    public int bookState;
}

/// <summary>The player's hero house, sent on entering: the camp's level and experience and the heroes owned.</summary>
public class MSGS2C_HEROHOUSE_INFO : MSGS2C_HEROHOUSE
{
    public MSGS2C_HEROHOUSE_INFO() : base(8)
    {
        this.roomLevel = 1;
    }

    [Member(0)]
    public int roomLevel;

    [Member(1)]
    public int roomExp;

    [Member(2, "heros")]
    public int num;

    [Member(3)]
    public YBHeroData[] heros;
}
