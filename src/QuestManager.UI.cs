using System.Collections.Generic;

/// <summary>What one quest can still be taken from an NPC (the awakening button reads its type).</summary>
public class QuestCanGet
{
    public int nGroupID;
    public int nQuestID;
    public EQuestType nQuestType;
}

/// <summary>
/// The player's quests as MSGS2C_QUEST_LIST brings them, which the quest tracker (UILeft_new)
/// lists; quests that are done or dropped leave NowQuestList.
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
    }

    void OnQuestList(MSGS2C_QUEST_LIST msg)
    {
        if (msg.bAll != 0)
        {
            NowQuestList.Clear();
            progress.Clear();
        }
        if (msg.data != null)
        {
            foreach (QuestInfo info in msg.data)
            {
                Quest q = GetQuestByID(info.nQuestID, info.nGroupID);
                EQuestState state = (EQuestState)info.nState;
                if (state == EQuestState.QUEST_STATE_NONE)
                {
                    if (q != null)
                        NowQuestList.Remove(q);
                    progress.Remove(Key(info.nQuestID, info.nGroupID));
                    continue;
                }
                if (q == null)
                {
                    q = new Quest(info.nGroupID);
                    NowQuestList.Add(q);
                }
                q.m_nQuestID = info.nQuestID;
                q.m_nQuestType = (EQuestType)info.nType;
                q.mQuestState = state;
                q.m_nQuestLevel = info.nLevel;
                q.m_nQuestName = info.nNameID;
                q.m_nQuestDest = info.nDestID;
                q.m_nTimeRemain = info.nTimeRemain;
                q.m_nQuestCanShellTalk = info.nShellTalk;
                q.m_nQuestCanDoingTalk = info.nDoingTalk;
                q.m_nQuestCanFailedTalk = info.nFailedTalk;
                progress[Key(info.nQuestID, info.nGroupID)] = new[] { info.nCur, info.nMax };
            }
        }
        bQuestChanged = true;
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

    /// <summary>Rebuilds QuestCanGetList; the server sends no takeable quests here, so it stays empty.</summary>
    public void GetCanGetList()
    {
        QuestCanGetList.Clear();
    }
}
