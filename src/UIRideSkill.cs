/*
 * Ride skill window with two sides. The right side is a scrolling grid of skills, three per row.
 * The left side shows the selected skill's level, current and next effect, the material needed to
 * learn or upgrade it, and how many skills the ride rank unlocks. Show runs Init once per showing,
 * then SetData loads the skill list, builds the rows and fills the left side. Clicks arrive
 * through _OnclickID and _Onclick. The public static flags refreshdata and refreshRedTip are
 * polled in FixedUpdate, and the static rideSkillNow holds the selection and is cleared on Hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 坐骑技能
/// </summary>
public class UIRideSkill : UIWindow
{
    private const int MaxItemNum = 3;          //列表行控件数量
    private Item_Good needgood;
    private UILabel needcount;
    /// <summary>
    /// Row positions and the scroll panel are reset only on the first SetRight call of this
    /// component; Hide does not set this back.
    /// </summary>
    private bool isfirst = true;

    private Transform objleft;
    private UILabel lockcount;               //左砖已解锁技能数量
    private UISprite skillspr;
    private UILabel skillname;
    private UILabel skillLevel;
    private UILabel skillType;
    private UILabel nowEffect;
    private UILabel nextEffect;

    private bool Isinit = false;
    public static bool refreshdata = false;     //刷新状态
    public static bool refreshRedTip = false;   //只刷新红点
    static bool haveRedTip = false;            //是否有红点
    /// <summary>
    /// Three row widgets that the wrap content recycles; each is filled with one line of ridelists.
    /// </summary>
    Item_RideSkillList[] item_RideSkillList = new Item_RideSkillList[MaxItemNum]; //右边列表行
    List<RideSkill> ridelists = new List<RideSkill>();

    private int OneLineCount = 3;//一行最多几个技能
    private int MaxItemLine;    //一共几行

    private UIScrollView RightView;
    private UIMyWrapContent myWrap;
    private UIPanel RightPanel;
    private SpringPanel RightSpringP;
    public static RideSkill rideSkillNow;   //选中技能
    /// <summary>
    /// Set by the click. SkillUp refuses to upgrade while it is true.
    /// </summary>
    bool selectLock = true;                 //选中技能是否加锁


    /// <summary>
    /// Reading the property runs CheckTip each time, so a value written through the setter lasts
    /// only until the next read.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckTip();
            return haveRedTip;
        }
        set { haveRedTip = value; }
    }

    //是否有红点
    static void CheckTip()
    {
        // Scans the skills the main player's ride rank unlocks and stops at the first one the
        // player can pay for. With no info for the current level, it checks level 1's cost.
        // Otherwise it checks the current level's cost while the level is below MaxLevel. The held
        // count must exceed the needed count.
        haveRedTip = false;
        List<RideSkill> lists = DataManager.Instance.GetRideSkillList();
        Player mPlayer = PlayerManager.Instance.MainPlayer;
        if (lists == null || mPlayer == null)
            return;
        int mNum = PlayerManager.Instance.MainPlayer.GetMyRideRank();
        for (int i = 0; i < lists.Count; i++)
        {
            if (mNum >= lists[i].rankneed)
            {
                uint mlevel = PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(lists[i].skillID);
                RideSkillInfo ff = lists[i].GetRideSkillInfoByLevel(mlevel);
                if (ff == null)
                {
                    RideSkillInfo kk = lists[i].GetRideSkillInfoByLevel(1);
                    uint haveNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(kk.needGoodIndex);
                    if (haveNum > kk.needGoodcount)
                    {
                        haveRedTip = true;
                        return;
                    }
                    continue;
                }
                uint need = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(ff.needGoodIndex);
                if (mlevel < lists[i].MaxLevel && need > ff.needGoodcount)
                {
                    haveRedTip = true;
                    return;
                }
            }

        }
    }

    public override void Hide()
    {
        needgood = null;
        // needgood is looked up again by Init on the next Show.
        Isinit = false;
        rideSkillNow = null;
        base.Hide();
    }

    public override void Show()
    {
        // Init must come before SetData, which uses the widgets Init finds.
        Init();
        SetData();
        base.Show();
    }

    private void Init()
    {
        // Components are looked up once per showing: Hide clears needgood and this flag.
        if (Isinit) return;
        Isinit = true;
        needgood = this.transform.FindChild("Frame/NeedGood").GetComponent<Item_Good>();
        needcount = this.transform.FindChild("Frame/NeedGood/Lab_Count").GetComponent<UILabel>();

        RightView = this.transform.FindChild("Right").GetComponent<UIScrollView>();
        myWrap = RightView.GetComponent<UIMyWrapContent>();
        RightPanel = RightView.GetComponent<UIPanel>();
        RightSpringP = RightView.GetComponent<SpringPanel>();
        myWrap.InitThis();
        // The wrap content calls this whenever it recycles a row, so that row is refilled with the
        // line it now represents.
        myWrap.onInitializeItem = OnInitializeItem;
        RightView.GetComponent<UIGrid>().pivot = UIWidget.Pivot.Top;//自动排序继续往下排序

        for (int i = 0; i < MaxItemNum; i++)
        {
            // Rows are named Item_RideSkillList_1 to _3; OnInitializeItem parses this number back
            // to find the array slot.
            item_RideSkillList[i] = this.transform.FindChild("Right/Item_RideSkillList_" + (i + 1)).GetComponent<Item_RideSkillList>();
        }

        objleft = this.transform.FindChild("Left").transform;
        skillLevel = objleft.FindChild("lable_level").GetComponent<UILabel>();
        skillType = objleft.FindChild("lable_type").GetComponent<UILabel>();
        skillspr = objleft.FindChild("Skill_Icon").GetComponent<UISprite>();
        skillname = objleft.FindChild("Skill_Name").GetComponent<UILabel>();
        lockcount = objleft.FindChild("lable_num").GetComponent<UILabel>();
        nowEffect = objleft.FindChild("Scroll View/Panel/Tabel/Item_Cureff/LabPro").GetComponent<UILabel>();
        nextEffect = objleft.FindChild("Scroll View/Panel/Tabel/Item_Nexteff/LabPro").GetComponent<UILabel>();

    }

    #region 右边列表
    //给某行赋值
    void SetItemData(int itemPos, int LinePos)
    {
        List<RideSkill> ridelist = new List<RideSkill>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < ridelists.Count)
            {
                ridelist.Add(ridelists[OneLineCount * LinePos + i]);
            }
        }
        item_RideSkillList[itemPos].Setdata(ridelist);
    }

    /// <summary>
    /// 循环列表刷新行
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (MaxItemLine < 4 || !Isinit)
            return;//小于4个不会循环
        if (go.name.StartsWith("Item_RideSkillList_"))
        {
            int refreshUseIndex = 0;
            int.TryParse(go.name.Replace("Item_RideSkillList_", string.Empty),
                out refreshUseIndex);
            if (realIndex > 0)
            {
                item_RideSkillList[refreshUseIndex - 1]
                    .gameObject.SetActive(false);
                return;
            }
            int unsignedRealIndex = Mathf.Abs(realIndex);
            if (MaxItemLine > unsignedRealIndex)
                SetItemData(refreshUseIndex - 1, unsignedRealIndex);
        }
    }
    #endregion

    //点击
    public void _OnclickID(uint id, bool islock)
    {
        // The ID must exist in the skill data, because skillID is read right away. Every row then
        // refreshes its check marks.
        rideSkillNow = UnitySingleton<DataManager>.Instance.GetRideSkillByID(id);
        selectLock = islock;
        SetLeft(rideSkillNow.skillID);
        if (item_RideSkillList != null)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_RideSkillList[i].SetCheckList();
            }
        }
    }

    #region 学习升级
    public void _Onclick(string name)
    {
        switch (name)
        {
            case "btn_study":
                SkillUp();
                break;
            default:
                Debug.LogError("未知时间");
                break;
        }
    }

    //学习|升级骑术
    void SkillUp()
    {
        // Guards run in order: locked skill, no selection, max level, not enough material. Only
        // when all pass is the request sent. skillLevel[level] holds the cost of reaching the next
        // level, so at level 0 entry 0 is the cost of learning the skill.
        if (selectLock)
        {
            //这个骑术目前不记学习
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500210));
            return;
        }
        if (rideSkillNow == null)
            return;
        int level = (int)PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(rideSkillNow.skillID);
        if (level == rideSkillNow.MaxLevel)
        {
            //这个骑术已满级
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500211));
            return;
        }
        uint mhave = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(rideSkillNow.skillLevel[level].needGoodIndex);

        if (mhave < rideSkillNow.skillLevel[level].needGoodcount)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500215));
            return;
        }
        _SendMsgUp();
    }

    //发送消息
    void _SendMsgUp()
    {
        // Only the skill ID is sent; the level and material checks are done in SkillUp beforehand.
        MSGC2S_RIDES_UPGRADE_SKILL ms = new MSGC2S_RIDES_UPGRADE_SKILL();
        ms.nSkillID = rideSkillNow.skillID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ms));
    }
    #endregion

    void SetData()
    {
        ridelists.Clear();
        ridelists = DataManager.Instance.GetRideSkillList();
        // Without a previous selection the first skill is chosen, so the list must not be empty.
        if (rideSkillNow == null)
            rideSkillNow = ridelists[0];

        // Rounds the skill count up to whole lines: 9 skills give 3 lines, 10 give 4.
        MaxItemLine = ridelists.Count % OneLineCount == 0
            ? ridelists.Count / OneLineCount
            : (ridelists.Count / OneLineCount) + 1;//一共几行
        if (MaxItemLine < MaxItemNum)
            MaxItemLine = MaxItemNum;//如果是小于3个 加载3个 显示空
        //设置右边
        SetRight();
        //设置左边
        SetLeft(rideSkillNow.skillID);
    }
    //设置右边
    void SetRight()
    {
        if (ridelists == null)
            return;

        // One wrap index per line, running from 1 - MaxItemLine up to 0; 5 lines give -4 to 0.
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;//减去界面自然存在的3个
        // With more lines than rows, the wrap is enabled and rows are recycled while scrolling.
        // Otherwise MaxItemLine is exactly 3 after SetData, so each row shows its own line. A row
        // given no skills hides itself in Setdata.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_RideSkillList[i].gameObject.SetActive(true);
                SetItemData(i, i);//存在几个填充几个
                if (isfirst)
                {
                    item_RideSkillList[i].transform.localPosition = new Vector3(0,
                        -myWrap.itemSize * i, 0);
                }
            }

        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                if (isfirst)
                {
                    item_RideSkillList[i].transform.localPosition = new Vector3(0,
                      -myWrap.itemSize * i, 0);
                }
                if (i >= MaxItemLine)
                {
                    item_RideSkillList[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }

        // First showing only: turns off the spring, moves the panel to its start position and
        // clears the clip offset so the list opens at its top.
        if (isfirst)
        {
            RightSpringP.enabled = false;
            RightPanel.transform.localPosition = new Vector3(180, 8, 0);
            RightPanel.clipOffset = Vector2.zero;
            RightView.ResetPosition();
        }
        isfirst = false;
    }
    //设置左边
    void SetLeft(uint id)
    {
        // Finds the matching skill in ridelists. If none matches, the previous selection stays.
        for (int i = 0; i < ridelists.Count; i++)
        {
            if (id == ridelists[i].skillID)
                rideSkillNow = ridelists[i];
        }
        if (rideSkillNow == null)
            return;
        int level = (int)PlayerManager.Instance.MainPlayer.GetMyRideSkillLevelByID(rideSkillNow.skillID);
        string m_des;
        // Three cases by learned level. Level 0 shows the learn text and entry 0's cost. MaxLevel
        // hides the cost and shows the last entry's effect. Levels in between show entry level's
        // cost and entry level - 1's effect. Effect text is a format string filled with the
        // semicolon-separated parameters.
        if (level == 0)
        {
            m_des = UnitySingleton<DataManager>.Instance.GetString(5500213);
            int index = rideSkillNow.skillLevel[level].needGoodIndex;
            needgood.SetData(GoodsManager.Instance.GetGoods(index), 0);
            needcount.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(index).ToString() + "/" +
                rideSkillNow.skillLevel[level].needGoodcount;
        }
        else if (level == rideSkillNow.MaxLevel)
        {
            needgood.gameObject.SetActive(false);
            m_des = string.Format(UnitySingleton<DataManager>.Instance.GetString(rideSkillNow.skillLevel[level - 1].effectDescId), rideSkillNow.skillLevel[level - 1].effectParam.Split(';'));
        }
        else
        {
            int index = rideSkillNow.skillLevel[level].needGoodIndex;
            needgood.SetData(GoodsManager.Instance.GetGoods(index), 0);
            needcount.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(index).ToString() + "/" +
                rideSkillNow.skillLevel[level].needGoodcount;
            m_des = string.Format(UnitySingleton<DataManager>.Instance.GetString(rideSkillNow.skillLevel[level - 1].effectDescId), rideSkillNow.skillLevel[level - 1].effectParam.Split(';'));
        }
        nowEffect.text = m_des;

        // The next effect uses entry level: at level 2 of 5, entry 2 describes level 3.
        if (level < rideSkillNow.MaxLevel)
        {
            m_des = string.Format(UnitySingleton<DataManager>.Instance.GetString(rideSkillNow.skillLevel[level].effectDescId), rideSkillNow.skillLevel[level].effectParam.Split(';'));
        }
        else
        {
            m_des = UnitySingleton<DataManager>.Instance.GetString(5500212);
        }
        nextEffect.text = m_des;
        SetLockNum();

        skillLevel.text = level.ToString() + "/" + rideSkillNow.MaxLevel;
        // skilltype 1 uses a localized string; any other type shows the fixed text PVP.
        if (rideSkillNow.skilltype == 1)
        {
            skillType.text = UnitySingleton<DataManager>.Instance.GetString(150058);
        }
        else
        {
            skillType.text = "PVP";
        }

        skillspr.spriteName = rideSkillNow.skillspr;
        skillname.text = UnitySingleton<DataManager>.Instance.GetString(rideSkillNow.skillNameId);
    }

    //解锁数量刷新
    void SetLockNum()
    {
        if (rideSkillNow == null)
            return;
        // Counts skills whose rankneed the ride rank meets: rank 4 with needs 1, 3 and 5 gives
        // 2/3.
        int mNum = PlayerManager.Instance.MainPlayer.GetMyRideRank();
        int count = 0;
        for (int i = 0; i < ridelists.Count; i++)
        {
            if (mNum >= ridelists[i].rankneed)
            {
                count++;
            }
        }
        lockcount.text = count + "/" + ridelists.Count;
    }


    #region 刷新
    //刷新选中
    void SetRefresh()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            item_RideSkillList[i].SetRefreshIcon(rideSkillNow.skillID);
        }
    }
    //刷新红点
    void SetRefreshRedTip()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            item_RideSkillList[i].SetRefreshRedTip();
        }
    }
    #endregion

    /// <summary>
    /// The flags are polled each fixed step and cleared once handled, so several sets before the
    /// next step lead to one refresh. The data refresh reads rideSkillNow, which SetData fills when
    /// the window is shown.
    /// </summary>
    void FixedUpdate()
    {
        if (refreshdata)
        {
            SetRefresh();
            SetLeft(rideSkillNow.skillID);
            refreshdata = false;
        }
        if (refreshRedTip)
        {
            SetRefreshRedTip();
            // After the rows refresh their own tips, CheckTip updates the static flag behind
            // HaveRedTip.
            CheckTip();
            refreshRedTip = false;
        }
    }
}
