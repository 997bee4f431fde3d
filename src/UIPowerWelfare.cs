/*
 * Shows the combat-power reward list and keeps it in step with public static fields. Show opens
 * the panel, runs InitComponent once, and sends a power query. FixedUpdate polls the static
 * fields. When bGetWelfareMsg is set, it lays out rows from PowerWelfareMsg through ShowUIData.
 * When rewardGetPower is positive, it pushes the matching tier's state to every row. Each flag is
 * cleared once handled. Up to six entries get one row each. With seven or more, the six rows
 * become a wrap list indexed 0 down to 1 - Count. The static CheckHaveReward sets HaveRedTip by
 * comparing the player's PowerValue with each tier.
 */
using System;
using UnityEngine;
//战力福利
public class UIPowerWelfare : MonoBehaviour
{
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    /// <summary>
    /// Six reusable rows. For lists longer than six, OnInitializeItem refills them as the list
    /// scrolls.
    /// </summary>
    private Item_PowerWelfare[] Items = new Item_PowerWelfare[6];
    // 战力福利的内容
    public static MSGS2C_MC_FIGHTPWR_QUERY PowerWelfareMsg = null;
    // 领奖成功后刷新
    public static int rewardGetPower = 0;
    // 领取战力福利返回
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
        if (!DataManager.Instance.FunctionCanUse((int)FunctionEventDefine.PowerReward)) return;
        // 防止没有值
        if (PowerWelfareMsg == null || PowerWelfareMsg.showList.Count == 0) return;
        int nPower = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue;
        for (int i = 0; i < PowerWelfareMsg.showList.Count; i++)
        {
            // Tiers in state 2, and tiers with an amount limit of 0, never raise the dot. A limit
            // of -1 still counts.
            if (PowerWelfareMsg.showList[i].nState == 2 || PowerWelfareMsg.showList[i].nAmountLimit == 0) continue;
            // The first remaining tier whose required power the player has reached sets the dot.
            // For example, PowerValue 5000 against a tier of 4000 sets it.
            if (nPower >= PowerWelfareMsg.showList[i].nFightpwr)
            {
                HaveRedTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    private void InitComponent()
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
            // Row i takes the child named item_PowerReward(i+1).
            Items[i] = myWrap.transform.FindChild("item_PowerReward" + (i + 1)).GetComponent<Item_PowerWelfare>();
        }
    }

    /// <summary>
    /// 请求发送
    /// </summary>
    public void Show()
    {
        // 打开UI
        gameObject.SetActive(true);
        InitComponent();
        // 发送查询战力奖励信息
        MSGC2S_MC_FIGHTPWR_QUERY sMsg = new MSGC2S_MC_FIGHTPWR_QUERY();
        // This only sends the query. FixedUpdate fills the rows once bGetWelfareMsg is set.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
    }

    private PowerWelfareReward GetRewardLastNum(int Zl)
    {
        // A linear search by required power. It reads PowerWelfareMsg without a null check, so the
        // message has to be set first.
        for (int i = 0; i < PowerWelfareMsg.showList.Count; i++)
        {
            if (PowerWelfareMsg.showList[i].nFightpwr == Zl)
                return PowerWelfareMsg.showList[i];
        }
        // Returns null when no tier needs that power, and the caller then skips the row update.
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
            // ShowUIData sets bRefreshData for long lists. Forcing the wrap on the next
            // FixedUpdate fills the rows through OnInitializeItem.
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
        // 战力福利信息返回初始化
        if (bGetWelfareMsg == true)
        {
            if (PowerWelfareMsg != null)
            {
                ShowUIData();
            }
            // The flag is cleared even when the message is null, so a missing reply is not
            // retried.
            bGetWelfareMsg = false;
            UIWelfare.ReSetRedTipShow = true;
        } 
        // 奖品领取状态修改
        if (rewardGetPower > 0)
        {
            PowerWelfareReward chkA = GetRewardLastNum(rewardGetPower);
            // Cleared before use, so each claimed power value is handled once even when no tier
            // matches.
            rewardGetPower = 0;
            if (chkA != null)
            {
                // The values come from the stored list, so the rows show whatever nState and
                // nAmountLimit that list holds.
                RewardIsGet(chkA.nFightpwr, chkA.nAmountLimit, chkA.nState);
            }
            UIWelfare.ReSetRedTipShow = true;
        }
    }

    /// <summary>
    /// 刷新已成功领取的奖品状态
    /// </summary>
    /// <param name="Power">成功领取的战力</param>
    private void RewardIsGet(int Power, int limitNum, int state)
    {
        for (int i = 0; i < 6; i++)
        {
            // Every row gets the call, and only the row with the matching required power changes.
            Items[i].RewardIsGet(Power, limitNum, state);
        }
    }

    /// <summary>
    /// 战力福利的数据初始化
    /// </summary>
    private void ShowUIData()
    {
        // With 8 entries the range is -7 to 0. OnInitializeItem reads it back by taking the
        // absolute value.
        myWrap.minIndex = 1 - PowerWelfareMsg.showList.Count;
        myWrap.maxIndex = 0;
        //判断长度是否超过六个
        if (PowerWelfareMsg.showList.Count > 6)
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
                // Rows past the end of the list are hidden. With 2 entries, rows 2 to 5 are
                // hidden.
                if(i >= PowerWelfareMsg.showList.Count) 
                {
                    Items[i].gameObject.SetActive(false);
                    continue;
                }
                Items[i].gameObject.SetActive(true);
                Items[i].SetData(PowerWelfareMsg.showList[i]);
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
        if (PowerWelfareMsg == null || PowerWelfareMsg.showList.Count == 0 || PowerWelfareMsg.showList.Count < 7)
        {
            myWrap.enabled = false;
            return;
        }
        if (go.name.StartsWith("item_PowerReward"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("item_PowerReward", string.Empty), out index);
            // List positions run from 0 down to 1 - Count, so a positive realIndex lies above the
            // list and its row is hidden.
            if (realIndex > 0)
            {
                Items[index - 1].gameObject.SetActive(false);
                return;
            }
            // For a realIndex of zero or below, its absolute value is the list position, so
            // realIndex -3 shows entry 3.
            Items[index - 1].SetData(PowerWelfareMsg.showList[Mathf.Abs(realIndex)]);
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
