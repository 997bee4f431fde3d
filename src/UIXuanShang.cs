/*
 * Runs the daily bounty quest window. Quest details arrive as server messages through the static
 * Open and SetData methods and are kept in static fields, so they outlive any single window
 * instance. Static methods never touch widgets directly: they only raise static flags, and
 * FixedUpdate applies those flags to the UI on the window's next physics step. Button handlers
 * send network messages, often after a cost check and a confirmation dialog that can be suppressed
 * per action. Three one-second countdowns, also driven by FixedUpdate, fire a find-way, a reward
 * claim or a goods-panel close when they reach zero.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

public class UIXuanShang : UIWindow

{

	/// <summary>
	/// Local-setting keys for the refresh, full-star and finish-now confirmations. A stored value
	/// below 0 shows the dialog. Ticking the dialog's checkbox stores 1, and after that the request
	/// is sent without asking.
	/// </summary>
	const string Key_R = "xs_r";

	const string Key_Fu = "xs_fU";

	const string Key_Fi = "xs_fi";



	/// <summary>
	/// Player int-data keys: the first holds today's finished bounty count, and any value above 0
	/// in the second counts as the random bounty being done.
	/// </summary>
	public const string DAY_Key_Finish = "RewardQ_Day";

	public const string DAY_Key_FinishRandom = "RewardT_Day";

	/// <summary>
	/// At this star level or above, both refresh and full-star show a tip and send nothing.
	/// </summary>
	const int MAX_STAR = 5;



	/// <summary>
	/// A quest ID of 0 means there is no current quest. UpdateData then shows the g1 view, and Hide
	/// and MyAutoHide reset the ID to 0.
	/// </summary>
	static int nGroupID = 0;

	static int nQuestID = 0;

	static bool isFinished = false;



	static int nNameID = 0;//标题

	static int nDistID = 0;//距离

	static int nIconID = 0;//怪物icon

	static int nDescID = 0;//描述

	static int nStarLv = 0;

	static ulong curExp = 0;

	static ulong maxExp = 0;

	static ulong curGold = 0;



	static int nFreeFresh = 0;//免费刷新次数

	static int nPayFreshType = 0;//付费刷新类型

	static int nPayFreshCost = 0;//付费刷新数量



	static int nQfinshType = 0;//直接完成类型

	static int nQfinshCost = 0;//直接完成费用



	static int nQFullStarType = 0;//一键满星类型

	static int nQFullStarCost = 0;//一键满星费用



	/// <summary>
	/// Set when a refresh reply arrives, so FixedUpdate redraws only the stars, experience and
	/// refresh cost.
	/// </summary>
	static bool bUpdateStar = false;//是否更新星级



	bool bInit = false;



	UILabel lab1;//怪物名字

	UILabel lab2;//悬赏次数

	UILabel lab3;

	UILabel lab4;

	UILabel lab5;

	UILabel labDesc;//描述

	UILabel labRefresh;//刷新按钮

	UILabel labFull;//满星按钮



	UISprite sp_full;//满星icon

	UISprite sp_refresh;//刷新icon

	UISprite sp_finish;//直接完成icon



	UILabel labFinish;//直接完成按钮



	UILabel labFeixie;//传送按钮



	GameObject vipIcon;



	GameObject UIBox;

	GameObject UIGoods;

	GameObject chest_epic;

	UISprite spStar;

	UISprite spLevel;

	GameObject btnFinished;//开始按钮

	GameObject btnGet;//领取按钮

	GameObject btnClose;//关闭按钮

	GameObject g0;

	GameObject g1;



	UILabel lab_coupon;



	UILabel labFindWay;

	GameObject objFindTip;

	UILabel labGetBtn;



	GameObject objAutoGou;//自动协灵勾选

	UISprite sp_Auto;//自动协灵icon

	UILabel lab_Auto;//自动协灵数量



	UILabel labGoodsHide;



	/// <summary>
	/// Set by TryOpen when all daily bounties are done but the random one is not. FixedUpdate then
	/// switches to the g1 view without its close button.
	/// </summary>
	static bool bRandomData = false;



	/// <summary>
	/// Public and static so other code can trigger the chest sequence. FixedUpdate clears it and
	/// calls OpenChuanSongMen.
	/// </summary>
	static public bool bePlayEffect = false;


	/// <summary>
	/// Shown as the amount on the reward item in ShowGoods, and reset to 0 in Hide.
	/// </summary>
	static public int GoldNum = 0;

    /// <summary>
    /// Daily bounty limit. It is compared against the finished count to decide which view to show
    /// and to compute the grade.
    /// </summary>
    static int MaxXuShangNum = 20;//最大悬赏数

	// Use this for initialization

	void InitComponent()

	{

		// Looks the children up once per instance. Every path must exist, or the chained call
		// throws.
		if (bInit)

			return;

		bInit = true;



		lab1 = transform.FindChild("g0/lab1").GetComponent<UILabel>();

		lab2 = transform.FindChild("g0/lab2").GetComponent<UILabel>();

		lab3 = transform.FindChild("g0/lab3").GetComponent<UILabel>();

		lab4 = transform.FindChild("g0/lab4").GetComponent<UILabel>();

		lab5 = transform.FindChild("g0/lab5").GetComponent<UILabel>();

		labDesc = transform.FindChild("g0/labDesc").GetComponent<UILabel>();



		labRefresh = transform.FindChild("g0/labRefresh").GetComponent<UILabel>();

		labFull = transform.FindChild("g0/labFull").GetComponent<UILabel>();

		labFeixie = transform.FindChild("g0/btnTransfer/Label_feixie").GetComponent<UILabel>();

		vipIcon = transform.FindChild("g0/btnTransfer/VipIcon").gameObject;

		labFinish = transform.FindChild("g0/btnFinish/labFinish").GetComponent<UILabel>();

		btnFinished = transform.FindChild("g0/btnFinish").gameObject;

		btnGet = transform.FindChild("g0/btnGet").gameObject;

		labGetBtn = transform.FindChild("g0/btnGet/lab").GetComponent<UILabel>();

		spStar = transform.FindChild("g0/spStar").GetComponent<UISprite>();

		spLevel = transform.FindChild("g0/spLevel").GetComponent<UISprite>();



		sp_refresh = transform.FindChild("g0/sp_refresh").GetComponent<UISprite>();

		sp_full = transform.FindChild("g0/sp_full").GetComponent<UISprite>();

		sp_finish = transform.FindChild("g0/btnFinish/sp_finish").GetComponent<UISprite>();



		g0 = transform.FindChild("g0").gameObject;

		g1 = transform.FindChild("g1").gameObject;

		btnClose = transform.FindChild("Btn_Close").gameObject;



		UIBox = transform.FindChild("UIBox").gameObject;

		UIGoods = transform.FindChild("UIGoods").gameObject;

		chest_epic = transform.FindChild("chest_epic").gameObject;



        lab_coupon = transform.FindChild("g0/_bg_coupon/lab_coupon").GetComponent<UILabel>();



        labFindWay = transform.FindChild("g0/btnMove/lab").GetComponent<UILabel>();

		objFindTip = transform.FindChild("g0/btnMove/lab1").gameObject;

		objAutoGou = transform.FindChild("g0/btnAutoStart/Gou").gameObject;

		lab_Auto = transform.FindChild("g0/btnAutoStart/labFull").GetComponent<UILabel>();

        labGoodsHide = UIGoods.transform.FindChild("Btn_CloseUI/Lab").GetComponent<UILabel>();

	}



	/// <summary>
	/// Waits 0.1 s before hiding the chest box and moving the chest under it at a fixed local
	/// position. UpdateData and InitUI both start it, so it can run more than once.
	/// </summary>
	IEnumerator InitEffect()

	{

		yield return new WaitForSeconds(0.1f);

		UIBox.SetActive(false);

		chest_epic.transform.parent = UIBox.transform;

		chest_epic.transform.localPosition = new Vector3(0, -120, -502);

        

	}

    #region public

    /// <summary>
    /// Gives the 1-based number of the current bounty: 3 finished bounties show as bounty 4.
    /// </summary>
    public static int GetCount()
    {
        return GetFinishCount() + 1;

    }

    /// <summary>

    /// 获取悬赏完成数

    /// </summary>

    /// <returns></returns>

    public static int GetFinishCount()
    {
        // Returns 0 when there is no main player yet, so static callers can run before login
        // finishes.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return 0;

        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(DAY_Key_Finish);

    }

    /// <summary>
    /// Unlike GetFinishCount, this reads the main player without a null check.
    /// </summary>
    public static bool GetFinishRandom()
    {
        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(DAY_Key_FinishRandom) > 0;
    }

    /// <summary>

    /// 尝试打开面板

    /// </summary>
    public static bool TryOpen()
    {

        // Because of the short-circuit &&, GetFinishRandom is evaluated only when the count has
        // already reached the limit, and GetFinishCount can reach it only when a main player
        // exists. Returns false only when every bounty, including the random one, is done.
        // Otherwise it raises the update flag and returns true.
        if (GetFinishCount() >= MaxXuShangNum && GetFinishRandom())//完成全部随机数

        {

            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160068));

            return false;

        }

        else if (GetFinishCount() >= MaxXuShangNum && !GetFinishRandom())//完成全部，但是没有完成随机

        {

            bRandomData = true;

        }

        bUpdateData = true;

        return true;

    }

    public static void NewData()

    {

        // Only raises the flag. FixedUpdate then sends the quest-detail query, so the request
        // leaves only while this window's FixedUpdate is running.
        bSendQuest = true;

    }



    /// <summary>
    /// Copies the pending auto-claim wish into AutoLJState, so the next UpdateData starts the claim
    /// countdown now that the quest can be handed in.
    /// </summary>
    public static void Finished()

    {

        isFinished = true;

        bUpdateData = true;

		AutoLJState = bAutoLJState;

        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIXuanShang);

    }

    #endregion

    public static void Open(MSGS2C_QUERYREWARDQUESTDETAIL msg)

    {

        if(msg!=null)

        {

            nGroupID = msg.nGroupID;

            nQuestID = msg.nQuestID;

            nNameID = msg.nMonsterID;

            // The distance ID is not in the message and is always cleared here.
            nDistID = 0;

            nIconID = msg.nIconID;

            nDescID = msg.nDescID;

            nStarLv = msg.nStarLv;

            curExp = msg.nRewardExp;

            maxExp = msg.nFullRewardExp;

            curGold = msg.nRewardGold;

            nFreeFresh = msg.nFreeFresh;

            nPayFreshType = msg.nPayFreshType;

            nPayFreshCost = msg.nPayFreshCost;

            nQfinshType = msg.nQfinshType;

            nQfinshCost = msg.nQfinshCost;

            nQFullStarType = msg.nQFullStarType;

            nQFullStarCost = msg.nQFullStarCost;

            // The quest counts as finished only when QuestManager reports it ready to hand in.
            // That flag decides between the finish button and the claim button.
            isFinished = (UnitySingleton<QuestManager>.Instance.GetQuestState(nQuestID, nGroupID) == EQuestState.QUEST_STATE_CANDILIVER);

            

            bUpdateData = true;



            UnitySingleton<UIManager>.Instance.RealOpen(UI_ID_NAME.UIXuanShang);

            

        }

    }



    /// <summary>
    /// A refresh reply changes only the stars, current reward experience and refresh costs. The
    /// rest of the quest data stays as Open set it.
    /// </summary>
    public static void SetData(MSGS2C_REFRESHSTARREWARDQUEST msg)

    {

        if (msg != null)

        {

            nStarLv = msg.nStarLv;

            curExp = msg.nRewardExp;

            nFreeFresh = msg.nFreeFresh;

            nPayFreshType = msg.nPayFreshType;

            nPayFreshCost = msg.nPayFreshCost;

            bUpdateStar = true;

        }

    }



    void UpdateStar()

    {

        // The star sprite's width is 35 per star, so 3 stars make it 105 by 33.
        spStar.SetDimensions(nStarLv * 35, 33);

		lab3.text = Helper.GetNumShowString(curExp, 1);

		// While free refreshes remain, the label shows the formatted free count and the currency
		// icon is left unchanged. Otherwise it shows the paid cost and that currency's icon.
		if (nFreeFresh > 0)

		{

			labRefresh.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160063), nFreeFresh);

		}

		else

		{

			labRefresh.text = nPayFreshCost.ToString();

			sp_refresh.spriteName = GameCurrency.GetCurrencyIcon(nPayFreshType);

		}

        

    }



    #region 事件点击

    //外部调用直接关闭面板并重置自动逻辑
    public void MyAutoHide()
    {

        // Clears the quest IDs and the finished flag before Hide (which clears them again), and
        // also drops the window's reopen data.
        nGroupID = 0;

        nQuestID = 0;

        isFinished = false;

        ClearReOpenInfo();
        Hide();
    }

    //外部调用直接关闭面板并重置自动逻辑
    public void _OnClose()
    {
        Hide();

    }
    //点击隐藏传送门
    public void GoodsHide()
    {
        // Moves the player to the recommended position through FindRole, then closes the window.
        // The goods countdown calls this too when it reaches zero.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(UnitySingleton<DataManager>.Instance.GetPlayerCurrRecommendPos(), true);//寻找玩家所在范围
        Hide();
    }

    /// <summary>
    /// Countdown for the goods panel: OpenChuanSongMen starts it at 33 seconds, and FixedUpdate
    /// takes one off each second.
    /// </summary>
    bool bTimeGoGH = false;//系统第倒计时开始时间
    int ClickTimeGH = 0; //系统领取倒计时开始计时
    float useTimeGH = 1f;
    void _ShowGHAutoTime() //显示倒计时
    {
        if (ClickTimeGH <= 0)
        {
            labGoodsHide.text = UnitySingleton<DataManager>.Instance.GetString(100057);            
            bTimeGoGH = false;
            GoodsHide();
        }
        else
        {
            labGoodsHide.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531276), ClickTimeGH);
        }
    }

	IEnumerator SendLJGoods()

	{
        yield return new WaitForSeconds(1);
        _GetRandom();
    }



	/// <summary>
	/// Stops both auto countdowns before anything else, so a manual refresh always cancels pending
	/// automatic actions.
	/// </summary>
	public void _RefreshFree()

	{

		//2.可以免费刷新：先普通刷新

		//3.可以付费刷新：检测消耗

		//4.不可以刷新：

		//4.1. 满星提示

		//4.2. 材料不足提示

		_CancelAllAuto();



		// Refresh order: free refresh first. Then currency type 53 when its cost is above the
		// player's coupons, then any cost in currency type 51. Then a confirmation unless it is
		// suppressed, otherwise a direct send. Type 53 with enough coupons, for example a cost of
		// 20 against 50, skips its branch and reaches the confirmation check.
		if (nStarLv >= MAX_STAR)//5星最高提示

		{

			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160066));//满星提示

			return;

		}



		if (nFreeFresh > 0)//免费刷新

		{

			SendRefresh(0);

		}

		else if (nPayFreshType == 53 && nPayFreshCost > (long)GameCurrency.Coupons)//代金券

		{

			// The tip helpers receive TrySendRefresh0 as their callback, so an accepted tip still
			// sends an ordinary refresh.
			UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(nPayFreshCost,

			160104, KeyType.Xuanshang_Refresh, TrySendRefresh0);

		}

        else if (nPayFreshType == 51)//金币

        {

            UnitySingleton<UIManager>.Instance.TryGoodsTip_Gold(nPayFreshCost,

           160104, KeyType.Xuanshang_Refresh, TrySendRefresh0);

        }

        else if (LocalSetting.GetOnlineSetting(Key_R) < 0)

		{

			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,

				string.Format(UnitySingleton<DataManager>.Instance.GetString(160065), GameCurrency.GetCurrencyName(nPayFreshType), nPayFreshCost),

				MessageDisposType.Xuanshang_Refresh, OnMessageTip, null);

		}

		else

		{

			SendRefresh(0);

		}

	}



	void TrySendRefresh1()

	{

		SendRefresh(1);

	}



	void TrySendRefresh0()

	{

		SendRefresh(0);

	}



	/// <summary>
	/// The type is sent as-is. Ordinary refreshes use 0, and the full-star paths use 1.
	/// </summary>
	void SendRefresh(int type)

	{

		MSGC2S_REFRESHSTARREWARDQUEST msg = new MSGC2S_REFRESHSTARREWARDQUEST();

		msg.nType = type;

		UnitySingleton<NetManager>.Instance.SendMsg(msg);

	}



	/// <summary>
	/// Only the OK button acts. With the checkbox ticked, the matching key is stored as 1 so the
	/// dialog is skipped next time.
	/// </summary>
	void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)

	{

		switch (messageType)

		{

			case MessageDisposType.Xuanshang_Refresh:

				if (Event == EBtnType.OK)

				{

					if (bCheck)

						LocalSetting.SetOnlineSetting(Key_R, 1);



					SendRefresh(0);

				}

				break;

			case MessageDisposType.Xuanshang_Full:

				if (Event == EBtnType.OK)

				{

					if (bCheck)

						LocalSetting.SetOnlineSetting(Key_Fu, 1);



					SendRefresh(1);

				}

				break;

			case MessageDisposType.Xuanshang_Finish:

				if (Event == EBtnType.OK)

				{

					if (bCheck)

						LocalSetting.SetOnlineSetting(Key_Fi, 1);



					SendFinishNow();

				}

				break;

		}

	}

    public void _FullStar()

	{

		//满星文本提示

		//满星手动刷新

        _CancelAllAuto();

        if (nStarLv >= MAX_STAR)//5星提示

		{

			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160066));//满星提示

			return;

		}



		// Each currency is compared with the cost on its own, not combined: 30 gems and 30 coupons
		// against a cost of 50 fail both tests and show the shortage tip.
		if ((long)GameCurrency.Gem >= nQFullStarCost
            || (long)GameCurrency.Coupons >= nQFullStarCost)//充足

		{

			if (LocalSetting.GetOnlineSetting(Key_Fu) < 0)

			{

				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,

					string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), nQFullStarCost),

					MessageDisposType.Xuanshang_Full, OnMessageTip, null);

			}

			else

			{

				SendRefresh(1);

			}

		}

		else

		{

			// Currency index 52 is passed to the shortage tip whatever nQFullStarType is.
			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52), 0, null);//货币不足

		}



	}

    /// <summary>
    /// 立即完成

    /// </summary>

    public void _FinishNow()
    {

        // Same flow as _FullStar, but with the finish cost and key and no star check. It ends in
        // SendFinishNow.
        _CancelAllAuto();
        if ((long)GameCurrency.Gem >= nQfinshCost
            || (long)GameCurrency.Coupons >= nQfinshCost)//够钱

        {

			if (LocalSetting.GetOnlineSetting(Key_Fi) < 0)

			{

				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,

					string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), nQfinshCost),

					MessageDisposType.Xuanshang_Finish, OnMessageTip, null);

			}

			else

			{

				SendFinishNow();

			}

        }

		else

		{

			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52), 0, null);//货币不足

		}

    }



    /// <summary>

    /// 领取

    /// </summary>

    public void _Get()

    {

		// Sends the claim and turns on both auto flags. The next UpdateData starts the find-way
		// countdown, and a later Finished call starts the claim countdown again.
		_CancelAllAuto();

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ACHIEVEREWARDQUEST>();



		AutoState = true;

		bAutoLJState = true;

    }



    public void _GetRandom()

    {

        // Sets only the static flag. FixedUpdate starts the chest animation.
        bePlayEffect = true;

    }



    public void SendFinishNow()

    {

        // Turning AutoState on makes the next UpdateData start the find-way countdown for the
        // following bounty.
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QSHELLOUTREWARDQUEST>();



		AutoState = true;

    }



    /// <summary>

    /// 找到完成悬赏任务的npc

    /// </summary>

    public void _FindWay()

    {

		_CancelAllAuto();



		// A quest that is already finished cannot be travelled to, so this shows a tip and leaves
		// the window open.
		if (isFinished)

		{

			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(801324));

			return;

		}



		

		int ticket = 0;

		QuestManager.QuestFindWay(nGroupID, nQuestID, ref ticket, EQuestState.NULL, null);



		// Remembered so that Finished starts the claim countdown once the quest is done.
		// MyAutoHide then closes the window.
		bAutoLJState = true;//协灵自动领取

		MyAutoHide();



    }



	public void _TransferTo()

	{

		_CancelAllAuto();



		if (isFinished)

		{

			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(801324));

			return;

		}



		// Same flow as _FindWay, but the quest is reached by transfer instead of by path-finding.
		TransferManager.Transfer_Quest(nGroupID, nQuestID, 1);



		bAutoLJState = true;



		MyAutoHide();

	}

    void OpenChuanSongMen()
    {
        UnitySingleton<SoundManager>.Instance.PlaySound((int)PublicEnum.AudioSoundID.Open_Reward, false);

        UIBox.SetActive(true);
        // Turning the chest off and on again makes its OnEnable run again each time the sequence
        // is played.
        chest_epic.SetActive(false);
        chest_epic.SetActive(true);
        UnitySingleton<App>.Instance.StartCoroutine(ShowGoods());
        // The 33-second goods countdown starts with the chest. When it reaches zero, GoodsHide
        // runs.
        ClickTimeGH = 33; //系统领取倒计时开始计时
        _ShowGHAutoTime();
        useTimeGH = 1.0f;
        bTimeGoGH = true;
    }



    /// <summary>
    /// Runs on the App singleton, so the 3-second wait finishes even if this window is deactivated
    /// first. It then replaces the chest box with reward item 2 and the GoldNum amount.
    /// </summary>
    IEnumerator ShowGoods()

	{

		yield return new WaitForSeconds(3);

		UIBox.SetActive(false);



		UIGoods.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(QuestManager.GetRewardIndex(2)), GoldNum, false);

		UIGoods.SetActive(true);



	}

    #endregion



	#region 自动接取逻辑



	/// <summary>
	/// Find-way (XL) and claim (LJ) countdowns: the bool enables the tick, the int counts whole
	/// seconds left, and the float is the time left in the current second.
	/// </summary>
	bool bTimeGoXL = false;

	int ClickTimeXL = 0;

	float useTimeXL = 1f;

	bool bTimeGoLJ = false;

	int ClickTimeLJ = 0;

	float useTimeLJ = 1f;

    //自动找怪
	void _ShowXLAutoTime()
	{
		// At zero the label is reset and the timer stopped before _FindWay runs. _FindWay cancels
		// all countdowns again and hides the window.
		if (ClickTimeXL <= 0)
		{
			labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);
			objFindTip.SetActive(false);
			bTimeGoXL = false;
			_FindWay();
		}
		else
		{
			labFindWay.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530534), ClickTimeXL);
			objFindTip.SetActive(true);
		}
	}
    //自动领取
	void _ShowLJAutoTime()
	{
		// At zero this calls _Get, whose _CancelAllAuto also resets this label.
		if (ClickTimeLJ <= 0)
		{
			labGetBtn.text = UnitySingleton<DataManager>.Instance.GetString(150228);
			bTimeGoLJ = false;
			_Get();
		}
		else
		{
			labGetBtn.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530535), ClickTimeLJ);
		}
	}



	void StartXLAuto()//现在不用点击找怪按钮，立即找
	{
		// Five seconds: the first label shows 5, and _FindWay runs on the fifth one-second tick.
		ClickTimeXL = 5;
		_ShowXLAutoTime();
		useTimeXL = 1f;
		bTimeGoXL = true;
	}

	void CancelXLAuto()
	{
		bTimeGoXL = false;

		labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);
		objFindTip.SetActive(false);
	}



	void StartLJAuto()

	{

		ClickTimeLJ = 5;

		_ShowLJAutoTime();

		useTimeLJ = 1f;

		bTimeGoLJ = true;

	}

	void CancelLJAuto()

	{

		bTimeGoLJ = false;

		labGetBtn.text = UnitySingleton<DataManager>.Instance.GetString(150228);

	}



	/// <summary>
	/// Public and kept apart from AutoLJState: it stays set across Hide and is copied into
	/// AutoLJState only by Finished.
	/// </summary>
	public static bool bAutoLJState = false;



	/// <summary>
	/// Clears both private auto flags but not bAutoLJState, so a pending auto-claim wish survives
	/// Hide.
	/// </summary>
	public static void InitAutoState()

	{

		AutoState = false;

		AutoLJState = false;

	}

	/// <summary>
	/// Cancels only the find-way and claim countdowns. The goods countdown keeps running.
	/// </summary>
	void _CancelAllAuto()

	{

		CancelXLAuto();

		CancelLJAuto();

	}



	/// <summary>
	/// AutoState makes UpdateData start the find-way countdown. AutoLJState makes it start the
	/// claim countdown when the quest is finished.
	/// </summary>
	static bool AutoState = false;
    static bool AutoLJState = false;



	/// <summary>
	/// Auto-upgrade state: value 1 shows the tick. The bool asks FixedUpdate to redraw the tick
	/// once.
	/// </summary>
	public static int AutoStateValue = 0;

	public static bool bAutoStateValue = false;

	public void _SendAutoStateValue()

	{

		MSGC2S_AUTO_UPDATE_STAR msg = new MSGC2S_AUTO_UPDATE_STAR();



		//1是开启,0是关闭

		if (AutoStateValue == 0)

		{

			// The request asks for the opposite of the current state: 0 asks for 1, and any other
			// value asks for 0.
			msg.nState = 1;

		}

		else

		{

			msg.nState = 0;

		}



		UnitySingleton<NetManager>.Instance.SendMsg(msg);

	}

    #endregion



    /// <summary>
    /// Static flags set from anywhere are applied here, only while the window's FixedUpdate is
    /// running. Until then they stay set.
    /// </summary>
    void FixedUpdate()

    {

		if (bAutoStateValue)

		{

			objAutoGou.SetActive(AutoStateValue == 1);

			bAutoStateValue = false;

		}



		if (bTimeGoXL)

		{

			// In FixedUpdate, Time.deltaTime returns the fixed step. The 0.01 margin ends each
			// second once at most 0.01 s is left, after which the field goes back to a full
			// second.
			useTimeXL -= Time.deltaTime;

			if (useTimeXL <= 0.01f)

			{

				ClickTimeXL--;

				useTimeXL = 1f;

				_ShowXLAutoTime();

			}

		}



		if (bTimeGoLJ)

		{

			useTimeLJ -= Time.deltaTime;

			if (useTimeLJ <= 0.01f)

			{

				ClickTimeLJ--;

				useTimeLJ = 1f;

				_ShowLJAutoTime();

			}

		}

        if (bTimeGoGH)
        {
            useTimeGH -= Time.deltaTime;
            if (useTimeGH <= 0.01f)
            {
                ClickTimeGH--;
                useTimeGH = 1f;
                _ShowGHAutoTime();
            }
        }

        // UpdateData runs before UpdateStar in the same step, and UpdateData redraws the stars
        // itself. A star flag raised together with it only repeats that work.
        if (bUpdateData)

        {

            bUpdateData = false;

            UpdateData();

        }



        if (bSendQuest)

        {

            bSendQuest = false;

            SendQuest();

        }



        if (bUpdateStar)

        {

            bUpdateStar = false;

            UpdateStar();

        }



        if (updateCurrency)

        {

            updateCurrency = false;

            ShowMyCurrency();

        }



        // Turns on the g1 view and hides the close button, as UpdateData does when the limit is
        // reached.
        if (bRandomData)

        {

            bRandomData = false;



            InitComponent();

            StartCoroutine(InitEffect());



            g0.SetActive(false);

            g1.SetActive(true);

            btnClose.SetActive(false);



        }



        if (bePlayEffect)

        {

            bePlayEffect = false;

            OpenChuanSongMen();

        }

        


    }



    #region  UI刷新

    static bool bUpdateData = false;

    static bool updateCurrency = false;

    static bool bSendQuest = false;



    /// <summary>
    /// Requests a redraw only when the finished count equals the limit exactly, for example 20 of
    /// 20.
    /// </summary>
    public static void SetDataUpdate()

    {

        if (GetFinishCount() == MaxXuShangNum)

        {

            bUpdateData = true;

        }



    }



    public static void SetUpdateCurrency()

    {

        updateCurrency = true;

    }



    void ShowMyCurrency()

    {

        if (lab_coupon != null)

        {

            // The null test covers calls made before InitComponent has run. The label shows the
            // Gem amount.
            lab_coupon.text = Helper.GetNumShowString(GameCurrency.Gem, 0);

        }

    }



    void UpdateData()

    {

        InitComponent();

        StartCoroutine(InitEffect());





		// The g1 view is shown when the daily limit is reached or no quest is loaded. Otherwise g0
		// is filled with the current quest.
		if (GetFinishCount() >= MaxXuShangNum || nQuestID == 0)

        {

            g0.SetActive(false);

            g1.SetActive(true);

            btnClose.SetActive(false);

        }

        else

        {

            g0.SetActive(true);

            g1.SetActive(false);

            btnClose.SetActive(true);

            lab1.text = UnitySingleton<DataManager>.Instance.GetString(nNameID);

            lab2.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160064),

            GetCount(), MaxXuShangNum);



            lab4.text = Helper.GetNumShowString(maxExp, 1);

            lab5.text = Helper.GetNumShowString(curGold, 1);

            labDesc.text = UnitySingleton<DataManager>.Instance.GetString(nDescID);



			labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);

			labGetBtn.text = UnitySingleton<DataManager>.Instance.GetString(150228);

			objFindTip.SetActive(false);



            // The grade depends on the 1-based bounty number: 20 gives S, 8 to 19 give A, and 1 to
            // 7 keep B.
            EScore grade = EScore.B;

            if (GetCount() == UIXuanShang.MaxXuShangNum)//最后一个

            {

                grade = EScore.S;

            }

            else if (GetCount() > 7)

            {

                grade = EScore.A;

            }



            spLevel.spriteName = Helper.GetScoreIcon(grade);



            // A finished quest shows the claim button and hides the finish button and the cost
            // background.
            btnFinished.SetActive(!isFinished);

            btnGet.SetActive(isFinished);



            GameObject goCouple = transform.FindChild("g0/_bg_coupon").gameObject;

            goCouple.SetActive(!isFinished);



            labFinish.text = nQfinshCost.ToString();//直接完成金额

            labFull.text = nQFullStarCost.ToString();//一键满星金额

            lab_Auto.text = nQFullStarCost.ToString();//协灵自动改名金额



            // If the VIP count at index 101 is positive, the transfer label is blank and the VIP
            // icon is shown. Otherwise the label shows how many transfer items the player owns.
            labFeixie.text = MyVip.GetVipCountByIndex(101) > 0 ? string.Empty

                : UnitySingleton<PlayerManager>.Instance.MainPlayer
				.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();//飞行器文本   



            vipIcon.SetActive(MyVip.GetVipCountByIndex(101) > 0);



			sp_full.spriteName = GameCurrency.GetCurrencyIcon(nQFullStarType);

			sp_finish.spriteName = GameCurrency.GetCurrencyIcon(nQfinshType);





			UpdateStar();



			// Starts the auto countdowns after the labels above are reset, so each countdown's
			// first label is not overwritten.
			if (isFinished && AutoLJState)

				StartLJAuto();



			if (GetFinishCount() >= 0 && AutoState)

				StartXLAuto();

        }


    }



    /// <summary>
    /// Static, so it can also be called directly without going through the NewData flag.
    /// </summary>
    public static void SendQuest()

    {

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QUERYREWARDQUESTDETAIL>();

    }

    #endregion



    #region 生命周期

    public override void InitUI()
    {
        InitComponent();

        StartCoroutine(InitEffect());

        ShowMyCurrency();
    }

    /// <summary>
    /// Clears the quest state, gold amount, countdowns and auto flags before the base class hides
    /// the window. The next Open or TryOpen must supply fresh data.
    /// </summary>
    public override void Hide()
    {
        nGroupID = 0;

        nQuestID = 0;

        GoldNum = 0;
        isFinished = false;
        _CancelAllAuto();

        InitAutoState();

        base.Hide();
    }

    #endregion

}
