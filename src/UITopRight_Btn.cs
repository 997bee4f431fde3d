/*
 * Drives the top-right button panel of the HUD. It finds its child widgets once, then decides
 * which function, room, arena and recharge buttons are visible for the current scene and unlocked
 * features, and lays them out on an 80-unit grid. Other code asks for refreshes by setting the
 * public static flags; FixedUpdate consumes each flag and clears it, and Show sets several of them
 * at once. Show calls ShowServerTypeUI, which picks the list type and then positions the special
 * buttons, the base-row buttons and the sorted function buttons in that order, because each layout
 * step reads what the earlier ones set. A once-per-second block in FixedUpdate ticks the room exit
 * countdown, the new-player gift label and two cross-server timers, while OnClick routes presses
 * by widget name to panels, confirmation dialogs or server messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITopRight_Btn : MonoBehaviour
{
    /// <summary>
    /// While true, the once-per-second block in FixedUpdate refreshes the new-player gift countdown
    /// label together with its effect and red dot.
    /// </summary>
    public static bool bHaveNPGift = false;

    public static bool bHaveBEGift = false;

    public static bool bHaveOccStep = false;

    /// <summary>
    /// One-shot refresh request: the next FixedUpdate clears it and calls UpdateRedTip. Show raises
    /// it together with the other up_ flags.
    /// </summary>
    public static bool up_red_tip = false;

    /// <summary>
    /// When set, the next FixedUpdate clears it and re-reads the blood-war drop record text and
    /// count through showDropDes.
    /// </summary>
    public static bool bDropDes = false;
    /// <summary>
    /// Holds the 1-based number (1 to 3) of one SCSW button to refresh with its flash effect on the
    /// next FixedUpdate; 0 means nothing is pending. The refresh is applied only on map 403, but
    /// the value is reset to 0 either way.
    /// </summary>
    public static int UpdateScSwBtnIndex = 0;
    /// <summary>
    /// When set, the next FixedUpdate refreshes all three SCSW buttons and shows their list on map
    /// 403 only; the flag is cleared in every case.
    /// </summary>
    public static bool InitScSwBtnIndex = false;

    public static int zoneID = 0;
    public static string userID = string.Empty;
    public static bool up_occ_step = false;
    public static bool up_LuckyDial = false;
    public static bool up_Seckilling = false;

    /// <summary>
    /// Columns per grid row. GetFBtnPosition wraps slots at this count, so slot 8 is the first cell
    /// of the second row, which is where SetSpecialBtnPos starts placing the special buttons.
    /// </summary>
    const int BtnMaxNum = 8;
    /// <summary>
    /// Local-setting keys that remember a ticked "don't ask again" box on the gold-gun and
    /// call-boss confirmations. A stored value below 0 means the confirmation dialog is still
    /// shown.
    /// </summary>
    const string Key_BloodRoomGG = "Key_BloodGG";
    const string Key_BloodRoomCB = "Key_BloodCB";

    //游戏开始倒计时
    static int _ExitCountdown = 0;
    /// <summary>
    /// While true, the per-second tick in FixedUpdate decrements ExitCountdown through SetRoomTime.
    /// </summary>
    public static bool bStartCountDown = false;

    /// <summary>
    /// Holds 0 or 1, the last direction applied by TopRightBtnScale. OnClickBtnScale reads it to
    /// toggle, and it stops a repeated request from restarting the tweens.
    /// </summary>
    int cur_state = 0;
    /// <summary>
    /// Guards Init so that the child lookups and the first layout happen once per instance.
    /// </summary>
    bool bInit = false;
    GameObject functionList = null;
    GameObject roomList = null;
    GameObject arenaBtn = null;
    GameObject btnLeaveRoomScene = null;
	GameObject btnRoomHelp = null;
    public UIQABtn qaBtn = null;
    //血战社的房间按钮
    GameObject Btn_RoomBlessing;
    GameObject Btn_RoomPower;
    //古物保护按钮
    GameObject Btn_RoomGuWu;
    //怀旧公会验视的按钮、恒石符殿验视的按钮
    GameObject Btn_RoomYS, Btn_HSFB;
    //血战钢锋的按钮
    GameObject BloodBtnList;
    UIGrid BloodBtnGrid;
    GameObject Btn_GoldGun;
    UILabel labGoldGunNum;
    GameObject Btn_StartBlood;
    GameObject Btn_SurplusGun;
    UILabel labSurplusGunNum;
    GameObject Btn_CallBoss;
    GameObject ObjBloodRecord;
    UILabel lab_BloodRecordbtn;
    UILabel lab_BloodRecord;
    BloodBtnScriptInfo BloodGGInfo;
    BloodBtnScriptInfo BloodBBInfo;
    BloodBtnScriptInfo BloodSGInfo;
    BloodBtnScriptInfo BloodCBInfo;
    //屠魔师兄弟按钮
    GameObject ScswBtnList;
    /// <summary>
    /// Slots 0 to 2 hold the widgets named Btn_SC_Sz_1 to Btn_SC_Sz_3. UpdateScSwBtnState maps its
    /// 1-based id onto these slots.
    /// </summary>
    GameObject[] ScswBtn = new GameObject[3];
    GameObject[] ScswDie = new GameObject[3];
    ParticleSystem[] ScswShan = new ParticleSystem[3];
    UISlider[] ScswSli = new UISlider[3];
    /// <summary>
    /// The last list type applied through ShowFunctionBtn. Btn_None requests reuse it, and
    /// SetRoomTime shows the countdown only while it is Btn_Room.
    /// </summary>
    TopRightBtnType curType = TopRightBtnType.Btn_None;
    UILabel labRoomTime = null;
    UISprite labRoomTimeBg = null;
    /// <summary>
    /// Ordered buttons under Btn_All. SetFBtnPos adds each button once by name, and SortFBtn
    /// assigns grid slots in this order.
    /// </summary>
    List<GameObject> fBtnList = new List<GameObject>();
    bool bShowRBtnlist = true;
    //房间倒计时
    int curRoomState = 0;
    UILabel Lab_CountDown = null;
    GameObject effect;
    //红点
    GameObject NPGRed;
    GameObject RedWelfare;
    GameObject RedRank;
    GameObject RedFirstRecharge;
    GameObject RedCumuRecharge;
    GameObject RedRecharge;
    GameObject RedLottery;
    GameObject RedBGift;
    GameObject RedQCT;
    GameObject RedTradeB;
    GameObject RedRecActive;
    GameObject RedAll;
    //充值
    GameObject btnFirstRecharge;
    GameObject btnRecharge;
    GameObject btnSpecialCZ;
    GameObject btnRecActive;
    GameObject btnCumuRecharge;
    GameObject btnBeginActive;
    GameObject btnSeckilling;
    GameObject btnDirectPurchase;
    GameObject btnKFActive;
    GameObject btnKFActive_room;
    GameObject btnIosCZ;
    GameObject btnMoneyPurchase;
    //告示牌
    private Dictionary<int, int> TargetValue = new Dictionary<int, int>();
    private List<int> StrId = new List<int>();
    private List<int> TypeId = new List<int>();
    /// <summary>
    /// Seconds left until the next once-per-second block in FixedUpdate. It is reset to 1 each time
    /// it drops below 0.01.
    /// </summary>
    float useTime = 1;

    //去Page废弃
    GameObject baseBtn;
    GameObject allBtn;
    TweenPosition tp_btn_all;
    TweenScale ts_btn_all;
    TweenRotation tr_scale_btn;
    TweenScale ts_copyroom_btn;
    TweenScale ts_function_btn;
    //BTN排列
    int DefaultPos;
    int cur_state_room;
    //跨服墟域房间功能
    GameObject KFQYRoomBtnList;
    UILabel KFQY_TimeLabel;
    bool showKFQYTime = false;
    /// <summary>
    /// Seconds remaining shown on the KFQY time label. It is re-read from ActiveManager whenever it
    /// reaches a multiple of 300.
    /// </summary>
    int kfqyLifeTime = 0;
    //武神殿答题倒计时
    static uint kfqy_QATimer = 0;
    /// <summary>
    /// Started by KFQY_QuestionTimer. When the count reaches 0 this flag clears and
    /// UIKFQA.NeedClear is raised.
    /// </summary>
    static bool kfqy_QATimerRun = false;
    //比武竞技房间按钮
    GameObject btnMelee;

    /// <summary>
    /// Resolves every child widget by its hierarchy path and caches it in fields, then runs the
    /// first layout. FindChild returns null when a path is absent, and the .gameObject or
    /// GetComponent call that follows then throws a NullReferenceException, so renaming a node in
    /// the prefab needs a matching path change here.
    /// </summary>
    private void Init()
    {
        if (!bInit)
        {
            bInit = true;
            functionList = transform.FindChild("FunctionBtnList").gameObject;
            roomList = transform.FindChild("RoomBtnList").gameObject;
            baseBtn = transform.FindChild("FunctionBtnList/Btn_Base").gameObject;
            allBtn = transform.FindChild("FunctionBtnList/Btn_All").gameObject;
            // TopRightBtnScale animates ts_btn_all together with tr_scale_btn; the remaining tween
            // references are only cached.
            tp_btn_all = Helper.TryGetComponent<TweenPosition>(allBtn);
            ts_btn_all = Helper.TryGetComponent<TweenScale>(allBtn);
            ts_copyroom_btn = Helper.TryGetComponent<TweenScale>(roomList);
            ts_function_btn = Helper.TryGetComponent<TweenScale>(functionList);

			Btn_RoomBlessing = roomList.transform.FindChild("Btn_RoomBlessing").gameObject;
			Btn_RoomPower = roomList.transform.FindChild("Btn_RoomPower").gameObject;
            Btn_RoomGuWu = roomList.transform.FindChild("Btn_RoomGuWu").gameObject;
            Btn_RoomYS = roomList.transform.FindChild("Btn_RoomYanShi").gameObject;
            Btn_HSFB = roomList.transform.FindChild("Btn_HSFBYanShi").gameObject;
            btnLeaveRoomScene = roomList.transform.FindChild("Btn_leave").gameObject;

            BloodBtnList = roomList.transform.FindChild("BloodRoomBtn").gameObject;
            BloodBtnGrid = BloodBtnList.GetComponent<UIGrid>();
            Btn_GoldGun = BloodBtnList.transform.FindChild("Btn_GoldGun").gameObject;
            labGoldGunNum = Btn_GoldGun.transform.FindChild("Label").GetComponent<UILabel>();
            Btn_StartBlood = BloodBtnList.transform.FindChild("Btn_StartBlood").gameObject;
            Btn_SurplusGun = BloodBtnList.transform.FindChild("Btn_SurplusGun").gameObject;
            labSurplusGunNum = Btn_SurplusGun.transform.FindChild("Label").GetComponent<UILabel>();
            Btn_CallBoss = BloodBtnList.transform.FindChild("Btn_CallBoss").gameObject;
            ObjBloodRecord = roomList.transform.FindChild("ObjBloodRecord").gameObject;
            btnRoomHelp = roomList.transform.FindChild("BtnRoomHelp").gameObject;
            lab_BloodRecordbtn = BloodBtnList.transform.FindChild("Btn_BloodRecord/Lab").GetComponent<UILabel>();
            lab_BloodRecord = ObjBloodRecord.transform.FindChild("Panel/LabPro").GetComponent<UILabel>();

            arenaBtn = transform.FindChild("RoomBtnList/Btn_LeaveArena").gameObject;
            qaBtn = transform.FindChild("UIQA").GetComponent<UIQABtn>();
            tr_scale_btn = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Scale").GetComponent<TweenRotation>();
            labRoomTime = transform.FindChild("RoomBtnList/Time").GetComponent<UILabel>();
            labRoomTimeBg = labRoomTime.transform.Find("bg").GetComponent<UISprite>();
            RedCumuRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_CumuRecharge/Icon_red").gameObject;
            RedFirstRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge/Icon_red").gameObject;
            RedRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Recharge/Icon_red").gameObject;
            RedWelfare = transform.FindChild("FunctionBtnList/Btn_All/Btn_Welfare/Icon_red").gameObject;
            RedTradeB = transform.FindChild("FunctionBtnList/Btn_All/Btn_TradeBattleCity/Icon_red").gameObject;
            RedLottery = transform.FindChild("FunctionBtnList/Btn_All/Btn_Lottery/Icon_red").gameObject;
            RedQCT = transform.FindChild("FunctionBtnList/Btn_All/Btn_QCT/Icon_red").gameObject;
            RedBGift = transform.FindChild("FunctionBtnList/Btn_Base/Btn_BeginActive/Icon_red").gameObject;
            RedRank = transform.FindChild("FunctionBtnList/Btn_All/Btn_Rank/Icon_red").gameObject;
            Lab_CountDown = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/Lab_CountDown").GetComponent<UILabel>();
            effect = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/effect").gameObject;
            NPGRed = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/Icon_red").gameObject;
            btnFirstRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge").gameObject;
            btnRecActive = transform.FindChild("FunctionBtnList/Btn_Base/Btn_RecActive").gameObject;
            btnRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Recharge").gameObject;
            btnSpecialCZ = transform.FindChild("FunctionBtnList/Btn_Base/Btn_IosRecharge").gameObject;
            btnCumuRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_CumuRecharge").gameObject;
            btnBeginActive = transform.FindChild("FunctionBtnList/Btn_Base/Btn_BeginActive").gameObject;
            btnDirectPurchase = transform.FindChild("FunctionBtnList/Btn_All/Btn_DirectPurchase").gameObject;
            // btnAwakeOcc, btnLuckyDial and the four effect objects are declared further down the
            // class but are filled here along with the rest.
            btnAwakeOcc = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Awake").gameObject;
            btnLuckyDial = transform.FindChild("FunctionBtnList/Btn_Base/Btn_LuckyDial").gameObject;
            btnSeckilling = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Seckilling").gameObject;
            btnKFActive = transform.FindChild("FunctionBtnList/Btn_All/Btn_KFActive").gameObject;
            btnMoneyPurchase = transform.FindChild("FunctionBtnList/Btn_All/Btn_MoneyPurchase").gameObject;
            RedAll = transform.FindChild("FunctionBtnList/Btn_Base/Icon_red").gameObject;
            RedRecActive = btnRecActive.transform.FindChild("Icon_red").gameObject;
            objFirstRechargeSpecialEffect = btnFirstRecharge.transform.FindChild("effect_xuanzhuan").gameObject;
            objKaiFuKuangHuangSpecialEffect = btnBeginActive.transform.FindChild("effect_xuanzhuan").gameObject;
            objSeckillingSpecialEffect = btnSeckilling.transform.FindChild("effect_xuanzhuan").gameObject;
            btnKFActive_room = roomList.transform.FindChild("Btn_KFActive").gameObject;
            objKFActiveEffect = btnKFActive.transform.FindChild("effect_xuanzhuan").gameObject;

            ScswBtnList = roomList.transform.FindChild("SCSWRoomBtn").gameObject;
            // Child names are numbered from 1, so slot i holds Btn_SC_Sz_(i+1) together with its
            // die marker, flash particles and health slider.
            for (int i = 0; i < 3; i++)
            {
                ScswBtn[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString()).gameObject;
                ScswDie[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/die").gameObject;
                ScswShan[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/shan").GetComponent<ParticleSystem>();
                ScswSli[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/Slider").GetComponent<UISlider>();
            }

            btnIosCZ = transform.FindChild("FunctionBtnList/Btn_Base/Btn_IosCZ").gameObject;
            KFQYRoomBtnList = roomList.transform.Find("KFQYRoomBtn").gameObject;
            KFQY_TimeLabel = KFQYRoomBtnList.transform.Find("UIKFQY_Time/lab").GetComponent<UILabel>();

            btnMelee = roomList.transform.FindChild("MeleeBtn").gameObject;

            // The initial layout runs only after every reference above is cached, because it reads
            // and moves several of them.
            SetAllBtnPos();
        }
    }

    // 初始化按钮位置  根据已开放功能
    //排序  37世界boss，11抽奖，40拍卖行，32福利，53交易战场(WAC)...
    private void SetAllBtnPos()
    {
        // Slots 0 and 1 of the base row are taken before any optional button. Each optional
        // base-row button that is shown takes the next slot at x = -80 * DefaultPos.
        DefaultPos = 2;
        // Insertion index for the Btn_All buttons in fBtnList. It advances after each SetFBtnPos
        // call, so on a first run the list follows the order of the calls below.
        int nALPos = 0;
        // All three charge buttons are hidden first. The chain below then turns at most one back
        // on, in priority order: first recharge, cumulative recharge, plain recharge.
        btnRecharge.SetActive(false);
        btnCumuRecharge.SetActive(false);
        btnFirstRecharge.SetActive(false);
        // The iOS charge button shows when either feature 103 or feature 91 is usable; it takes a
        // base-row slot further down.
        bool bCanUse = UnitySingleton<DataManager>.Instance.FunctionCanUse(103, false) || UnitySingleton<DataManager>.Instance.FunctionCanUse(91, false);
        btnIosCZ.SetActive(bCanUse);

        // Example: with features 4 and 2 enabled and UIFirstRecharge.State equal to 2, the first
        // branch fails. The cumulative branch fails when nCumuRechargeEndDay is 0, so the plain
        // recharge button is shown and DefaultPos moves from 2 to 3.
        if (DataManager.AppConfig.FunctionCanUse(4) && UIFirstRecharge.State != 2)
        {
            DefaultPos += 1;
            btnFirstRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(23) && UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay > 0)
        {
            DefaultPos += 1;
            btnCumuRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(2))
        {
            DefaultPos += 1;
            btnRecharge.SetActive(true);
        }
        bool bShowBsActive = CheckHaveBeginActive();
        if (bShowBsActive)
        {
            // The position is taken before the increment. With one charge button shown, the
            // begin-activity button sits at slot 3, x = -240, and DefaultPos becomes 4.
            btnBeginActive.transform.localPosition = new Vector3(-80 * DefaultPos, 0, 0);
            DefaultPos += 1;
        }
        btnBeginActive.SetActive(bShowBsActive);
        btnSpecialCZ.SetActive(DataManager.GetShowSpecialRecBtn());
        if (btnSpecialCZ.activeSelf)
        {
            btnSpecialCZ.transform.localPosition = new Vector3(-80 * DefaultPos, 0, 0);
            DefaultPos += 1;
        }
        if (btnIosCZ.activeSelf)
        {
            btnIosCZ.transform.localPosition = new Vector3(-80 * DefaultPos, 0, 0);
            DefaultPos += 1;
        }
        // The Btn_All buttons are registered in a fixed order. SetFBtnPos only sets visibility and
        // registers each button; SortFBtn assigns the actual coordinates later.
        GameObject btnAuction = transform.FindChild("FunctionBtnList/Btn_All/Btn_Auction").gameObject;
        SetFBtnPos(btnAuction, UnitySingleton<DataManager>.Instance.FunctionCanUse(40, false), nALPos++);
        GameObject btnQCT = transform.FindChild("FunctionBtnList/Btn_All/Btn_QCT").gameObject;
        SetFBtnPos(btnQCT, UnitySingleton<DataManager>.Instance.FunctionCanUse(42, false), nALPos++);
        GameObject btnDA = transform.FindChild("FunctionBtnList/Btn_All/Btn_MyBoss").gameObject;
        SetFBtnPos(btnDA, UnitySingleton<DataManager>.Instance.FunctionCanUse(37, false), nALPos++);
        GameObject btnWelfare = transform.FindChild("FunctionBtnList/Btn_All/Btn_Welfare").gameObject;
        SetFBtnPos(btnWelfare, UnitySingleton<DataManager>.Instance.FunctionCanUse(32, false), nALPos++);
        GameObject btnLottery = transform.FindChild("FunctionBtnList/Btn_All/Btn_Lottery").gameObject;
        SetFBtnPos(btnLottery, UnitySingleton<DataManager>.Instance.FunctionCanUse(11, false), nALPos++);
        GameObject btnTradeBattleCity = transform.FindChild("FunctionBtnList/Btn_All/Btn_TradeBattleCity").gameObject;
        SetFBtnPos(btnTradeBattleCity, UnitySingleton<DataManager>.Instance.FunctionCanUse(53, false), nALPos++);
        GameObject btnRank = transform.FindChild("FunctionBtnList/Btn_All/Btn_Rank").gameObject;
        SetFBtnPos(btnRank, UnitySingleton<DataManager>.Instance.FunctionCanUse(45, false), nALPos++);
        GameObject btnCloudBuy = transform.FindChild("FunctionBtnList/Btn_All/Btn_CloudBuy").gameObject;
        // The cloud-buy button is shown only while its server info exists and its end time is
        // still after the current server time in seconds.
        SetFBtnPos(btnCloudBuy, UnitySingleton<DataManager>.Instance.cloudBuyServerInfo != null && UnitySingleton<DataManager>.Instance.cloudBuyServerInfo.activeEndTime > Global.ServerTimeForSecond, nALPos++);
        GameObject btnDZ = transform.FindChild("FunctionBtnList/Btn_All/Btn_DianZan").gameObject;
        SetFBtnPos(btnDZ, DataManager.AppConfig.FunctionCanUse(35), nALPos++);
        GameObject btnDianWangZhan = transform.FindChild("FunctionBtnList/Btn_All/Btn_DianWangZhan").gameObject;
        SetFBtnPos(btnDianWangZhan, DataManager.AppConfig.FunctionCanUse(50), nALPos++);
        GameObject btnWebAc = transform.FindChild("FunctionBtnList/Btn_All/Btn_WEBAC").gameObject;
        SetFBtnPos(btnWebAc, DataManager.AppConfig.FunctionCanUse(51), nALPos++);
        SetFBtnPos(btnDirectPurchase, UnitySingleton<DataManager>.Instance.NeedShowZGInfo, nALPos++);
        //vk。
        UISprite sp = transform.FindChild("FunctionBtnList/Btn_All/Btn_DianZan/bg2").GetComponent<UISprite>();
        sp.spriteName = AppLocalization.Localization == "8" ? "vk" : "fb";
        // In this scene type the cross-server activity button is hidden and not registered. On a
        // first layout here, the money-purchase button therefore takes that list index instead.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
            btnKFActive.SetActive(false);
        else
        {
            btnKFActive.SetActive(true);
            SetFBtnPos(btnKFActive, UnitySingleton<DataManager>.Instance.FunctionCanUse(97, false), nALPos++);
        }
        SetFBtnPos(btnMoneyPurchase, MoneyPurchaseMSG.HaveThisActive == 1, nALPos++);
    }

    //更改充值按钮
    public void SetChargeBtnState()
    {
        // Re-applies the same single-charge-button priority as SetAllBtnPos, but leaves DefaultPos
        // and every position untouched.
        btnRecharge.SetActive(false);
        btnCumuRecharge.SetActive(false);
        btnFirstRecharge.SetActive(false);
        if (DataManager.AppConfig.FunctionCanUse(4) && UIFirstRecharge.State != 2)
        {
            btnFirstRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(23) && UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay > 0)
        {
            btnCumuRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(2))
        {
            btnRecharge.SetActive(true);
        }
    }

    //云购买开启与否会影响按键排列
    public void SetCloudBuyShow(bool bSHow)
    {
        // Toggling the cloud-buy button changes how many function buttons are active, so both the
        // special buttons and the sorted function list are laid out again.
        GameObject btnCloudBuy = transform.FindChild("FunctionBtnList/Btn_All/Btn_CloudBuy").gameObject;
        btnCloudBuy.SetActive(bSHow);
        SetSpecialBtnPos();
        SortFBtn();
    }

    public void UpdateRedTip()
    {
        // Each red-dot icon copies the static flag of its panel. The first-recharge dot shows only
        // while State is 1.
        RedFirstRecharge.SetActive(UIFirstRecharge.State == 1);
        RedWelfare.SetActive(UIWelfare.HaveRedTip);
        RedTradeB.SetActive(UITradeBattle.HaveRedTip);
        RedRank.SetActive(UIRankTitle.RedTip);
        RedCumuRecharge.SetActive(UIRechargeSyetem.HaveRedTip);
        RedRecharge.SetActive(UIRechargeSyetem.HaveRedTip);
        RedRecActive.SetActive(UIRecActives.HaveRedTip || UIRecARank.haveCostRankRed || UIRecARank.haveRechargeRankRed
                    || UIRevelry.HaveRevelryRedTip || UIFriendRebate.HaveRedTip || UIRollover.HaveRedTip || UIManager.bLogRed_Active);//充值活动上的小红点
        RedLottery.SetActive(UILottery.RedTip);
        RedBGift.SetActive(UIBeginActive.HaveRedTip);
        RedQCT.SetActive(false);
        // The first-recharge button is re-evaluated on each refresh, so it disappears once State
        // reaches 2 or feature 4 is off.
        transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(4) && UIFirstRecharge.State != 2);

        // The aggregate dot on the base button lights when any flag in its own list is set: first
        // recharge State 1, welfare, trade battle, rank, lottery, begin activity, recharge system
        // or recurring activities.
        RedAll.gameObject.SetActive(UIFirstRecharge.State == 1 || UIWelfare.HaveRedTip || UITradeBattle.HaveRedTip || UIRankTitle.RedTip || UILottery.RedTip || UIBeginActive.HaveRedTip || UIRechargeSyetem.HaveRedTip || UIRecActives.HaveRedTip);

    }

    /// <summary>
    /// Sets visibility on every call, but adds the button to fBtnList only the first time a button
    /// with that name is seen; later calls return before the order is touched. A pos past the end
    /// appends, and any other pos inserts there and shifts the later entries. Example: with 3
    /// entries, pos 5 appends at index 3, and pos 1 inserts before the old entry 1.
    /// </summary>
    public void SetFBtnPos(GameObject obj, bool bshow, int pos)
    {
        obj.SetActive(bshow);
        for (int i = 0; i < fBtnList.Count; i++)
        {
            if (fBtnList[i].name.Equals(obj.name))
                return;
        }
        if (pos > fBtnList.Count)
            fBtnList.Add(obj);
        else
            fBtnList.Insert(pos, obj);
    }

    /// <summary>
    /// Assigns grid slots in two passes: active buttons first in list order, then inactive ones
    /// after them. Visible buttons are therefore packed without gaps, and hidden ones keep slots
    /// beyond the last visible one. Example: list A(on), B(off), C(on) gives A slot 0, C slot 1 and
    /// B slot 2, each then shifted by GetFBtnPosition.
    /// </summary>
    public void SortFBtn()
    {
        //FunctionBtnList
        GameObject tempBtn = null;
        int curIndex = 0;
        for (int i = 0; i < fBtnList.Count; i++)
        {
            tempBtn = fBtnList[i];
            if (tempBtn.activeSelf)
            {
                tempBtn.transform.localPosition = GetFBtnPosition(curIndex, true);
                // Scale is forced back to one for each button; the scale tween shrinks the Btn_All
                // panel as a whole.
                tempBtn.transform.localScale = Vector3.one;
                curIndex++;
            }
        }
        for (int i = 0; i < fBtnList.Count; i++)
        {
            tempBtn = fBtnList[i];
            if (!tempBtn.activeSelf)
            {
                tempBtn.transform.localPosition = GetFBtnPosition(curIndex, true);
                tempBtn.transform.localScale = Vector3.one;
                curIndex++;
            }
        }
    }

    /// <summary>
    /// Turns a slot index into a local offset on a grid 8 cells wide that grows left and down, 80
    /// units per cell. With haveSpecialPos, the slot is shifted past the base row by DefaultPos.
    /// Once it reaches the second row, it also skips the cells taken by the special buttons.
    /// Example: DefaultPos 3 and 2 special buttons shown; slot 4 becomes 7, giving (-560, 0), and
    /// slot 5 becomes 8, then 10, giving column 2, row 1 = (-160, -80).
    /// </summary>
    Vector3 GetFBtnPosition(int pos, bool haveSpecialPos = true)
    {
        if (haveSpecialPos)
        {
            pos += DefaultPos;
            if (pos >= BtnMaxNum)
            {
                pos += GetSpecialBtnShowNum();
            }
        }
        // Applies to both kinds of caller. Example: pos 16 becomes 18, which lands at column 2 of
        // the third row, (-160, -160).
        if (pos >= BtnMaxNum * 2)
            pos += 2;
        int x = pos % BtnMaxNum;    // 横向个数
        int y = pos / BtnMaxNum;    // 纵向个数
        return new Vector3(0 - x * 80, 0 - y * 80, 0);
    }

    //竖向展示 点击箭头
    public void OnClickBtnScale()
    {
        // cur_state 0 requests bShowAll true and cur_state 1 requests false, so each press flips
        // the state.
        TopRightBtnScale(cur_state == 0);
    }

    /// <summary>
    /// Restarts two tweens with the given duration, defaulting to 0.2 s when time is negative: the
    /// scale arrow rotates and the Btn_All panel scales. Each branch runs only when cur_state
    /// differs from the target, so repeating the same request does not replay the animation.
    /// Disabling the tween, setting from and to, calling ResetToBeginning and re-enabling it makes
    /// a running tween start over from the new from value.
    /// </summary>
    public void TopRightBtnScale(bool bShowAll, float time = -1.0f)
    {
        if (time < 0.0f)
            time = 0.2f;
        // With bShowAll true, the arrow turns on z from -180 to 0 degrees and Btn_All shrinks from
        // full size to zero.
        if (bShowAll && cur_state != 1)//横排改竖排
        {
            cur_state = 1;
            tr_scale_btn.enabled = false;
            tr_scale_btn.to = Vector3.zero;
            tr_scale_btn.from = new Vector3(0, 0, -180);
            tr_scale_btn.ResetToBeginning();
            tr_scale_btn.duration = time;
            tr_scale_btn.enabled = true;
            ts_btn_all.enabled = false;
            ts_btn_all.to = Vector3.zero;
            ts_btn_all.from = Vector3.one;
            ts_btn_all.ResetToBeginning();
            ts_btn_all.duration = time;
            ts_btn_all.enabled = true;
        }
        else if (!bShowAll && cur_state != 0)//竖排改横排
        {
            cur_state = 0;
            tr_scale_btn.enabled = false;
            tr_scale_btn.to = new Vector3(0, 0, -180);
            tr_scale_btn.from = Vector3.zero;
            tr_scale_btn.ResetToBeginning();
            tr_scale_btn.duration = time;
            tr_scale_btn.enabled = true;
            ts_btn_all.enabled = false;
            ts_btn_all.to = Vector3.one;
            ts_btn_all.from = Vector3.zero;
            ts_btn_all.ResetToBeginning();
            ts_btn_all.duration = time;
            ts_btn_all.enabled = true;
        }
    }

    /// <summary>
    /// With bShow false, this switches to the function list and calls TopRightBtnScale(false),
    /// except in cross-server trade war scenes, where nothing is switched. With bShow true, it
    /// applies btnType through ShowFunctionBtn and then forces the room list on and the function
    /// list off, whatever type was chosen. In the crystal-mark scene, the bulwark UI is opened or
    /// hidden to match bShow in both cases.
    /// </summary>
    public void BtnScaleServerType(bool bShow, TopRightBtnType btnType)
    {
        if (!bShow)
        {
            if (!SceneManager.IsKFTradeWarType)
            {
                ShowBtnListType(TopRightBtnType.Btn_Function);
                //再变成竖排收起来
                TopRightBtnScale(bShow);
            }
        }
        else if (bShow)
        {
            ShowFunctionBtn(btnType);
            functionList.SetActive(false);
            roomList.SetActive(true);
        }


        // 是水晶结界
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK)
        {
            if(bShow)
                UnitySingleton<UIManager>.Instance.ShowUIByID(UI_ID_NAME.UITreadeWarBlwarkC);
            else
                UnitySingleton<UIManager>.Instance.HideUIByID(UI_ID_NAME.UITreadeWarBlwarkC);
        }
    }

    public void ShowBaseBtn()  // 去Page废弃
    {
    }

    public void RBtnListMoveEnd()  // 去Page废弃
    {
        // Re-applies the remembered list type only when bShowRBtnlist is false.
        if (!bShowRBtnlist)
        {
            ShowFunctionBtn(curType);
        }
    }

    public void InitUI()
    {
        // Public entry to Init. Call it before Show or any other method that uses the cached child
        // references.
        Init();
    }

    public void HideOtherBtn()
    {
        // Hides both lists and the room timer but leaves curType as it was, so a later Btn_None
        // request restores the same list.
        functionList.SetActive(false);
        roomList.SetActive(false);
        labRoomTime.gameObject.SetActive(false);
    }

    public void Show()
    {
        // Resets the room state and clears the three collections, then rebuilds the panel for the
        // current scene through ShowServerTypeUI.
        curRoomState = 0;        
        TargetValue.Clear();
        StrId.Clear();
        TypeId.Clear();
        ShowServerTypeUI();
        // Raises four refresh flags so that the next FixedUpdate redoes the red dots and the
        // awakening, lucky-dial and flash-sale buttons. The object is activated last, and
        // FixedUpdate runs only while it is active, so these refreshes happen after this call
        // returns.
        up_red_tip = true;
        up_occ_step = true;
        up_LuckyDial = true;
        up_Seckilling = true;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Deactivating the object stops FixedUpdate, so pending flags and the per-second timers
        // wait until the panel is active again.
        this.gameObject.SetActive(false);
    }

    public void ShowFunctionBtn(TopRightBtnType type)
    {
        // Btn_None means "keep the current type". The resolved type is applied and then stored, so
        // later Btn_None calls and SetRoomTime see it.
        if (type == TopRightBtnType.Btn_None)
        {
            type = curType;
        }
        ShowBtnListType(type);
        curType = type;
    }

    public void ShowBtnListType(TopRightBtnType type)
    {
        // Applies a list type to every button group: the base and function lists for Btn_Function,
        // the room list for Btn_Room, and the arena leave button for Btn_Arena. It then sets each
        // room-specific button by map ID or scene type, and finally the blood-war, KFQY and melee
        // groups. When a selection exists and the type is function or room, the NPC head is shown
        // again.
        if (type == TopRightBtnType.Btn_Function || type == TopRightBtnType.Btn_Room)
        {
            if(UnitySingleton<UIManager>.Instance.SelectObject!=null)
                UnitySingleton<UIManager>.Instance.ShowNPCHead();
        }

        //page废弃
        baseBtn.SetActive(type == TopRightBtnType.Btn_Function);
        functionList.SetActive(type == TopRightBtnType.Btn_Function);
        roomList.SetActive(type == TopRightBtnType.Btn_Room);

        // The room timer label is hidden here only when no countdown is running; while one runs,
        // _ShowCountDown controls the label.
        if (type == TopRightBtnType.Btn_Room)
        {
            if (!bStartCountDown)
                labRoomTime.gameObject.SetActive(false);
        }
        else if (!bStartCountDown)
             labRoomTime.gameObject.SetActive(false);
            
        arenaBtn.SetActive(type == TopRightBtnType.Btn_Arena);

        //血战社房间按钮

        if (type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 4502)
        {
            // On map 4502, the power and blessing buttons follow the flags in the player's active
            // room info. With no info, both are hidden and the method stops here.
            AcCopyInfo pTM = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();
            if (pTM == null)
            {
                Btn_RoomPower.SetActive(false);
                Btn_RoomBlessing.SetActive(false);
                return;
            }
            else
            {
                Btn_RoomPower.SetActive(pTM.bPower == 1);
                Btn_RoomBlessing.SetActive(pTM.bBlessing == 1);
            }
        }
        else
        {
            Btn_RoomPower.SetActive(false);
            Btn_RoomBlessing.SetActive(false);
        }

        //跨服战场房间  
        if (type == TopRightBtnType.Btn_Room)
        {
            // The room copy of the cross-server activity button is turned on for map 905 or the
            // dark cross-server scene. In other room scenes it keeps its current state, and any
            // non-room type hides it.
            if (SceneManager.CurMapID == 905 || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_DARK)
                btnKFActive_room.SetActive(true);
        }
        else
            btnKFActive_room.SetActive(false);

        // The leave button's label uses one string inside room lists on maps 905 and 3002, and a
        // different string everywhere else.
        btnLeaveRoomScene.transform.FindChild("Lab").GetComponent<UILabel>().text = 
            (type == TopRightBtnType.Btn_Room && (SceneManager.CurMapID == 905 || SceneManager.CurMapID == 3002)) ? UnitySingleton<DataManager>.Instance.GetString(199966) : UnitySingleton<DataManager>.Instance.GetString(150126);

        //3201:第一层-第五层、3206:第六层、3207:第七层
        if (type == TopRightBtnType.Btn_Room && (SceneManager.CurMapID >= 3201 && SceneManager.CurMapID <= 3207))
        {
            // The GuWu button follows pTM.bGuwu. With no room info it is hidden and the method
            // returns before the remaining groups are set.
            AcCopyInfo pTM = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();
            if (pTM == null)
            {
                Btn_RoomGuWu.SetActive(false);
                return;
            }
            else
            {
                Btn_RoomGuWu.SetActive(pTM.bGuwu == 1);
            }
        }
        else
            Btn_RoomGuWu.SetActive(false);

        //怀旧公会验视
        List<int> mList = UnitySingleton<DataManager>.Instance.GetAllHMGJMapID();
        if (type == TopRightBtnType.Btn_Room && mList.Count > 0 && mList.Contains((int)SceneManager.CurMapID))
        {
            Btn_RoomYS.SetActive(true);
        }
        else
            Btn_RoomYS.SetActive(false);

        //恒石符殿验视
        if (type == TopRightBtnType.Btn_Room && mList.Count > 0)
        {
            // The HSFB button also requires a non-empty list, and then shows only on map 5401 or
            // 5402.
            Btn_HSFB.SetActive((SceneManager.CurMapID == 5401 || SceneManager.CurMapID == 5402));
        }
        else
            Btn_HSFB.SetActive(false);

        // Each of these first resets its own group, so they run for every list type.
        SetBloodRoomBtn(type);
        SetKFQYBtn(type);
        SetMeleeBtn(type);
    }

    //----------------------------------------------血战钢锋
    private void SetBloodRoomBtn(TopRightBtnType type)
    {
        // Hides the blood-war group first. In a room on map 10002, it reloads the four script
        // infos for indexes 1 to 4 (GG, BB, SG, CB), refreshes the drop record, closes the record
        // panel and updates the buttons. The SCSW list is also decided here and is shown only in a
        // room on map 403.
        BloodBtnList.SetActive(false);
        if (type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 10002)
        {
            BloodGGInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(1);
            BloodBBInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(2);
            BloodSGInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(3);
            BloodCBInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(4);
            showDropDes();
            BloodBtnList.SetActive(true);
            ObjBloodRecord.SetActive(false);
            UpdateBloodBtnShow();
        }
        ScswBtnList.SetActive((type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 403));
    }
    //更新血战钢锋按钮的显示
    public void UpdateBloodBtnShow()
    {
        // Each button reads the scene region value of its script, so calling this again after
        // those values change refreshes the whole group. The gold-gun and surplus-gun buttons show
        // only while their value is above 0, and their labels print that value; for example, 3
        // shows the button with that count and 0 hides it. A missing info object hides its button.
        if (BloodGGInfo == null)
            Btn_GoldGun.SetActive(false);
        else
        {
            int nValue = SceneManager.GetSceneRegionValue(BloodGGInfo.RegionScript);
            labGoldGunNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531081), nValue);
            Btn_GoldGun.SetActive(nValue > 0);
        }

        if (BloodSGInfo == null)
            Btn_SurplusGun.SetActive(false);
        else
        {
            int nValue = SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript);
            labSurplusGunNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531081), nValue);
            Btn_SurplusGun.SetActive(nValue > 0);
        }

        if (BloodBBInfo == null)
            Btn_StartBlood.SetActive(false);
        else
        {
            // The start button is offered while the BB value is 0. Its tip and effect also light
            // when the SG value is 0, and stay off when there is no SG info.
            Btn_StartBlood.SetActive(SceneManager.GetSceneRegionValue(BloodBBInfo.RegionScript) == 0);
            if (BloodSGInfo == null)
            {
                Btn_StartBlood.transform.FindChild("Tip").gameObject.SetActive(false);
                Btn_StartBlood.transform.FindChild("effect").gameObject.SetActive(false);
            }
            else
            {
                Btn_StartBlood.transform.FindChild("Tip").gameObject.SetActive(SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript) == 0);
                Btn_StartBlood.transform.FindChild("effect").gameObject.SetActive(SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript) == 0);
            }
        }

        if (BloodCBInfo == null)
            Btn_CallBoss.SetActive(false);
        else
        {
            // With CB flag 0, the call-boss button is clickable and shows its effect. With flag 1,
            // the collider is disabled and the second label shows instead. The button stays
            // visible in both cases.
            int nFlag = SceneManager.GetSceneRegionValue(BloodCBInfo.RegionScript);
            Btn_CallBoss.transform.GetComponent<BoxCollider>().enabled = (nFlag == 0);
            Btn_CallBoss.transform.FindChild("effect").gameObject.SetActive(nFlag == 0);
            Btn_CallBoss.transform.FindChild("_Label2").gameObject.SetActive(nFlag == 1);
            Btn_CallBoss.SetActive(true);
        }
        // Asks the grid to re-layout so that hidden buttons leave no gaps.
        BloodBtnGrid.repositionNow = true;
    }

    /// <summary>
    /// Builds the confirmation text for a paid blood-war action. For type 53, buyValue is formatted
    /// twice into one string and a second fixed string fills the other argument. Other types show
    /// the value followed by the currency name in green. Indexes 1 and 4 choose different outer
    /// templates, and any other index returns an empty string.
    /// </summary>
    string GetBloodBtnTip(int index, int buyType, int buyValue)
    {
        string tip = string.Empty;
        string str = string.Empty;
        if (buyType == 53)
        {
            tip = string.Format(UnitySingleton<DataManager>.Instance.GetString(531085), buyValue, buyValue);
            if (index == 1)
                str = string.Format(UnitySingleton<DataManager>.Instance.GetString(531086), tip, UnitySingleton<DataManager>.Instance.GetString(531071));
            else if (index == 4)
                str = string.Format(UnitySingleton<DataManager>.Instance.GetString(531083), tip, UnitySingleton<DataManager>.Instance.GetString(531071));
        }
        else
        {
            tip = MyColor.GetColor(string.Format("{0}{1}", buyValue, GameCurrency.GetCurrencyName(buyType)), EMyColor.Green);
            if (index == 1)
                str = string.Format(UnitySingleton<DataManager>.Instance.GetString(531086), tip, string.Empty);
            else if (index == 4)
                str = string.Format(UnitySingleton<DataManager>.Instance.GetString(531083), tip, string.Empty);
        }
        return str;
    }

    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Callback for the blood-war confirmations; it does nothing unless OK was pressed. A
        // ticked box on the GG or CB dialog stores 1 under its key, so the next click skips the
        // dialog because GetOnlineSetting no longer returns a value below 0. The BB dialog has no
        // remember option.
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.BloodRoomGG:
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_BloodRoomGG, 1);
                    }
                    SendBloodRoomMSG(1);
                    break;
                case MessageDisposType.BloodRoomBB:
                    SendBloodRoomMSG(2);
                    break;
                case MessageDisposType.BloodRoomCB:
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_BloodRoomCB, 1);
                    }
                    SendBloodRoomMSG(4);
                    break;
            }
        }
    }

    private void SendBloodRoomMSG(int index)
    {
        // Indexes 1 and 4 check the configured price with BloodJudgeCurrency before sending, while
        // index 2 sends with no check. Missing info for index 1 or 4 sends nothing, and any other
        // index does nothing.
        if (index == 1)
        {
            if (BloodGGInfo == null) return;
            if (BloodJudgeCurrency(BloodGGInfo.BuyType, BloodGGInfo.BuyValue))
            {
                _SendBloodBtnMSg(1);
            }
        }
        else if (index == 2)
        {
            _SendBloodBtnMSg(2);
        }
        else if (index == 4)
        {
            if (BloodCBInfo == null) return;
            if (BloodJudgeCurrency(BloodCBInfo.BuyType, BloodCBInfo.BuyValue))
            {
                _SendBloodBtnMSg(4);
            }
        }
    }

    private bool BloodJudgeCurrency(int _type, int _value)
    {
        //53:礼券+钻石
        if (_type == 53)
        {
            if (GameCurrency.Coupons >= _value || GameCurrency.Gem >= _value) return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gem), 0, null);
            return false;
        }
        //52:钻石
        else if (_type == 52)
        {
            if (GameCurrency.Gem >= _value) return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gem), 0, null);
            return false;
        }
        //51:金币
        else if (_type == 51)
        {
            if (GameCurrency.Gold >= _value) return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gold), 0, null);
            return false;
        }
        else if (GameCurrency.GetCurrencyEnough((EMoneyList)_type, _value))
        {
            return true;
        }
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150486));
        return false;
    }

    private void _SendBloodBtnMSg(int type)
    {
        // Wraps the script index in the copy-room blood-war request as its type and sends it. No
        // local state changes here.
        MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT req = new MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT();
        req.type = type;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT>(req);
    }

    private void showDropDes()
    {
        int nNum = 0;
        // The record button shows "x" followed by the count returned through the out parameter,
        // and the record panel shows the returned text.
        string str = UnitySingleton<DataManager>.Instance.GetBloodDropDes(out nNum);
        lab_BloodRecordbtn.text = "x" + nNum;
        lab_BloodRecord.text = str;
    }

    //---------------------------屠魔师兄弟
    public void UpdateScSwBtnState(int id, int bShowShan = 0)
    {
        // Ids map to array slot id - 1; values above 3 or below 0 are returned on at once.
        if (id > 3 || id < 0)
            return;
        var tempNps = ScSwRoomManager.GetNpsInfoByIndex(id);
        int index = id - 1;
        // The button exists only while the room manager has NPC info for this id. A non-zero
        // bShowShan plays the flash particles, the die marker shows at 0 HP, and for ids 1 and 2
        // the second label shows while the NPC is alive.
        ScswBtn[index].SetActive(tempNps != null);
        if (tempNps != null)
        {
            if (bShowShan != 0)
                ScswShan[index].Play();
            ScswDie[index].SetActive(tempNps.ulHP == 0);
            if (id != 3) ScswBtn[index].transform.FindChild("_Label2").gameObject.SetActive(tempNps.ulHP != 0);
            // The slider shows HP divided by max HP; for example, 250 of 1000 gives 0.25. A max of
            // 0 gives 0, which avoids dividing by zero.
            ScswSli[index].value = tempNps.ulMaxHP > 0 ? ((float)tempNps.ulHP / (float)tempNps.ulMaxHP) : 0;
        }
    }

    public void OnClick(string strBTN)
    {
        // Dispatches by the name of the clicked widget, and names not listed do nothing. nTemp is
        // reused as a string ID for dialogs in the leave case and as a region value in the
        // blood-war cases.
        int nTemp = -1;
        switch (strBTN)
        {
            case "Btn_HeadShow":
                OpenRolePro();
                break;
            case "Btn_Forging":
                UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Upgrade);
                break;
            case "Btn_Room":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoom);
                break;
            case "Btn_MyBoss":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWorldBOSS);
                break;

            case "Btn_leave":
                //离开野外切磋
                nTemp = 0;
                // Copy-type scenes use the map's own leave text when it is non-zero, and 150137
                // otherwise; convoy always uses 150137. Cross battlefield and trade war use
                // 150319, the listed cross-server scenes use 532268, and any other scene keeps 0.
                // Pressing OK in the dialog goes to OnEvnetSend with LeaveRoom.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CONVOY)
                {
                    if (UnitySingleton<SceneManager>.Instance.GetMapRoomOutTipDes((int)SceneManager.CurMapID) == 0 
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CONVOY)
                    {
                        nTemp = 150137;
                    }
                    else
                    {
                        nTemp = UnitySingleton<SceneManager>.Instance.GetMapRoomOutTipDes((int)SceneManager.CurMapID);
                    }
                }
                else if(SceneManager.NowInCrossBattlefield || SceneManager.IsKFTradeWarType)
                {
                    nTemp = 150319;
                }
                else if(SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
                {
                    nTemp = 532268;
                }
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, nTemp, MessageDisposType.LeaveRoom, OnEvnetSend);
                break;

            case "Btn_Pet":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenie);
                break;

            case "Btn_Scale":
                OnClickBtnScale();
                break;

            case "Btn_Social":
                UISocialMail.Open();
                break;

            case "Btn_Achieve":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAchievement);
                break;

            case "Btn_DayTarget":
                UnitySingleton<UIManager>.Instance.ShowGameActive(UIGACITVE_TYPE.DAYACTIVE);
                break;

            case "Btn_PVP":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPVPActive);
                break;

            case "Btn_Auction":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAuction);
                break;

            case "Btn_Lottery":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILottery);
                break;

            case "Btn_LeaveArena":
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150253, MessageDisposType.LeaveArena, OnEvnetSend);
                break;

            case "Btn_ShenMo":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIDeityDemon);
                break;

            case "Btn_Mall":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
                break;

            case "Btn_Ride":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRideSystem);
                break;

            case "Btn_Totem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITotem);
                break;

            case "Btn_Rank":
                UnitySingleton<UIManager>.Instance.OpenRank(ERANKLIST.RANK_USER_LEVEL);
                break;

            case "Btn_Recharge":
                // 联盟战不能充值
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ
                || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1
                || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2
                || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (540100));
                }
                else
                    UnitySingleton<UIManager>.Instance.OpenRecharge();
                break;

            case "Btn_CumuRecharge":
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.CumulativeRecharge;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;

            case "Btn_Welfare":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWelfare);
                break;

            case "Btn_TradeBattleCity":
                //联盟战中暂时直接屏蔽交易战场入口（0611综合走查）
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ)
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532272));
                else
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBattle);
                break;

            case "bg":
                UnitySingleton<DataManager>.Instance.RoomFindRole(false);
                break;

            case "Btn_NewPlayerGift":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINewPlayerGift);
                break;

            case "Btn_BeginActive":
                // Clearing the static flag and re-applying the effects turns off the rotating
                // effect on this button until ClearSpecialEffectState resets it. The
                // first-recharge and flash-sale cases work the same way.
                showKFKHSE = false;
                ShowSpecialEffect();
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBeginActive);
                break;

            case "Btn_FirstRecharge":
                showFRSE = false;
                ShowSpecialEffect();
                // The first-recharge query is sent before the panel opens.
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_FSTCHARGE_QUERY>(new MSGC2S_MC_FSTCHARGE_QUERY());
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFirstRecharge);
                break;

            case "Btn_QCT":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIThousandTower);
                break;
            case "Btn_RoomPower":
                UIExpRoomBuy.wantShowType = 1;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                break;

            case "Btn_RoomBlessing":
                UIExpRoomBuy.wantShowType = 2;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                break;
            case "Btn_RoomGuWu":
                // GuWu is refused with a tip once the player's MUGUANG_01 value reaches 10. Below
                // that, the purchase panel opens in mode 3.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MUGUANG_01") >= 10)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900209));
                }
                else
                {
                     UIExpRoomBuy.wantShowType = 3;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                }
                break;
            case "Btn_RoomYanShi":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHMGJBuyTiem);
                break;

            case "Btn_HSFBYanShi":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHSFBBuyTime);
                break;

            case "Btn_Awake":
                // Awakening is blocked with a tip in the listed cross-server scenes, and OnClick
                // returns immediately.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
                    return;
                }
                OpenUIAwake();
                break;
            case "Btn_LuckyDial":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQmKamPo);
                break;

            case "Btn_GoldGun":
                if (BloodGGInfo == null) return;

                // Free actions (BuyType 0) send at once with no currency check. Paid actions show
                // the confirmation until the remember setting is stored, and after that go
                // straight to the currency check in SendBloodRoomMSG.
                if (BloodGGInfo.BuyType == 0)
                {
                    _SendBloodBtnMSg(1);
                }
                else if (LocalSetting.GetOnlineSetting(Key_BloodRoomGG) < 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, GetBloodBtnTip(BloodGGInfo.Index, BloodGGInfo.BuyType, BloodGGInfo.BuyValue), MessageDisposType.BloodRoomGG, OnMessageEvent);
                    return;
                }
                else
                {
                    SendBloodRoomMSG(1);
                }
                break;

            case "Btn_StartBlood":
                // Without SG info, the start request goes out directly. Otherwise a positive SG
                // region value, for example 2, first asks for confirmation showing that number; a
                // value of 0 or below sends at once.
                if (BloodSGInfo == null)
                {
                    SendBloodRoomMSG(2);
                }
                else
                {
                    nTemp = SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript);
                    if (nTemp > 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(531084), nTemp), MessageDisposType.BloodRoomBB, OnMessageEvent);
                        return;
                    }
                    else
                    {
                        SendBloodRoomMSG(2);
                    }
                }
                break;

            case "Btn_CallBoss":
                if (BloodCBInfo == null) return;
                if (BloodBBInfo == null) return;
                // Calling the boss is allowed only while the BB region value equals 1; any other
                // value shows a tip. After that, the same free, confirm or pay flow as the gold
                // gun applies, using index 4.
                int nIndex = SceneManager.GetSceneRegionValue(BloodBBInfo.RegionScript);
                if (nIndex != 1)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531087));
                    return;
                }

                if (BloodCBInfo.BuyType == 0)
                {
                    _SendBloodBtnMSg(4);
                }
                else if (LocalSetting.GetOnlineSetting(Key_BloodRoomCB) < 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, GetBloodBtnTip(BloodCBInfo.Index, BloodCBInfo.BuyType, BloodCBInfo.BuyValue), MessageDisposType.BloodRoomCB, OnMessageEvent);
                    return;
                }
                else
                {
                    SendBloodRoomMSG(4);
                }
                break;

            case "BtnRoomHelp":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBloodyBattleHelp);
                break;

            case "Btn_DirectPurchase":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIDirectPurchase);
                break;

            case "Btn_Seckilling":
                showSSE = false;
                ShowSpecialEffect();
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISeckilling);
                break;

            case "Btn_CloudBuy":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICloudBuy);
                break;

            case "Btn_DianZan":
                UnitySingleton<DataManager>.Instance.OpenFBDianZhan();
                break;

            case "Btn_KFActive":
                // Both cross-server island requests go out first; the boss panel opens after the
                // 0.2 s delay in _OpenEvil.
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERISLAND_GETRANKLIST>(new MSGC2S_MSERVERISLAND_GETRANKLIST());
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERISLAND_GETEXPBUFF>(new MSGC2S_MSERVERISLAND_GETEXPBUFF());
                OpenWaitForSecond();
                break;

            case "Btn_SC_Sz_1":
                SendScswMSG(1);
                break;

            case "Btn_SC_Sz_2":
                SendScswMSG(2);
                break;

            case "Btn_SC_Sz_3":
                SendScswMSG(3);
                break;

            case "Btn_IosCZ":
                // Which SDK path runs depends on the SDK platform value and the runtime platform
                // together. Any other combination makes the click do nothing.
                if (BaseData.SDKPlatform == 3
                && Application.platform == RuntimePlatform.IPhonePlayer)
                    SDKManager.EventRecharge();

                if (BaseData.SDKPlatform == 4 && Application.platform == RuntimePlatform.Android)
                {
                    SDKManager.sdk.TryCallFunction("thirdWay", "DSNSB");
                }
                break;
            case "Btn_MoneyPurchase":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMoneyPurchase);
                break;
            case "Btn_BloodRecord":
                ObjBloodRecord.SetActive(true);
                break;
            case "ObjCloseRecord":
                ObjBloodRecord.SetActive(false);
                break;
            case "UIKFQY_QA":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFQY_QA);
                break;
            case "Btn_DianWangZhan":
                UnitySingleton<DataManager>.Instance.OpenDianWangZhan();
                break;
            case "Btn_WEBAC":
                UnitySingleton<DataManager>.Instance.OpenWebAc();
                break;
            case "Btn_MeleeSchedule":
                // Sets the ready flag before requesting the schedule; the melee UI itself is not
                // opened here.
                UIMelee.bReadyOpen = true;
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MELEE_SCHEDULE_REQUEST>(new MSGC2S_MELEE_SCHEDULE_REQUEST());
                break;
            case "Btn_MeleeReward":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMeleeReward);
                break;
        }
    }

    void OpenWaitForSecond()
    {
        // The coroutine runs on the App singleton, so its lifetime follows that object rather than
        // this panel.
        UnitySingleton<App>.Instance.StartCoroutine(_OpenEvil());
    }

    IEnumerator _OpenEvil()
    {
        // After 0.2 s, the KF activity effect is switched off and the boss UI opens.
        yield return new WaitForSeconds(0.2f);
        showKFA = false;
        ShowSpecialEffect();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFBoss);
    }
    //向服务器发送移动消息
    private void SendScswMSG(uint id)
    {
        // Sends the move request through the game socket directly with MySerializer rather than
        // through SendMsg. nNpcID is the 1-based button number.
        MSGC2S_MISC_DEVILLACEY_MOVE msg = new MSGC2S_MISC_DEVILLACEY_MOVE();
        msg.nNpcID = id;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    private void OpenUIAwake()
    {
        // Opens the awakening UI if a job quest is already in progress. Otherwise, occupation
        // stage 3 or 4 stops with a tip; failing that, the list of quests that can be taken is
        // rebuilt and searched for a job quest, and a final tip is shown if none is found.
        for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
        {
            if (UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_JOB)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
                return;
            }
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 3)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(45774));
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 4)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(11101042));
            return;
        }

        // 检测所有的可接取任务列表
        UnitySingleton<QuestManager>.Instance.GetCanGetList();

        for (int i = 0; i < UnitySingleton<QuestManager>.Instance.QuestCanGetList.Count; i++)
        {
            if (UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestType == EQuestType.QUESTTYPE_JOB)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
                return;
            }
        }

        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530829));
    }

    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        // LeaveRoom with OK hides the battle info UI when it is open and zeroes ExitCountdown, the
        // countdown flag and Global.LifeTime. LeaveArena with OK sends the leave-copy-room
        // request, clears the countdown and hides the arena top UI. Cancel does nothing in either
        // case.
        switch (mType)
        {
            case MessageDisposType.LeaveRoom:
                if (Event == EBtnType.OK)
                {
                    //卸载倒计时界面
					if(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo) != null)
                    	UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo).GetComponent<UIBattle_TInfo>().Hide();

                    ExitCountdown = 0;
                    bStartCountDown = false;
                    Global.LifeTime = 0;
                }
                break;
            case MessageDisposType.LeaveArena:
                if (Event == EBtnType.OK)
                {
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>(new MSGC2S_LEAVECOPYROOM());
                    ExitCountdown = 0;
                    bStartCountDown = false;
                    if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top) != null)
                        UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top).GetComponent<UIArena_Top>().Hide();
                }
                break;
        }
    }

    private void OpenRolePro()
    {
        // The open callback is registered before Open, so it is already in place when UIRoleMain
        // opens; the callback then switches to the role property page.
        UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIRoleMain, OnUIOpen);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
    }

    private void OnUIOpen(int uID)
    {
        switch (uID)
        {
            case (int)UI_ID_NAME.UIRoleMain:
                {
                    UIRoleMainCtrl.OpenUIByType(EMainUIType.UIRoleProperty);
                }
                break;
        }
    }
    /* 控制房间按钮 */
    public void ShowServerTypeUI()
    {           
        //卸载倒计时时间
        ExitCountdown = 0;
        bStartCountDown = false;
        // The help button starts hidden and is turned on below only in the blood-war map.
        btnRoomHelp.SetActive(false);
		// The KF effect state is worked out first, so that ShowSpecialEffect applies all four
		// effect flags with it included.
		ShowKFAEffect();
        ShowSpecialEffect();
        //根据不同的服务器类型显示相关界面
        TopRightBtnType type = UITopRight.GetBtnType();
        // In the three listed cross-server scenes, an open equip tip is closed.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIEquipTip))
        {
            if(SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ)
                UnitySingleton<UIManager>.Instance.HideUIByID(UI_ID_NAME.UIEquipTip);
        }
        if (type == TopRightBtnType.Btn_None)
        {
            Hide();
        }
        else
        {
            if (type == TopRightBtnType.Btn_Room)
            {
                // Devillacey rooms reset the selection in UILeft_new and switch on SCSW mode.
                // Inside the cross battlefield, the leave button moves to a different corner.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
                {
                    UILeft_new.CurrChoiceSC = 0;
                    UILeft_new.bScSW = true;
                }
                if (SceneManager.NowInCrossBattlefield)
                    btnLeaveRoomScene.transform.localPosition = new Vector3(385f, -110f, 0);
                else
                    btnLeaveRoomScene.transform.localPosition = new Vector3(220f, 68f, 0);
            }

            //飞血战
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY
                && SceneManager.CurMapID == UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.MapID)
            {
                // In the blood-war map from miscConfig, the help button shows, and the help UI
                // opens automatically while hotkey slot 10 is not 1.
                btnRoomHelp.SetActive(true);
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[10] != 1)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBloodyBattleHelp);
                }
            }

            // The order here matters. Visibility is settled first; SetSpecialBtnPos then places
            // the special buttons, SetAllBtnPos fixes DefaultPos and the base-row buttons, and
            // SortFBtn reads both DefaultPos and the special-button count to place the function
            // buttons. Finally the collapse state is re-applied, which animates only if cur_state
            // differs.
            ShowFunctionBtn(type);
            btnRecActive.SetActive(UIRecActives.HaveRecActive);
            SetSpecialBtnPos();
            qaBtn.Show();
            SetAllBtnPos();
            SortFBtn();
            TopRightBtnScale(bShowRBtnlist);
        }
    }

    /// <summary>
    /// Static and public, so a single value is shared by all instances. It ticks only while
    /// bStartCountDown is true.
    /// </summary>
    public static int ExitCountdown
    {
        get { return _ExitCountdown; }
        set { _ExitCountdown = value; }
    }

    void _ShowCountDown()
    {
        if (ExitCountdown > 0)
        {
            // The text is formatted with the seconds left, and the background widens to the
            // printed text width plus 35 units.
            labRoomTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531055), ExitCountdown);
            labRoomTimeBg.width = (int)labRoomTime.printedSize.x + 35;
            labRoomTime.gameObject.SetActive(true);
        }
        else
            labRoomTime.gameObject.SetActive(false); 
    }

    
    void SetRoomTime()
    {
        // Decrements first, so a countdown of 1 reaches 0 on this tick, and negative results stop
        // here. In a room list, the label is updated; at 0 the label hides, the leave-copy-room
        // request is sent and the countdown stops. Outside a room list, the value still counts
        // down but nothing is shown or sent.
        ExitCountdown--;
        if (ExitCountdown < 0)
            return;
        if (curType == TopRightBtnType.Btn_Room)
        {
            _ShowCountDown();
            if (ExitCountdown <= 0)
            {
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>(new MSGC2S_LEAVECOPYROOM());
                bStartCountDown = false;
            }
        }
    }

    /// <summary>
    /// Request flag: the next FixedUpdate clears it, sets showKFA and turns the KF activity effect
    /// on.
    /// </summary>
    public static bool bShowKFA = false;

	void ShowKFAEffect()
	{
        // Decides whether the KF activity effect should spin. It is turned off unless the league
        // state is 3 and the player has trade league info. It is turned on if the fight-time entry
        // for the player's grade can join; failing that, the entry for the grade of the player's
        // union is checked. Missing data at any step turns it off, and if both entries exist but
        // neither can join, showKFA keeps its previous value.
        if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 3 //开服战斗期
            || UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }

        KFGHZFightTimeInfo tempInfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nGrade);
        if (tempInfo == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        else
        {
            if (tempInfo.CheckCanJoin())
            {
                showKFA = true;
                return;
            }
        }
        //匹配玩家的联盟信息，如果联盟满了，也显示
        TradeLeagueWarInfo Info = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nUnionID);
        if (Info == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        KFGHZFightTimeInfo LSInfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)Info.nGrade);
        if (LSInfo == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        else
        {
            if (LSInfo.CheckCanJoin())
            {
                showKFA = true;
                return;
            }
        }
    }

    /// <summary>
    /// These static effect flags outlive any single panel instance. Clicking each button clears its
    /// flag, and ShowSpecialEffect copies the flags onto the effect objects.
    /// </summary>
    static bool showFRSE = true;
    static bool showKFKHSE = true;
    static bool showSSE = true;
    static bool showKFA = true;
    GameObject objFirstRechargeSpecialEffect;
    GameObject objKaiFuKuangHuangSpecialEffect;
    GameObject objSeckillingSpecialEffect;
    GameObject objKFActiveEffect;

    void ShowSpecialEffect()
    {
        objFirstRechargeSpecialEffect.SetActive(showFRSE);
        objKaiFuKuangHuangSpecialEffect.SetActive(showKFKHSE);
        objSeckillingSpecialEffect.SetActive(showSSE);
        objKFActiveEffect.SetActive(showKFA);
    }

    public static void ClearSpecialEffectState()
    {
        // Resets three of the flags to shown; showKFA is driven by ShowKFAEffect and bShowKFA
        // instead.
        showFRSE = true;
        showKFKHSE = true;
        showSSE = true;
    }

    public void ShowSpecialRec()
    {
        SDKManager.OpenIosWeb(DataManager.GetShowSpecialRecURL());
    }

    public void CanUseNewPlayerGift()  // 新手有礼 废弃
    {
    }
    public static bool refreshRecActiveShow = false;
    private void SetSpecialBtnPos()
    {
        // Special buttons start at slot 8, the first cell of the second row, and are packed left
        // to right in a fixed order, skipping hidden ones. With haveSpecialPos false there is no
        // DefaultPos offset: slot 8 gives (0, -80) and slot 9 gives (-80, -80).
        int curIndex = 8;
        if (btnRecActive.activeSelf)
        {
            btnRecActive.transform.localPosition = GetFBtnPosition(curIndex, false);
            curIndex++;
        }
        if (btnLuckyDial.activeSelf)
        {
            btnLuckyDial.transform.localPosition = GetFBtnPosition(curIndex, false);
            curIndex++;
        }
        if (btnAwakeOcc.activeSelf)
        {
            btnAwakeOcc.transform.localPosition = GetFBtnPosition(curIndex, false);
            curIndex++;
        }
        if (btnSeckilling.activeSelf)
        {
            btnSeckilling.transform.localPosition = GetFBtnPosition(curIndex, false);
            curIndex++;
        }
    }

    int GetSpecialBtnShowNum()
    {
        // Counts the same four buttons that SetSpecialBtnPos places, so GetFBtnPosition can skip
        // the cells they occupy.
        int res = 0;
        if (btnRecActive.activeSelf)
        {
            res++;
        }
        if (btnLuckyDial.activeSelf)
        {
            res++;
        }
        if (btnAwakeOcc.activeSelf)
        {
            res++;
        }
        if (btnSeckilling.activeSelf)
        {
            res++;
        }

        return res;
    }

    private void ShowRecActive()
    {
        // Acts only while the button is hidden, so it never hides a shown button; after a change
        // it lays out both groups again.
        if (btnRecActive != null && !btnRecActive.activeSelf)
        {
            btnRecActive.SetActive(UIRecActives.HaveRecActive);
            SetSpecialBtnPos();
            SortFBtn();
        }
    }

    public void ShowRecAvtive() 
    {
        // Opens the recurring activities panel except in the listed cross-server scenes, where a
        // tip is shown instead.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_HMGJ
            || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1
            || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2
            || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
            return;
        }
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRecActives);
    }

    GameObject btnAwakeOcc;

    void UpdateOccStepBtn()
    {
        // If no awakening step is available, an open awakening UI is closed. The button then
        // follows the result, and both layouts are redone because a special button's visibility
        // may have changed.
        bool bShow = CheckHaveOccStep();
        if (!bShow)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAwakeSystem))
            {
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIAwakeSystem);
            }
        }

        btnAwakeOcc.gameObject.SetActive(bShow);
        SetSpecialBtnPos();
        SortFBtn();
    }

    bool CheckHaveOccStep()
    {
        // With no main player the result is false. A positive OccStageStep always gives true;
        // otherwise the player must be below the highest stage and meet the level limit of the
        // next stage. Example: stage 2, max 4, and stage 3 needs level 120; a level 118 player
        // gets false and a level 120 player gets true. Missing stage info also gives false.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep") > 0)
            return true;

        int nCurrStepCD = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage;
        if (nCurrStepCD == UnitySingleton<DataManager>.Instance.GetMaxAwakeStage())
            return false;

        OccstageupStageInfo stepInfo = UnitySingleton<DataManager>.Instance.GetAwakeStepInfo(nCurrStepCD + 1);
        if (stepInfo == null)
            return false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < stepInfo.LevelLimit)
            return false;
        return true;
    }
    //幸运转盘
    GameObject btnLuckyDial;
    private void UpdatebtnLuckyDial()
    {
        // Shown while the lucky-dial activity value is above 0; the layouts are redone because
        // this is a special button.
        btnLuckyDial.gameObject.SetActive(UIQmKamPo.HaveThisActive > 0);
        SetSpecialBtnPos();
        SortFBtn();
    }
    //开服狂欢
    public void UpdateBeginObj()
    {
    }

    public void UpdateBeginActiveObj()
    {
        // Begin-activity visibility changes the base row and DefaultPos, so the full layout and
        // the sort both run.
        SetAllBtnPos();
        SortFBtn();
    }

    public bool CheckHaveBeginActive()
    {
        return UIBeginActive.CheckBeginActive;
    }

    //限时抢购
    public bool CheckHaveUISeckilling()
    {
        // CheckHaveActive refreshes bHaveActive, so it must run before the flag is read.
        UISeckilling.CheckHaveActive();
        return UISeckilling.bHaveActive;
    }

    private void UpdatebtnSeckilling()
    {
        btnSeckilling.SetActive(CheckHaveUISeckilling());
        SetSpecialBtnPos();
        SortFBtn();
    }
    
    void FixedUpdate()
    {
        #region MyRegion
        // The first block acts about once per second: useTime drops by Time.deltaTime, and once it
        // falls below 0.01 it is reset to 1 and the timers tick. The code after the region runs
        // every tick and consumes the one-shot flags, clearing each before calling its handler, so
        // a handler that sets its flag again queues one more run.
        useTime -= Time.deltaTime;
        if (useTime < 0.01f)
        {
            useTime = 1.0f;
            if (bHaveNPGift)
            {
                ShowLab_CountDown();
            }

            if (bStartCountDown)
            {
                SetRoomTime();
            }
            //跨服合作刷新时间
            if (showKFQYTime)
            {
                kfqyLifeTime--;
                // Counts down each second and re-reads the real end time whenever the value hits a
                // multiple of 300; for example, going from 601 to 600 triggers a refresh. At 0 the
                // check holds on every tick, so the value is re-read every second.
                if (kfqyLifeTime % 300 == 0)//300秒重新获取一次
                {
                    kfqyLifeTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(UnitySingleton<DataManager>.Instance.KFQY_ActiveID());
                }
                KFQY_TimeLabel.text = MySingleton<Helper>.Instance.SetLastTimeShow(kfqyLifeTime, 2);
            }
            //跨服合作问答定时
            if (kfqy_QATimerRun)
            {
                // The question timer counts whole seconds; reaching 0 stops it and asks UIKFQA to
                // clear.
                kfqy_QATimer--;
                if (kfqy_QATimer == 0)
                {
                    kfqy_QATimerRun = false;
                    UIKFQA.NeedClear = true;
                }
            }
        }
        #endregion
        if (refreshRecActiveShow)
        {
            refreshRecActiveShow = false;
            ShowRecActive();
        }
        if (up_red_tip)
        {
            up_red_tip = false;
            UpdateRedTip();
        }
        if (up_occ_step)
        {
            up_occ_step = false;
            UpdateOccStepBtn();
        }
        if (up_LuckyDial)
        {
            up_LuckyDial = false;
            UpdatebtnLuckyDial();
        }
        if (up_Seckilling)
        {
            up_Seckilling = false;
            UpdatebtnSeckilling();
        }
        if (UpdateScSwBtnIndex != 0)
        {
            // Refreshes one SCSW button with its flash. The pending number is cleared even when
            // the map is not 403.
            if (SceneManager.CurMapID == 403)
                UpdateScSwBtnState(UpdateScSwBtnIndex, 1);
            UpdateScSwBtnIndex = 0;
        }
        if (InitScSwBtnIndex)
        {
            InitScSwBtnIndex = false;
            if (SceneManager.CurMapID == 403)
            {
                // Refreshes ids 1 to 3 without the flash.
                for (int i = 1; i < 4; i++)
                    UpdateScSwBtnState(i);
                ScswBtnList.SetActive (true);
            }
        }
        if (bDropDes)
        {
            bDropDes = false;
            showDropDes();
        }
        if (bShowKFA)
        {
            bShowKFA = false;
            showKFA = true;
            objKFActiveEffect.SetActive(showKFA);
        }
    }

    public void ShowLab_CountDown()
    {
        // At or below 0.01 the gift is ready: the effect and red dot show and a fixed string
        // replaces the timer. Above that, the remaining time is formatted into the label.
        effect.SetActive(UIManager.TimeForNPG <= 0.01f ? true : false);
        NPGRed.SetActive(UIManager.TimeForNPG <= 0.01f ? true : false);
        Lab_CountDown.text = UIManager.TimeForNPG > 0.01f ? MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG) : UnitySingleton<DataManager>.Instance.GetString(190700);
    }
    //跨服墟域房间按键
    private void SetKFQYBtn(TopRightBtnType type)
    {
        // Hides the KFQY group for every type and shows it only in a room of the MSERVER_ANSWER
        // scene. There it starts the timer from the activity's end time, and FixedUpdate ticks it
        // from then on.
        KFQYRoomBtnList.SetActive(false);
        if (type == TopRightBtnType.Btn_Room && SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
        {
            KFQYRoomBtnList.SetActive(true);
            showKFQYTime = true;
            kfqyLifeTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(UnitySingleton<DataManager>.Instance.KFQY_ActiveID());
            KFQY_TimeLabel.text = MySingleton<Helper>.Instance.SetLastTimeShow(kfqyLifeTime, 2);
        }
    }

    public static void KFQY_QuestionTimer(uint durationTime)
    {
        // Starts the question countdown at durationTime seconds; FixedUpdate decrements it once
        // per second.
        kfqy_QATimer = durationTime;
        kfqy_QATimerRun = true;
    }

    private void SetMeleeBtn(TopRightBtnType type)
    {
        // Resets to the melee group hidden and the normal leave button shown, then adjusts room
        // lists by melee stage. MELEE1 shows the melee group with its own leave button, and MELEE3
        // shows it with the wait area instead. MELEE2 hides the normal leave button, while the
        // melee group stays hidden with both of its children switched off.
        btnMelee.SetActive(false);
        btnLeaveRoomScene.SetActive(true);
        if (type == TopRightBtnType.Btn_Room)
        {
            if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1)
            {
                btnMelee.SetActive(true);
                btnLeaveRoomScene.SetActive(false);
                btnMelee.transform.FindChild("MeleeWaitArea").gameObject.SetActive(false);
                btnMelee.transform.FindChild("Btn_leave").gameObject.SetActive(true);
            }
            else if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2)
            {
                btnLeaveRoomScene.SetActive(false);
                btnMelee.transform.FindChild("MeleeWaitArea").gameObject.SetActive(false);
                btnMelee.transform.FindChild("Btn_leave").gameObject.SetActive(false);
            }
            else if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
            {
                btnMelee.SetActive(true);
                btnLeaveRoomScene.SetActive(false);
                btnMelee.transform.FindChild("MeleeWaitArea").gameObject.SetActive(true);
                btnMelee.transform.FindChild("Btn_leave").gameObject.SetActive(false);
            }
        }
    }
}
