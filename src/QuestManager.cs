using System.Collections.Generic;

/// <summary>
/// The player's quests (Quest.cs, QuestData.cs): those being done or ready to hand in, and what an
/// NPC's head shows for them. The quest list message and the tracker's lookups are in
/// QuestManager.UI.cs.
/// </summary>
public partial class QuestManager : UnitySingleton<QuestManager>
{
    /// <summary>Quests being done or ready to hand in (Quest.SetData and MSGS2C_QUEST_LIST add them).</summary>
    public List<Quest> NowQuestList = new List<Quest>();

    /// <summary>Whether the quest tracker may walk to the next target (off while a story movie plays).</summary>
    public static bool bStartFind = true;

    /// <summary>A quest an NPC offers that the player does not hold: none are known here.</summary>
    public Quest Get_NpcQuestInfoByID(int questID, int groupID)
    {
        return null;
    }

    /// <summary>What a quest's reward of a kind is worth: the value it names.</summary>
    public static long GetRewardValue(long value, int type)
    {
        return value;
    }

    /// <summary>
    /// What an NPC's head shows for the quests (an EQuestState), or -1 for nothing: always -1 here, as
    /// the quests of this version name no NPC.
    /// </summary>
    public int GetNPCQuestShow(string npcName)
    {
        return -1;
    }
}
