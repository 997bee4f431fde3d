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

    /// <summary>Quests the player can take and does not hold, by ids (MSGS2C_QUEST_LIST and the quest detail answer bring them).</summary>
    readonly Dictionary<long, Quest> npcQuests = new Dictionary<long, Quest>();

    /// <summary>A quest an NPC offers that the player does not hold, or null.</summary>
    public Quest Get_NpcQuestInfoByID(int questID, int groupID)
    {
        Quest q;
        return npcQuests.TryGetValue(Key(questID, groupID), out q) ? q : null;
    }

    /// <summary>
    /// The answer to MSGC2S_QUERYQUESTDETAIL: the quest is read; one ready to hand in plays its talk
    /// for the reward claim (state 2), one the player can take its accept talk (state 1), with the NPC
    /// the player last handed in at (NetManager keeps it). With no talk to play the main screen shows again.
    /// </summary>
    void OnQuestDetail(MSGS2C_QUERYQUESTDETAIL msg)
    {
        Quest q = ReadQuest(msg.nGroupID, msg.data);
        bQuestChanged = true;
        int npcID = UnitySingleton<NetManager>.Instance.n_npcid;
        UIManager ui = UnitySingleton<UIManager>.Instance;
        if (q.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
            ui.AddTalkMovie(q.m_nQuestCanShellTalk, q.GroupID, q.m_nQuestID, (int)QuestState.Completed, npcID, false);
        else if (q.mQuestState == EQuestState.QUEST_STATE_NONE)
            ui.AddTalkMovie(q.m_nQuestCanAcceptTalk, q.GroupID, q.m_nQuestID, (int)QuestState.CanAccept, npcID, false);
        if (!ui.GetTalkMovie().showWindow)
        {
            ui.ShowUICamera();
            ui.HideUICamera2();
        }
    }

    /// <summary>
    /// What a quest's reward of a kind is worth: the value it names. The quest's data (Quest.SetData)
    /// carries each reward's amount as the server reckons it for this player, and no reward kind takes
    /// a rate of the client's (no level or VIP rate is kept for quest rewards), so the value is the
    /// worth; an empty reward (0) takes no slot.
    /// </summary>
    public static long GetRewardValue(long value, int type)
    {
        return value;
    }

    /// <summary>
    /// What an NPC's head shows for the quests (an EQuestState), or -1 for nothing, which leaves the NPC's
    /// own function mark (Summon.ShowNpcIcon): always -1, as a quest's data (Quest.SetData) names no NPC
    /// (it holds ids of texts, talks and quests, no NPC's id or name), so no quest can be tied to an
    /// NPC's name.
    /// </summary>
    public int GetNPCQuestShow(string npcName)
    {
        return -1;
    }
}
