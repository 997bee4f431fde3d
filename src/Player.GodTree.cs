using System.Collections.Generic;

/// <summary>
/// The god tree of a player: level, stage and its experience, the rewards stored since the last
/// take (goods id to count), the special rewards waiting and the watering done. The god tree
/// messages (MSGS2C_GODTREE_*) fill it; it is null until the first of them.
/// </summary>
public class GodTreeData
{
    public int nLevel;
    public int nStage;
    public uint nCurStageExp;
    public Dictionary<int, int> dictReceiveRewardData = new Dictionary<int, int>();
    public int nSpecialID;
    public int nSecondSpecialID;
    /// <summary>Server time (seconds) of the last special reward taken; its wait counts from here.</summary>
    public uint nPreReceiveSpecialRewardTime;
    public int nRipeningCount;
}

public partial class Player
{
    public GodTreeData myGodTreeData;

    /// <summary>A script value kept for the player (a named number of MSGS2C_PLAYER_INTDATA), or empty.</summary>
    public string GetScriptDataValue(string name)
    {
        int value;
        return intData.TryGetValue(name, out value) ? value.ToString() : string.Empty;
    }
}
