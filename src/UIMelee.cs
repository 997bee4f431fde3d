/*
 * Drives the melee event window and keeps the event's client-side state in static fields that
 * network handlers fill. The current phase gates the window: Show returns early while it is 0, and
 * otherwise closes UIGameActive, locks the phase buttons past the current phase and shows that
 * phase's info. Handlers such as SetScheduleData and AddPlayerData only store data or raise flags,
 * and FixedUpdate consumes bScheduleDataUpdate and bRefreshFirstPlayer to rebuild the panel. Hide
 * clears the flags, the shown phase and the cached server data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMelee : UIWindow
{
    public static bool bWaitForStart = false;
    public static bool bFighting= false;
    public static bool bReadyOpen = false;   // 准备开启UIMelee

    public static bool bRefreshFirstPlayer = false;

    private bool m_bInit;
    private UISprite[] m_arrPhaseSpr;
    private GameObject[] m_arrPhaseBtn;
    private UIMeleePhaseInfo m_phaseManager;

    private static int s_nCurPhase = 0;
    public static int s_nCurShowPhaseInfo = 0;
    /// <summary>
    /// Setting a different phase raises UIMeleeRankInfo.bRefresh; writing the same value changes
    /// nothing.
    /// </summary>
    public static int nCurPhase
    {
        get { return s_nCurPhase; }
        set
        {
            if (s_nCurPhase != value)
            {
                s_nCurPhase = value;
                UIMeleeRankInfo.bRefresh = true;
            }
        }
    }

    public static int s_nRound = 0;
    private static MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO _otherInfo = null;
    public static  MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT roundResult = null;
    public static  MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT totalResult = null;

    /// <summary>
    /// The setter raises UIMelee_Top.bRefresh on every assignment, even of an equal value;
    /// ClearData writes the backing field directly and raises nothing.
    /// </summary>
    public static MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO otherInfo
    {
        get { return _otherInfo; }
        set
        {
            _otherInfo = value;
            UIMelee_Top.bRefresh = true;

        }
    }

    public static MSGS2C_MELEE_SCHEDULE scheduleInfo = null;
    public static Dictionary<string, MSGS2C_MELEE_FIRSTPLAYER_DATA> s_dictFirstPlayerData = new Dictionary<string, MSGS2C_MELEE_FIRSTPLAYER_DATA>();

    public static UIMeleeRole s_roleEquip;

    public static int CurrMatchNum = 0;

    //由于scheduleInfo是UInt16大端服务器下发，导致同步更新scheduleInfo的UIMelee_Schedule会卡死
    //所以只能异步更新,以下全局变量类似
    public static bool bScheduleDataUpdate = false;
    //key1.stage     key2.type  value
    public static Dictionary<int, Dictionary<int, AllPlayerInfo[]>> s_dictAllScheduleInfo = new Dictionary<int, Dictionary<int, AllPlayerInfo[]>>();   
    
    /// <summary>
    /// Lookups run once; the sprite and lock arrays are index-aligned with Btn_Phase1 to
    /// Btn_Phase3, so the index is the phase minus one.
    /// </summary>
    public override void InitUI()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_phaseManager = transform.FindChild("PhaseInfo").GetComponent<UIMeleePhaseInfo>();
        s_roleEquip = transform.FindChild("Panel/UIRoleEquip").GetComponent<UIMeleeRole>();

        m_arrPhaseSpr = new UISprite[3];
        m_arrPhaseSpr[0] = transform.FindChild("Btn/Btn_Phase1/bg").GetComponent<UISprite>();
        m_arrPhaseSpr[1] = transform.FindChild("Btn/Btn_Phase2/bg").GetComponent<UISprite>();
        m_arrPhaseSpr[2] = transform.FindChild("Btn/Btn_Phase3/bg").GetComponent<UISprite>();

        m_arrPhaseBtn = new GameObject[3];
        m_arrPhaseBtn[0] = transform.FindChild("Btn/Btn_Phase1/lock").gameObject;
        m_arrPhaseBtn[1] = transform.FindChild("Btn/Btn_Phase2/lock").gameObject;
        m_arrPhaseBtn[2] = transform.FindChild("Btn/Btn_Phase3/lock").gameObject;
    }

    /// <summary>
    /// While the phase is 0 the window does not open at all, and bReadyOpen is cleared only when it
    /// does open.
    /// </summary>
    public override void Show()
    {
        if (!IsActive())
            return;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGameActive))
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
        }
        bReadyOpen = false;

        SetData();
        base.Show();
    }

    public override void Hide()
    {
        // Resetting the shown phase to 0 makes the next Show rebuild the phase panel, because
        // ShowPhaseInfo skips a phase equal to the one already shown.
        s_nCurShowPhaseInfo = 0;
        bWaitForStart = false;
        bFighting = false;

        ClearData();

        base.Hide();
    }

    public static bool IsActive()
    {
        if (s_nCurPhase == 0)
            return false;
        else
            return true;
    }

    #region 窗口
    /// <summary>
    /// Reached only from Show after IsActive, so nCurPhase is at least 1 and the button index
    /// nCurPhase − 1 is at least 0.
    /// </summary>
    private void SetData()
    {
        SetButtonActive(nCurPhase);
        ShowPhaseInfo(nCurPhase);
        SelectPhaseButton(nCurPhase - 1);
    }

    public void OnHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(5600150, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
    }

    public void EnterBattle()
    {
        MSGC2S_MELEE_TRANSFER changeSceneMsg = new MSGC2S_MELEE_TRANSFER();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(changeSceneMsg));
    }

    #region 阶段窗口
    /// <summary>
    /// Button names carry the phase: "Btn_Phase2" parses to 2. A suffix that does not parse leaves
    /// 0 and is ignored, and a phase above the current one shows a tip instead of its info.
    /// </summary>
    public void OnPhase(string strName)
    {
        if (strName.StartsWith("Btn_Phase"))
        {
            int nPhase = 0;
            int.TryParse(strName.Replace("Btn_Phase", string.Empty), out nPhase);
            if (nPhase != 0)
            {
                if (nPhase > nCurPhase)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600134));
                    return;
                }
                ShowPhaseInfo(nPhase);
            }
        }
    }

    private void UnSelectAllPhaseButton()
    {
        for (int i = 0; i < m_arrPhaseSpr.Length; i++)
        {
            m_arrPhaseSpr[i].spriteName = "button_03";
        }
    }

    private void SelectPhaseButton(int nIndex)
    {
        UnSelectAllPhaseButton();
        m_arrPhaseSpr[nIndex].spriteName = "Button_02";
    }

    private void UnlockPhaseButton(int nIndex)
    {
        m_arrPhaseBtn[nIndex].SetActive(false);
    }

    private void LockAllPhaseButton()
    {
        for (int i = 0; i < m_arrPhaseBtn.Length; i++)
        {
            m_arrPhaseBtn[i].SetActive(true);
        }
    }

    /// <summary>
    /// Locks every button, then unlocks the first nPhase: with phase 2, indices 0 and 1 open while
    /// the lock on phase 3 stays.
    /// </summary>
    private void SetButtonActive(int nPhase)
    {
        LockAllPhaseButton();
        for (int i = 0; i < nPhase; i++)
        {
            UnlockPhaseButton(i);
        }
    }

    /// <summary>
    /// Does nothing when this phase is already shown, so callers that need a rebuild reset
    /// s_nCurShowPhaseInfo to 0 first. Phase 1 hides the role model; every other phase shows it
    /// with the champion role.
    /// </summary>
    private void ShowPhaseInfo(int nPhase)
    {
        if (s_nCurShowPhaseInfo != nPhase)
        {
            s_nCurShowPhaseInfo = nPhase;
            if (nPhase != 1)
            {
                s_roleEquip.Show();
                s_roleEquip.ShowChampionRole();
            }
            else
            {
                s_roleEquip.Hide();
            }

            m_phaseManager.ShowPhaseInfo(nPhase);

            SelectPhaseButton(nPhase - 1);
        }
    }
    #endregion
    #endregion

    #region 网络消息
    public static void AddPlayerData(MSGS2C_MELEE_FIRSTPLAYER_DATA playerData)
    {
        int nStage = playerData.stage;
        int nType = (int)playerData.type;
        // Stage 2 with type 1 gives the key "21"; a later message with the same key replaces the
        // stored data.
        string strKey = nStage.ToString() + nType.ToString();
        s_dictFirstPlayerData[strKey] = playerData;


    }

    /// <summary>
    /// Flags raised by the static handlers are consumed here and cleared before the work, so each
    /// raise yields one refresh on this window.
    /// </summary>
    private void FixedUpdate()
    {
        if (bScheduleDataUpdate)
        {
            bScheduleDataUpdate = false;
            if (s_nCurShowPhaseInfo != 2 || s_nCurShowPhaseInfo != 3)
            {
                m_phaseManager.ShowPhaseInfo(s_nCurShowPhaseInfo);
            }
        }

        if (bRefreshFirstPlayer)
        {
            bRefreshFirstPlayer = false;
            // Zeroing the shown phase forces ShowPhaseInfo past its same-phase check, so the
            // current phase is rebuilt with the new first-player data.
            s_nCurShowPhaseInfo = 0;
            ShowPhaseInfo(nCurPhase);
        }
    }

    #region 处理战斗中网络消息
    public static void WaitToStart(int nTime)
    {
        // The match counter returns to 0 during the countdown, and the remaining time is handed to
        // UIMelee_Top through its static fields.
        CurrMatchNum = 0;
        UIMelee_Top.roundStartRemainTime = nTime;
        UIMelee_Top.bReadyGo = true;
    }

    public static void StartRound(int nRound)
    {
        bWaitForStart = false;
        // CurrMatchNum takes the round number from the server, replacing the 0 set by WaitToStart.
        CurrMatchNum = nRound;
        bFighting = true;
        UIMelee_Top.Instance.ShowRoundTip(2);
        UIMelee_Top.Instance.SetFightTime(UnitySingleton<DataManager>.Instance.MeleeRoundTime);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
    }

    /// <summary>
    /// Stores data per stage, then per type; a repeat of the same stage and type overwrites the
    /// earlier array. It does not set bScheduleDataUpdate itself.
    /// </summary>
    public static void SetScheduleData(MSGS2C_MELEE_SCHEDULE scheduleInfoMsg)
    {
        scheduleInfo = scheduleInfoMsg;
        if (s_dictAllScheduleInfo.ContainsKey(scheduleInfoMsg.stage))
        {
            s_dictAllScheduleInfo[scheduleInfoMsg.stage][scheduleInfo.type] = scheduleInfoMsg.data;
        }
        else
        {
            Dictionary<int, AllPlayerInfo[]> dict = new Dictionary<int, AllPlayerInfo[]>();
            dict[scheduleInfo.type] = scheduleInfoMsg.data;
            s_dictAllScheduleInfo.Add(scheduleInfoMsg.stage, dict);
        }


    }

    /// <summary>
    /// These fields hold the pending transfer target because OnButtonClick receives only the
    /// button, not the message; a second ShowTransferWindow before a click replaces them.
    /// </summary>
    static uint m_nRoleID = 0;
    static uint m_nRegionID = 0;
    static int m_nTeamID = 0;
    public static void ShowTransferWindow(MSGS2C_MELEE_ROUNDBATTLE_TRANSFER msg)
    {
        m_nRoleID = msg.roleid;
        m_nRegionID = msg.regionid;
        m_nTeamID = msg.teamid;
        string strContent = UnitySingleton<DataManager>.Instance.Format(5600137, msg.remaintime);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageSureTime, strContent, MessageDisposType.NULL, (int)msg.remaintime, OnButtonClick, null);
    }

    /// <summary>
    /// OK sends the stored target and Cancel hides the tip. After any button the stored ids are
    /// zeroed, so each stored target serves at most one click.
    /// </summary>
    private static void OnButtonClick(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (Event)
        {
            case EBtnType.OK:
                MSGC2S_MELEE_ROUNDBATTLE_TRANSFER changeSceneMsg = new MSGC2S_MELEE_ROUNDBATTLE_TRANSFER();
                changeSceneMsg.roleid = m_nRoleID;
                changeSceneMsg.regionid = m_nRegionID;
                changeSceneMsg.teamid = m_nTeamID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(changeSceneMsg));
                break;
            case EBtnType.Cancel:
                UnitySingleton<UIManager>.Instance.HideUIByID(UI_ID_NAME.UIMessageTip);
                break;
            default:
                break;
        }
        m_nRoleID = 0;
        m_nRegionID = 0;
        m_nTeamID = 0;
    }
    #endregion

    /// <summary>
    /// The data is static, so it outlives window instances until Hide calls this. otherInfo is
    /// cleared through its field, so UIMelee_Top.bRefresh is not raised.
    /// </summary>
    public static void ClearData()
    {
        s_dictAllScheduleInfo.Clear();
        _otherInfo = null;
        roundResult = null;
        totalResult = null;
        scheduleInfo = null;
        s_dictFirstPlayerData.Clear();
    }
    #endregion
}
