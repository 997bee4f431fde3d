using System.Collections.Generic;

/// <summary>The player's proficiency at each hero boss, by the boss's TargetHeroIndex (MSGS2C_HEROROOM_PROFIC).</summary>
public class MerProficData
{
    public Dictionary<int, int> dicPlayerMerProficData = new Dictionary<int, int>();
}
