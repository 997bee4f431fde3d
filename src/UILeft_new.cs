using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The left of the main screen: the quest tracker (a row per quest the player is doing, Item_questLeft,
/// with a countdown for a timed quest), the detail of a clicked quest (Item_Quest), and the button of
/// the server-wide event buffs with its red dot.
/// </summary>
public class UILeft_new : UIWindow
{
    /// <summary>The demon-slaying room's chosen boss and whether its panel shows.</summary>
    public static int CurrChoiceSC = 0;
    public static bool bScSW = false;

    public const int MaxQuestShow = 5;

    readonly Item_questLeft[] rows = new Item_questLeft[MaxQuestShow];
    Item_Quest detail;
    GameObject btnQMBuff;
    GameObject redQMBuff;
    bool bInit;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        Transform quests = transform.Find("Quests");
        for (int i = 0; i < MaxQuestShow; i++)
            rows[i] = quests.Find("Item_questLeft" + i).GetComponent<Item_questLeft>();
        detail = transform.Find("Item_Quest").GetComponent<Item_Quest>();
        detail.gameObject.SetActive(false);
        btnQMBuff = transform.Find("Btn_QMBuff").gameObject;
        redQMBuff = btnQMBuff.transform.Find("Icon_red").gameObject;
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        Init();
        base.Show();
        ShowQuests();
        ShowQMBuffBtn();
    }

    /// <summary>A row per quest in Quest.SortValue order (ties by id): "[type] name", what it asks, its count, a mark when it can be handed in.</summary>
    public void ShowQuests()
    {
        Init();
        QuestManager qm = UnitySingleton<QuestManager>.Instance;
        DataManager dm = UnitySingleton<DataManager>.Instance;
        List<Quest> list = new List<Quest>(qm.NowQuestList);
        list.Sort((a, b) => a.SortValue != b.SortValue ? a.SortValue.CompareTo(b.SortValue) : a.m_nQuestID.CompareTo(b.m_nQuestID));
        for (int i = 0; i < MaxQuestShow; i++)
        {
            if (i >= list.Count)
            {
                rows[i].Hide();
                continue;
            }
            Quest q = list[i];
            int[] p = qm.GetQuestProgress(q);
            string title = "[" + dm.GetString(StringID.QuestTypeBase + (int)q.m_nQuestType) + "]" + dm.GetString(q.m_nQuestName);
            string num = p[1] > 0 ? "(" + p[0] + "/" + p[1] + ")" : string.Empty;
            rows[i].SetData("Item_questLeft_" + q.GroupID + "_" + q.m_nQuestID, title, dm.GetString(q.m_nQuestDest), num, q.mQuestState == EQuestState.QUEST_STATE_CANDILIVER);
            if (q.m_nTimeRemain > 0)
                rows[i].ShowTime(q.GroupID, q.m_nQuestID, (int)q.m_nTimeRemain);
        }
    }

    void ShowQMBuffBtn()
    {
        btnQMBuff.SetActive(UIQMBuffSHow.haveActiveShow);
        redQMBuff.SetActive(UIQMBuffSHow.HaveRedTip);
    }

    /// <summary>A quest row shows its quest's detail; Btn_QMBuff opens the event buffs.</summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Item_questLeft_"))
        {
            string[] ids = name.Split('_');
            int gid, qid;
            if (ids.Length < 4 || !int.TryParse(ids[2], out gid) || !int.TryParse(ids[3], out qid))
                return;
            Quest q = UnitySingleton<QuestManager>.Instance.GetQuestByID(qid, gid);
            if (q == null)
                return;
            detail.gameObject.SetActive(true);
            detail.SetData(q.m_nQuestType, q.m_nQuestName, q.m_nQuestDest);
            return;
        }
        switch (name)
        {
            case "Btn_QMBuff":
                UnitySingleton<UIManager>.Instance.ShowQMBuffShow();
                UIQMBuffSHow.HaveRedTip = false;
                ShowQMBuffBtn();
                break;
            case "Btn_CloseQuest":
                detail.gameObject.SetActive(false);
                break;
        }
    }

    void FixedUpdate()
    {
        if (QuestManager.bQuestChanged)
        {
            QuestManager.bQuestChanged = false;
            ShowQuests();
        }
        if (btnQMBuff.activeSelf != UIQMBuffSHow.haveActiveShow || redQMBuff.activeSelf != UIQMBuffSHow.HaveRedTip)
            ShowQMBuffBtn();
    }
}
