using System.Collections.Generic;

/// <summary>What one quest can still be taken from an NPC (the awakening button reads its type).</summary>
public class QuestCanGet
{
    public int nGroupID;
    public int nQuestID;
    public EQuestType nQuestType;
}

/// <summary>
/// The player's quests as MSGS2C_QUEST_LIST brings them, each read by Quest.SetData, which the quest
/// tracker (UILeft_new) lists; quests that are done, dropped or failed leave NowQuestList.
/// </summary>
public partial class QuestManager : UnitySingleton<QuestManager>
{
    /// <summary>Quests that can be taken now.</summary>
    public List<QuestCanGet> QuestCanGetList = new List<QuestCanGet>();

    /// <summary>Raised when the quest list changed; the tracker redraws and clears it.</summary>
    public static bool bQuestChanged = false;

    /// <summary>Progress (current, needed) of each quest, by group and quest id.</summary>
    readonly Dictionary<long, int[]> progress = new Dictionary<long, int[]>();

    static long Key(int qid, int gid)
    {
        return ((long)gid << 32) | (uint)qid;
    }

    void Awake()
    {
        UnitySingleton<NetManager>.Instance.AddHandler<MSGS2C_QUEST_LIST>(OnQuestList);
        UnitySingleton<NetManager>.Instance.AddHandler<MSGS2C_QUERYQUESTDETAIL>(OnQuestDetail);
    }

    void OnQuestList(MSGS2C_QUEST_LIST msg)
    {
        if (msg.bAll != 0)
        {
            NowQuestList.Clear();
            npcQuests.Clear();
            progress.Clear();
        }
        if (msg.data != null)
        {
            foreach (QuestInfo info in msg.data)
            {
                Quest q = ReadQuest(info.nGroupID, info.data);
                progress[Key(q.m_nQuestID, q.GroupID)] = new[] { info.nCur, info.nMax };
            }
        }
        bQuestChanged = true;
    }

    /// <summary>
    /// Reads a quest (as Quest.SetData reads it) into the known quest of its ids, or a new one:
    /// SetData puts one being done or ready to hand in on NowQuestList; one in state NONE or FAILED
    /// leaves it, and one in state NONE (the player can take it) is kept with the quests NPCs offer.
    /// </summary>
    Quest ReadQuest(int gid, byte[] data)
    {
        long key = Key(new BinarySerializer(data).ReadInt(), gid);
        Quest q = NowQuestList.Find(n => Key(n.m_nQuestID, n.GroupID) == key);
        if (q == null && !npcQuests.TryGetValue(key, out q))
            q = new Quest(gid);
        npcQuests.Remove(key);
        q.SetData(new BinarySerializer(data));
        if (q.mQuestState == EQuestState.QUEST_STATE_NONE || q.mQuestState == EQuestState.QUEST_STATE_FAILED)
        {
            NowQuestList.Remove(q);
            if (q.mQuestState == EQuestState.QUEST_STATE_NONE)
                npcQuests[key] = q;
        }
        return q;
    }

    /// <summary>The player's quest of these ids, or null.</summary>
    public Quest GetQuestByID(int qid, int gid)
    {
        return NowQuestList.Find(q => q.m_nQuestID == qid && q.GroupID == gid);
    }

    /// <summary>The state of a quest; NONE when the player does not have it.</summary>
    public EQuestState GetQuestState(int qid, int gid)
    {
        Quest q = GetQuestByID(qid, gid);
        return q == null ? EQuestState.QUEST_STATE_NONE : q.mQuestState;
    }

    /// <summary>How far the quest is (current, needed); (0, 0) when it counts nothing.</summary>
    public int[] GetQuestProgress(Quest q)
    {
        int[] p;
        return progress.TryGetValue(Key(q.m_nQuestID, q.GroupID), out p) ? p : new[] { 0, 0 };
    }

    /// <summary>
    /// Rebuilds QuestCanGetList from the quests the player can take (state NONE): those of the
    /// player's occupation (or any) whose least level he has and whose previous quests he no longer holds.
    /// </summary>
    public void GetCanGetList()
    {
        QuestCanGetList.Clear();
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        foreach (Quest q in npcQuests.Values)
        {
            if (q.mQuestState != EQuestState.QUEST_STATE_NONE || p == null || p.byLevel < q.m_nQuestMinLevelLimit
                || (q.m_nQuestOccupation != (int)T_questOccuPPlayer.ENUM_CLASS_UNLIMITED && q.m_nQuestOccupation != p.byOccupation)
                || q.m_vPreQuests.Exists(pre => GetQuestByID(pre.questID, pre.groupID) != null))
                continue;
            QuestCanGetList.Add(new QuestCanGet { nGroupID = q.GroupID, nQuestID = q.m_nQuestID, nQuestType = q.m_nQuestType });
        }
    }
}
