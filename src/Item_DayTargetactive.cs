/*
 * Draws one entry of the daily activity list from an ActiveInfo and acts on its buttons. SetData
 * finds the child widgets on first use through InitComponent. It then fills the name, reward
 * slots, lock, time text, count and activity-point labels and a cooldown, and picks which action
 * button to show from btnState, with overrides for some activity IDs. FixedUpdate runs two timers
 * that SetData switches on: a one-second cooldown tick and a 0.4-second dot animation on the time
 * text. _OnClick routes presses by button name, and both the reward button and a confirmed
 * assist-fight prompt lead into JoinGame.
 */
using UnityEngine;
using System.Text;
using System;

public class Item_DayTargetactive : MonoBehaviour
{
    /// <summary>
    /// Local online-setting key for the assist-fight prompt. Ticking the prompt's check box stores
    /// 1, and _OnClick shows the prompt only while the stored value is below zero.
    /// </summary>
    const string Key_HelpFight = "Active_HF";

    UILabel lab_Db;
	UILabel lab_HFV;    //协助战力

    UILabel btnName;
    UISprite sprite;
    UILabel lab_Num;
    UILabel lab_HYD;
    UILabel lab_CDT;
    UILabel lab_Name;
    UILabel lab_Time;
    GameObject objGo;
    GameObject objBuy;
    UILabel lab_VipNum;
    /// <summary>
    /// Keeps InitComponent's child lookups to one run per component, even though SetData runs on
    /// every refresh.
    /// </summary>
    bool bInit = false;
    /// <summary>
    /// Three reward slots matched to the children Item_Goods1 to Item_Goods3. SetData hides any
    /// slot that has no reward to show.
    /// </summary>
    Item_Good[] GoodsList = new Item_Good[3];
    GameObject sprLock;
    GameObject objOver;

    /// <summary>
    /// Set by SetData from ActiveState and isOpenOneDay. JoinGame refuses entry unless this or
    /// canOpenOutTime is true.
    /// </summary>
    bool isOpen = false;
	GameObject objHelpF;    //协助
    GameObject objRedTip;
    UILabel lab_VitalityS;

    /// <summary>
    /// Seconds left until the next cooldown tick. It is reset to 1 each time RoomCountdown drops by
    /// one.
    /// </summary>
    float updatetime = 1;

    /// <summary>
    /// Turns on the dot animation in FixedUpdate. It is set true only for a timed activity in Act
    /// state.
    /// </summary>
    bool bUpdateTips = false;
    /// <summary>
    /// Base time text that SetStep adds dots to, so the dots never pile up on each other.
    /// </summary>
    string dian = string.Empty;

    /// <summary>
    /// Activity ID copied in SetData, and the value JoinGame branches on.
    /// </summary>
    public int itemIndex = 0;

    /// <summary>
    /// Every child path listed here must exist under this item, because each lookup is used
    /// straight away with no null check.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            // Slot i maps to child "Item_Goods" + (i + 1), so i = 0 finds Item_Goods1.
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
        sprite = transform.FindChild("bg_info").GetComponent<UISprite>();
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        lab_Time = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        lab_Num = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        lab_HYD = transform.FindChild("Lab_HYD").GetComponent<UILabel>();
        lab_CDT = transform.FindChild("Lab_CDT").GetComponent<UILabel>();
        lab_VipNum = transform.FindChild("Lab_VipNum").GetComponent<UILabel>();
        lab_VitalityS = transform.FindChild("Lab_VitalityS").GetComponent<UILabel>();
        lab_Db = transform.FindChild("Lab_db").GetComponent<UILabel>();
        sprLock = transform.FindChild("SprLock").gameObject;
        objRedTip = transform.FindChild("RedTip").gameObject;
        objHelpF = transform.FindChild("btn_HelpFight").gameObject;
        lab_HFV = transform.FindChild("Lab_HFV").GetComponent<UILabel>();
        btnName = transform.FindChild("btn_GetReward/lab").GetComponent<UILabel>();
        objGo = transform.FindChild("btn_GetReward").gameObject;
        
        objBuy = transform.FindChild("btn_BuyCount").gameObject;
        objOver = transform.FindChild("bg_over").gameObject;
    }

    /// <summary>
    /// The activity last passed to SetData, so ShowHelp and JoinGame act on the entry that is on
    /// screen.
    /// </summary>
    ActiveInfo activeInfo;
    public int RoomIndex = 0;
    /// <summary>
    /// Cooldown left in seconds. SetData sets it from a player variable minus the server time, and
    /// FixedUpdate lowers it once a second.
    /// </summary>
    int RoomCountdown = 0;
    bool bUpdateCDT = false;
    /// <summary>
    /// True when CanEnterOutOfTime is 1, which lets JoinGame go ahead even when isOpen is false.
    /// </summary>
    bool canOpenOutTime = false;
    //更新item显示
    public void SetData(ActiveInfo act)
    {
        // The GameObject is renamed to the activity ID, replacing the "0" that Hide gives it.
        RoomIndex = act.RoomIndex;
        name = act.ID.ToString();
        gameObject.SetActive(true);
        itemIndex = act.ID;
        InitComponent();

        activeInfo = act;

        // Cleared first; later steps set it true only for Act state or one-day activities.
        isOpen = false;
        canOpenOutTime = act.CanEnterOutOfTime == 1;

        sprite.spriteName = act.spriteName;
        lab_Name.text = UnitySingleton<DataManager>.Instance.GetString(act.NameIndex);
        //插入红点标记
        if (act.ID == (int)EMyActive.TradeTask)
        {
            // For the trade task, the red dot shows while the player's count under act.Script is
            // below MaxCount. For example, 2 against 5 shows it.
            objRedTip.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.Script)<act.MaxCount);
        }
        else
        {
            // For other activities, the red dot needs the join state and a player level of at
            // least LevelLimit.
            objRedTip.SetActive(act.isJoinState && !(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < act.LevelLimit));
        }

        for (int i = 0; i < 3; i++)
        {
            // Slots past the end of the reward list are hidden. A reward whose goods index
            // GoodsManager cannot resolve hides its slot as well.
            if (i >= act.rewardgoods.goodsitem.Count)
            {
                GoodsList[i].gameObject.SetActive(false);
                continue;
            }
            GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(act.rewardgoods.goodsitem[i].Index);
            GoodsList[i].gameObject.SetActive(good!=null);
            if (good != null)
            {
                GoodsList[i].SetData(good, act.rewardgoods.goodsitem[i].num, false);
            }
        }

        // The activity-point text starts empty and is refilled only when VitalityIndex is
        // non-zero.
        lab_HYD.text = string.Empty;

        sprLock.SetActive((act.ActiveState == 0) || act.AlwaysLock == 1);
        // The lock text depends on the cause. AlwaysLock shows a fixed string; otherwise the
        // required level, formatted by Helper.SupremeLvDaiLv, goes into a format string.
        if ((act.ActiveState == (int)DayActiveState.NoActive) || act.AlwaysLock == 1)
        {
            isOpen = false;
            if (act.AlwaysLock == 1)
            {
                sprLock.transform.FindChild("Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(900081);
            }
            else
            {
                sprLock.transform.FindChild("Lab").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530041), Helper.SupremeLvDaiLv((uint)act.LevelLimit));
            }
        }
        else if (act.ActiveState == (int)DayActiveState.Act)
        {
            isOpen = true; 
        }

        lab_Db.gameObject.SetActive(false);
        bUpdateTips = false;
        // A timed activity first gets red text. In Act state that text is replaced by another
        // format with a green color tag, and the dot animation starts from it.
        if (act.timeDuration != 0)//如果不等于0证明是有want了
        {
            lab_Time.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(191026), UnitySingleton<DataManager>.Instance.GetString(act.timeDuration));
            lab_Time.text = Helper.SetColor(lab_Time.text, MyColor.GetColor(EMyColor.Red));
            if (act.ActiveState == (int)DayActiveState.Act)
            {
                
                lab_Time.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(191027), UnitySingleton<DataManager>.Instance.GetString(act.timeDuration));

                //设置颜色
                lab_Time.text = "[" + MyColor.GetColor(EMyColor.Green) + "]" + lab_Time.text;
                dian = lab_Time.text;
                bUpdateTips = true;
            }
        }
        else //如果等于0证明什么时候都可以进
        {
            // A zero duration shows the iswantallday string in green, and no dot animation runs.
            lab_Time.text = UnitySingleton<DataManager>.Instance.GetString(act.iswantallday);
            lab_Time.text = Helper.SetColor(lab_Time.text, MyColor.GetColor(EMyColor.Green));
        }

        //活动类型为一日开启0次体型的活动
        if (act.isOpenOneDay)
        {
            // A one-day activity counts as open whatever its ActiveState. SpecialType 1 also shows
            // the double-time label.
            isOpen = true;
            if (act.SpecialType == 1)
            {
                lab_Db.gameObject.SetActive(true);
                IsDoubletime(act.nextActiveTime, act.ActiveState);
            }
        }

        //标准显示
        if (act.MaxCount == -1)
        {
            // MaxCount -1 and -2 act as markers: -1 shows a fixed string and -2 blanks both
            // labels. Any other value shows used/max.
            lab_Num.text = UnitySingleton<DataManager>.Instance.GetString(150637);//体力
            lab_VipNum.text = string.Empty;
        }
        else if (act.MaxCount == -2)
        {
            //语音王 活动理面不显示剩余次数
            lab_Num.text = string.Empty;
            lab_VipNum.text = string.Empty;
        }
        else
        {
            string strConte = string.Empty;
            int num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.Script);
            // The count is capped at the maximum. For example, num 3 with MaxCount 5 gives green
            // "3/5", and num 7 gives red "5/5".
            if (num < act.MaxCount)
            {
                strConte = num + "/" + act.MaxCount;
                strConte = MyColor.GetColor(strConte, EMyColor.Green);
            }
            else
            {
                strConte = act.MaxCount + "/" + act.MaxCount;
                strConte = MyColor.GetColor(strConte, EMyColor.Red);
            }

            if (act.ID == (int)EMyActive.GuildBattle)
            {
                // GuildBattle shows heroroomusecount over heroroombuycount plus DailyMaxCount,
                // green while use is below that sum. For example, used 2, bought 1 and daily 3
                // give green "2/4".
                strConte = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount")) + "/"
                    + (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount);
                strConte = MyColor.GetColor(strConte, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount") < UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount ? EMyColor.Green : EMyColor.Red);
            }

            lab_Num.text = strConte;
            lab_VipNum.text = UnitySingleton<ActiveManager>.Instance.GetVipCountStr(act.ID);
        }

        // A default instance that is replaced only when the activity has a VitalityIndex.
        MyDayActiveInfo baseInfo = new MyDayActiveInfo();
        lab_VitalityS.gameObject.SetActive(false);
        lab_CDT.text = string.Empty;
        // The cooldown label and counter are cleared here, so an activity without a VitalityIndex
        // shows no countdown text.
        RoomCountdown = 0;
        if (act.VitalityIndex != 0)
        {
            baseInfo = UnitySingleton<DataManager>.Instance.GetMyDayActiveInfo(act.VitalityIndex);
            int curNum = 0;
            // When GetDayVitalityIsOneGet is true, points grow with progress by integer division:
            // curval 2, HYDcount 10 and MaxCount 4 give 5. Otherwise points are all or nothing, by
            // baseInfo.state.
            if (UnitySingleton<DataManager>.Instance.GetDayVitalityIsOneGet(act.VitalityIndex))//只做 比 次
            {
                curNum = baseInfo.curval * act.HYDcount / act.MaxCount;
            }
            else
            {
                curNum = baseInfo.state == 0 ? 0 : act.HYDcount;
            }
            if (act.MaxCount > 0)
            {
                //次数
                string NumContte = string.Empty;
                //这边要安全 Vip次数来 修改
                int numC = act.MaxCount;
                if (!string.IsNullOrEmpty(act.buyData))
                {
                    numC += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.buyData);
                }
                if (!string.IsNullOrEmpty(act.ItemVar))
                {
                    numC += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.ItemVar);
                }
                if (baseInfo.curval >= numC)
                {
                    NumContte = numC + "/" + numC;
                }
                else
                {
                    NumContte = baseInfo.curval + "/" + numC;
                }
                if (baseInfo.curval < numC)
                    NumContte = MyColor.GetColor(NumContte, EMyColor.Green);
                else
                    NumContte = MyColor.GetColor(NumContte, EMyColor.Red);

                //英雄本特殊处理
                if (act.ID == (int)EMyActive.GuildBattle)
                {
                    NumContte = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount")) + "/"
                        + (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount);
                    NumContte = MyColor.GetColor(NumContte, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount") < UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount ? EMyColor.Green : EMyColor.Red);
                }
                lab_Num.text = NumContte;
            }
            

            // The same cap is worked out again for the cooldown check. Once curval reaches it, no
            // countdown is shown.
            int icoutNum = act.MaxCount;
            if (!string.IsNullOrEmpty(act.buyData))
            {
                icoutNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.buyData);
            }
            if (!string.IsNullOrEmpty(act.ItemVar))
            {
                icoutNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.ItemVar);
            }
            //冷隐计算
            if (string.IsNullOrEmpty(act.cooldownscriptvar) || baseInfo.curval >= icoutNum)
            {
                RoomCountdown = 0;
                lab_CDT.text = string.Empty;
            }
            else
            {
                // The cooldown variable holds an end time in server seconds. For example, an end
                // of 1000 at a server time of 940 starts a 60-second countdown.
                int CDTtime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.cooldownscriptvar);
                if (CDTtime > Global.ServerTimeForSecond)
                {
                    RoomCountdown = (int)(CDTtime - Global.ServerTimeForSecond);
                    ShowColdDown();
                    bUpdateCDT = true;
                }
                else
                {
                    RoomCountdown = 0;
                    lab_CDT.text = string.Empty;
                    bUpdateCDT = false;
                }
            }
            // Activity points are capped at HYDcount in the text.
            if (curNum >= act.HYDcount)
            {
                lab_HYD.text = act.HYDcount + "/" + act.HYDcount;
            }
            else
            {
                lab_HYD.text = curNum + "/" + act.HYDcount;
            }
            // The achieved label shows whenever baseInfo.state is non-zero.
            lab_VitalityS.gameObject.SetActive(!(baseInfo.state == 0));
            lab_VitalityS.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(199002), EMyColor.Green);


            //英雄本特殊展示
            if (act.ID == (int)EMyActive.GuildBattle)
            {
                int usecount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount");
                // For GuildBattle the target is DailyMaxCount × HYDcount and progress is usecount
                // × HYDcount, shown as full from usecount 3. For example, use 2, HYD 5 and daily 3
                // give "10/15".
                int usewantnum = UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount*act.HYDcount;
                lab_HYD.text = usecount >= 3 ? usewantnum + "/" + usewantnum : usecount * act.HYDcount + "/" + usewantnum;
                lab_VitalityS.gameObject.SetActive(usecount >= 3);
            }
        }
        if (act.ActiveState == (int)DayActiveState.Act || act.ActiveState == (int)DayActiveState.NotOpenState)
        {
            // A BtnName of zero or less is replaced by a default string ID and written back into
            // act, so later calls see that ID.
            if (act.BtnName<= 0)
            {
                act.BtnName = 191029;
            }
            btnName.text = UnitySingleton<DataManager>.Instance.GetString(act.BtnName);
        }
        // btnState must be set before the mapping below. 1 shows the go button (which also needs a
        // non-zero ActiveState and no AlwaysLock), 2 shows buy, 3 shows over, and 4 shows
        // assist-fight with its power text.
        act.TrySetBtnState();
        objGo.SetActive((act.btnState == 1) && (act.ActiveState != 0) && !(act.AlwaysLock == 1));

        objBuy.SetActive(act.btnState == 2);
        objOver.SetActive(act.btnState == 3);

        objHelpF.SetActive(act.btnState == 4);
        lab_HFV.text = act.btnState == 4 ? String.Format(UnitySingleton<DataManager>.Instance.GetString(531651), act.AssistFightValue) : string.Empty;

        // For KSWFRSL with a positive end time, only the go button shows, whatever btnState says.
        if(act.ID == (int)EMyActive.KSWFRSL && UnitySingleton<ActiveManager>.Instance.GetActiveEndTime((int)EMyActive.KSWFRSL) > 0)
        { 
            objGo.SetActive(true);
            objBuy.SetActive(false);
            objOver.SetActive(false);
            objHelpF.SetActive(false);
            lab_HFV.text = string.Empty;
        }
        //英雄本特殊展示
        if (act.ID == (int)EMyActive.GuildBattle)
        {
            // The GuildBattle rule runs last, so it overrides everything above. Go needs the level
            // and unused entries; buy shows once use reaches the bought-plus-daily allowance.
            int usecount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount");
            int usewantnum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount;
            int vipadd = MyVip.GetVipCountByIndex((int)EMyVipCount.HeroDay) + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount;
            objGo.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= act.LevelLimit && usecount < usewantnum);
            objOver.SetActive(false);
            objBuy.SetActive(usecount >= usewantnum);
            objHelpF.SetActive(false);
            lab_HFV.text = string.Empty;
        }
    }

    /// <summary>
    /// Counts the seconds from actTime to the server UTC time. A non-negative value together with a
    /// state at or below NoActive, or at or above Act, picks one string, and anything else picks
    /// the other. Empty text is logged as an error.
    /// </summary>
    void IsDoubletime(DateTime actTime, int actState)
    {
        lab_Db.text = string.Empty;
        int time = (int)(Helper.GetServerUTCTime() - actTime).TotalSeconds;
        lab_Db.text = time >= 0 && (actState <= (int)DayActiveState.NoActive || actState >= (int)DayActiveState.Act) ? UnitySingleton<DataManager>.Instance.GetString(191031) : UnitySingleton<DataManager>.Instance.GetString(191030);
        if (string.IsNullOrEmpty(lab_Db.text))
        {
            Debug.LogError(">>>>>>写错了");
        }
    }

    /// <summary>
    /// A HelpIndex of 0 falls back to a default help string ID.
    /// </summary>
    void ShowHelp()
    {
        if (activeInfo != null)
        {
            if (activeInfo.HelpIndex == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowHelp(191024, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowHelp(activeInfo.HelpIndex, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
            }
        }
    }

    //确认进入家族大厅
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only the OK press on the trade-scene prompt sends the region-entry request; any other
        // press does nothing.
        if (Event == EBtnType.OK && messageType == MessageDisposType.ActiveEnterTradeScene)
        {
            MSGC2S_FAMILY_ENTERREGION msg = new MSGC2S_FAMILY_ENTERREGION();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    //点击领取奖励
    void JoinGame()
    {
        // Entry needs the activity to be open, or to allow entry outside its time; otherwise a tip
        // is shown.
        if (isOpen || canOpenOutTime)
        {
            if (itemIndex == (int)EMyActive.TradeTask)
            {
                // The trade task needs a family (a non-zero familyid) and level 160. An accepted
                // family quest jumps to the quest panel with UIGameActive registered to reopen;
                // otherwise a confirmation goes to OnMessageEvent.
                if (UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)//先判断是不是在家族 
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531028));
                    return;
                }
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501667));
                    //>>>>>没到160级 无法进家族领取任务
                    return;
                }
                //判断是否接商会任务
                for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
                {
                    Quest que = UnitySingleton<QuestManager>.Instance.NowQuestList[i];
                    if (que.m_nQuestType == EQuestType.QUESTTYPE_FAMILY || que.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
                    {
                        //直接跳到任务面板
                        UIQuest.wantOpenUI = (int)UIQuest.wantOpenUIState.Activity;
                        UIGameActive.wanShowUI = UIGACITVE_TYPE.DAYACTIVE;
                        UIManager.SetUIReOpenData(UI_ID_NAME.UIGameActive, UI_ID_NAME.UIQuest);
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
                        return;
                    }
                }
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100464, MessageDisposType.ActiveEnterTradeScene, OnMessageEvent);
            }
            else if (itemIndex == (int)EMyActive.HeroRoom)
            {
                // HeroRoom needs a non-null myTradeInfo with a family before it sends the match
                // request and opens the match window.
                if (UnitySingleton<TradeManager>.Instance.myTradeInfo==null||UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199926));
                }
                else
                {
                    //发送协议 进入工会活动 
                    MSGC2S_CREATEMATCH msg = new MSGC2S_CREATEMATCH();
                    msg.index = 403;
                    UnitySingleton<NetManager>.Instance.SendMsg(msg);
                    // The match window shows until the matched room is entered.
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoomMatch);
                }
            }
            else if (itemIndex == (int)EMyActive.OneTask)//商会护送
            {
                // OneTask closes the activity window and opens UIFKSY, with no further checks.
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFKSY);
                return;
            }
            else if (activeInfo.IsCommunity == 1 && UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199001));
            }
            else
            {
                // The window closes only when GoWay returns true, and it registers the current tab
                // type so that tab can be reopened.
                if(activeInfo.goWay.GoWay(62))
                {
                    UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
                    UIManager.SetUIReOpenData(UIGameActive.curShowUIType);
                }
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100449));
        }
    }

    /// <summary>
    /// Clears the countdown and resets the name to "0" before the object is switched off.
    /// </summary>
    public void Hide()
    {
        lab_CDT.text = string.Empty;
        RoomCountdown = 0;
        name = "0";
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Formats RoomCountdown through Helper.SetLastTimeShow with mode 2 into a localized string.
    /// </summary>
    void ShowColdDown()
    {
        lab_CDT.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531051), MySingleton<Helper>.Instance.SetLastTimeShow(RoomCountdown, 2));
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the tick fires about once a
    /// second. The label clears once the count reaches zero.
    /// </summary>
    void FixedUpdate()
    {
        if (bUpdateCDT)
        {
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1;
                RoomCountdown -= 1;
                ShowColdDown();
                if (RoomCountdown <= 0)
                {
                    bUpdateCDT = false;
                    lab_CDT.text = string.Empty;
                }
            }
        }
        // Adds dots every 0.4 seconds of fixed time while the time window animation is on.
        if (bUpdateTips)
        {
            temp += Time.fixedDeltaTime;
            if (temp > 0.4f)
            {
                SetStep();
                temp = 0;
            }
        }
    }

    //---------------- 制造临时符号进行变动 -----------------------
    float temp = 0.0f;   //时间累计
    int step = 0;        //符号累加
    /// <summary>
    /// step goes up before the switch, so case 0 is never reached. The cycle is ".", "..", "...",
    /// then the base text with step reset to 0: a four-step loop.
    /// </summary>
    void SetStep()
    {
        if (lab_Time != null)
        {
            step++;
            switch (step)
            {
                case 0:
                    lab_Time.text = dian;
                    break;
                case 1:
                    lab_Time.text = dian + ".";
                    break;
                case 2:
                    lab_Time.text = dian + "..";
                    break;
                case 3:
                    lab_Time.text = dian + "...";
                    break;
                default:
                    lab_Time.text = dian;
                    step = 0;
                    break;
            }
        }
    }

    //当点击时的天数狂的回调
    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Handles only an OK press on the assist-fight prompt. A ticked box stores 1 so later
        // clicks skip the prompt, and then entry goes ahead through JoinGame.
        switch (messageType)
        {
            case MessageDisposType.ActiveHelpFight:
                if (Event == EBtnType.OK)//点击确认
                {
                    //点击确认玩家是否进行协助战斗
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_HelpFight, 1);
                    }
                    JoinGame();
                }
                break;
        }
    }

    /// <summary>
    /// Routes a press by the button name that the UI passes in; unknown names are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ObjHelp":
                {
                    ShowHelp();
                }
                break;
            case "btn_GetReward":
                {
                    JoinGame();
                }
                break;
			case "btn_HelpFight"://协助战斗
				{
					// A stored value below zero shows the confirmation first; any other value
					// enters straight away.
					if(LocalSetting.GetOnlineSetting(Key_HelpFight) < 0)
					{
						UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(531652), MessageDisposType.ActiveHelpFight, OnMessageTip); 
					}
					else
					{
						JoinGame();
					}
				}
				break;
            default:
                break;
        }
    }
}
