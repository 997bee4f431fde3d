/*
 * Defines the quest enums and the Quest record the client fills from server data. SetData reads
 * every field from a BinarySerializer in one fixed order, then acts on the result. It adds a quest
 * whose state is neither NONE nor FAILED to QuestManager.NowQuestList and records or clears the
 * main player's carriage quest ids. For a deliverable ELDER quest, it sends a shell-out message at
 * once. DaySetData reads the same layout minus the double-reward field and has none of those side
 * effects. SortValue turns type, state and level into one number used for ordering.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declaration order gives the numbers read from the stream and used by SortValue: FAILED 0,
/// CANDILIVER 1, DOING 2, NONE 3, NULL 4.
/// </summary>
public enum EQuestState
{
    QUEST_STATE_FAILED,
    QUEST_STATE_CANDILIVER,
    QUEST_STATE_DOING,
    QUEST_STATE_NONE,
    NULL,
}

/// <summary>
/// The stream value is cast directly, so ROUTINE is 0, MAIN 1 and so on in declaration order.
/// </summary>
public enum EQuestType
{
    QUESTTYPE_ROUTINE,//日常
    QUESTTYPE_MAIN,//主线
    QUESTTYPE_BRANCH,//支线
    QUESTTYPE_BOUNTY,//悬赏
    QUESTTYPE_CARRIAGE,//马车
    QUESTTYPE_NATIONAL,//国家
    QUESTTYPE_FAMILY,//家族
    QUESTTYPE_JOB,//职业
    QUESTTYPE_ELDER,//长老
    QUESTTYPE_FAMILYTTable,//家族运送//
}

public enum T_questOccuPPlayer
{
    ENUM_CLASS_UNLIMITED,

    ENUM_CLASS_TEMPLER,

    ENUM_CLASS_MARKSMAN,

    ENUM_CLASS_MAGE,

    ENUM_CLASS_GUARD,

    ENUM_CLASS_ASSASSIN,

    ENUM_CLASS_PRIEST,

    ENUM_CLASS_DRUID,
}

public enum CAMPAIGN
{
    CAMPAIGN_ONE,
    CAMPAIGN_TWO,
    CAMPAIGN_THREE,
    CAMPAIGN_FOUR,
    CAMPAIGN_FIVE,
    CAMPAIGN_SIX,
    CAMPAIGN_SEVEN,
    CAMPAIGN_EIGHT,
};

public class Quest
{
    /// <summary>
    /// Set only through the constructor; the read methods leave it alone, and it goes into the
    /// carriage ids and the shell-out message.
    /// </summary>
    public int GroupID = 0;

    public ulong m_nQuestStartTime = 0; // 任务开始时间
    public ulong m_nQuestTimeLimit = 0; //任务时限
    public ulong m_nLimitQuestStartTime = 0; //时限任务开始时间

    public string m_strQuestTimeDesc;		// 时间描述

    public bool m_bQuestCanBeDisband = false;
    public bool m_bAutoFindTheWay = false;

    public int m_nQuestID = 0;
    public int m_nQuestLevel = 0;
    public int m_nQuestCountry = 0;
    public int m_nQuestOccupation = 0;
    public int m_nQuestName = 0;
    public int m_nQuestDest = 0;
    public int m_nUnAcceptdist = 0;
    public int m_nDoingdist = 0;
    public int m_nCandiliverdist = 0;
    public int m_nQuestFailedDist = 0;
    /// <summary>
    /// The default 0 is QUESTTYPE_ROUTINE.
    /// </summary>
    public EQuestType m_nQuestType = 0;
    public CQuestCompletePay m_pQuestPay = null;
    public int m_QuestNowGet = 0;
    public int m_nNextPathGroupid = 0;
    public int m_nNextPathQuestid = 0;

    // 任务NPC对白
    public int m_nQuestCanAcceptTalk = 0;
    public int m_nQuestCanShellTalk = 0;
    public int m_nQuestCanDoingTalk = 0;
    public int m_nQuestCanFailedTalk = 0;

    public ulong m_nTimeRemain = 0;// 计时器剩余时间。s秒。
    public string m_strQuestTip;
    public int m_nQuestMinLevelLimit = 0; //最小接受等级限制
    public int m_nQuestDoubleReward = 0; //奖励加倍系数
    public bool m_AutoShellout = false;   //自动交任务//

    public Dictionary<string, QuestVariable> m_mQuestVariable = null;
    public List<PreQuestItem> m_vPreQuests = null;

    public bool m_bIsFollowQuest = false; //是否为跟踪任务

    /// <summary>
    /// Starts as FAILED (0) until a read sets it.
    /// </summary>
    private EQuestState m_nQuestState = EQuestState.QUEST_STATE_FAILED;
    public Quest(int GroupID)
    {
        this.GroupID = GroupID;
    }

    #region Sort
    /// <summary>
    /// Fixed negatives come first: a quest marked as just received returns -3, JOB -2, ROUTINE or
    /// ELDER -1. Otherwise the state sets the hundred-thousands, 10000 is added, and a type or
    /// level part is added on top.
    /// </summary>
    public int SortValue
    {
        get 
        {
            int sortValue = 0;
            if (m_QuestNowGet == 1)
            {
                return -3;
            }
            if (this.m_nQuestType == EQuestType.QUESTTYPE_JOB)
            {
                return -2;
            }
            if (this.m_nQuestType == EQuestType.QUESTTYPE_ROUTINE || this.m_nQuestType == EQuestType.QUESTTYPE_ELDER)
            {
                return -1;
            }

            // A branch quest uses (state + 1) × 100000 for every state: FAILED 100000, DOING
            // 300000, NONE 400000.
            if (this.m_nQuestType == EQuestType.QUESTTYPE_BRANCH)
            {
                sortValue = ((int)this.m_nQuestState + 1) * 100000;
            }
            else
            {
                // Other types separate only FAILED (100000) and CANDILIVER (200000); DOING, NONE
                // and NULL all fall to 400000.
                if (this.m_nQuestState == EQuestState.QUEST_STATE_FAILED ||
                    this.m_nQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                {
                    sortValue = ((int)this.m_nQuestState + 1) * 100000;
                }
                else
                {
                    sortValue = 4 * 100000;
                }
            }
            // The last part is +1 for bounty, +2 for carriage, +3 for family types, and 10000
            // minus level for everything else. A DOING main quest of level 30 gives 400000 + 10000
            // + 9970 = 419970; a deliverable bounty gives 210001.
            sortValue += 10000;
            if (this.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
            {
                sortValue += 1;
            }
            else if (this.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
            {
                sortValue += 2;
            }
            else if (this.m_nQuestType == EQuestType.QUESTTYPE_FAMILY ||
                this.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
            {
                sortValue += 3;
            }
            else
            {
                sortValue += 10000 - this.m_nQuestLevel;
            }
            return sortValue;
        }
    }
    #endregion

    public EQuestState mQuestState
    {
        get { return m_nQuestState; }
        set { m_nQuestState = value; }
    }

    /// <summary>
    /// A value of 1 makes SortValue return -3.
    /// </summary>
    public void Setm_QuestNowGetValue(int value)
    {
        this.m_QuestNowGet = value;
    }

    /// <summary>
    /// Each read advances the stream, so the order must match the sender exactly; one misplaced
    /// field shifts every later one.
    /// </summary>
    public void SetData(BinarySerializer bin)
    {
        this.m_nQuestID = bin.ReadInt();
        this.m_nQuestLevel = bin.ReadInt();
        this.m_nQuestCountry = bin.ReadInt();
        this.m_nQuestOccupation = bin.ReadInt();
        this.m_nQuestDoubleReward = bin.ReadInt();
        this.m_nQuestName = bin.ReadInt();
        this.m_nQuestDest = bin.ReadInt();
        this.m_nUnAcceptdist = bin.ReadInt();
        this.m_nDoingdist = bin.ReadInt();
        this.m_nCandiliverdist = bin.ReadInt();
        this.m_nQuestFailedDist = bin.ReadInt();
        this.m_nQuestType = (EQuestType)bin.ReadInt();
        this.mQuestState = (EQuestState)bin.ReadInt();
        this.m_nNextPathGroupid = bin.ReadInt();
        this.m_nNextPathQuestid = bin.ReadInt();
        this.m_nQuestCanAcceptTalk = bin.ReadInt();
        this.m_nQuestCanShellTalk = bin.ReadInt();
        this.m_nQuestCanDoingTalk = bin.ReadInt();
        this.m_nQuestCanFailedTalk = bin.ReadInt();
        this.m_nQuestMinLevelLimit = bin.ReadInt();
        // Each flag is one byte, and nonzero means true.
        this.m_AutoShellout = bin.ReadByte() != 0 ? true : false; //自动交任务
        this.m_nQuestStartTime = bin.ReadULong();
        this.m_nTimeRemain = bin.ReadULong();
        this.m_bQuestCanBeDisband = bin.ReadByte() != 0 ? true : false;
        this.m_bAutoFindTheWay = bin.ReadByte() != 0 ? true : false;
        // Prerequisites arrive as a count followed by group and quest id pairs; the list is
        // replaced on every read.
        int vsize = bin.ReadInt();
        m_vPreQuests = new List<PreQuestItem>();
        for (int t = 0; t < vsize; t++)
        {
            PreQuestItem prequest = new PreQuestItem();
            prequest.groupID = bin.ReadInt();
            prequest.questID = bin.ReadInt();
            this.m_vPreQuests.Add(prequest);
        }

        // The pay block is present only when this byte is nonzero; otherwise m_pQuestPay keeps
        // whatever it already held.
        bool badd = bin.ReadByte() != 0 ? true : false;
        if (badd == true)
        {
            m_pQuestPay = CQuestCompletePay.setData(bin);
        }



        // Variables are keyed by name; Dictionary.Add throws on a repeated name, which ends the
        // read there.
        int varsize = bin.ReadInt();
        m_mQuestVariable = new Dictionary<string, QuestVariable>();
        for (int v = 0; v < varsize; v++)
        {
            QuestVariable temp = QuestVariable.SetData(bin);
            m_mQuestVariable.Add(temp.m_strVarName, temp);
        }
		// Quest does not override Equals, so Contains compares references and reading into the
		// same object again does not add it twice. This method never removes a quest from the
		// list.
		if(m_nQuestState != EQuestState.QUEST_STATE_NONE
			&& m_nQuestState != EQuestState.QUEST_STATE_FAILED
			&& ! QuestManager.Instance.NowQuestList.Contains(this))
			QuestManager.Instance.NowQuestList.Add(this);
        // Without a main player, the carriage and auto-submit steps are skipped, though the list
        // registration above has already happened.
        if (PlayerManager.Instance.MainPlayer == null)
            return;
        if (m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            // A failed carriage quest clears the player's ids; any other state stores this quest's
            // group and id.
            if (m_nQuestState == EQuestState.QUEST_STATE_FAILED)
            {
                PlayerManager.Instance.MainPlayer.CarriageQuestGID = 0;
                PlayerManager.Instance.MainPlayer.CarriageQuestQID = 0;
            }
            else
            {
                PlayerManager.Instance.MainPlayer.CarriageQuestGID = GroupID;
                PlayerManager.Instance.MainPlayer.CarriageQuestQID = m_nQuestID;
            }
        }

        if (m_nQuestState == EQuestState.QUEST_STATE_CANDILIVER)
        {
            // A deliverable ELDER quest is submitted right away with NPC 0, no double reward and
            // no goods choice.
            if (m_nQuestType == EQuestType.QUESTTYPE_ELDER)// 自动提交
            {
                MSGC2S_SHELLOUTQUEST msg = new MSGC2S_SHELLOUTQUEST();
                msg.groupID = (uint)this.GroupID;
                msg.questID = (uint)this.m_nQuestID;
                msg.npcID = 0;
                msg.doublereward = 0;
                msg.goodsSelect = 0;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }

    /// <summary>
    /// On a quest whose reads never carried a pay block, m_pQuestPay is null and this throws
    /// NullReferenceException.
    /// </summary>
    public void SortReward()
    {
        m_pQuestPay.SortReward();
    }

    /// <summary>
    /// Same layout as SetData without the double-reward int after occupation; it only fills fields
    /// and adds nothing to the quest manager.
    /// </summary>
    public void DaySetData(BinarySerializer bin)
    {
        this.m_nQuestID = bin.ReadInt();
        this.m_nQuestLevel = bin.ReadInt();
        this.m_nQuestCountry = bin.ReadInt();
        this.m_nQuestOccupation = bin.ReadInt();
        this.m_nQuestName = bin.ReadInt();
        this.m_nQuestDest = bin.ReadInt();
        this.m_nUnAcceptdist = bin.ReadInt();
        this.m_nDoingdist = bin.ReadInt();
        this.m_nCandiliverdist = bin.ReadInt();
        this.m_nQuestFailedDist = bin.ReadInt();
        this.m_nQuestType = (EQuestType)bin.ReadInt();
        this.mQuestState = (EQuestState)bin.ReadInt();
        this.m_nNextPathGroupid = bin.ReadInt();
        this.m_nNextPathQuestid = bin.ReadInt();
        this.m_nQuestCanAcceptTalk = bin.ReadInt();
        this.m_nQuestCanShellTalk = bin.ReadInt();
        this.m_nQuestCanDoingTalk = bin.ReadInt();
        this.m_nQuestCanFailedTalk = bin.ReadInt();
        this.m_nQuestMinLevelLimit = bin.ReadInt();
        this.m_AutoShellout = bin.ReadByte() != 0 ? true : false; //自动交任务
        this.m_nQuestStartTime = bin.ReadULong();
        this.m_nTimeRemain = bin.ReadULong();
        this.m_bQuestCanBeDisband = bin.ReadByte() != 0 ? true : false;
        this.m_bAutoFindTheWay = bin.ReadByte() != 0 ? true : false;
        int vsize = bin.ReadInt();
        m_vPreQuests = new List<PreQuestItem>();
        for (int t = 0; t < vsize; t++)
        {
            PreQuestItem prequest = new PreQuestItem();
            prequest.groupID = bin.ReadInt();
            prequest.questID = bin.ReadInt();
            this.m_vPreQuests.Add(prequest);
        }
        bool badd = bin.ReadByte() != 0 ? true : false;
        if (badd == true)
        {
            m_pQuestPay = CQuestCompletePay.setData(bin);
        }

        int varsize = bin.ReadInt();
        m_mQuestVariable = new Dictionary<string, QuestVariable>();
        for (int v = 0; v < varsize; v++)
        {
            QuestVariable temp = QuestVariable.SetData(bin);
            m_mQuestVariable.Add(temp.m_strVarName, temp);
        }
    }
}
