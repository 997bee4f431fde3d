// The player's heroes (YB), which the hero house messages of the first commit (MsgBattley.cs) only
// change: the whole list, built like them (sub-id after MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT's 7).

/// <summary>The heroes the player owns, with their levels (PlayerYBSystem.dicYBHeros).</summary>
public class MSGS2C_HEROHOUSE_HEROLIST : MSGS2C_HEROHOUSE
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public YBHeroClientData[] data;

    public MSGS2C_HEROHOUSE_HEROLIST()
        : base(8)
    {
    }
}
