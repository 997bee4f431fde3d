using System.Collections.Generic;

/// <summary>
/// The player's quests (smallest version, written for issue 3 with the members its files call; the
/// lead reconciles it with the quest tracking of issue 4).
/// </summary>
public class QuestManager : UnitySingleton<QuestManager>
{
    /// <summary>Quests being done or ready to hand in (Quest.SetData adds them).</summary>
    public List<Quest> NowQuestList = new List<Quest>();

    /// <summary>
    /// What an NPC's head shows for the quests (an EQuestState), or -1 for nothing: always -1 here, as
    /// the quests of this version name no NPC.
    /// </summary>
    public int GetNPCQuestShow(string npcName)
    {
        return -1;
    }
}
