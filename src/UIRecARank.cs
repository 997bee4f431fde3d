/*
 * Shows a recharge or spending ranking event: its reward tiers in five recycled rows, the player's
 * own reward rank and state, and the event dates with a live countdown. All inputs come through
 * static message fields. Show picks the event type, and SetMyData reads the matching self-rank and
 * info messages, fills the list and works out the event phase. FixedUpdate reapplies the player's
 * reward state when bRefreshReward is raised and ticks the countdown. When the countdown reaches
 * zero it calls SetMyData again, so the phase advances. ShowMyRank opens the child UIRARank with
 * type 1 or 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRecARank : MonoBehaviour
{
	private const int MaxItemNum = 5;

	private bool bInit;

	private UILabel labActiveInfo;

	private UILabel labInfo;

	public static MSGS2C_MC_RECHARGERANK_INFO rechargeRankMsg = null;

	public static MSGS2C_MC_COSTRANK_INFO costRankMsg = null;

	public static MSGS2C_MC_RECHARGERANK_SELFRANK myRechareRankR = null;

	public static MSGS2C_MC_COSTRANK_SELFRANK myCostRankRewardM = null;

	public static bool bRefreshReward = false;

	public static bool haveRechargeRankRed = false;

	public static bool haveCostRankRed = false;

	/// <summary>
	/// -1 in this field and in MyRewardState means there is no self-rank message for the current
	/// type; both values are passed to every row.
	/// </summary>
	private int MyRewardRank = -1;

	private int MyRewardState = -1;

	private UIRecAcitve_Type curShowType;

	private UIRARank UIrRank;

	private List<MyRecRankActiveInfo> showList = new List<MyRecRankActiveInfo>();

	private Item_RecRank[] items = new Item_RecRank[MaxItemNum];

	private UIScrollView panelView;

	private UIPanel uPanel;

	private UIMyWrapContent myWrap;

	private SpringPanel springP;

	/// <summary>
	/// Phase 1 lasts until EndTime, phase 2 from EndTime until the reward end time, and phase 3
	/// comes after that.
	/// </summary>
	private int curActiveState;

	private string strActiveTimeTip;

	/// <summary>
	/// Seconds left in the current phase, lowered once per second while bTimeGo is set.
	/// </summary>
	private uint ActiveEndTime;

	private bool bTimeGo;

	/// <summary>
	/// Time left until the next countdown tick, reduced by the fixed time step.
	/// </summary>
	private float useTime = 1f;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labActiveInfo = base.transform.FindChild("LabActiveInfo").GetComponent<UILabel>();
		this.labInfo = base.transform.FindChild("LabInfo").GetComponent<UILabel>();
		this.UIrRank = base.transform.FindChild("UIRRankS").GetComponent<UIRARank>();
		this.panelView = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.myWrap = this.panelView.GetComponent<UIMyWrapContent>();
		this.uPanel = this.panelView.GetComponent<UIPanel>();
		this.myWrap.InitThis();
		this.myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		this.springP = this.myWrap.GetComponent<SpringPanel>();
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i] = this.myWrap.transform.FindChild("Item_Recharge" + (i + 1).ToString()).GetComponent<Item_RecRank>();
		}
	}

	public void Show(UIRecAcitve_Type sType)
	{
		// Activated before InitComponent; FixedUpdate does nothing until bInit is set.
		base.gameObject.SetActive(true);
		this.InitComponent();
		this.curShowType = sType;
		this.SetMyData();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void ShowUIListData()
	{
		// Scrolling starts above five rows: minIndex = 1 - Count, so 7 rows give realIndex 0 down
		// to -6.
		if (this.showList.Count > MaxItemNum)
		{
			this.myWrap.maxIndex = 0;
			this.myWrap.minIndex = 1 - this.showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				this.items[i].gameObject.SetActive(true);
				Item_RecRank item = this.items[i];
				MyRecRankActiveInfo info = this.showList[i];
				int rankType;
				// Rows get 0 for the recharge event and 1 for every other type.
				if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
				{
					rankType = 0;
				}
				else
				{
					rankType = 1;
				}
				item.SetData(info, rankType, this.MyRewardRank, this.MyRewardState);
				this.items[i].transform.localPosition = new Vector3(0f, -(float)this.myWrap.itemSize * i, 0f);
			}
		}
		else
		{
			this.myWrap.minIndex = 1 - this.showList.Count;
			for (int j = 0; j < MaxItemNum; j++)
			{
				this.items[j].transform.localPosition = new Vector3(0f, -(float)this.myWrap.itemSize * j, 0f);
				if (j >= this.showList.Count)
				{
					this.items[j].Hide();
				}
				else
				{
					Item_RecRank item = this.items[j];
					MyRecRankActiveInfo info = this.showList[j];
					int rankType;
					if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
					{
						rankType = 0;
					}
					else
					{
						rankType = 1;
					}
					item.SetData(info, rankType, this.MyRewardRank, this.MyRewardState);
				}
			}
		}
		this.springP.enabled = false;
		this.panelView.ResetPosition();
		this.uPanel.transform.localPosition = new Vector3(185f, 245f);
		this.uPanel.clipOffset = Vector2.zero;
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Six or more rows is the case in which ShowUIListData enabled scrolling; below that the
		// rows are laid out statically.
		if (this.showList.Count < 6 || !this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Recharge"))
		{
			int num = 0;
			// The slot index comes from the name; for example, Item_Recharge2 parses to 2 and
			// selects items[1].
			int.TryParse(go.name.Replace("Item_Recharge", string.Empty), out num);
			if (realIndex > 0)
			{
				this.items[num - 1].gameObject.SetActive(false);
			}
			else
			{
				int num2 = Mathf.Abs(realIndex);
				if (this.showList.Count > num2)
				{
					Item_RecRank item = this.items[num - 1];
					MyRecRankActiveInfo info = this.showList[num2];
					int rankType;
					if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
					{
						rankType = 0;
					}
					else
					{
						rankType = 1;
					}
					item.SetData(info, rankType, this.MyRewardRank, this.MyRewardState);
				}
			}
		}
	}

	private void SetMyData()
	{
		// Reward rank and state are read first, so the rows drawn below already carry them.
		if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
		{
			this.SetRechargeState();
		}
		else if (this.curShowType == UIRecAcitve_Type.CostRankActive)
		{
			this.SetCostActiveState();
		}
		// The info message for the chosen type is read without a null check, so it must be set
		// before Show. For any other type, the list and texts stay as they were.
		switch (this.curShowType)
		{
		case UIRecAcitve_Type.RechargeRankA:
			// The list reference is taken from the message, so this view and the message share one
			// list.
			this.showList = UIRecARank.rechargeRankMsg.showList;
			this.labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502233), UIRecARank.rechargeRankMsg.nMinValue);
			this.SetActiveInfo(UIRecARank.rechargeRankMsg.nStartTime, UIRecARank.rechargeRankMsg.nEndTime, UIRecARank.rechargeRankMsg.nRewardStartTime, UIRecARank.rechargeRankMsg.nRewardEndTime);
			break;
		case UIRecAcitve_Type.CostRankActive:
			this.showList = UIRecARank.costRankMsg.showList;
			this.labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502234), UIRecARank.costRankMsg.nMinValue);
			this.SetActiveInfo(UIRecARank.costRankMsg.nStartTime, UIRecARank.costRankMsg.nEndTime, UIRecARank.costRankMsg.nRewardStartTime, UIRecARank.costRankMsg.nRewardEndTime);
			break;
		}
		this.panelView.gameObject.SetActive(true);
		this.ShowUIListData();
	}

	private void RefreshRewradGet(int rank, int state)
	{
		// Passes the given rank and state to all five rows without storing them in MyRewardRank or
		// MyRewardState.
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i].RefreshMyReward(rank, state);
		}
	}

	private void SetActiveInfo(uint StartTime, uint EndTime, uint startGTime, uint EndGTime)
	{
		// Timestamps are in seconds and are scaled to milliseconds for Helper.GetServerUTCTime;
		// only their month and day reach the text.
		DateTime serverUTCTime = Helper.GetServerUTCTime((long)StartTime * 1000L);
		DateTime serverUTCTime2 = Helper.GetServerUTCTime((long)EndTime * 1000L);
		DateTime serverUTCTime3 = Helper.GetServerUTCTime((long)startGTime * 1000L);
		DateTime serverUTCTime4 = Helper.GetServerUTCTime((long)EndGTime * 1000L);
		uint serverTimeForSecond = Global.ServerTimeForSecond;
		// The phase depends only on server seconds compared with EndTime and EndGTime; StartTime
		// is not checked, so a time before the start also gives phase 1. For example, EndTime
		// 1000, EndGTime 2000 and now 1500 give phase 2 with 500 seconds left.
		this.curActiveState = ((serverTimeForSecond >= EndTime) ? ((serverTimeForSecond >= EndGTime) ? 3 : 2) : 1);
		// Phase 3 has no countdown.
		this.bTimeGo = (this.curActiveState != 3);
		this.useTime = 1f;
		if (this.curActiveState == 1)
		{
			this.ActiveEndTime = EndTime - serverTimeForSecond;
			this.strActiveTimeTip = ((this.curShowType != UIRecAcitve_Type.RechargeRankA) ? UnitySingleton<DataManager>.Instance.GetString(502225) : UnitySingleton<DataManager>.Instance.GetString(502222));
			// The template is filled with the dates once and kept as strActiveTimeTip; each tick
			// then formats that text again with only the remaining time.
			this.strActiveTimeTip = string.Format(this.strActiveTimeTip, new object[]
			{
				serverUTCTime.Month,
				serverUTCTime.Day,
				serverUTCTime2.Month,
				serverUTCTime2.Day,
				UnitySingleton<DataManager>.Instance.GetString(502235),
				serverUTCTime3.Month,
				serverUTCTime3.Day,
				serverUTCTime4.Month,
				serverUTCTime4.Day
			});
			this.labActiveInfo.text = string.Format(this.strActiveTimeTip, this.GetActiveTimeShow(this.ActiveEndTime));
		}
		else if (this.curActiveState == 2)
		{
			this.ActiveEndTime = EndGTime - serverTimeForSecond;
			this.strActiveTimeTip = ((this.curShowType != UIRecAcitve_Type.RechargeRankA) ? UnitySingleton<DataManager>.Instance.GetString(502231) : UnitySingleton<DataManager>.Instance.GetString(502231));
			// Phase 2 passes the same dates as phase 1 but puts the extra text last instead of
			// fifth.
			this.strActiveTimeTip = string.Format(this.strActiveTimeTip, new object[]
			{
				serverUTCTime.Month,
				serverUTCTime.Day,
				serverUTCTime2.Month,
				serverUTCTime2.Day,
				serverUTCTime3.Month,
				serverUTCTime3.Day,
				serverUTCTime4.Month,
				serverUTCTime4.Day,
				UnitySingleton<DataManager>.Instance.GetString(502235)
			});
			this.labActiveInfo.text = string.Format(this.strActiveTimeTip, this.GetActiveTimeShow(this.ActiveEndTime));
		}
		else if (this.curActiveState == 3)
		{
			string format = (this.curShowType != UIRecAcitve_Type.RechargeRankA) ? UnitySingleton<DataManager>.Instance.GetString(502231) : UnitySingleton<DataManager>.Instance.GetString(502231);
			this.labActiveInfo.text = string.Format(format, new object[]
			{
				serverUTCTime.Month,
				serverUTCTime.Day,
				serverUTCTime2.Month,
				serverUTCTime2.Day,
				serverUTCTime3.Month,
				serverUTCTime3.Day,
				serverUTCTime4.Month,
				serverUTCTime4.Day,
				UnitySingleton<DataManager>.Instance.GetString(502236)
			});
		}
	}

	private void UpdateTheActiveTime()
	{
		if (this.bTimeGo)
		{
			this.useTime -= Time.fixedDeltaTime;
			// One-second steps come from the fixed time step; useTime resets to 1 instead of
			// carrying leftover time.
			if (this.useTime <= Mathf.Epsilon)
			{
				this.useTime = 1f;
				if (this.ActiveEndTime > 0u)
				{
					this.ActiveEndTime -= 1u;
					this.labActiveInfo.text = string.Format(this.strActiveTimeTip, this.GetActiveTimeShow(this.ActiveEndTime));
					// At zero, SetMyData reruns SetActiveInfo, which moves to the next phase and
					// restarts or stops the countdown.
					if (this.ActiveEndTime <= 0u)
					{
						this.SetMyData();
					}
				}
			}
		}
	}

	private string GetActiveTimeShow(uint sTime)
	{
		// Hours are not wrapped at 24, and seconds are dropped: 3725 gives 1 and 2, and 90000
		// gives 25 and 0.
		uint hours = sTime / 3600u;
		uint minutes = sTime % 3600u / 60u;
		return Helper.IntToString((int)hours, 2) + ":" + Helper.IntToString((int)minutes, 2);
	}

	private void SetRechargeState()
	{
		// Without a self-rank message the rows are not refreshed here; the -1 values reach them at
		// the next redraw.
		if (UIRecARank.myRechareRankR == null)
		{
			this.MyRewardRank = -1;
			this.MyRewardState = -1;
			return;
		}
		this.MyRewardRank = UIRecARank.myRechareRankR.rank;
		this.MyRewardState = UIRecARank.myRechareRankR.rewardstate;
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i].RefreshMyReward(UIRecARank.myRechareRankR.rank, UIRecARank.myRechareRankR.rewardstate);
		}
	}

	private void SetCostActiveState()
	{
		// Same steps as SetRechargeState, applied to the spending event's self-rank message.
		if (UIRecARank.myCostRankRewardM == null)
		{
			this.MyRewardRank = -1;
			this.MyRewardState = -1;
			return;
		}
		this.MyRewardRank = UIRecARank.myCostRankRewardM.rank;
		this.MyRewardState = UIRecARank.myCostRankRewardM.rewardstate;
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i].RefreshMyReward(UIRecARank.myCostRankRewardM.rank, UIRecARank.myCostRankRewardM.rewardstate);
		}
	}

	public void ShowMyRank()
	{
		if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
		{
			// The child panel takes 1 for recharge and 2 for spending.
			this.UIrRank.Show(1);
		}
		else if (this.curShowType == UIRecAcitve_Type.CostRankActive)
		{
			this.UIrRank.Show(2);
		}
	}

	public void ShowHelp()
	{
		if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
		{
			UnitySingleton<UIManager>.Instance.ShowHelp(502220, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
		}
		else if (this.curShowType == UIRecAcitve_Type.CostRankActive)
		{
			UnitySingleton<UIManager>.Instance.ShowHelp(502221, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
		}
	}

	private void FixedUpdate()
	{
		if (!this.bInit)
		{
			return;
		}
		// Only the current event's self-rank message is reapplied, and the flag is cleared in
		// every case.
		if (UIRecARank.bRefreshReward)
		{
			UIRecARank.bRefreshReward = false;
			if (this.curShowType == UIRecAcitve_Type.RechargeRankA)
			{
				this.SetRechargeState();
			}
			else if (this.curShowType == UIRecAcitve_Type.CostRankActive)
			{
				this.SetCostActiveState();
			}
		}
		// Once initialized, the countdown advances on every tick, whether or not a refresh flag
		// was set.
		this.UpdateTheActiveTime();
	}
}
