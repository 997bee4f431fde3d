/*
 * Drives the melee schedule panel: it switches between three phase pages, fills the bracket labels
 * for phase two and phase three from UIMelee.s_dictAllScheduleInfo, and lets the player flip
 * between occupation groups. ShowPhaseInfo is the entry point. It runs the one-time Init, which
 * caches the pages and builds per-round label lists, then activates one page and, for phases 2 and
 * 3, picks a group from the main player's occupation. The chosen group is kept in the static
 * s_nCurShowOccGroup, which UIMelee.s_roleEquip reads through ShowChampionRole, so each group
 * change is followed by that call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 界面:乱斗场赛程信息界面
/// </summary>
public class UIMeleePhaseInfo : MonoBehaviour
{
    /// <summary>
    /// Init copies the scroll unit duration and delay into every ScrollText, so changing these
    /// after Init does not affect labels that are already set up.
    /// </summary>
    public float m_fScrollTimeUnit = 5f;
    public float m_fDelay = 2f;

    private GameObject m_goBtnNext;
    private GameObject m_goBtnPre;
    private GameObject m_goPhaseTwo;
    private GameObject m_goPhaseThree;
    private ScrollText m_labPhaseTwoChampion;
    private ScrollText m_labPhaseThreeChampion;

    /// <summary>
    /// Holds pages PagePhase1 to PagePhase3 in order, so index nPhase - 1 is the page for phase
    /// nPhase.
    /// </summary>
    private List<GameObject> m_listPhaseUI = new List<GameObject>();
    /// <summary>
    /// Background sprites of the three occupation buttons, indexed by occupation minus one in
    /// SelectButton.
    /// </summary>
    private UISprite[] m_arrOccBtn;

    /// <summary>
    /// Maps a round number, taken from the last character of the Round child's name, to that
    /// round's labels in child order; Init reorders round 1 of phase two.
    /// </summary>
    private Dictionary<int, List<ScrollText>> m_dictPhaseTwoBattlePlayerInfo = new Dictionary<int, List<ScrollText>>();
    private Dictionary<int, List<ScrollText>> m_dictPhaseThreeBattlePlayerInfo = new Dictionary<int, List<ScrollText>>();

    private bool m_bInit = false;
    private int m_nGroupIndex;
    private int m_nCurShowPhase;

    public static bool bPhaseTwoRefresh = false;
    public static bool bPhaseThreeRefresh  = false;

    /// <summary>
    /// Holds 1, 3 or 5 when set from an occupation, 2, 4 or 6 after paging forward, and 0 when the
    /// phase-two group has no data or phase three is shown. UIMeleeRole joins it with the phase
    /// number to pick the champion data.
    /// </summary>
    public static int s_nCurShowOccGroup;

    /// <summary>
    /// 界面初始化
    /// </summary>
    private void Init() 
    {
        // Init runs only once, so later calls from ShowPhaseInfo return here; rebuilding would
        // make the dictionary Add calls meet duplicate keys and throw.
        if (m_bInit)
        {
            return;
        }
        m_bInit = true;
        m_goBtnNext = transform.FindChild("PagePhase2/Btn/Btn_Next").gameObject;
        m_goBtnPre = transform.FindChild("PagePhase2/Btn/Btn_Pre").gameObject;
        m_goPhaseTwo = transform.FindChild("PagePhase2/RoundInfo").gameObject;
        m_goPhaseThree = transform.FindChild("PagePhase3/RoundInfo").gameObject;

        m_arrOccBtn = new UISprite[3];
        m_arrOccBtn[0] = transform.FindChild("PagePhase2/Btn/Btn_1/bg").GetComponent<UISprite>();
        m_arrOccBtn[1] = transform.FindChild("PagePhase2/Btn/Btn_2/bg").GetComponent<UISprite>();
        m_arrOccBtn[2] = transform.FindChild("PagePhase2/Btn/Btn_3/bg").GetComponent<UISprite>();

        for (int i = 0; i < 3; i++)
        {
            m_listPhaseUI.Add(transform.FindChild("PagePhase" + (i + 1)).gameObject);
        }

        ScrollText scrollLabel = null;
        // phase two
        Transform goPhaseTwo = m_listPhaseUI[1].transform.FindChild("RoundInfo");
        // Children whose names start with Round become round label lists, a child named Champion
        // becomes the champion label, and other children are ignored.
        for (int i = 0; i < goPhaseTwo.childCount; i++)
        {
            if (goPhaseTwo.GetChild(i).name.StartsWith("Round"))
            {
                Transform goRoundGroup = goPhaseTwo.GetChild(i);
                List<ScrollText> listScrollText = new List<ScrollText>();
                for (int j = 0; j < goRoundGroup.childCount; j++)
                {
                    scrollLabel = goRoundGroup.GetChild(j).GetComponent<ScrollText>();
                    scrollLabel.UnitDuration = m_fScrollTimeUnit;
                    scrollLabel.Delay = m_fDelay;
                    listScrollText.Add(scrollLabel);
                }
                // The key is the single last character of the name parsed as a number, e.g. Round3
                // gives 3. A name not ending in a digit throws, and two rounds ending in the same
                // digit make Add throw.
                m_dictPhaseTwoBattlePlayerInfo.Add(int.Parse(goRoundGroup.name.Substring(goRoundGroup.name.Length - 1, 1)), listScrollText);
            }
            else if (goPhaseTwo.GetChild(i).name.Equals("Champion"))
            {
                scrollLabel = goPhaseTwo.GetChild(i).GetComponent<ScrollText>();
                scrollLabel.UnitDuration = m_fScrollTimeUnit;
                scrollLabel.Delay = m_fDelay;
                m_labPhaseTwoChampion = scrollLabel;
            }
        }

        // Round 1 must exist with at least six labels. The labels at positions 4 and 5 move to
        // positions 2 and 3, so a,b,c,d,e,f,g,h becomes a,b,e,f,c,d,g,h; because
        // SetPhaseTwoScheduleData maps label i to group i / 2 + 1, e and f become the labels for
        // group 2.
        List<ScrollText> list = m_dictPhaseTwoBattlePlayerInfo[1];
        ScrollText scrollLabel1 = list[4];
        ScrollText scrollLabel2 = list[5];

        list.Remove(scrollLabel1);
        list.Remove(scrollLabel2);
        // Inserting f first and then e at the same index leaves e before f.
        list.Insert(2, scrollLabel2);
        list.Insert(2, scrollLabel1);


        // phase three
        Transform goPhaseThree = m_listPhaseUI[2].transform.FindChild("RoundInfo");
        // Same scan as for phase two, but round 1 is not reordered.
        for (int i = 0; i < goPhaseThree.childCount; i++)
        {
            if (goPhaseThree.GetChild(i).name.StartsWith("Round"))
            {
                Transform goRoundGroup = goPhaseThree.GetChild(i);
                List<ScrollText> listScrollText = new List<ScrollText>();
                for (int j = 0; j < goRoundGroup.childCount; j++)
                {
                    scrollLabel = goRoundGroup.GetChild(j).GetComponent<ScrollText>();
                    scrollLabel.UnitDuration = m_fScrollTimeUnit;
                    scrollLabel.Delay = m_fDelay;
                    listScrollText.Add(scrollLabel);
                }
                m_dictPhaseThreeBattlePlayerInfo.Add(int.Parse(goRoundGroup.name.Substring(goRoundGroup.name.Length - 1, 1)), listScrollText);
            }
            else if (goPhaseThree.GetChild(i).name.Equals("Champion"))
            {
                scrollLabel = goPhaseThree.GetChild(i).GetComponent<ScrollText>();
                scrollLabel.UnitDuration = m_fScrollTimeUnit;
                scrollLabel.Delay = m_fDelay;
                m_labPhaseThreeChampion = scrollLabel;
            }
        }
    }

    /// <summary>
    /// 根据赛程阶段显示赛程
    /// </summary>
    /// <param name="nPhase"></param>
    public void ShowPhaseInfo(int nPhase) 
    {
        // nPhase must be 1 to 3, because it indexes m_listPhaseUI directly.
        Init();
        m_nCurShowPhase = nPhase;
        // All pages are hidden first, so exactly one page is active after this call.
        ClosePhaseAll();

        m_listPhaseUI[nPhase - 1].SetActive(true);
        
        SetData();
    }

    /// <summary>
    /// 关闭所有赛程界面
    /// </summary>
    private void ClosePhaseAll() 
    {
        for (int i = 0; i < m_listPhaseUI.Count; i++)
        {
            m_listPhaseUI[i].SetActive(false);
        }
    }

    /// <summary>
    /// 设置赛程数据
    /// </summary>
    private void SetData() 
    {
        // Phase 1 only shows its page, while phases 2 and 3 start from the main player's
        // occupation.
        if (m_nCurShowPhase != 1)
        {
            int nMainPlayerOcc = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
            SetScheduleByPlayerOccupation(nMainPlayerOcc);
        }
    }

    /// <summary>
    /// 根据职业数据设置该职业乱斗场赛程
    /// </summary>
    /// <param name="nOcc"></param>
    private void SetScheduleByPlayerOccupation(int nOcc) 
    {
        // Occupations 1, 2 and 3 map to the odd groups 1, 3 and 5; any other value keeps the
        // previous group.
        if (nOcc == 1)
        {
            s_nCurShowOccGroup = 1;
        }
        else if (nOcc == 2)
        {
            s_nCurShowOccGroup = 3;
        }
        else if (nOcc == 3)
        {
            s_nCurShowOccGroup = 5;
        }

        // SetScheduleByOccGroupIndex may overwrite s_nCurShowOccGroup with 0 for phase three or
        // when data is missing. ShowChampionRole runs after it so that it sees the final value.
        SetScheduleByOccGroupIndex(s_nCurShowOccGroup);

        UIMelee.s_roleEquip.ShowChampionRole();

        // nOcc must be 1 to 3 here, because SelectButton uses it as an array index.
        SelectButton(nOcc);
    }

    /// <summary>
    /// 根据职业组Id,显示对应的职业赛程
    /// </summary>
    /// <param name="nOccGroupIndex">nOccGroupIndex</param>
    private void SetScheduleByOccGroupIndex(int nOccGroupIndex) 
    {
        // Both paging buttons start hidden, and the code below turns one back on only when the
        // partner group has data.
        m_goBtnNext.SetActive(false);
        m_goBtnPre.SetActive(false);

        bool bHasScheduleInfo = false;
        // Resetting the group here means a missing group, or phase three, which is stored under
        // key 0, leaves 0 for ShowChampionRole.
        s_nCurShowOccGroup = 0;
        if (UIMelee.s_dictAllScheduleInfo.ContainsKey(m_nCurShowPhase))
        {
            if (m_nCurShowPhase == 2)
            {// 预选赛赛程
                if (UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase].ContainsKey(nOccGroupIndex))
                {
                    s_nCurShowOccGroup = nOccGroupIndex;
                    m_goPhaseTwo.SetActive(true);
                    SetPhaseTwoScheduleData(UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase][nOccGroupIndex]);
                    bHasScheduleInfo = true;
                }
            }
            else if (m_nCurShowPhase == 3)
            {// 总决赛赛程
                // Phase three has a single bracket stored under group key 0, whatever
                // nOccGroupIndex is.
                if (UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase].ContainsKey(0))
                {
                    m_goPhaseThree.SetActive(true);
                    SetPhaseThreeScheduleData(UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase][0]);
                    bHasScheduleInfo = true;
                }
            }
        }
        if (!bHasScheduleInfo)
        {
            m_goPhaseTwo.SetActive(false);
            m_goPhaseThree.SetActive(false);
            Debug.LogError("没有赛程数据");
        }

        // Groups pair each odd number with the next even one (1-2, 3-4, 5-6). An even group offers
        // Pre to its odd partner and an odd group offers Next to its even partner; e.g. group 3
        // shows Next only if group 4 has data. The check uses the requested index, not the reset
        // static.
        if (nOccGroupIndex % 2 == 0)
        {
            if (UIMelee.s_dictAllScheduleInfo.ContainsKey(m_nCurShowPhase) 
                && UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase].ContainsKey(nOccGroupIndex - 1))
            {
                m_goBtnPre.SetActive(true);
            }
        }
        else if (nOccGroupIndex % 2 != 0)
        {
            if (UIMelee.s_dictAllScheduleInfo.ContainsKey(m_nCurShowPhase) 
                && UIMelee.s_dictAllScheduleInfo[m_nCurShowPhase].ContainsKey(nOccGroupIndex + 1))
            {
                m_goBtnNext.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 显示预选赛赛程
    /// </summary>
    /// <param name="scheduleData">赛程数据</param>
    private void SetPhaseTwoScheduleData(AllPlayerInfo[] scheduleData) 
    {
        // Entries are grouped by column: column 4 is the champion and every other column goes to
        // bucket column - 1. A bucket is appended only when the column reaches the current bucket
        // count, so columns must arrive in ascending order without gaps; e.g. columns 1,1,2,2,3
        // give three buckets.
        List<List<AllPlayerInfo>> listWinnerPlayer = new List<List<AllPlayerInfo>>();
        string strChampion = string.Empty;

        // Null data leaves no buckets and no champion, so every slot and the champion get
        // placeholder text.
        if (scheduleData != null)
        {
            strChampion = string.Empty;
            for (int i = 0; i < scheduleData.Length; i++)
            {
                if (scheduleData[i].column == 4)
                {
                    strChampion = scheduleData[i].strName;
                }
                else
                {
                    if (scheduleData[i].column - 1 >= listWinnerPlayer.Count)
                    {
                        listWinnerPlayer.Add(new List<AllPlayerInfo>());
                    }
                    listWinnerPlayer[scheduleData[i].column - 1].Add(scheduleData[i]);
                }
            }
        }

        int nPlayerCount = 0;
        // The n-th round in enumeration order is paired with bucket n, and rounds past the last
        // bucket get an empty winner list.
        foreach (KeyValuePair<int, List<ScrollText>> item in m_dictPhaseTwoBattlePlayerInfo)
        {
            List<ScrollText> labTextList = item.Value;

            List<AllPlayerInfo> listWinner = new List<AllPlayerInfo>();
            if (nPlayerCount < listWinnerPlayer.Count)
            {
                // listWinner refers to the bucket itself, so the Remove below uses up players from
                // it; the buckets are rebuilt on every call.
                listWinner = listWinnerPlayer[nPlayerCount];
            }

            for (int i = 0; i < labTextList.Count; i++)
            {
                bool bExistWinner = false;
                // The advance marker is cleared on every label before it may be shown again, so
                // markers from the previously shown group do not stay visible.
                labTextList[i].transform.FindChild("jingji").gameObject.SetActive(false);
                for (int j = 0; j < listWinner.Count; j++)
                {
                    // Label i belongs to group i / 2 + 1, so labels 0 and 1 go to group 1 and
                    // labels 2 and 3 to group 2. The first matching player is shown and then
                    // removed, so the second label of the pair takes the next player of that
                    // group.
                    if (listWinner[j].groupid == (i / 2 + 1))
                    {
                        bExistWinner = true;

                        // Result 2 wraps the name in [s]...[-] markup, result 1 also shows the
                        // jingji child, and other results show the plain name.
                        if (listWinner[j].result == 2)
                        {//落选
                            labTextList[i].SetText("[s]" + listWinner[j].strName + "[-]");
                        }
                        else
                        {
                            labTextList[i].SetText(listWinner[j].strName);

                            if (listWinner[j].result == 1)
                            {//晋级
                                labTextList[i].transform.FindChild("jingji").gameObject.SetActive(true);
                            }
                        }
                        listWinner.Remove(listWinner[j]);
                        break;
                    }
                }

                if (!bExistWinner)
                {
                    // An empty slot gets string 5600138 when the round's key is within the number
                    // of columns received, and string 5600143 for rounds beyond the data.
                    if (item.Key <= listWinnerPlayer.Count)
                    {
                        labTextList[i].SetText(UnitySingleton<DataManager>.Instance.GetString(5600138));
                    }
                    else
                    {
                        labTextList[i].SetText(UnitySingleton<DataManager>.Instance.GetString(5600143));
                    }
                }
            }
            nPlayerCount++;
        }

        // Without a column 4 entry, the champion text depends on UIMelee.nCurPhase: 5600138 when
        // it is 3, otherwise 5600143.
        if (string.IsNullOrEmpty(strChampion))
        {
            if (UIMelee.nCurPhase == 3)
            {
                m_labPhaseTwoChampion.SetText(UnitySingleton<DataManager>.Instance.GetString(5600138));
            }
            else
            {
                m_labPhaseTwoChampion.SetText(UnitySingleton<DataManager>.Instance.GetString(5600143));
            }
        }
        else
        {
            m_labPhaseTwoChampion.SetText(strChampion);
        }
    }

    /// <summary>
    /// 显示总决赛赛程
    /// </summary>
    /// <param name="scheduleData">赛程数据</param>
    private void SetPhaseThreeScheduleData(AllPlayerInfo[] scheduleData) 
    {
        // Same grouping as in phase two, except that column 3 holds the champion.
        List<List<AllPlayerInfo>> listWinnerPlayer = new List<List<AllPlayerInfo>>();
        string strChampion = string.Empty;
        if (scheduleData != null)
        {
            strChampion = string.Empty;
            for (int i = 0; i < scheduleData.Length; i++)
            {
                if (scheduleData[i].column == 3)
                {
                    strChampion = scheduleData[i].strName;
                }
                else
                {
                    if (scheduleData[i].column - 1 >= listWinnerPlayer.Count)
                    {
                        listWinnerPlayer.Add(new List<AllPlayerInfo>());
                    }
                    listWinnerPlayer[scheduleData[i].column - 1].Add(scheduleData[i]);
                }
            }
        }

        int nPlayerCount = 0;
        foreach (KeyValuePair<int, List<ScrollText>> item in m_dictPhaseThreeBattlePlayerInfo)
        {
            List<ScrollText> labTextList = item.Value;
            List<AllPlayerInfo> listWinner = new List<AllPlayerInfo>();
            if (nPlayerCount < listWinnerPlayer.Count)
            {
                listWinner = listWinnerPlayer[nPlayerCount];
            }
            int nCount = 0;
            // Round 1 has three labels per group and the other rounds have two, so label i belongs
            // to group i / nCount + 1; e.g. in round 1, labels 3 to 5 belong to group 2.
            if (item.Key == 1)
            {
                nCount = 3;
            }
            else
            {
                nCount = 2;
            }
            for (int i = 0; i < labTextList.Count; i++)
            {
                bool bExistWinner = false;
                labTextList[i].transform.FindChild("jingji").gameObject.SetActive(false);
                for (int j = 0; j < listWinner.Count; j++)
                {
                    if (listWinner[j].groupid == (i / nCount + 1))
                    {
                        bExistWinner = true;
                        if (listWinner[j].result == 2)
                        {//落选
                            labTextList[i].SetText("[s]" + listWinner[j].strName + "[-]");
                        }
                        else
                        {
                            labTextList[i].SetText(listWinner[j].strName);
                            if (listWinner[j].result == 1)
                            {//晋级
                                labTextList[i].transform.FindChild("jingji").gameObject.SetActive(true);
                            }
                        }
                        listWinner.Remove(listWinner[j]);
                        break;
                    }
                }

                if (!bExistWinner)
                {
                    if (item.Key <= listWinnerPlayer.Count)
                    {
                        labTextList[i].SetText(UnitySingleton<DataManager>.Instance.GetString(5600138));
                    }
                    else
                    {
                        labTextList[i].SetText(UnitySingleton<DataManager>.Instance.GetString(5600143));
                    }
                }

            }
            nPlayerCount++;
        }
        // Unlike phase two, a missing champion here always shows string 5600143.
        if (string.IsNullOrEmpty(strChampion))
        {
            m_labPhaseThreeChampion.SetText(UnitySingleton<DataManager>.Instance.GetString(5600143));
        }
        else
        {
            m_labPhaseThreeChampion.SetText(strChampion);
        }
    }

    /// <summary>
    /// Resets all three buttons to button_25 and marks occupation nOcc with button_24, so nOcc must
    /// be 1 to 3.
    /// </summary>
    private void SelectButton(int nOcc)
    {
        for (int i = 0; i < m_arrOccBtn.Length; i++)
        {
            m_arrOccBtn[i].spriteName = "button_25";
        }
        m_arrOccBtn[nOcc - 1].spriteName = "button_24";
    }

    /******************
     * 事件监控
     */

    public void _OnClick(string strName)
    {
        // A button name such as Btn_2 gives occupation 2; a suffix that is not a number leaves
        // nOcc at 0.
        if (strName.StartsWith("Btn_"))
        {
            int nOcc = 0;
            int.TryParse(strName.Replace("Btn_",string.Empty), out nOcc);
            OnOccupation(nOcc);
        }
    }

    /// <summary>
    /// 职业分组按钮
    /// </summary>
    /// <param name="nOccType"></param>
    public void OnOccupation(int nOccType) 
    {
        SetScheduleByPlayerOccupation(nOccType);
        UIMelee.s_roleEquip.ShowChampionRole();
    }

    /// <summary>
    /// 向前翻页按钮
    /// </summary>
    public void PreGroup() 
    {
        // Paging works only in phase two. An even group steps back to its odd partner, e.g. 4 to
        // 3, and an odd group does nothing.
        if (m_nCurShowPhase != 2)
        {
            return;
        }
        if (s_nCurShowOccGroup % 2 == 0)
        {
            SetScheduleByOccGroupIndex(s_nCurShowOccGroup - 1);
            UIMelee.s_roleEquip.ShowChampionRole();
        }
    }

    /// <summary>
    /// 向后翻页按钮
    /// </summary>
    public void NextGroup() 
    {
        if (m_nCurShowPhase != 2)
        {
            return;
        }
        // An odd group steps forward to its even partner, e.g. 3 to 4. SetScheduleByOccGroupIndex
        // resets the group to 0 if that partner has no data.
        if (s_nCurShowOccGroup % 2 != 0)
        {
            SetScheduleByOccGroupIndex(s_nCurShowOccGroup + 1);
            UIMelee.s_roleEquip.ShowChampionRole();
        }
    }
}
