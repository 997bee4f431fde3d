/*
 * Drives the top-left HUD panel for the main player. It caches child widgets once in Init, fills
 * them from PlayerManager, DataManager and VIP state in InitData, and swaps the role bars for a
 * building HP bar while the player rides a building. Static fields act as mailboxes that other
 * code sets: the gift lists, the refresh flags, the buff-count flag and IsOpen. FixedUpdate polls
 * those flags each tick and also runs one-second countdowns for the pre-paid gift start, the gift
 * end and the experience VIP time. Init must have run before any update method that does not call
 * it itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITopLeft_New : UIWindow
{
    UILabel labLv;
    UILabel labHP;
    UILabel labMP;
    UILabel labOcc;
    UILabel labPower;
    UISprite sprHead;
    UISlider sliderHP;
    UISlider sliderMP;
    bool bInit = false;
    /// <summary>
    /// Set by other code to request one SetSHHpValue on the next FixedUpdate.
    /// </summary>
    public static bool IsRefreshSHHPValue = false;
    /// <summary>
    /// A gift whose nID is in this list is skipped by CheckPreGift even when its time window is
    /// current.
    /// </summary>
    public static List<int> giftBuyList = new List<int>();
    /// <summary>
    /// Candidate gifts, scanned in list order by CheckPreGift.
    /// </summary>
    public static List<MSGS2C_PRE_PRIVILEGEGOODS> giftMsgList = new List<MSGS2C_PRE_PRIVILEGEGOODS>();
    /// <summary>
    /// Null when no gift qualifies, which keeps btnPreGift hidden.
    /// </summary>
    public static MSGS2C_PRE_PRIVILEGEGOODS nowGiftMsg = null;

    UISprite sprLvIcon;

    UILabel labVipLevel;
    UILabel labBuildPro;
    UISlider sliBuilding;

    GameObject objLeader;
    UIBuffShow uiBuffShow;

    GameObject objRoleBar;
    GameObject objStronger;
    GameObject objCocktailParty;
    GameObject LogRed_Vip;

    UISprite sprLvF;
    GameObject objLvF;
    GameObject objSH;
    UISprite sprSHValue;
    GameObject RedTip;
    GameObject sprRedBG;

    /// <summary>
    /// Replaced in SetSHHpValue and then read by GetOnSHProByID, so that lookup only sees the star
    /// data of the latest refresh.
    /// </summary>
    private StarInfos starInfos = new StarInfos();

    /// <summary>
    /// ShowPreGift starts only one of the two gift countdowns at a time, because both tick down the
    /// shared updatetime.
    /// </summary>
    bool bUpdateStartTime = false;
    bool bUpdateEndTime = false;
    /// <summary>
    /// Seconds left until the next one-second tick of the gift countdown; updatetime2 does the same
    /// for the experience VIP countdown.
    /// </summary>
    float updatetime = 1f;
    float updatetime2 = 1f;

    /// <summary>
    /// True while the experience VIP countdown in FixedUpdate is running.
    /// </summary>
    bool bExperienceVIP = false;

    /// <summary>
    /// Set by other code to request one SetLevelFyBtnShow on the next FixedUpdate.
    /// </summary>
    public static bool IsRefrshLevelFY = false;

    GameObject btnPreGift;
    /// <summary>
    /// Seconds of experience VIP left, lowered by one per tick in FixedUpdate.
    /// </summary>
    int experVIPTime = 0;

    UILabel labGiftTime;

    /// <summary>
    /// Seconds until the gift starts (startTime) or ends (endTime), as computed in ShowPreGift.
    /// </summary>
    int startTime = 0;
    int endTime = 0;

    GameObject experienceVIP;

    UILabel LabCutDown;

    UILabel labBuffCount;

	/// <summary>
	/// At 0, Btn_FY shows a tip instead of opening UILevelF; any positive value tints the button
	/// white, and only 1 shows its effect.
	/// </summary>
	public static int IsOpen = 0;//等级反运开启的状态

    /// <summary>
    /// Set by other code when the buff count changes; UpdateBuffCount rewrites labBuffCount only
    /// while it is set, then clears it.
    /// </summary>
    public static bool up_buffcount=false;

    /// <summary>
    /// Looks up the cached widgets under this transform once. bInit makes repeat calls return at
    /// once, so several entry points can call Init first without repeating the lookups.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }

        // The flag is set before the lookups, so if a lookup throws, the flag stays true and later
        // calls do not retry.
        bInit = true;

        objRoleBar = transform.FindChild("RoleBar").gameObject;

        sliderHP = objRoleBar.transform.FindChild("SliderHp").GetComponent<UISlider>();
        sliderMP = objRoleBar.transform.FindChild("SliderMp").GetComponent<UISlider>();
        labHP = sliderHP.transform.FindChild("LabProNum").GetComponent<UILabel>();
        labMP = sliderMP.transform.FindChild("LabProNum").GetComponent<UILabel>();

        // The VIP button is visible only when AppConfig allows function 18, but its label and red
        // mark are looked up either way.
        transform.FindChild("Btns/Btn_VIP").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(18));
        labVipLevel = transform.FindChild("Btns/Btn_VIP/LvL").GetComponent<UILabel>();
        LogRed_Vip = transform.FindChild("Btns/Btn_VIP/Icon_red").gameObject;

        sliBuilding = transform.FindChild("BuildingHp").GetComponent<UISlider>();
        labBuildPro = sliBuilding.transform.FindChild("LabProNum").GetComponent<UILabel>();

        labPower = transform.FindChild("Fuction/LabelPower").GetComponent<UILabel>();

        labLv = transform.FindChild("Fuction/LabelLV").GetComponent<UILabel>();
        sprLvIcon = transform.FindChild("Fuction/LvIcon").GetComponent<UISprite>();

        labOcc = transform.FindChild("Fuction/LabelOcc").GetComponent<UILabel>();
        objLeader = transform.FindChild("Fuction/objLeader").gameObject;

        RedTip = transform.FindChild("Frame/Icon_red").gameObject;

        sprHead = transform.FindChild("Btns/Btn_Role/SprHeadIcon").GetComponent<UISprite>();
        uiBuffShow = transform.FindChild("UIBuffs").GetComponent<UIBuffShow>();

        objStronger = transform.FindChild("Btns/Btn_Stronger").gameObject;

        objCocktailParty = transform.FindChild("TradeCocktailParty").gameObject;

        btnPreGift = transform.FindChild("Btn_PreGift").gameObject;
        labGiftTime = btnPreGift.transform.FindChild("Lab_CountDown").GetComponent<UILabel>();

        labBuffCount = transform.FindChild("Btns/Btn_Buff/lab").GetComponent<UILabel>();

        experienceVIP = transform.FindChild("ExperienceVIP").gameObject;
        LabCutDown = experienceVIP.transform.FindChild("LabCutDown").GetComponent<UILabel>();

        sprLvF = transform.FindChild("Btns/Btn_FY/bg").GetComponent<UISprite>();
        objLvF = transform.FindChild("Btns/Btn_FY/effect").gameObject;

        objSH = transform.FindChild("SliderSH").gameObject;
        sprSHValue = objSH.transform.FindChild("Spr_Bar").GetComponent<UISprite>();

        // Btn_Cafe is shown only when SDKPlatform equals 2; _OnClick routes its click to
        // SDKManager.CafeOpen.
        transform.FindChild("Btns/Btn_Cafe").gameObject.SetActive(BaseData.SDKPlatform == 2);
    }

    /// <summary>
    /// Dispatches by button name; names that are not listed fall through with no effect.
    /// </summary>
    public void _OnClick(string btnname)
    {
        switch (btnname)
        {
            case "Btn_Cafe":
                SDKManager.CafeOpen();
                break;
            case "Btn_FY":
                {
                    // While IsOpen is 0, the click only shows string 900359 as a system tip.
                    if (IsOpen == 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900359));
                        return;
                    }

                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILevelF);
                }
                break;
        }
    }

    public void CheckIsLeader()
    {
        if (objLeader != null)
        {
            objLeader.SetActive(UnitySingleton<TeamManager>.Instance.MainIsLeader());
        }
    }

    public void ShowCocktailParty(bool bShow)
    {
        if (objCocktailParty != null)
        {
            objCocktailParty.SetActive(bShow);
        }
    }

    /// <summary>
    /// There are three cases. A VIP level with m_VipTime still ahead of ServerTimeForSecond shows
    /// vipLV. A VIP level whose time has run out shows string 530710 at font size 20. VipRealLV 0
    /// clears the label.
    /// </summary>
    public void SetVipLevel()
    {
        if (MyVip.VipRealLV > 0)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime > Global.ServerTimeForSecond)
            {
                labVipLevel.text = MyVip.vipLV.ToString();
            }
            else
            {
                labVipLevel.fontSize = 20;
                labVipLevel.text = UnitySingleton<DataManager>.Instance.GetString(530710);
            }
        }
        else
        {
            labVipLevel.text = null;
        }
    }

    public void ShowVipRed()
    {
        if (LogRed_Vip != null)
        {
            // The red mark needs both the global flag and a VipRealLV of 0.
            LogRed_Vip.SetActive(UIManager.bLogRed_Vip && MyVip.VipRealLV == 0);
        }
    }

    /// <summary>
    /// InitData fills the widgets before base.Show. UpdateNeedShowBuild runs last so that, while
    /// riding a building, the building's head icon replaces the one InitData set.
    /// </summary>
    public override void Show()
    {
        InitData();

        base.Show();

        UpdateNeedShowBuild();
    }

    /// <summary>
    /// Init runs first so that Show can fill the widgets; base.InitUI runs after the panel is
    /// already populated.
    /// </summary>
    public override void InitUI()
    {
        Init();

        Show();

        base.InitUI();
    }

    public void InitData()
    {
        Init();
        // Without a main player nothing is filled, and the widgets keep whatever they last showed.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        sprHead.spriteName = Helper.GetHeadIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
        labLv.text = Helper.SupremeLvNum(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel).ToString();

        // An OccStage below 4 uses the help_bg frame, while 4 or more uses 4zhuan_bg; UpdateLv
        // repeats the same rule.
        sprLvIcon.spriteName = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage < 4 ? "help_bg" : "4zhuan_bg";

        labOcc.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
        
        objStronger.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.STRONGER, false));

        // These three scene types hide Btn_Stronger even when the function is allowed; ShowVIP
        // blocks the VIP page in the same three.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            objStronger.SetActive(false);
        }

        UpdatePower();

        UpdatePKState();

        // SetVipLevel must come before UpDateVipExperience, which overwrites labVipLevel with
        // string 530719 while an experience VIP is active.
        SetVipLevel();

        UpdateHpBar();
        UpdateMpBar();

        UpdateEP();

        CheckIsLeader();

        ShowPreGift();

        UpdateRedTip();

        UpDateVipExperience();

        SetSHHpValue();

        SetLevelFyBtnShow();
    }

    /// <summary>
    /// Hides the cocktail party widget first. In the two arena scene types it then hides the whole
    /// panel; on a cross battlefield it hides only Btn_PK.
    /// </summary>
    public void ShowServerTypeUI()
    {
        if (objCocktailParty != null)
            objCocktailParty.SetActive(false);

        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            Hide();
        }
        else if (SceneManager.NowInCrossBattlefield)
        {
            transform.FindChild("Btns/Btn_PK").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the level to show as a parameter, but reads OccStage from the main player for the icon
    /// frame.
    /// </summary>
    public void UpdateLv(int lvl)
    {
        labLv.text = Helper.SupremeLvNum(lvl).ToString();

        sprLvIcon.spriteName = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage < 4 ? "help_bg" : "4zhuan_bg";
    }

    public void UpdateOccName()
    {
        labOcc.text = Occupation.GetOccName(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);

        // Refreshes the level too, since its frame sprite depends on OccStage.
        UpdateLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
    }

    public void UpdateOccIcon()
    {
        sprHead.spriteName = Helper.GetHeadIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
    }

    /// <summary>
    /// Clamps the slider to at most 1, but computes the percentage text from Hp and MaxHP directly,
    /// truncating toward zero.
    /// </summary>
    public void UpdateHpBar()
    {
        float barValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue();
        if (barValue >= 1.0f)
        {
            barValue = 1.0f;
        }

        sliderHP.value = barValue;
        labHP.text = (((int)((UnitySingleton<PlayerManager>.Instance.MainPlayer.Hp / (float)UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxHP) * 100)).ToString()) + "%";

        // Keeps a living player from reading 0%. For example, Hp 3 of MaxHP 1000 gives 0.3, which
        // truncates to 0 and is replaced with 1%; Hp 0 still shows 0%.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.Hp > 0 &&
            ((UnitySingleton<PlayerManager>.Instance.MainPlayer.Hp / (float)UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxHP) < 0.01f))
        {
            labHP.text = "1%";
        }
    }

    public void UpdateMpBar()
    {
        float barValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.curMpBarValue();
        if (barValue >= 1.0f)
        {
            barValue = 1.0f;
        }

        sliderMP.value = barValue;

        // Uses the same truncation as HP but without the 1% floor, so wMp 4 of MaxMP 1000 shows
        // 0%.
        labMP.text = (((int)((UnitySingleton<PlayerManager>.Instance.MainPlayer.wMp / (float)UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxMP) * 100)).ToString()) + "%";
    }

    /// <summary>
    /// When RState is STATE_RIDEBUILDING, this hides the power label and role bars and shows the
    /// building bar. It uses the building's head sprite only if MainBuilding exists.
    /// </summary>
    public void UpdateNeedShowBuild()
    {
        Init();

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        bool bRide = UnitySingleton<PlayerManager>.Instance.MainPlayer.RState == RoleState.STATE_RIDEBUILDING;

        labPower.gameObject.SetActive(!bRide);
        objRoleBar.SetActive(!bRide);
        sliBuilding.gameObject.SetActive(bRide);

        UpdateBuildingHp();

        if (bRide && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            sprHead.spriteName = UnitySingleton<BuildingManager>.Instance.MainBuilding.GetBuildingHead();
        }
        else
        {
            sprHead.spriteName = Helper.GetHeadIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation, UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage);
        }
    }

    public void UpdateBuildingHp()
    {
        Init();

        if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            float barValue = UnitySingleton<BuildingManager>.Instance.MainBuilding.curHpBarValue();
            if (barValue >= 1.0f)
            {
                barValue = 1.0f;
            }

            sliBuilding.value = barValue;
            // The text is the clamped value truncated, so 0.756 shows 75%.
            labBuildPro.text = ((int)(barValue * 100)).ToString() + "%";
        }
        else
        {
            // Without a MainBuilding, both the text and the bar are emptied.
            labBuildPro.text = string.Empty;
            sliBuilding.value = 0;
        }
    }

    public void UpdatePower()
    {
        int a = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue;
        labPower.text = a.ToString();
    }

    public void UpdatePKState()
    {
        // Btn_PK is found by path on each call rather than cached in Init. Its visibility follows
        // the PK_STATUS check, and its bg sprite follows eAttackModel.
        transform.FindChild("Btns/Btn_PK").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.PK_STATUS, false));
        transform.FindChild("Btns/Btn_PK/bg").GetComponent<UISprite>().spriteName = MySingleton<Helper>.Instance._GetPKIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel);
    }

    public void ShowVIP()
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540100));
            return;
        }

        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);

        // Clearing the global flag and then calling ShowVipRed hides the red mark right away.
        UIManager.bLogRed_Vip = false;
        ShowVipRed();
    }

    public void UpdateEP()
    {
    }

    public void ChoisePKState()
    {
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.PK_STATUS, true))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPKState);
        }
    }

    public void ShowRoleBtn()
    {
        UnitySingleton<UIManager>.Instance.ShowPlayerUIByEMainUIType(EMainUIType.UIRoleProperty);
    }

    public void ShowBUFF()
    {
        uiBuffShow.Show();
    }

    public void ShowStronger()
    {
        UnitySingleton<UIManager>.Instance.ShowStrongerUI(UIStrongerType.Stronger);
    }

    #region 预付礼包
    public void OpenPreGift()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPreGift);
    }

    /// <summary>
    /// Picks the current gift, then either hides the button and counts down to the gift's start, or
    /// shows the button with the time left to its end. Outside REGIONAI_TYPE_SINGLE scenes the
    /// button stays hidden.
    /// </summary>
    public void ShowPreGift()
    {
        CheckPreGift();
        if (nowGiftMsg == null || SceneManager.CurServerSceneType!= ServerSceneType.REGIONAI_TYPE_SINGLE)
        {
            btnPreGift.SetActive(false);
            bUpdateEndTime = false;
            return;
        }
        // The subtraction is done in uint and then cast to int, so startTime turns negative once
        // the start has passed. For example, nStartTime 1000 against ServerTime/1000 of 1010 wraps
        // to a large uint that casts back to -10.
        startTime =  (int)(nowGiftMsg.nStartTime - (uint)(Global.ServerTime / 1000));
        // For example, startTime 10 means ten one-second ticks in FixedUpdate before ShowPreGift
        // runs again.
        if (startTime > 0)
        {
            btnPreGift.SetActive(false);
            bUpdateEndTime = false;
            bUpdateStartTime = true;
            // Resetting updatetime makes the first tick come a full second later.
            updatetime = 1;
        }
        else
        {
            btnPreGift.SetActive(true);
            bUpdateStartTime = false;
            bUpdateEndTime = true;
            updatetime = 1;
            endTime = (int)(nowGiftMsg.nEndTime - (uint)(Global.ServerTime / 1000));
            labGiftTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(endTime);
        }
    }

    /// <summary>
    /// The maximum is the level's SHp raised by the star bonus for EPROPERTY_SH_HPMAX plus any
    /// skill-3 bonus, both in units of 1/10000. The fill is SHHP over that maximum.
    /// </summary>
    private void SetSHHpValue()
    {
        // Visibility is set before the early returns, so it is updated even when the fill is not.
        objSH.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.ST_HP, false));

        LevelInfos SHLv = UnitySingleton<DataManager>.Instance.GetSHLvInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel);
        if (SHLv == null)
        {
            return;
        }

        starInfos = UnitySingleton<DataManager>.Instance.GetStarInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStairs, UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStar);
        if (starInfos == null)
        {
            return;
        }

        int nAdd = 0;
        List<ServerSHSkillInfo> nList = UnitySingleton<PlayerManager>.Instance.MainPlayer.skillList;
        if (nList == null)
        {
            nAdd = 0;
        }
        else
        {
            // nAdd is assigned rather than summed, so if several entries have skillID 3, the last
            // one's value is used.
            for (int i = 0; i < nList.Count; i++)
            {
                if (nList[i].skillID == 3)
                {
                    nAdd = GetSHSkillOnPro(nList[i].skillID);
                }
            }
        }

        // Example: SHp 1000 with a star bonus of 500 and an nAdd of 200 gives 1000 * 0.07 + 1000 =
        // 1070, so SHHP 535 fills half the bar.
        float nAllHp = SHLv.SHp * ((GetOnSHProByID((int)SHPropertyType.EPROPERTY_SH_HPMAX) + nAdd) / 10000f)+SHLv.SHp;
        sprSHValue.fillAmount = ((float)UnitySingleton<PlayerManager>.Instance.MainPlayer.SHHP) / nAllHp;
    }

    /// <summary>
    /// Returns the value of the first SHProInfo entry whose type matches id, or 0 if none matches;
    /// it reads starInfos as set by SetSHHpValue.
    /// </summary>
    private int GetOnSHProByID(int id)
    {
        for (int i = 0; i < starInfos.SHProInfo.Count; i++)
        {
            if (id == starInfos.SHProInfo[i].type)
            {
                return starInfos.SHProInfo[i].value;
            }
        }

        return 0;
    }

    /// <summary>
    /// Finds the skill config by id, then reads the level entry at the player's current skillLv. It
    /// returns that entry's value when its type is 3, and 0 otherwise.
    /// </summary>
    private int GetSHSkillOnPro(int skillID)
    {
        List<SHSkillInfo> skillCf = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;

        for (int i = 0; i < skillCf.Count; i++)
        {
            if (skillID == skillCf[i].id)
            {
                ServerSHSkillInfo nInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillID);

                for (int j = 0; j < skillCf[i].SLInfo.Count; j++)
                {
                    if (skillCf[i].SLInfo[nInfo.skillLv].type == 3)
                    {
                        return skillCf[i].SLInfo[nInfo.skillLv].value;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// IsOpen above 0 tints the button white, otherwise gray. The effect object is active only when
    /// IsOpen is exactly 1, so IsOpen 2 gives a white button without the effect.
    /// </summary>
    private void SetLevelFyBtnShow()
    {
        if (IsOpen > 0)
            sprLvF.color = UnityEngine.Color.white;
        else
            sprLvF.color = UnityEngine.Color.gray;

		objLvF.SetActive(IsOpen == 1);
    }
     
    /// <summary>
    /// A gift counts when its start is at or before ServerTime/1000, its end is after it, and its
    /// nID is not in giftBuyList. The first such gift in list order wins.
    /// </summary>
    void CheckPreGift()
    {
        for (int i = 0; i < giftMsgList.Count; i++)
        {
            if (giftMsgList[i].nStartTime <= (uint)(Global.ServerTime / 1000) && giftMsgList[i].nEndTime > (uint)(Global.ServerTime / 1000) && !giftBuyList.Contains(giftMsgList[i].nID))
            {
                nowGiftMsg = giftMsgList[i];
                return;
            }
        }

        nowGiftMsg = null;
    }

    /// <summary>
    /// An experience VIP means VipRealLV 0 with a positive m_VipTime. In that case experVIPTime
    /// gets the seconds left until m_VipTime and the FixedUpdate countdown starts; otherwise the
    /// panel is hidden and the countdown stops.
    /// </summary>
    public void UpDateVipExperience()
    {
        if (MyVip.VipRealLV == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime > 0)
        {
            experVIPTime = (int)(UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime - Global.ServerTimeForSecond);
            experienceVIP.SetActive(true);
            LabCutDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530716), MySingleton<Helper>.Instance.SetLastTimeShow(experVIPTime, 2));
            bExperienceVIP = true;
            labVipLevel.text =UnitySingleton<DataManager>.Instance.GetString(530719);
        }
        else
        {

            experienceVIP.SetActive(false);
            bExperienceVIP = false;
        }
    }

    #endregion

    /// <summary>
    /// Each countdown subtracts Time.deltaTime and fires a tick once less than 0.01 s remains, then
    /// resets to one second.
    /// </summary>
    void FixedUpdate()
    {
        if (bUpdateEndTime)
        {
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1;
                endTime--;
                labGiftTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(endTime);
                // When the gift ends, nowGiftMsg is dropped and ShowPreGift rescans giftMsgList. A
                // later gift can then take its place, or the button hides.
                if (endTime <= 0)
                {
                    bUpdateEndTime = false;
                    nowGiftMsg = null;
                    ShowPreGift();
                }
            }
        }

        if (bExperienceVIP)
        {
            updatetime2 -= Time.deltaTime;
            if (updatetime2 < 0.01f)
            {
                updatetime2 = 1;
                experVIPTime--;
                LabCutDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530716), MySingleton<Helper>.Instance.SetLastTimeShow(experVIPTime, 2));
                // At zero, SetVipLevel restores the regular VIP label that UpDateVipExperience had
                // replaced.
                if (experVIPTime <= 0)
                {
                    bExperienceVIP = false;
                    SetVipLevel();
                    experienceVIP.SetActive(false);
                }
            }
        }

        // Shares updatetime with the end countdown; ShowPreGift enables only one of the two.
        if (bUpdateStartTime)
        {
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1;
                startTime--;
                // ShowPreGift recomputes the times from server time and, if a gift is now current,
                // switches to the end countdown.
                if (startTime <= 0)
                {
                    ShowPreGift();
                }
            }
        }

        UpdateBuffCount();

        if (IsRefreshSHHPValue)
        {
            // Each flag is cleared before its refresh runs, so one request produces one refresh.
            IsRefreshSHHPValue = false;

            SetSHHpValue();
        }

        if (IsRefrshLevelFY)
        {
            IsRefrshLevelFY = false;

            SetLevelFyBtnShow();
        }
    }

    public void ShowHPPool()
    {
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.HPPOOL, false))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHPPool);
        }
    }

    public void UpdateRedTip()
    {
        RedTip.SetActive(UIManager.RedTip_RoleMain);
    }

    /// <summary>
    /// Runs every FixedUpdate but only acts when up_buffcount is set: a BuffCount of 0 empties the
    /// label, and 3 shows X3.
    /// </summary>
    void UpdateBuffCount()
    {
        if (up_buffcount)
        {
            up_buffcount = false;
            if (UIBuffShow.BuffCount == 0)
                labBuffCount.text = string.Empty;
            else
                labBuffCount.text = "X" + UIBuffShow.BuffCount;
        }
    }
}
