/*
 * Runs the opening-gift panel: a scrollable list of per-day gift rows, a reward strip for the
 * selected day, a progress bar of claimed days and a claim button. Show and every refresh first
 * call SetDayAndPos, which works out today's day, whether today's gift is claimed, the day to
 * focus and the scroll offset need. They then call ShowAllGiftInfo, which sets the list's index
 * range and shows the focused day through ShowGiftInfo. Server state lives in the static
 * msgBeginGift, whose newAreaInfo entries are indexed by day minus one. Other code requests
 * refreshes through static flags, which FixedUpdate polls and clears.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 开服大礼
/// </summary>
public class UIBeginGift : MonoBehaviour
{
    /// <summary>
    /// 物品UI预设队列
    /// </summary>
    Item_Good[] GoodsList = new Item_Good[6];
    /// <summary>
    /// 单个礼包信息预设队列
    /// </summary>
    Item_BeginGift[] ItembGList = new Item_BeginGift[4];
    /// <summary>
    /// 开服7天活动信息
    /// </summary>
    List<BGiftDayInfo> BeginGiftInfo = new List<BGiftDayInfo>();
    /// <summary>
    /// 物品队列
    /// </summary>
    List<BeginGoodsInfo> info_Reward = new List<BeginGoodsInfo>();

    /// <summary>
    /// 服务器开服大礼信息
    /// </summary>
    public static MSGS2C_MISC_NEWAREAGIFT_INFO msgBeginGift = new MSGS2C_MISC_NEWAREAGIFT_INFO();
    /// <summary>
    /// 开服大礼总面板
    /// </summary>
    UIPanel myPanel;
    /// <summary>
    /// 滚动条
    /// </summary>
    UIMyWrapContent uiWrap;
    UISlider slider;
    UILabel lab_Manual;
    UILabel reduced_value;
    GameObject btn_Get;
    GameObject labtomor;
    /// <summary>
    /// 可运滚动容器
    /// </summary>
    SpringPanel mySpring;
    GameObject alreadyGet;
    UIScrollView originalPanel;

    bool bInit;
    /// <summary>
    /// This offset is added to a day row's realIndex to get a zero-based day index. It scrolls the
    /// list so the focused day sits near the top.
    /// </summary>
    int need;
    /// <summary>
    /// The one-based day shown in the reward strip, and the day sent in a claim request.
    /// </summary>
    int choiceDay;
    /// <summary>
    /// The one-based day to focus when today's gift has already been claimed.
    /// </summary>
    int DayAlready;
    /// <summary>
    /// When set, the next FixedUpdate forces the day list to lay out its rows again after its index
    /// range changes.
    /// </summary>
    bool bWrap;
    /// <summary>
    /// Today's one-based day, capped at the number of days the server reports.
    /// </summary>
    int todayID;
    bool bIsAlready;
    int alreadyGift;
    /// <summary>
    /// 刷新UI
    /// </summary>
    public static bool bRefreshUI = false;
    /// <summary>
    /// 第二天是否
    /// </summary>
    public static bool bNewDay = false;
    // 天数ID
    public static int nowShowDay = 0;

    // 控件初始化
    void Init()
    {
        if (bInit) return;
        bInit = true;
        lab_Manual = transform.FindChild("Lab_Manual").GetComponent<UILabel>();
        slider = transform.FindChild("Slider").GetComponent<UISlider>();
        reduced_value = slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        btn_Get = transform.FindChild("Btn_Get").gameObject;
        alreadyGet = transform.FindChild("AlreadyGet").gameObject;
        labtomor = transform.FindChild("labtomor").gameObject;

        Transform infoPanel = transform.FindChild("Panel_Info");
        myPanel = infoPanel.GetComponent<UIPanel>();
        originalPanel = infoPanel.GetComponent<UIScrollView>();
        mySpring = infoPanel.GetComponent<SpringPanel>();
        uiWrap = originalPanel.transform.FindChild("drag").GetComponent<UIMyWrapContent>();
        for (int i = 0; i < 6; i++)
        {
            // The number in each child's name matches its array index. The wrap callbacks rely on
            // this when they parse the number back out of the name.
            GoodsList[i] = transform.FindChild("GoodsList/Item_Goods" + i).GetComponent<Item_Good>();
        }
        for (int i = 0; i < 4; i++)
        {
            ItembGList[i] = originalPanel.transform.FindChild("drag/DayInfo" + i).GetComponent<Item_BeginGift>();
        }
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;


        // 奖励物品部分，开服7天信息物品信息
        Panel_Goods = transform.FindChild("GoodsList").GetComponent<UIPanel>();
        ScrollView_Goods = transform.FindChild("GoodsList").GetComponent<UIScrollView>();
        Wrap_Goods = transform.FindChild("GoodsList").GetComponent<UIMyWrapContent>();
        Spring_Goods = transform.FindChild("GoodsList").GetComponent<SpringPanel>();
        Wrap_Goods.onInitializeItem = OnInitializeItem_Reward;

        ModPos = transform.FindChild("Model/ModPos").GetComponent<Item_UIModelShow>();
    }

    /// <summary>
    /// 显示开服大礼界面
    /// </summary>
    public void Show()
    {
        Init();
        SetDayAndPos();
        if (msgBeginGift == null || msgBeginGift.newAreaInfo == null)
        {
            Debug.LogError("消息：" + "MSG_LOGIC2C_NEWAREAGIFT_INFO" + "为空");
            return;
        }
        BeginGiftInfo = UnitySingleton<DataManager>.Instance.GetBeginGift();
        // The intro text is formatted with the number of configured gift days.
        lab_Manual.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190900), BeginGiftInfo.Count); ;
        ShowAllGiftInfo();
        
        BeginGiftModelInFo giftModel = UnitySingleton<DataManager>.Instance.GetBeginGiftModel();
        ModPos.ShowModel(giftModel.ModelID, 0, giftModel.ModelfScale, -10, 8, -180);

        gameObject.SetActive(true);
    }
    /// <summary>
    /// 选中的礼包信息数据
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("DayInfo"))
        {
            int id = 0;
            int.TryParse(go.name.Replace("DayInfo", string.Empty), out id);
            // Example: with need 2, the row at realIndex 0 shows index 2, which is day 3. The
            // range set in ShowAllGiftInfo keeps realIndex + need between 0 and Count - 1.
            int index = Mathf.Abs(realIndex + need);
            if (index > BeginGiftInfo.Count - 1)
            {
                ItembGList[id].Hide();
            }
            else
            {
                // The server's newAreaInfo is indexed with the same index as the config list, so
                // it has to cover every configured day.
                ItembGList[id].ShowGiftInfo(BeginGiftInfo[index], msgBeginGift.newAreaInfo[index], choiceDay);
            }
        }
    }
    //设置天数和位置
    private void SetDayAndPos()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        int today = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(PlayerBaseData.PlayerBaseDataType.NewAreaStatis.ToString());
        if (msgBeginGift == null || msgBeginGift.num == 0)
        {
            return;
        }
        // todayID is the player's day count capped at num. For example, today 9 with num 7 gives
        // 7.
        todayID = today >= msgBeginGift.num ? msgBeginGift.num : today;
        if (todayID == 0)///随便修改的时间引起错误
        {
            return;
        }
        // If today's gift is already claimed, the focus moves to the next day, capped at the array
        // length. If an earlier claimable day exists, that day is focused instead.
        if (msgBeginGift.newAreaInfo[todayID - 1].state == (int)NewAreaState.NEWAREA_FINISH)
        {
            bIsAlready = true;
            DayAlready = (todayID + 1 <= msgBeginGift.newAreaInfo.Length) ? todayID + 1 : msgBeginGift.newAreaInfo.Length;
            if (todayID != 1)
            {
                // The scan runs backwards from yesterday, and the nearest open day wins. Example:
                // todayID 5, day 4 claimed and day 3 open gives DayAlready 3.
                for (int i = 1; i < todayID; i++)
                {
                    if (msgBeginGift.newAreaInfo[todayID - 1 - i].state == (int)NewAreaState.NEWAREA_OPEN)
                    {
                        DayAlready = todayID - i;
                        break;
                    }
                }
            }
        }
        else
        {
            bIsAlready = false;
        }
        SetItembeginGPos();
    }

    //检测今最近礼包的天数，检测已领取奖励的天数
    void CheckDayAndAlready()
    {
        // Only the claimed-day count is worked out here. It becomes the progress numerator.
        alreadyGift = 0;
        for (int i = 0; i < msgBeginGift.num; i++)
        {
            if (msgBeginGift.newAreaInfo[i].state == (int)NewAreaState.NEWAREA_FINISH)
            {
                alreadyGift++;
            }
        }
    }
    //检测位置
    private void SetItembeginGPos()
    {
        if (bIsAlready)
        {
            // Focus days 1 and 2 need no scrolling, so need is left as it is.
            if (DayAlready > 2)
            {
                int infoCount = UnitySingleton<DataManager>.Instance.GetBeginGift().Count;
                // Example with 7 days: focus day 4 gives need 2. Focus day 6 or 7 gives need 4, so
                // the last three days fill the view.
                need = (DayAlready != infoCount && DayAlready != infoCount - 1) ? DayAlready - 2 : infoCount - 3;
            }
        }
        else
        {
            if (todayID > 2)
            {
                int infoCount = UnitySingleton<DataManager>.Instance.GetBeginGift().Count;
                need = (todayID != infoCount && todayID != infoCount - 1) ? todayID - 2 : infoCount - 3;
            }
        }
    }
    //检测前后天数信息
    private void CheckMe()
    {
        for (int i = 0; i < ItembGList.Length; i++)
        {
            ItembGList[i].CheckMe(choiceDay);
        }
    }
    
    //显示开服天数信息
    void ShowAllGiftInfo()
    {
        CheckDayAndAlready();
        // The range runs from -need to Count-1-need, so realIndex + need maps exactly onto the
        // days 0 to Count-1.
        uiWrap.maxIndex = BeginGiftInfo.Count - 1 - need;
        uiWrap.minIndex = 0 - need;
        bWrap = true;
        reduced_value.text = alreadyGift + "/" + BeginGiftInfo.Count;
        // For example, 3 claimed out of 7 gives "3/7" and a slider value of about 0.43.
        slider.value = (float)alreadyGift / BeginGiftInfo.Count;
        if (todayID == 1 && !bIsAlready)
        {
            // On an unclaimed first day, the list content is placed at a fixed spot.
            uiWrap.transform.localPosition = new Vector3(-214, 35, 0);
        }
        if (bIsAlready)
        {
            ShowGiftInfo(DayAlready);
        }
        else
        {
            ShowGiftInfo(todayID);
        }
        // The spring is turned off and the scroll position and clip are reset, so the list opens
        // at its start and not at an old drag offset.
        mySpring.enabled = false;
        originalPanel.ResetPosition();
        transform.FindChild("Panel_Info").transform.localPosition = new Vector3(108, -22, 0);
        
        myPanel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 显示礼包信息
    /// </summary>
    /// <param name="dayid"></param>
    void ShowGiftInfo(int dayid)
    {
        choiceDay = dayid;
        // The day's server state decides the controls. The claim button shows for open days and
        // the claimed mark for finished days. The "tomorrow" label shows only for the not-yet-open
        // day directly after today.
        btn_Get.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == (int)NewAreaState.NEWAREA_OPEN);
        alreadyGet.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == (int)NewAreaState.NEWAREA_FINISH);
        labtomor.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == (int)NewAreaState.NEWAREA_NOT_OPEN && dayid == todayID + 1);
        BGiftDayInfo info = UnitySingleton<DataManager>.Instance.GetBeginGiftInfo(dayid);
        if (info == null)
        {
            Debug.LogError("得到开服大礼天数礼包信息错误，天数为" + dayid);
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            // All six slots are hidden first, so a day with fewer rewards hides the slots left
            // over from the previous day.
            GoodsList[i].gameObject.SetActive(false);
        }
        info_Reward = info.GoodsList.myGoodsInfo;
        Wrap_Goods.minIndex = 0;
        Wrap_Goods.maxIndex = info_Reward.Count - 1;
        for (int i = 0; i < 6; i++)
        {
            // Only the first six rewards are placed here, 100 units apart. Longer lists are filled
            // as the strip scrolls, through OnInitializeItem_Reward.
            if (i < info_Reward.Count)
            {
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info_Reward[i].GoodsID), info_Reward[i].GoodsNum, false);
                GoodsList[i].transform.localPosition = new Vector3(i * 100, 0, 0);
            }
        }
        Panel_Goods.transform.localPosition = new Vector3(-142f, -268f, 0f);
        Panel_Goods.clipOffset = Vector2.zero;
        Spring_Goods.enabled = false;
        ScrollView_Goods.ResetPosition();
        // Every day row gets the selected day so it can update its own selected look.
        CheckMe();
    }

    private void OnInitializeItem_Reward(GameObject go, int wrapIndex, int realIndex)
    {
        // Scroll refills only matter when there are more rewards than the six slots.
        if (info_Reward.Count < 7 || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_Goods"))
        {
            int id = 0;
            int.TryParse(go.name.Replace("Item_Goods", string.Empty), out id);
            // A realIndex past the last reward hides its slot. Otherwise the index's absolute
            // value selects the reward.
            if (realIndex > info_Reward.Count - 1)
            {
                GoodsList[id].gameObject.SetActive(false);
                return;
            }
            int index = Mathf.Abs(realIndex);
            if (info_Reward.Count > index)
            {
                GoodsList[id].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info_Reward[index].GoodsID), info_Reward[index].GoodsNum, false);
            }
        }
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            case "Btn_Get":
                SendGetMsg();
                break;
        }
    }

    /// <summary>
    /// 请求领取开服大礼礼包
    /// </summary>
    void SendGetMsg()
    {
        MSGC2S_MISC_AREAGIFT_GET msg = new MSGC2S_MISC_AREAGIFT_GET();
        msg.day = choiceDay;
        // Nothing local changes here. The panel updates only when a refresh flag is later set.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    //监控更新开服大礼相关信息
    void FixedUpdate()
    {
        if (bWrap)
        {
            bWrap = false;
            uiWrap.WrapContentForce();
        }
        if (bRefreshUI)
        {
            bRefreshUI = false;
            SetDayAndPos();
            ShowAllGiftInfo();
        }
        if (bNewDay)
        {
            bNewDay = false;
            SetDayAndPos();
            ShowAllGiftInfo();
        }
        if (nowShowDay > 0)
        {
            // An outside request to show a given day is handled once: the day is shown and the
            // request is reset to 0.
            bIsAlready = false;
            ShowGiftInfo(nowShowDay);
            nowShowDay = 0;
        }
    }
    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 清除开服大礼数据
    /// </summary>
    public static void ClearData()
    {
        // While msgBeginGift is null, Show logs an error and returns, and CheckHaveReword and
        // CheckHaveActive report false. bHaveActive itself is left as it is.
        msgBeginGift = null;
        bRefreshUI = false;
        nowShowDay = 0;
        bHaveReword = false;
        bNewDay = false;
    }

    public static bool bHaveReword = false;
    public static bool bHaveActive = false;

    public static void CheckHaveReword()
    {
        bHaveReword = false;
        // The flag stays false while the gift panel's function is locked or no day data exists.
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EUIPanel.EUIPanel_GiftNewArea))
        {
            return;
        }
        if (msgBeginGift == null || msgBeginGift.num <= 0)
        {
            return;
        }
        for (int i = 0; i < msgBeginGift.num; i++)
        {
            // Only an open day, claimable but not yet claimed, counts as a pending reward.
            if (msgBeginGift.newAreaInfo[i].state == (int)NewAreaState.NEWAREA_OPEN)
            {
                bHaveReword = true;
                break;
            }
        }
    }
    public static void CheckHaveActive()
    {
        bHaveActive = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EUIPanel.EUIPanel_GiftNewArea))
        {
            return;
        }
        int cnt = 0;
        if (msgBeginGift == null || msgBeginGift.num <= 0)
        {
            return;
        }
        for (int i = 0; i < msgBeginGift.num; i++)
        {
            // This is true while at least one day is not finished, whether it is still unopened or
            // open but not yet claimed.
            if (msgBeginGift.newAreaInfo[i].state == (int)NewAreaState.NEWAREA_NOT_OPEN || msgBeginGift.newAreaInfo[i].state == (int)NewAreaState.NEWAREA_OPEN)
            {
                cnt ++;
            }
        }
        bHaveActive = cnt > 0;
    }

    #region//奖励物品UI

    /// <summary>
    /// 物品所在Panel
    /// </summary>
    private UIPanel Panel_Goods;
    /// <summary>
    /// 滚动Panel
    /// </summary>
    private UIScrollView ScrollView_Goods;
    /// <summary>
    /// 更新Panel
    /// </summary>
    private UIMyWrapContent Wrap_Goods;
    /// <summary>
    /// 弹簧Panel
    /// </summary>
    private SpringPanel Spring_Goods;
    /// <summary>
    /// 模型位置
    /// </summary>
    private Item_UIModelShow ModPos;
    #endregion
}
