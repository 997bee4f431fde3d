/*
 * Drives the level tab of the god tree screen: it shows the current and next level's reward lists,
 * the level-up cost item, a timed special reward, and a red notice mark, and it sends level-up,
 * reward, special-reward and ripening requests to the server. Panel references are found once in
 * InitComponent, and InitData must run after it because it hooks the wrap lists found there.
 * Server replies come back through the On… handlers, which refresh state from the player's god
 * tree data and redraw. Static fields (current level info, max level and the notice flags) are
 * shared with the static CheckRedTip, so other code can ask for the notice without an instance.
 * FixedUpdate counts the special reward down once per second and repeats level-up attempts while
 * auto mode is on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIGodTreeLevel : MonoBehaviour
{



    //保存提示标记的key
    private const string m_keyConfirmRipening = "ConfirmRipening";

    private UILabel m_labLevel;

    private UILabel m_labNextLevel;

    private UILabel m_labSpecialTime;

    private UILabel m_labRipeningCount;

    private Item_Good m_itemSpecialReward;

    private Item_Good m_itemSecondSpecialReward;

    private Item_Good m_itemGoodsUp;

    //升级信息图标
    private GameObject m_goNextLevelInfo;

    //已达到级别图标
    private GameObject m_goMaxLevel;

    private UISprite m_sprGetGoods;

    private GameObject m_goRipeningButton;

    private GameObject m_goGetSpecialButton;

    private GameObject m_goLockGoods;

    private GameObject m_goBG1;

    private GameObject m_goBG2;

    private GameObject m_goLevel;

    private GameObject m_goSpecialCheck1;

    private GameObject m_goSpecialCheck2;

    //树等级提示
    private UISprite m_sprRedTip;

    private UIMyWrapContent m_uiWrapCurRewardList;

    private UIMyWrapContent m_uiWrapNextRewardList;

    private ParticleSystem m_particleTime;


    /// <summary>
    /// Static and shared with CheckRedTip, which overwrites it with the info for the player's
    /// stored level, so any red-tip check can replace what the instance code loaded for
    /// UIGodTree.m_nLevel.
    /// </summary>
    private static GodTreeLevelInfo m_levelInfoCur = null;

    private GodTreeLevelInfo m_levelInfoNext = null;

    /// <summary>
    /// Points at the player's received-reward dictionary after UpdateRewardData; keyed by reward
    /// goods ID, holding the count that can be collected.
    /// </summary>
    public  static Dictionary<int,int> m_dictStoreReward = null;

    /// <summary>
    /// Highest level in the level table, set by InitData; it stays 0 until then.
    /// </summary>
    private static int s_nMaxLevel = 0;

    //临界等级_到达临界等级时背景图片改变
    private int m_nLevelChangeBG = 30;

    private bool m_bInitComponent = false;

    private bool m_bInitData = false;

    private bool m_bGetReward = false;

    /// <summary>
    /// The three notice flags: CheckRedTip recomputes the first two, while HaveSpecialReward is set
    /// only by the special-reward code and the countdown.
    /// </summary>
    private static bool HaveCostItem = false;

    private static bool HaveReward = false;

    private static bool HaveSpecialReward = false;

    /// <summary>
    /// Set when a ripening request is sent so the next special-time reply plays the particle effect
    /// once.
    /// </summary>
    private bool m_bPlayRipenEffect = false;

    private bool m_bAutoUp = false;

    private float m_fAutoUpUseTime = 0;

    /// <summary>
    /// Interval in seconds between automatic level-up attempts while m_bAutoUp is on.
    /// </summary>
    private float m_fAutoTime = 0.05f;

    /// <summary>
    /// Seconds left until the special reward can be collected; 0 means it is ready.
    /// </summary>
    private uint nEndTime = 0;

    /// <summary>
    /// Time left before the next one-second countdown step; starting at 0 makes the first step
    /// happen on the first fixed frame.
    /// </summary>
    private float fUseTime = 0;

    private bool bTimeGo = false;

    /// <summary>
    /// Each read reruns CheckRedTip, so the value reflects the player's data at the time it is read
    /// and not a cached result.
    /// </summary>
    public static bool CanLevelUp
    {
        get
        {
            CheckRedTip();
            return HaveCostItem;
        }
    }

    public static bool CanGetReward
    {
        get
        {
            CheckRedTip();
            return HaveReward || HaveSpecialReward;
        }
    }

    /// <summary>
    /// Reads both properties, so CheckRedTip runs twice per read.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return CanLevelUp || CanGetReward;
        }
    }

    /// <summary>
    /// Runs once per instance and needs InitComponent to have run first, since it assigns callbacks
    /// on the wrap lists found there.
    /// </summary>
    public void InitData()
    {
        if (m_bInitData)
        {
            return;
        }

        m_bInitData = true;
        m_uiWrapCurRewardList.onInitializeItem = OnInitRewardItem;
        m_uiWrapNextRewardList.onInitializeItem = OnInitNextRewarItem;

        // Takes the lv of the last table entry as the maximum, so the table is expected to end
        // with the highest level; an empty list makes the index -1 and throws.
        s_nMaxLevel = UIGodTree.m_godTreeData.listLevelInfo[UIGodTree.m_godTreeData.listLevelInfo.Count-1].lv;
    }


    ///初始化游戏组件
    private void InitComponent()
    {
        if (m_bInitComponent)
        {
            return;
        }

        m_bInitComponent = true;

        // Paths are relative to this object, except the red tip sprite, which lives under the
        // parent's toggle bar.
        m_labLevel = transform.Find("NextLevelPanel/Level/Label_Cur").GetComponent<UILabel>();
        m_labNextLevel = transform.Find("NextLevelPanel/Level/Label_Next").GetComponent<UILabel>();
        m_labRipeningCount = transform.Find("_LabRipeningCountTip").GetComponent<UILabel>();
        m_labSpecialTime = transform.Find("_LabTimeTip").GetComponent<UILabel>();

        m_itemSpecialReward = transform.Find("SpecialRewardGoods").GetComponent<Item_Good>();
        m_itemSecondSpecialReward = transform.Find("SecondSpecialRewardGoods").GetComponent<Item_Good>();
        m_itemGoodsUp = transform.Find("NextLevelPanel/Item_Good").GetComponent<Item_Good>();

        m_sprGetGoods = transform.Find("LevelPanel/Btn_get/bg").GetComponent<UISprite>();

        m_sprRedTip = transform.parent.Find("Toggles/ToggleLevel/sprRedTip").GetComponent<UISprite>();

        m_uiWrapCurRewardList = transform.Find("LevelPanel/GetGoodsListScroll").GetComponent<UIMyWrapContent>();
        m_uiWrapNextRewardList = transform.Find("NextLevelPanel/GetGoodsListScroll").GetComponent<UIMyWrapContent>();

        m_goMaxLevel = transform.Find("LevelMaxTip").gameObject;
        m_goNextLevelInfo = transform.Find("NextLevelPanel").gameObject;
        m_goGetSpecialButton = transform.Find("Btn_getSpecialReward").gameObject;
        m_goRipeningButton = transform.Find("Btn_Ripening").gameObject;
        m_goLockGoods = transform.Find("LockGood").gameObject;
        m_goLevel = transform.Find("NextLevelPanel/Level").gameObject;

        m_goBG1 = transform.Find("Frame/bg4").gameObject;

        m_goBG2 = transform.Find("Frame/bg5").gameObject;

        m_particleTime = transform.Find("effect").GetComponent<ParticleSystem>();
        m_goSpecialCheck1 = transform.Find("SpecialRewardGoods/Check").gameObject;
        m_goSpecialCheck2 = transform.Find("SecondSpecialRewardGoods/Check").gameObject;
    }

    public void UpdateRewardData()
    {
        InitComponent();
        InitData();

        m_levelInfoCur = GetLevelInfo(UIGodTree.m_nLevel );//当前等级
        
        // Looked up by level number, so at the top level the next entry is null and the next-level
        // panel switches to its max-level view.
        m_levelInfoNext = GetLevelInfo(UIGodTree.m_nLevel + 1);//下一级

        m_dictStoreReward = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.dictReceiveRewardData;
        m_bGetReward = false;
        // Collection is possible when any reward goods ID holds a positive count; with an empty
        // dictionary the flag stays false and GetRewards shows a tip instead of sending.
        foreach (var item in m_dictStoreReward)
        {
            if (item.Value > 0)
            {
                m_bGetReward = true;
                break;
            }
        }

        if (m_bGetReward)
        {
            m_sprGetGoods.spriteName = "button_24";
        }
        else
        {
            m_sprGetGoods.spriteName = "button_26";
        }
    }


    /// <summary>
    /// Linear search by lv field; returns null when no table row has that level, for example a
    /// level 0 with no row for it or one above the maximum.
    /// </summary>
    private static GodTreeLevelInfo GetLevelInfo(int level)
    {
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.godTreeData.listLevelInfo.Count; ++i)
        {
            if (UnitySingleton<DataManager>.Instance.godTreeData.listLevelInfo[i].lv == level)
            {
                return UnitySingleton<DataManager>.Instance.godTreeData.listLevelInfo[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Refreshes everything from the player's stored level before activating the object, so the
    /// panel never appears with stale data.
    /// </summary>
    public void Show()
    {
        InitComponent();
        InitData();
        //设置UI样式
        SetUIDisplay(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nLevel);

        gameObject.SetActive(true);
    }

    public void UpdateLevelData(int nLevel)
    {
        InitComponent();
        InitData();
        // UIGodTree.m_nLevel is the shared level that UpdateRewardData, GetSpecialRewardByID and
        // the background switch all read, so it must be set before they run.
        UIGodTree.m_nLevel = nLevel;
        UpdateRewardData();

        UpdateSpecialRewardData();
        //更新提示
        SetRedTip();
    }

    //设置等级UI。
    private void SetUIDisplay(int nLevel)
    {
        // Loads level infos and special-reward state first; the two list fills below rely on
        // m_levelInfoCur and m_levelInfoNext set there.
        UpdateLevelData(nLevel);

        //当前的可领取列表
        SetRewardGoodsInfo();

        //下一级可领取的
        SetNextRewardGoodsInfo();

    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Dispatches clicks by button object name; names not listed are ignored.
    /// </summary>
    public void _OnClick(string strName)
    {
        switch (strName)
        {
            case "Btn_get":
                GetRewards();
                break;
            case "Btn_up":
                TryLevelUp();
                break;
            case "Btn_getSpecialReward":
                GetSpecialReward();
                break;
            case "Btn_Ripening":
                TryRipening();
                break;
            default:
                break;
        }
    }

    private void UpdateSpecialRewardData()
    {
        // With the threshold at 30, levels 0 to 29 show the first background and level 30 and
        // above the second.
        if (UIGodTree.m_nLevel >= m_nLevelChangeBG)
        {
            m_goBG1.SetActive(false);
            m_goBG2.SetActive(true);
        }
        else
        {
            m_goBG1.SetActive(true);
            m_goBG2.SetActive(false);
        }

        GodTreeSpecialReward specailReward = GetSpecialRewardByID(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nSpecialID);
        GodTreeSpecialReward secondSpecialReward = GetSpecialRewardByID(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nSecondSpecialID);
        // With no special reward, the countdown stops and the timer label is hidden; buttons and
        // checks keep their previous state and the red tip is not refreshed on this path.
        if (specailReward == null)
        {
            bTimeGo = false;
            HaveSpecialReward = false;
            m_labSpecialTime.gameObject.SetActive(false);
            return;
        }
        else
        {

            m_itemSpecialReward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(specailReward.goodsID));
            m_itemSpecialReward.SetNumShow(specailReward.goodsCount);

            if(secondSpecialReward != null)
            {
                m_itemSecondSpecialReward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(secondSpecialReward.goodsID));
                m_itemSecondSpecialReward.SetNumShow(secondSpecialReward.goodsCount);

                m_goLockGoods.SetActive(false);
            }
            else
            {
                m_goLockGoods.SetActive(true);
            }
            // Starts the countdown that FixedUpdate steps once per second.
            bTimeGo = true;
            uint nGetTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nPreReceiveSpecialRewardTime;
            uint nNowTime = Global.ServerTimeForSecond;
            // Widened to long so a reward still pending gives a negative number instead of
            // wrapping around in uint; for example receive time 1000, reward time 3600 and server
            // time 2000 give -2600, so nEndTime becomes 2600 seconds.
            int nUseTime = (int)((long)nNowTime - ((long)nGetTime + specailReward.time));
            if (nUseTime >= 0)
            {//时间到，可以领取了
                HaveSpecialReward = true;
                nEndTime = 0;
            }
            else
            {
                nEndTime = (uint)(-nUseTime);
                HaveSpecialReward = false;
            }

            string strTime = UnitySingleton<DataManager>.Instance.Format(5600010, Helper.GetTimeShow((int)nEndTime));
            // The text table stores line breaks as a backslash followed by n; this turns them into
            // real newlines.
            m_labSpecialTime.text = strTime.Replace("\\n", "\n");

            //浇水天数
            string strRipeningCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetScriptDataValue("strRipeningCount");
            if (!string.IsNullOrEmpty(strRipeningCount))
            {
                // The script-data value overrides the stored ripening count when both differ; a
                // value that is not a valid integer makes int.Parse throw.
                int nRipeningCount = int.Parse(strRipeningCount);

                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount != nRipeningCount)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount = nRipeningCount;
                }
            }

            //浇水天数
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount < UIGodTree.m_godTreeData.landBase.nRipeningCount)
            {
                // The two text IDs are chosen by whether the ripening count is still below the
                // land limit; both get the current count and the limit.
                m_labRipeningCount.text = UnitySingleton<DataManager>.Instance.Format(5600031, (object)UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount, (object)UIGodTree.m_godTreeData.landBase.nRipeningCount);
            }
            else
            {
                m_labRipeningCount.text = UnitySingleton<DataManager>.Instance.Format(5600017, (object)UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount, (object)UIGodTree.m_godTreeData.landBase.nRipeningCount);
            }

            // When the reward is ready, the collect button replaces the ripening button and the
            // reward slots show checks, the second one only if a second reward exists.
            if (HaveSpecialReward)
            {
                m_goGetSpecialButton.SetActive(true);
                m_goRipeningButton.SetActive(false);
                m_goSpecialCheck1.SetActive(true);
                if (secondSpecialReward != null)
                {
                    m_goSpecialCheck2.SetActive(true);
                }
            }
            else
            {
                m_goGetSpecialButton.SetActive(false);
                m_goRipeningButton.SetActive(true);
                m_goSpecialCheck1.SetActive(false);
                m_goSpecialCheck2.SetActive(false);
            }
        }
        //更新提示
        SetRedTip();

    }


    private GodTreeSpecialReward GetSpecialRewardByID( int nID )
    {
        // Level 0 or an ID of 0 both mean no special reward, so the panel treats it as absent.
        if (UIGodTree.m_nLevel == 0 || nID == 0)
        {
            return null;
        }

        for (int i = 0; i < UIGodTree.m_godTreeData.listSpecialReward.Count; ++i)
        {
            if (nID ==  UIGodTree.m_godTreeData.listSpecialReward[i].ID)
            {
                return UIGodTree.m_godTreeData.listSpecialReward[i];
            }
        }
        return null;
    }

    //下一等级升级显示
    private void SetUpGoods()
    {
        if (m_levelInfoCur == null)
        {
            return;
        }

        // A goods ID of 0 means the level needs no cost item, so the icon is hidden.
        if (m_levelInfoCur.goodsID == 0)
        {
            m_itemGoodsUp.gameObject.SetActive(false);
            return;
        }

        m_itemGoodsUp.gameObject.SetActive(true);

        m_itemGoodsUp.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(m_levelInfoCur.goodsID));

        // Shows the required count next to how many of that goods the player owns.
        m_itemGoodsUp.SetNumShow(m_levelInfoCur.goodsCount,
            (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(m_levelInfoCur.goodsID));
    }


    //界面说明按钮
    public void ShowHelp()
    {
        // The numbers are a help text ID and a common item index passed as-is to the UI manager.
        UnitySingleton<UIManager>.Instance.ShowHelp(1000113, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
    }

    //更新领取奖励次数
    private void OnRewardUpdate(int nRewardGoodID, int nCount)
    {
        // The red tip is recomputed before the count is written, so it reflects the data as it was
        // before this update.
        SetRedTip();

        if (m_dictStoreReward.ContainsKey(nRewardGoodID))
        {
            m_dictStoreReward[nRewardGoodID] = nCount;
        }
        else
        {
            m_dictStoreReward.Add(nRewardGoodID, nCount);
        }
    }

    ///升级可获取物品不带up标记
    private void OnInitRewardItem(GameObject item, int wrapIndex, int realIndex)
    {
        // Fills one pooled row of the current reward list; rows past the reward count are hidden.
        if (m_levelInfoCur == null)
        {
            return;
        }


        if (wrapIndex > m_levelInfoCur.listReward.Count-1 )
        {
            item.SetActive( false);
            return;
        }

        item.SetActive(true);
        // The list runs from minIndex up to 0, so realIndex is 0 or negative and its absolute
        // value is the reward index; with 3 rewards realIndex takes 0, -1 and -2 for rewards 0, 1
        // and 2.
        GodTreeReward reward = m_levelInfoCur.listReward[Mathf.Abs(realIndex)];
        int rewardCount = 0;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.dictReceiveRewardData.ContainsKey( reward.rewardGoodsID))
        {
            rewardCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.dictReceiveRewardData[reward.rewardGoodsID];
        }

        m_uiWrapCurRewardList.transform.GetChild(wrapIndex).GetComponent<RewardInfoItem>().SetData(rewardCount, reward);
    }

    private void OnInitNextRewarItem(GameObject item, int wrapIndex, int realIndex)
    {
        GodTreeReward reward = null;
        GodTreeReward cur = null;

        // Pairs the current and next level rewards that share the same index, so each row can
        // compare the two.
        if (m_levelInfoNext != null && Mathf.Abs(realIndex) < m_levelInfoNext.listReward.Count)
        {
            reward = m_levelInfoNext.listReward[Mathf.Abs(realIndex)];
        }

        if (m_levelInfoCur != null && Mathf.Abs(realIndex) < m_levelInfoCur.listReward.Count)
        {
            cur = m_levelInfoCur.listReward[Mathf.Abs(realIndex)];
        }

        // A row is shown if either level has a reward at that index; at the top level the next
        // info is null and only the current reward is passed.
        if (cur == null && reward == null)
        {
            item.SetActive(false);
            return;
        }
        item.SetActive(true);

        m_uiWrapNextRewardList.transform.GetChild(wrapIndex).GetComponent<NextRewardInfoItem>().SetData(cur,reward);

    }

    private void SetRewardGoodsInfo()
    {
        if (m_levelInfoCur == null)
        {
            m_uiWrapCurRewardList.gameObject.SetActive(false);
        }
        else
        {
            m_uiWrapCurRewardList.gameObject.SetActive(true);
            // Setting minIndex to 1 minus the count gives exactly one index per reward; for
            // example 4 rewards give -3.
            m_uiWrapCurRewardList.minIndex = -m_levelInfoCur.listReward.Count + 1;
            m_uiWrapCurRewardList.MyUpdate();
        } 
    }

    //下一级显示
    private void SetNextRewardGoodsInfo()
    {
        //下一级升级物品，自带右上角up箭头
        SetUpGoods();

        if (UIGodTree.m_nLevel >= s_nMaxLevel)
        {//最高等级
            // At the top level the next list shows the current level's rewards and the level
            // labels are hidden.
            m_goMaxLevel.SetActive(true);//已达到最大阶级
            m_goLevel.SetActive(false);

            //右侧2,3级
            m_uiWrapNextRewardList.minIndex = -m_levelInfoCur.listReward.Count + 1;
            m_uiWrapNextRewardList.MyUpdate();
            return;
        }

        m_labLevel.text = "Lv." + (m_levelInfoCur!= null ? m_levelInfoCur.lv.ToString() :"0");//当前
        m_labNextLevel.text = "Lv." + m_levelInfoNext.lv.ToString();//下一级





        //下一级可领取
        m_uiWrapNextRewardList.minIndex = -m_levelInfoNext.listReward.Count + 1;
        // Same index range rule as the current list, sized by the next level's reward count.
        m_uiWrapNextRewardList.MyUpdate();
    }

    #region Net
    /// <summary>
    /// Any failed check also turns auto mode off, so repeated attempts from FixedUpdate stop at the
    /// maximum level or when the player is short of the cost item.
    /// </summary>
    public void TryLevelUp()
    {
        if ( m_levelInfoCur == null)
        {
            return;
        }

        if (UIGodTree.m_nLevel >= s_nMaxLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600027));
            m_bAutoUp = false;
            return;
        }

        // The level-up cost is the current level's goods, which must be owned at least goodsCount
        // times.
        if (m_levelInfoCur.goodsCount > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(m_levelInfoCur.goodsID))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600030));
            m_bAutoUp = false;
            return;
        }

        SendLevelUpMsg();
    }

    /// <summary>
    /// Tries once right away, then FixedUpdate retries every m_fAutoTime seconds until a check in
    /// TryLevelUp clears m_bAutoUp.
    /// </summary>
    public void AutoLevelUp()
    {
        m_bAutoUp = true;
        m_fAutoUpUseTime = m_fAutoTime;
        TryLevelUp();
    }

    private void SendLevelUpMsg()
    {
        MSGC2S_GODTREE_LEVELUP msg = new MSGC2S_GODTREE_LEVELUP();//升级
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    //领取奖励
    public void GetRewards()
    {
        // m_bGetReward comes from the last UpdateRewardData, so this check uses the counts as of
        // that refresh.
        if (!m_bGetReward)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600016));
            return;
        }

        SendGetRewardMsg();
    }

    private void SendGetRewardMsg()
    {
        MSGC2S_GODTREE_REQUEST_REWARD msg = new MSGC2S_GODTREE_REQUEST_REWARD();//领取奖励
        // Type 2 is used by the normal reward collect and type 1 by the special reward below; both
        // use the same message class.
        msg.type = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void GetSpecialReward()
    {

        if (!HaveSpecialReward)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600016));
            return;
        }

        // Cleared before sending, so another click before the server replies shows the tip instead
        // of sending a second request.
        HaveSpecialReward = false;
        SendGetSpecialRewardsMsg();
    }

    private void SendGetSpecialRewardsMsg()
    {
        MSGC2S_GODTREE_REQUEST_REWARD msg = new MSGC2S_GODTREE_REQUEST_REWARD();//领取特殊奖励
        msg.type = 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void TryRipening()
    {
        // Ripening is refused once the player's count equals the land's limit.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nRipeningCount == UnitySingleton<DataManager>.Instance.godTreeData.landBase.nRipeningCount)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600017));
            return;
        }

        // A positive saved setting means the player chose to skip the confirmation, so the request
        // goes out at once.
        if (LocalSetting.GetOnlineSetting(m_keyConfirmRipening) > 0)
        {
            SendRipeningMsg();
            return;
        }

        // Asks for confirmation, showing the gem cost from the land data; the answer comes back
        // through ShowRipeningConfirmWindow.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.Format(5600032, (object)UIGodTree.m_godTreeData.landBase.nNeedGem).Replace("\\n", "\n"), MessageDisposType.NULL, ShowRipeningConfirmWindow);
        
    }

    public void ShowRipeningConfirmWindow(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            // A ticked box saves the skip setting, so later TryRipening calls send without asking.
            if (bCheck)
            {
                LocalSetting.SetOnlineSetting(m_keyConfirmRipening, 1);
            }

            SendRipeningMsg();

        }
        else if (Event == EBtnType.Close)
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMessageTip);
        }
    }

    private void SendRipeningMsg()
    {
        MSGC2S_GODTREE_RIPENING msg = new MSGC2S_GODTREE_RIPENING();//浇水
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        // The effect flag is consumed by OnSpecialRewardTime when the server sends back the new
        // special reward time.
        m_bPlayRipenEffect = true;
    }

    #endregion


    //升级成功
    public void OnLevelUp(int nlevel)
    {
        // Cleared so SetUIDisplay loads both infos again for the new level before redrawing.
        m_levelInfoCur = null;
        m_levelInfoNext = null;
        SetUIDisplay(nlevel);
        UIGodTree.PlayUpEffect();
    }

    //领取奖励成功
    public void OnGetRewards(MSGS2C_GODTREE_GET_REWARD data)
    {
        // Only a result of 1 refreshes the counts and list; any other result leaves the panel
        // unchanged.
        if (data.result == 1)
        {
            UpdateRewardData();
            m_uiWrapCurRewardList.MyUpdate();
            SetRedTip();
        }

    }

    /// <summary>
    /// Sets the list range again as well as redrawing, since the reward count can change when the
    /// current level info is reloaded.
    /// </summary>
    public void OnRewardCount(MSGS2C_GODTREE_CUMU_REWARD data)
    {
        UpdateRewardData();
        SetRewardGoodsInfo();
        m_uiWrapCurRewardList.MyUpdate();
        SetRedTip();
    }

    public void OnSpecialRewardTime(MSGS2C_GODTREE_SPECIAL_TIME data)
    {
        // When a special reward is set, UpdateSpecialRewardData recomputes nEndTime from the
        // stored receive time, so this value remains only when there is none.
        nEndTime = (uint)data.time;
        UpdateSpecialRewardData();

        if (m_bPlayRipenEffect)
        {
            m_particleTime.Play();
            m_bPlayRipenEffect = false;
        }
    }

    /// <summary>
    /// Redraws everything from the player's stored level after the special reward has been
    /// collected.
    /// </summary>
    public void OnGetSpecialRewards()
    {
        SetUIDisplay(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nLevel);
    }

    //检测标记
    public void SetRedTip()
    {
        // InitComponent is needed here because the red tip sprite is found there and this can be
        // called before Show.
        InitComponent();
        CheckRedTip();
        m_sprRedTip.gameObject.SetActive(HaveRedTip);
    }

    //检测标记
    public static void CheckRedTip()
    {
        // Only the level-up and normal reward flags are reset; the special reward flag keeps the
        // value set by the countdown code.
        HaveCostItem = false;
        HaveReward = false;


        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        XmlGodTree xml = UnitySingleton<DataManager>.Instance.godTreeData;

        // Uses the player's stored level and writes the shared static, replacing whatever the
        // instance code had loaded.
        m_levelInfoCur = GetLevelInfo(player.myGodTreeData.nLevel);//当前等级

        if (m_levelInfoCur != null)
        {
            //面板显示领取奖励
            for (int i = 0; i < m_levelInfoCur.listReward.Count; ++i)
            {
                GodTreeReward reward = m_levelInfoCur.listReward[i];
                // A reward counts as full when its stored count reaches maxTime / unitTime *
                // count; for example maxTime 600, unitTime 60 and count 2 give a threshold of 20.
                if (player.myGodTreeData.dictReceiveRewardData.ContainsKey(reward.rewardGoodsID) &&
                    reward.maxTime / reward.unitTime * reward.count <=
                    player.myGodTreeData.dictReceiveRewardData[reward.rewardGoodsID])
                {
                    HaveReward = true;
                }
            }

            //右上角升级标记
            if (m_levelInfoCur.goodsID != 0)
            {
                // At or above the top level no level-up mark is shown; while s_nMaxLevel is still
                // 0 this check always returns early, so HaveCostItem stays false.
                if (player.myGodTreeData.nLevel >= s_nMaxLevel)
                {
                    return;
                }

                if ((long)player.GetSameGoodsNum(m_levelInfoCur.goodsID) >= m_levelInfoCur.goodsCount)
                {
                    HaveCostItem = true;
                }
            }
        }
    }

    /// <summary>
    /// One step of the special reward countdown, called once per second by FixedUpdate.
    /// </summary>
    private void UpdateSpecialTime()
    {
        if (nEndTime > 0)
        {
            nEndTime--;
        }
        // nEndTime is unsigned, so this is true only at zero; reaching zero stops the timer, marks
        // the reward ready and redraws, which also swaps the buttons.
        if(nEndTime <= 0)
        {
            nEndTime = 0;
            bTimeGo = false;
            HaveSpecialReward = true;
            UpdateSpecialRewardData();
        }
        m_labSpecialTime.text = UnitySingleton<DataManager>.Instance.Format(5600010, Helper.GetTimeShow((int)nEndTime)).Replace("\\n", "\n");
    }

    /// <summary>
    /// Uses fixed timesteps so the one-second countdown and the auto level-up interval follow game
    /// time.
    /// </summary>
    void FixedUpdate()
    {
        if(bTimeGo)
        {
            // Counts down from one second; on reaching zero it steps the timer and starts another
            // second.
            fUseTime -= Time.fixedDeltaTime;
            if(fUseTime <= 0.0001f)
            {
                UpdateSpecialTime();
                fUseTime = 1;
            }
        }
        if (m_bAutoUp)
        {
            // While auto mode is on, another level-up attempt is made every m_fAutoTime seconds,
            // without waiting for the server's reply to the last one.
            m_fAutoUpUseTime -= Time.fixedDeltaTime;
            if (m_fAutoUpUseTime <= 0.0001f)
            {
                TryLevelUp();
                m_fAutoUpUseTime = m_fAutoTime;
            }
        }
    }
}
