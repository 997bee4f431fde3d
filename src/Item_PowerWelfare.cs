/*
 * Drives one row of the combat-power reward list, keyed by the required power in a
 * PowerWelfareReward. SetData stores the reward and then calls InitComponent, which looks up the
 * child widgets once, hides the no-stock marker, and hooks OnInitializeItem to the goods wrap. The
 * row shows current power against required power and sets canGet from the two. GetTheReward sends
 * the claim carrying the reward's required power. RewardIsGet is called on every row, acts only on
 * the row whose power matches, and clears canGet. The goods wrap uses indices 0 to Length - 1,
 * with realIndex taken directly as the list position.
 */
using System;
using System.Text;
using UnityEngine;
/// <summary>
/// 战力福利
/// </summary>
public class Item_PowerWelfare : MonoBehaviour
{
    // 战力标题
    private UILabel labzl;
    // 领奖战力
    private int rPower;
    // 按钮底图
    private UISprite sprBtn;
    // 领取按钮
    private GameObject objBtn;
    // 按钮标题
    private UILabel labBtnTip;
    // 控件初始化
    private bool bInit = false;
    // 战力进度
    private UILabel labLimitNum;
    // 领取
    private GameObject objIsGet;
    // 无货
    private GameObject objNoNum;

    /// <summary>
    /// SetData sets this when the tier is not in state 2 and the player's PowerValue has reached
    /// the required power. RewardIsGet clears it.
    /// </summary>
    private bool canGet;
    // 奖品列表
    private UIPanel PanelGoods;
    private UIScrollView GoodsView;
    private UIMyWrapContent myWrap;

    /// <summary>
    /// Six fixed goods slots named Item_Goods1 to Item_Goods6. In OnInitializeItem, the digit in a
    /// slot's name minus one gives its array index.
    /// </summary>
    private Item_Good[] items = new Item_Good[6];
    // 奖品数据
    private PowerWelfareReward Reward;

    public Item_PowerWelfare()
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
        labzl = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        labLimitNum = transform.FindChild("Label_LimitNum").GetComponent<UILabel>();
        objBtn = transform.FindChild("btn_Get").gameObject;
        labBtnTip = objBtn.transform.FindChild("Lab").GetComponent<UILabel>();
        sprBtn = objBtn.transform.FindChild("Background").GetComponent<UISprite>();
        objNoNum = transform.FindChild("sprNoNum").gameObject;
        // This class hides objNoNum here and never shows it again, so a power row never displays
        // the no-stock marker.
        objNoNum.gameObject.SetActive(false);//屏蔽无货
        objIsGet = transform.FindChild("sprIsGet").gameObject;

        PanelGoods = transform.FindChild("PanelGoods").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            items[i] = PanelGoods.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
        // 列表组件
        GoodsView = PanelGoods.GetComponent<UIScrollView>();
        myWrap = PanelGoods.GetComponent<UIMyWrapContent>();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// 设置档次数据
    /// </summary>
    /// <param name="reward"></param>
    public void SetData(PowerWelfareReward reward)
    {
        // The reward is stored before the widgets exist. RewardIsGet and GetTheReward later read
        // nFightpwr from it.
        Reward = reward;
        InitComponent();
        // 设置表头文字
        labzl.text = string.Format(DataManager.Instance.GetString(100610), reward.nFightpwr);
        // 保存领取战力
        rPower= reward.nFightpwr;
        // The button shows in every state except 2. No amount limit is checked for power rows.
        objBtn.SetActive(reward.nState == 2 ? false : true);
        objIsGet.SetActive(reward.nState == 2);
        // 当前战力/所需战力
        labLimitNum.text = "(" + UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue + "/" + reward.nFightpwr + ")";
        // 是否能领取
        canGet = (reward.nState != 2 && UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue >= reward.nFightpwr);
        // The label and the sprite follow canGet as computed from PowerValue at the moment SetData
        // runs.
        labBtnTip.text = canGet ? DataManager.Instance.GetString(100223) : DataManager.Instance.GetString(102016);
        Helper.SetBtnSprite(sprBtn, canGet ? EBTN_TYPE.EBTN_GREEN_MID : EBTN_TYPE.EBTN_GREEN_BIG);

        myWrap.minIndex = 0;
        // With 9 rewards the wrap runs from 0 to 8, matching list positions one to one.
        myWrap.maxIndex = reward.nRwdID.Length-1;
        // 显示物品列表
        for (int i = 0; i < 6; i++)
        {
            // A slot is filled only when the list reaches that index and the id is positive.
            // Otherwise it shows empty. nRwdCount is read at the same index as nRwdID.
            if (i < reward.nRwdID.Length && reward.nRwdID[i] > 0)
            {
                items[i].SetData(GoodsManager.Instance.GetGoods(reward.nRwdID[i]), reward.nRwdCount[i]);
            }
            else
            {
                items[i].ShowEmpty();
            }

            // 初始化滚动框列表
            PanelGoods.clipOffset = Vector2.zero;
            // This reset runs on each of the six loop passes. Each pass sets the same zero clip
            // offset and the same start position.
            PanelGoods.transform.localPosition = new Vector3(-200f, 0, 0);

            // A running SpringPanel would keep moving the panel toward its old target after the
            // reset, so it is switched off when present.
            if (PanelGoods.GetComponent<SpringPanel>())
            {
                PanelGoods.GetComponent<SpringPanel>().enabled = false;
            }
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
            // With fewer than seven rewards, SetData's six slots hold them all, so the wrap is
            // switched off.
            myWrap.enabled = false;
            return;
        }
        if (go.name.StartsWith("Item_Goods"))
        {
            int index = 0;
            // The slot number comes from the object name. For example, Item_Goods5 gives 5, and
            // the slot used is items[4].
            int.TryParse(go.name.Replace("Item_Goods", string.Empty), out index);
            // A realIndex outside the reward list is hidden.
            if (realIndex < 0 || realIndex >= Reward.nRwdID.Length)
            {
                items[index - 1].gameObject.SetActive(false);
                return;
            }
            // realIndex is used as is, so realIndex 4 shows reward entry 4.
            items[index - 1].SetData(GoodsManager.Instance.GetGoods(Reward.nRwdID[realIndex]), Reward.nRwdCount[realIndex]);
        }
    }
    /// <summary>
    /// 奖品领取
    /// </summary>
    /// <param name="sZl">战力</param>
    /// <param name="limitNum">剩余次数</param>
    /// <param name="state">领取状态</param>
    public void RewardIsGet(int sZl, int limitNum, int state)
    {
        // Only the row whose stored required power matches the claimed value acts on this call.
        if (sZl == rPower)
        {
            objBtn.SetActive(false);
            objIsGet.SetActive(state == 2);
            // The progress label is rebuilt from current PowerValue and the stored required power.
            labLimitNum.text = "(" + UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue + "/" + Reward.nFightpwr + ")";
            canGet = false;
        }
    }

    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void GetTheReward()
    {
        // These are the same three scene types the level row blocks. Each one shows tip 170024 and
        // sends nothing.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(170024));
            return;
        }
        if (canGet)
        {
            MSGC2S_MC_FIGHTPWR_REWARD sMsg = new MSGC2S_MC_FIGHTPWR_REWARD();
            // The request carries nFightpwr from Reward, which equals rPower after SetData.
            sMsg.fightpwr = Reward.nFightpwr;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sMsg));
        }
        else
        {
            // This tip appears when the tier is in state 2, when power was short at SetData, or
            // after RewardIsGet has run.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102017));
        }
    }
}
