using System.Collections.Generic;

/// <summary>The melee event's config (data/config/XMLMelee.xml, loaded as meleeConfig).</summary>
public partial class DataManager
{
    /// <summary>Seconds a duel round lasts.</summary>
    public int MeleeRoundTime
    {
        get { return meleeConfig.miscInfo.roundFightTime; }
    }

    /// <summary>The reward tiers, by rank reached.</summary>
    public List<MeleeRewardList> meleeRewardLevelList
    {
        get { return meleeConfig.meleeRewardData.rewardLevelList; }
    }
}
