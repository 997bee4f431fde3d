/*
 * Draws one achievement row: its name, its description with progress, its points and icon, a claim
 * button or status stamp, and up to three reward goods in a small scrolling panel. SetData looks
 * up the child widgets on first use, reads the player's progress and finish and claim flags, and
 * passes a derived state to SetReward, which lays out the reward slots. The row keeps its script
 * index and queue id so that Refresh can redraw it from config and GetReward can send a claim
 * request. Hide zeroes both ids, which turns a later Refresh into a no-op.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_Achieve : MonoBehaviour
{
	/// <summary>
	/// Number of reward slots built into the panel, found as the children Item_Goods1 to
	/// Item_Goods3.
	/// </summary>
	private const int maxCount = 3;

	private UISprite icon;

	private UILabel labName;

	private UILabel labDist;

	private UILabel labPoint;

	private UISprite spState;

	private GameObject btnGet;

	/// <summary>
	/// Together with curScriptIndex, this identifies the achievement on display. Both are 0 after
	/// Hide.
	/// </summary>
	private int curQueueID;

	private bool bInit;

	private int curScriptIndex;

	private UIPanel Item_Panel;

	private SpringPanel springPanel;

	private UIScrollView scrollView;

	private UIMyWrapContent wrapContent;

	private Item_Good[] itemGoods = new Item_Good[maxCount];

	/// <summary>
	/// Rewards of the achievement on display. SetReward replaces the list each time, and the wrap
	/// callback reads it.
	/// </summary>
	private List<AcheiveRewarInfo> rewards = new List<AcheiveRewarInfo>();

	/// <summary>
	/// Looks up the child widgets once, because SetData runs on every redraw. The wrap callback is
	/// hooked here so that rewards beyond the three slots can be recycled.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.labDist = base.transform.FindChild("Lab_Dist").GetComponent<UILabel>();
		this.labPoint = base.transform.FindChild("Lab_Num").GetComponent<UILabel>();
		this.icon = base.transform.FindChild("Icon").GetComponent<UISprite>();
		this.spState = base.transform.FindChild("SprReward").GetComponent<UISprite>();
		this.btnGet = base.transform.FindChild("BtnReward").gameObject;
		this.Item_Panel = base.transform.FindChild("Panel_Reward").GetComponent<UIPanel>();
		this.springPanel = this.Item_Panel.GetComponent<SpringPanel>();
		this.scrollView = this.Item_Panel.GetComponent<UIScrollView>();
		this.wrapContent = this.Item_Panel.GetComponent<UIMyWrapContent>();
		this.wrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		for (int i = 0; i < maxCount; i++)
		{
			this.itemGoods[i] = this.Item_Panel.transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
		}
	}

	public void SetData(AchievementQueue info)
	{
		this.Init();
		this.curScriptIndex = (int)info.ScriptEnum;
		this.curQueueID = info.Idx;
		base.gameObject.SetActive(true);
		// Progress is 0 when the player has no recorded value for this script.
		int num = 0;
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue.ContainsKey(info.ScriptEnum))
		{
			num = UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue[info.ScriptEnum];
		}
		this.labName.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);
		this.labDist.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(info.TextID), info.FinalValue);
		// Progress is added only for a multi-step target that is not yet reached. For example,
		// FinalValue 5 with progress 2 adds "(2/5)". A one-step target or a completed one shows no
		// counter.
		if (info.FinalValue > 1 && num < info.FinalValue)
		{
			UILabel distLabel = this.labDist;
			distLabel.text = distLabel.text + "(" + num + "/" + info.FinalValue + ")";
		}
		// -1 means not finished, 0 means finished with a reward still to claim, and 1 means
		// finished and already claimed. SetReward chooses the button and stamp from this value.
		int state;
		if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish(this.curScriptIndex, this.curQueueID))
		{
			state = -1;
		}
		else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(this.curScriptIndex, this.curQueueID))
		{
			state = 0;
		}
		else
		{
			state = 1;
		}
		// Zero or negative points leave the label blank.
		if (info.Point > 0)
		{
			this.labPoint.text = info.Point.ToString();
		}
		else
		{
			this.labPoint.text = string.Empty;
		}
		this.icon.spriteName = info.Icon;
		this.SetReward(info, state);
	}

	public void Refresh()
	{
		// Both ids are 0 only after Hide, so a hidden row is never redrawn.
		if (this.curScriptIndex == this.curQueueID && this.curQueueID == 0)
		{
			return;
		}
		AchievementQueue achieveQueue = UnitySingleton<DataManager>.Instance.GetAchieveQueue(this.curScriptIndex, this.curQueueID);
		if (achieveQueue != null)
		{
			this.SetData(achieveQueue);
		}
	}

	/// <summary>
	/// The claim button shows only for state 0 with at least one reward. A claimed row with rewards
	/// gets one stamp sprite, and a locked row worth no points gets another. In every other case
	/// the stamp is hidden.
	/// </summary>
	private void SetReward(AchievementQueue info, int state)
	{
		rewards = info.GetRewardInfo();
		this.btnGet.SetActive(state == 0 && this.rewards.Count > 0);
		if (state == 1 && this.rewards.Count > 0)
		{
			this.spState.enabled = true;
            spState.spriteName = "get_icon";
		}
		else if (state == -1 && info.Point == 0)
		{
			this.spState.enabled = true;
            spState.spriteName = "weijiesuo";
		}
		else
		{
			this.spState.enabled = false;
		}
		if (this.rewards.Count > 0)
		{
			// The wrap range covers reward indices 0 to Count - 1, so 5 rewards give 0 to 4.
			this.wrapContent.maxIndex = this.rewards.Count - 1;
			this.wrapContent.minIndex = 0;
			for (int i = 0; i < maxCount; i++)
			{
				if (i < this.rewards.Count)
				{
					this.itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(this.rewards[i].RewardIndex), (long)this.rewards[i].Count, false);
				}
				else
				{
					this.itemGoods[i].gameObject.SetActive(false);
				}
				// Slots sit 104 units apart, at x = 0, 104 and 208.
				this.itemGoods[i].transform.localPosition = new Vector3((float)(i * 104), 0f, 0f);
			}
			// Resetting the panel's position and clip offset and stopping the spring put a reused
			// row's reward strip back at its start, instead of where an earlier scroll left it.
			this.Item_Panel.transform.localPosition = new Vector3(138f, 0f, 0f);
			this.Item_Panel.clipOffset = Vector2.zero;
			this.springPanel.enabled = false;
		}
		else
		{
			for (int i = 0; i < maxCount; i++)
			{
				this.itemGoods[i].gameObject.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Recycles reward slots. With three rewards or fewer, SetReward has already filled every slot,
    /// so nothing happens. The slot index comes from the object name, so Item_Goods2 maps to
    /// itemGoods[1].
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
		if (this.rewards.Count < 4)
		{
			return;
		}
		if (!this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Goods"))
		{
			int num = 0;
			int.TryParse(go.name.Replace("Item_Goods", string.Empty), out num);
			// Wrap indices run from 0 to the last reward, as the goods lie left to right. An index
			// outside the reward list is hidden, and index k shows reward k.
			if (realIndex < 0 || realIndex >= this.rewards.Count)
			{
				this.itemGoods[num - 1].gameObject.SetActive(false);
			}
			else
			{
				int num2 = Mathf.Abs(realIndex);
				if (this.rewards.Count > num2)
				{
					this.itemGoods[num - 1].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(this.rewards[num2].RewardIndex), (long)this.rewards[num2].Count, false);
				}
			}
		}
	}

	/// <summary>
	/// Sends a claim request only while the player still has this reward pending. The row itself is
	/// not changed here.
	/// </summary>
	public void GetReward()
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(this.curScriptIndex, this.curQueueID))
		{
			MSGC2S_MISC_ACHIEVEREWARD msg = new MSGC2S_MISC_ACHIEVEREWARD();
			msg.nScriptIdx = this.curScriptIndex;
			msg.nQueneIdx = this.curQueueID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
		}
	}

	public void Hide()
	{
		this.curScriptIndex = 0;
		this.curQueueID = 0;
		base.gameObject.SetActive(false);
	}
}
