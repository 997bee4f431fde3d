/*
 * Shows the level reward list and keeps it in step with public static fields. Show opens the
 * panel, runs InitComoponent once, and sends a level query. FixedUpdate then polls the static
 * fields. When bGetWelfareMsg is set, it lays out rows from LevelWelfareMsg through ShowUIData.
 * When rewardGetLevel is positive, it pushes that tier's state to every row. Each flag is cleared
 * once handled. Up to six entries get one row each. With seven or more, the six rows become a wrap
 * list indexed 0 down to 1 - Count. The static CheckHaveReward sets HaveRedTip from the same
 * message and the player level.
 */
using System;
using UnityEngine;
//等级福利
public class UILevelWelfare : MonoBehaviour
{
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    /// <summary>
    /// Six reusable rows. For lists longer than six, OnInitializeItem refills them as the list
    /// scrolls.
    /// </summary>
    private Item_LevelWelfare[] Items = new Item_LevelWelfare[6];
    // 等级福利的内容
    public static MSGS2C_MC_LEVEL_QUERY LevelWelfareMsg = null;
    // 领奖成功后刷新
    public static int rewardGetLevel = 0;
    // 领取等级福利返回
    public static bool bGetWelfareMsg = false;
    // 控件初始化
    private bool bInit = false;
    // 刷新数据标记
    private bool bRefreshData = false;

    public static bool HaveRedTip = false;
    /// <summary>
    /// 检查是否有事件
    /// </summary>
    public static void CheckHaveReward()
    {
        // Cleared first, so every early return leaves the dot off.
        HaveRedTip = false;
        // 判断是否显示红点
        // 根据功能表条件,开启显示消息
        if (!DataManager.Instance.FunctionCanUse((int)FunctionEventDefine.LevelReward)) return;
        // 防止没有值
        if (LevelWelfareMsg == null || LevelWelfareMsg.showList.Count == 0) return;
        int nlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for (int i = 0; i < LevelWelfareMsg.showList.Count; i++)
        {
            // Tiers in state 2, and tiers with an amount limit of 0, never raise the dot. A limit
            // of -1 still counts.
            if (LevelWelfareMsg.showList[i].nState == 2 || LevelWelfareMsg.showList[i].nAmountLimit == 0) continue;
            // The first remaining tier at or below the player level sets the dot. For example, a
            // level-35 player with a state-1 tier at level 30 gets it.
            if (nlv >= LevelWelfareMsg.showList[i].nLevel)
            {
                HaveRedTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    private void InitComoponent()
    {
        // Guard so the lookups and the callback hookup run only on the first Show.
        if (bInit == true)
            return;
        bInit = true;
        // 初始化组件
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < 6; i++)
        {
            // Row i takes the child named item_LevelReward(i+1).
            Items[i] = myWrap.transform.FindChild("item_LevelReward" + (i + 1)).GetComponent<Item_LevelWelfare>();
        }
    }

    /// <summary>
    /// 请求发送
    /// </summary>
    public void Show()
    {
        // 打开UI
        gameObject.SetActive(true);
        InitComoponent();        
        // 发送查询等级奖励信息
        MSGC2S_MC_LEVEL_QUERY sMsg = new MSGC2S_MC_LEVEL_QUERY();
        // This only sends the query. The rows are filled later in FixedUpdate, once bGetWelfareMsg
        // is set.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }

    /// <summary>
    /// 获取等级对应的数据
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    private LevelWelfareReward GetRewardLastNum(int lv)
    {
        // A linear search by tier level. It reads LevelWelfareMsg without a null check, so the
        // message has to be set before this is called.
        for (int i = 0; i < LevelWelfareMsg.showList.Count; i++)
        {
            if (LevelWelfareMsg.showList[i].nLevel == lv)
                return LevelWelfareMsg.showList[i];
        }
        // Returns null when no tier has that level, and the caller then skips the row update.
        return null;
    }


    /// <summary>
    /// 刷新显示
    /// </summary>
    private void FixedUpdate()
    {
        // 刷新滚动列表
        if (bRefreshData == true)
        {
            // ShowUIData sets bRefreshData for long lists. The wrap is forced on the next
            // FixedUpdate, after the position reset, and this fills the rows through
            // OnInitializeItem.
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
        // 等级福利信息返回初始化
        if (bGetWelfareMsg == true)
        {
            if (LevelWelfareMsg != null)
            {
                ShowUIData();
            }
            // The flag is cleared even when the message is null, so a missing reply is not
            // retried.
            bGetWelfareMsg = false;
            UIWelfare.ReSetRedTipShow = true;
        } 
        // 奖品领取状态修改
        if (rewardGetLevel > 0)
        {
            LevelWelfareReward chkA = GetRewardLastNum(rewardGetLevel);
            // Cleared before use, so each claimed level is handled once even when no tier matches.
            rewardGetLevel = 0;
            if (chkA != null)
            {
                // The values come from the stored list, so the rows show whatever nState and
                // nAmountLimit that list holds.
                RewardIsGet(chkA.nLevel, chkA.nAmountLimit, chkA.nState);
            }
            UIWelfare.ReSetRedTipShow = true;
        }
    }

    /// <summary>
    /// 刷新已成功领取的奖品状态
    /// </summary>
    /// <param name="level">成功领取的等级</param>
    private void RewardIsGet(int level, int limitNum, int state)
    {
        for (int i = 0; i < 6; i++)
        {
            // Every row gets the call, and only the row with the matching level changes.
            Items[i].RewardIsGet(level, limitNum, state);
        }
    }

    /// <summary>
    /// 等级福利的初始化
    /// </summary>
    private void ShowUIData()
    {
        // With 10 entries the range is -9 to 0. OnInitializeItem reads it back by taking the
        // absolute value.
        myWrap.minIndex = 1 - LevelWelfareMsg.showList.Count;
        myWrap.maxIndex = 0;
        //判断长度是否超过六个
        if (LevelWelfareMsg.showList.Count > 6)
        {
            for (int i = 0; i < 6; i++)
            {
                // Rows are spaced 128 units apart and are not filled here. The forced wrap on the
                // next FixedUpdate fills them.
                Items[i].gameObject.SetActive(true);
                Items[i].transform.localPosition = new Vector3(0, -128 * i, 0);
            }
            panelView.ResetPosition();
            myWrap.enabled = true;
            bRefreshData = true;
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                // Rows past the end of the list are hidden. With 4 entries, rows 4 and 5 are
                // hidden.
                if(i >= LevelWelfareMsg.showList.Count) 
                {
                    Items[i].gameObject.SetActive(false);
                    continue;
                }
                Items[i].gameObject.SetActive(true);
                Items[i].SetData(LevelWelfareMsg.showList[i]);
                Items[i].transform.localPosition = new Vector3(0, -128 * i, 0);
            }
        }
        // Moves the scroll panel to its fixed start position in both branches.
        panelView.transform.localPosition = new Vector3(0, 254, 0);
    }

    /// <summary>
    /// 数据变动回调
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With six or fewer entries, ShowUIData has already filled the rows directly, so the wrap
        // is switched off.
        if (LevelWelfareMsg == null || LevelWelfareMsg.showList.Count == 0 || LevelWelfareMsg.showList.Count < 7)
        {
            myWrap.enabled = false;
            return;
        }
        if (go.name.StartsWith("item_LevelReward"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("item_LevelReward", string.Empty), out index);
            // List positions run from 0 down to 1 - Count, so a positive realIndex lies above the
            // list and its row is hidden.
            if (realIndex > 0)
            {
                Items[index - 1].gameObject.SetActive(false);
                return;
            }
            // For a realIndex of zero or below, its absolute value is the list position, so
            // realIndex -7 shows entry 7.
            Items[index - 1].SetData(LevelWelfareMsg.showList[Mathf.Abs(realIndex)]);
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Hide()
    {
        // 隐藏界面
        gameObject.SetActive(false);
    }
}
