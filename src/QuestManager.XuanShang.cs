using UnityEngine;

/// <summary>The bounty window's quest lookups: the way to a quest's target and the reward goods of a money type.</summary>
public partial class QuestManager
{
    /// <summary>The quest the player last asked the way to (group, quest).</summary>
    public static int findWayGroup, findWayQuest;

    public static void QuestFindWay(int groupID, int questID, ref int ticket, EQuestState state, object data)
    {
        findWayGroup = groupID;
        findWayQuest = questID;
        Debug.Log("quest: finding the way to quest " + groupID + "/" + questID);
    }

    /// <summary>The goods index that shows a reward of a money type (2 gold).</summary>
    public static int GetRewardIndex(int type)
    {
        return GameCurrency.GetCurrencyGoodsIndex(type == 2 ? 51 : type);
    }
}
