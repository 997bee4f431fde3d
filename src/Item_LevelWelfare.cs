/*
 * Drives one row of the level reward list. SetData fills the row from a LevelWelfareReward,
 * RewardIsGet updates it after a claim, and GetTheReward sends the claim request. SetData calls
 * InitComponent, which looks up the child widgets once and hooks OnInitializeItem to the goods
 * wrap, so SetData has to run before the other public methods. The row keeps the reward, its level
 * and the canGet flag. GetTheReward sends only while canGet is set, and RewardIsGet clears it. The
 * goods wrap maps scroll positions to reward entries by negating realIndex, so entry 0 sits at
 * realIndex 0 and later entries sit at negative indices.
 */
using System;
using System.Text;
using UnityEngine;
/// <summary>
/// 等级福利
/// </summary>
public class Item_LevelWelfare : MonoBehaviour
{
    // 等级标题
    private UILabel labLv;
    // 领奖等级
    private int rLevel;
    // 按钮底图
    private UISprite sprBtn;
    // 领取按钮
    private GameObject objBtn;
    // 按钮标题
    private UILabel labBtnTip;
    // 控件初始化
    private bool bInit = false;
    // 奖品剩余数
    private UILabel labLimitNum;
    // 领取
    private GameObject objIsGet;
    // 无货
    private GameObject objNoNum;

    /// <summary>
    /// SetData sets this when the tier is not in state 2 and the player level has reached the tier
    /// level. RewardIsGet clears it.
    /// </summary>
    private bool canGet;
    // 奖品列表
    private UIPanel PanelGoods;
    private UIScrollView GoodsView;
    private UIMyWrapContent myWrap;

    /// <summary>
    /// Six fixed goods slots, found by the names Item_Goods1 to Item_Goods6. In OnInitializeItem,
    /// the digit in a slot's name minus one gives its array index.
    /// </summary>
    private Item_Good[] items = new Item_Good[6];
    // 奖品数据
    private LevelWelfareReward Reward;

    public Item_LevelWelfare()
    {
    }

    /// <summary>
    /// 初始化奖品控件
    /// </summary>
    private void InitComponent()
    {
        // SetData calls this every time, so the guard keeps the lookups and the callback hookup to
        // the first call.
        if (bInit == true) return;
        bInit = true;
        // 组件初始化
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        labLimitNum = transform.FindChild("Label_LimitNum").GetComponent<UILabel>();
        objBtn = transform.FindChild("btn_Get").gameObject;
        labBtnTip = objBtn.transform.FindChild("Lab").GetComponent<UILabel>();
        sprBtn = objBtn.transform.FindChild("Background").GetComponent<UISprite>();
        objNoNum = transform.FindChild("sprNoNum").gameObject;
        objIsGet = transform.FindChild("sprIsGet").gameObject;

        PanelGoods = transform.FindChild("PanelGoods").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            // Slot i takes the child named Item_Goods(i+1), so i = 0 finds Item_Goods1.
            items[i] = PanelGoods.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
        // 列表组件
        GoodsView = PanelGoods.GetComponent<UIScrollView>();
        myWrap = PanelGoods.GetComponent<UIMyWrapContent>();
        // Long reward lists refill the slots through this callback as the goods panel scrolls.
        myWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// 设置档次数据
    /// </summary>
    /// <param name="reward"></param>
    public void SetData(LevelWelfareReward reward)
    {
        // On the first call this fills every widget field used below.
        InitComponent();
        Reward = reward;
        // 设置表头文字
        labLv.text = string.Format(DataManager.Instance.GetString(102015), reward.nLevel);
        // 保存领取等级
        rLevel = reward.nLevel;
        // An amount limit of -1 means unlimited, and a value above 0 means some remain. A limit of
        // 3 gives true, while 0 or any other negative gives false.
        bool bLimitNumEnough = (reward.nAmountLimit == -1 || reward.nAmountLimit > 0);
        // The button shows only while the tier is not in state 2 and stock remains. So a row in
        // state 1 with limit 0 shows objNoNum instead of the button.
        objBtn.SetActive(reward.nState == 2 ? false : bLimitNumEnough);
        objIsGet.SetActive(reward.nState == 2);
        objNoNum.SetActive(reward.nState == 1 && !bLimitNumEnough);
        // 剩余领取次数(-1:表示无限)
        labLimitNum.text = (reward.nAmountLimit != -1 ? string.Format(DataManager.Instance.GetString(500161), reward.nAmountLimit) : string.Empty);
        // 是否能领取
        canGet = (reward.nState != 2 && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= reward.nLevel);
        // The button label and the button sprite both follow canGet, as computed from the level at
        // the moment SetData runs.
        labBtnTip.text = canGet ? DataManager.Instance.GetString(100223) : DataManager.Instance.GetString(102016);
        Helper.SetBtnSprite(sprBtn, canGet ? EBTN_TYPE.EBTN_GREEN_MID : EBTN_TYPE.EBTN_GREEN_BIG);

        // The wrap runs from 1 - Length up to 0. With 9 rewards that is -8 to 0, which
        // OnInitializeItem turns back into entries 8 to 0 by negation.
        myWrap.minIndex = 1 - reward.nRwdID.Length;
        myWrap.maxIndex = 0;
        // 显示物品列表
        for (int i = 0; i < 6; i++)
        {
            // A slot is filled only when the list reaches that index and the id is positive. A
            // slot past the end of the list, or one whose id is 0 or less, shows empty. nRwdCount
            // is read at the same index, so it has to be at least as long as nRwdID wherever the
            // ids are positive.
            if (i < reward.nRwdID.Length && reward.nRwdID[i] > 0)
            {
                items[i].SetData(GoodsManager.Instance.GetGoods(reward.nRwdID[i]), reward.nRwdCount[i]);
            }
            else
            {
                items[i].ShowEmpty();
            }
        }
        // 初始化滚动框列表
        PanelGoods.clipOffset = Vector2.zero;
        // Together with the zeroed clip offset, this returns the goods panel to its start, so a
        // reused row does not keep the scroll from its previous reward.
        PanelGoods.transform.localPosition = new Vector3(-200f, 0, 0);

        // A running SpringPanel would keep moving the panel toward its old target after the reset,
        // so it is switched off when present.
        if (PanelGoods.GetComponent<SpringPanel>())
        {
            PanelGoods.GetComponent<SpringPanel>().enabled = false;
        }
    }

    /// <summary>
    /// 显示奖品
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // 更新数据回调
        if (Reward == null || Reward.nRwdID.Length < 7)
        {
            // With fewer than seven rewards, the six slots filled by SetData hold them all, so the
            // wrap is switched off instead of refilling them.
            myWrap.enabled = false;
            return;
        }
        if (go.name.StartsWith("Item_Goods"))
        {
            int index = 0;
            // The slot number comes from the object name. For example, Item_Goods3 gives 3, and
            // the slot used is items[2].
            int.TryParse(go.name.Replace("Item_Goods", string.Empty), out index);
            // The reward entries occupy positions 0 down to 1 - Length, so a positive realIndex
            // lies above the list and its slot is hidden.
            if (realIndex > 0)
            {
                items[index-1].gameObject.SetActive(false);
                return;
            }
            // Negating realIndex gives the list position, so realIndex -4 shows reward entry 4.
            items[index - 1].SetData(GoodsManager.Instance.GetGoods(Reward.nRwdID[-realIndex]), Reward.nRwdCount[-realIndex]);
        }
    }
    /// <summary>
    /// 奖品领取
    /// </summary>
    /// <param name="sLv">等级</param>
    /// <param name="limitNum">剩余次数</param>
    /// <param name="state">领取状态</param>
    public void RewardIsGet(int sLv, int limitNum, int state)
    {
        // Every row receives this call, and only the row whose stored level matches acts on it.
        if (sLv == rLevel)
        {
            // After a claim the button is hidden whatever the state is. The markers follow the new
            // state and remaining count, and the count label follows the same -1 rule as SetData.
            objBtn.SetActive(false);
            objIsGet.SetActive(state == 2);
            objNoNum.SetActive(state == 1 && limitNum == 0);
            // 剩余领取次数(-1:表示无限)
            labLimitNum.text = (limitNum != -1 ? string.Format(DataManager.Instance.GetString(500161), limitNum) : string.Empty);
            // Clearing canGet makes any further click show tip 102017 instead of sending again.
            canGet = false;
        }
    }

    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void GetTheReward()
    {
        // These three scene types show tip 170024 and send nothing.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(170024));
            return;
        }
        // canGet is only as current as the last SetData or RewardIsGet call. A level-up after
        // SetData does not set it.
        if (canGet)
        {
            MSGC2S_MC_LEVEL_REWARD sMsg = new MSGC2S_MC_LEVEL_REWARD();
            // The request carries only the stored tier level.
            sMsg.nLevel = rLevel;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        }
        else
        {
            // This tip appears when the tier is in state 2, when the player level was below the
            // tier level at SetData, or after RewardIsGet has run.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102017));
        }
    }
}
