/*
 * Drives the top bar of the round-based melee battle: both fighters' names, levels, class icons
 * and HP bars, the fight clock, the waiting panel before a match, the round banner and the
 * pre-round countdown. Other code signals it through static flags (bRefresh, bReadyGo) and through
 * UIMelee's bWaitForStart and bFighting, which FixedUpdate polls every fixed step to decide which
 * timers run. Show stays open only in the melee scene type, freezes the main player and starts the
 * waiting count. ReadyGo ends the waiting and starts the countdown, while ShowRoundTip and
 * HideRoundTip bracket the banner. Each timer keeps its own one-second accumulator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMelee_Top : UIWindow
{
    private static UIMelee_Top _instance;
    /// <summary>
    /// Fetches the window through UIManager on first use and caches it; later calls return the
    /// cached component.
    /// </summary>
    public static UIMelee_Top Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMelee_Top).GetComponent<UIMelee_Top>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Set by other code to ask FixedUpdate to rerun SetData on its next step; it is cleared when
    /// consumed.
    /// </summary>
    public static bool bRefresh = false;
    UILabel labTime, labName, labName1, labLvl, labLvl1;
    UISprite sprOcc, sprOcc1, sprHp, sprHp1, sprRound, sprRoundNum;
    TweenScale Roundts, RoundNumts;
    UILabel labRound;
    GameObject ObjWait, objReadyStart,m_goPingzhang;
    
    UILabel labWait,labDesc;
    UILabel m_labRoundCount;
    /// <summary>
    /// m_nReadyTime counts waited seconds upward, while m_nRoundTipShowTime and m_nGameTime count
    /// down.
    /// </summary>
    public int m_nReadyTime = 0, m_nRoundTipShowTime = 0, m_nGameTime = 0;

    private bool bInit = false;

    //相关数值
    private float m_fTimeUseRoundTipShow = 1.0f;

    public bool m_bRoundTipShow = false;

    private float m_fTimeUseGameTime = 1.0f;

    private float m_fTimeUseWaitForStart = 1.0f;

    private bool bRoundStartCount = false;

    /// <summary>
    /// The opponent, found lazily by UpdateHP.
    /// </summary>
    public Player other = null;

    /// <summary>
    /// Set elsewhere; FixedUpdate clears it and calls ReadyGo once.
    /// </summary>
    public static bool bReadyGo = false;

    /// <summary>
    /// Seconds left on the pre-round countdown. ReadyGo shows it and UpdateRoundStartTime lowers it
    /// by one each second.
    /// </summary>
    public static int roundStartRemainTime = 0;

    private float roundStartUse = 1.0f;


    public override void InitUI()
    {
        if (bInit)
            return;
        bInit = true;

        labTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
        labName = transform.FindChild("Player/LabelName").GetComponent<UILabel>();
        labLvl = transform.FindChild("Player/LabLvl").GetComponent<UILabel>();
        sprOcc = transform.FindChild("Player/IconOcc").GetComponent<UISprite>();
        sprHp = transform.FindChild("Player/hp").GetComponent<UISprite>();
        labName1 = transform.FindChild("Other/LabelName").GetComponent<UILabel>();
        labLvl1 = transform.FindChild("Other/LabLvl").GetComponent<UILabel>();
        sprOcc1 = transform.FindChild("Other/IconOcc").GetComponent<UISprite>();
        sprHp1 = transform.FindChild("Other/hp").GetComponent<UISprite>();

        ObjWait = transform.FindChild("ObjWait").gameObject;
        labWait = ObjWait.transform.FindChild("labWait").GetComponent<UILabel>();
        labDesc = ObjWait.transform.FindChild("labDesc").GetComponent<UILabel>();
        objReadyStart = transform.FindChild("ObjWaitEnemy").gameObject;

        sprRound = transform.FindChild("bg_Round").GetComponent<UISprite>();
        sprRoundNum = transform.FindChild("bg_Time").GetComponent<UISprite>();
        Roundts = sprRound.transform.GetComponent<TweenScale>();
        RoundNumts = sprRoundNum.transform.GetComponent<TweenScale>();
        labRound = transform.FindChild("LabelRound").GetComponent<UILabel>();
        m_labRoundCount = objReadyStart.transform.FindChild("_lab").GetComponent<UILabel>();
        // Found by name across the whole scene rather than under this window. GameObject.Find only
        // returns active objects.
        m_goPingzhang = GameObject.Find("effect_pingzhang");
    }
    public override void Show()
    {
        UIBottom_new.ShowChatBtn = 2;
        // Outside this scene type the window closes at once, before any data or player locks are
        // applied.
        if (SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_MSERVER_MELEE2)
        {
            Hide();
            return;
        }
        UnitySingleton<UIManager>.Instance.CloseAllCommon(false);

        sprRound.gameObject.SetActive(false);
        sprRoundNum.gameObject.SetActive(false);
        SetData();

        // Starts the waiting counter in FixedUpdate, which runs until ReadyGo clears this flag.
        UIMelee.bWaitForStart = true;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(false, false);

        base.Show();
    }

    public override void Hide()
    {
        UIBottom_new.ShowChatBtn = 2;
        base.Hide();
    }

    public void SetData()
    {
        // direction decides which side each fighter is drawn on. Nonzero puts the opponent on the
        // left Player panel in red and the main player on the right Other panel in green; zero
        // swaps them. Each label gets its plain text first and is then rewrapped in its colour.
        MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO data = UIMelee.otherInfo;
        if (data == null)
            return;

        Player mainplayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        labName.text = data.direction != 0 ? data.rolename : mainplayer.DisName;
        labName.text = data.direction != 0 ? MyColor.GetColor(labName.text, EMyColor.Red) : MyColor.GetColor(labName.text, EMyColor.Green);

        labLvl.text = data.direction != 0 ? Helper.SupremeLvDaiLv(data.level) : Helper.SupremeLvDaiLv((uint)mainplayer.byLevel);
        labLvl.text = data.direction != 0 ? MyColor.GetColor(labLvl.text, EMyColor.Red) : MyColor.GetColor(labLvl.text, EMyColor.Green);

        sprOcc.spriteName = data.direction != 0 ? Occupation.GetIcon(data.occ) : Occupation.GetIcon(mainplayer.byOccupation);
        // Both HP bars start full; UpdateHP fills in real values once fighting begins.
        sprHp.fillAmount = 1.0f;

        labName1.text = data.direction != 0 ? mainplayer.DisName : data.rolename;
        labName1.text = data.direction != 0 ? MyColor.GetColor(labName1.text, EMyColor.Green) : MyColor.GetColor(labName1.text, EMyColor.Red);

        labLvl1.text = data.direction != 0 ? Helper.SupremeLvDaiLv((uint)mainplayer.byLevel) : Helper.SupremeLvDaiLv(data.level);
        labLvl1.text = data.direction != 0 ? MyColor.GetColor(labLvl1.text, EMyColor.Green) : MyColor.GetColor(labLvl1.text, EMyColor.Red);

        sprOcc1.spriteName = data.direction != 0 ? Occupation.GetIcon(mainplayer.byOccupation) : Occupation.GetIcon(data.occ);
        sprHp1.fillAmount = 1.0f;
    }

    public void SetFightTime(int nTime)
    {
        m_nGameTime = nTime;

        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(m_nGameTime,2);
    }

    public void UpdateHP()
    {
        // The first call only looks for the opponent and draws no HP. It keeps the last player in
        // the list whose ID differs from the main player's, and leaves other null if there is
        // none.
        if (other == null)
        {
            List<Player> playerlist = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();

            for (int i = 0; i < playerlist.Count; i++)
            {
                if (playerlist[i].ID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    other = playerlist[i];
                }

            }


        }
        else
        {
            int direction = 0;
            if (UIMelee.otherInfo != null)
                direction = UIMelee.otherInfo.direction;
            // Uses the same side mapping as SetData, with a missing otherInfo treated as direction
            // 0.
            sprHp1.fillAmount = direction != 0 ? UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue() : other.curHpBarValue();
            sprHp.fillAmount = direction != 0 ? other.curHpBarValue() : UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue();
        }
    }

    public void UpdateGameTime()
    {
        // Ticking stops once m_nGameTime has gone below zero; each tick lowers it by one and
        // redraws the clock.
        if (m_nGameTime < 0)
            return;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this keeps pace with the
        // other timers.
        m_fTimeUseGameTime -= Time.deltaTime;
        if (m_fTimeUseGameTime < 0.01f)
        {
            m_fTimeUseGameTime = 1.0f;
            m_nGameTime -= 1;
            labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(m_nGameTime, 2);
        }
    }

    void ShowWaitTimeTip()
    {
        ObjWait.SetActive(true);
        labWait.text = UnitySingleton<DataManager>.Instance.Format(5600139, m_nReadyTime);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(5600142);
        objReadyStart.SetActive(false);
    }

    void HideWaitTimeTip()
    {
        ObjWait.SetActive(false);
        objReadyStart.SetActive(false);
        m_goPingzhang.SetActive(false);
    }

    public void ShowRoundTip(int nTime)
    {
        // Showing the banner first clears the waiting and ready panels and the effect object.
        HideWaitTimeTip();
        m_bRoundTipShow = true;
        m_nRoundTipShowTime = nTime;

        sprRound.gameObject.SetActive(true);

        // Match numbers 1 to 3 each select their own string; other values keep the previous text.
        switch (UIMelee.CurrMatchNum)
        {
            case 1:
                labRound.text = UnitySingleton<DataManager>.Instance.GetString(532039);
                break;
            case 2:
                labRound.text = UnitySingleton<DataManager>.Instance.GetString(532040);
                break;
            case 3:
                labRound.text = UnitySingleton<DataManager>.Instance.GetString(532041);
                break;
        }

        StartCoroutine(FlyWait());
    }

    /// <summary>
    /// Waits 0.2 s so the number appears after the banner. It then picks the digit sprite for the
    /// match number (empty for other values), resizes it to its native size and restarts its scale
    /// tween from the beginning, so the tween replays each round.
    /// </summary>
    IEnumerator FlyWait()
    {
        yield return new WaitForSeconds(0.2f);
        sprRoundNum.gameObject.SetActive(true);
        string st = string.Empty;
        switch (UIMelee.CurrMatchNum)
        {
            case 3:
                st = "three_font";
                break;
            case 2:
                st = "two_font";
                break;
            case 1:
                st = "one_font";
                break;
        }
        sprRoundNum.spriteName = st;
        sprRoundNum.MakePixelPerfect();
        RoundNumts.ResetToBeginning();
        RoundNumts.enabled = true;
        
    }

    public void HideRoundTip()
    {
        sprRound.gameObject.SetActive(false);
        sprRoundNum.gameObject.SetActive(false);
        // Also stops the pre-round countdown if it is still running.
        bRoundStartCount = false;
    }

    public void UpdateWaitForStartTime()
    {
        // InitUI is guarded by bInit, so the children are found only once and the panel references
        // are ready before use.
        InitUI();
        if(!ObjWait.activeSelf)
            ShowWaitTimeTip();

        // Counts upward: each time the accumulator drops under 0.001, the waited seconds rise by
        // one and the label redraws.
        m_fTimeUseWaitForStart -= Time.fixedDeltaTime;
        if (m_fTimeUseWaitForStart < 0.001f)
        {
            m_fTimeUseWaitForStart = 1.0f;
            m_nReadyTime++;
            labWait.text = UnitySingleton<DataManager>.Instance.Format(5600139, m_nReadyTime);
        }


    }

    public void UpdateRoundStartTime()
    {
        roundStartUse -= Time.fixedDeltaTime;
        if (roundStartUse <= 0.0001f)
        {
            roundStartUse = 1.0f;
            roundStartRemainTime--;
            // For roundStartRemainTime 3 the label goes 3, 2, 1. The tick that reaches 0 hides the
            // panel and stops counting without drawing 0.
            if (roundStartRemainTime == 0)
            {
                objReadyStart.SetActive(false);
                bRoundStartCount = false;
                return;
            }
            // Literal backslash-n sequences in the formatted text become real line breaks.
            m_labRoundCount.text = UnitySingleton<DataManager>.Instance.Format(5600141, roundStartRemainTime.ToString()).Replace("\\n", "\n");
        }
    }

    void ReadyGo()
    {
        objReadyStart.SetActive(true);
        ObjWait.SetActive(false);
        m_labRoundCount.text = UnitySingleton<DataManager>.Instance.Format(5600141, roundStartRemainTime.ToString()).Replace("\\n", "\n");
        bRoundStartCount = true; 
        // Clearing this stops UpdateWaitForStartTime on the next fixed step.
        UIMelee.bWaitForStart = false;
    }

    public void UpdateRoundTipTime()
    {
        m_fTimeUseRoundTipShow -= Time.fixedDeltaTime;
        if (m_fTimeUseRoundTipShow < 0.001f)
        {
            m_fTimeUseRoundTipShow = 1.0f;
            m_nRoundTipShowTime--;
            // When the banner time runs out, HideRoundTip hides both banner sprites and also
            // clears the round countdown flag.
            if (m_nRoundTipShowTime <= 0)
            {
                m_bRoundTipShow = false;
                HideRoundTip();
            }
        }
    }

    /// <summary>
    /// The checks are independent of one another. Because the bReadyGo check comes before the
    /// bRoundStartCount check, the countdown gets its first tick in the same step that ReadyGo
    /// runs.
    /// </summary>
    void FixedUpdate()
    {
        if (UIMelee.bWaitForStart)
        {
            UpdateWaitForStartTime();
        }

        if (m_bRoundTipShow)
        {
            UpdateRoundTipTime();
        }

        if (UIMelee.bFighting)
        {
            UpdateHP();
            UpdateGameTime();
        }

        if (bRefresh)
        {
            bRefresh = false;
            SetData();
        }

        if (bReadyGo)
        {
            bReadyGo = false;
            ReadyGo();
        }

        if (bRoundStartCount)
        {
            UpdateRoundStartTime();
        }
    }
}
