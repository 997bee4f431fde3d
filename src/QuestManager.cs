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

    /// <summary>
    /// What an NPC's head shows for the quests (an EQuestState), or -1 for nothing: always -1 here, as
    /// the quests of this version name no NPC.
    /// </summary>
    public int GetNPCQuestShow(string npcName)
    {
        return -1;
    }
}
