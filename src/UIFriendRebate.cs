/*
 * Shows a scrollable list of friend rebate entries kept in static fields, so this panel and other
 * code share the same messages, list and flags. ShowUI copies the reward list message into
 * showList, puts unclaimed entries (state 0) first and lays out six reusable item slots. Past six
 * entries, the wrap content recycles those slots through OnInitializeItem. FixedUpdate polls two
 * static flags: one marks a claimed reward in place, and the other appends a new entry and
 * redraws. CheckRedTip derives the red-dot flag from the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFriendRebate : MonoBehaviour
{
	/// <summary>
	/// Init looks up one child per slot, named Item_Info1 through Item_Info6, under the panel.
	/// </summary>
	private const int MaxItemNum = 6;

	private bool bInit;

	private UILabel labTime;

	public static MSGS2C_INVITECODE_REWARDLIST myMsg = null;

	public static MSGS2C_INVITECODE_ADDREWARD addMsg = null;

	public static MSGS2C_INVITECODE_GETREWARDRESULT rMsg = null;

	public static bool HaveRedTip = false;

	public static bool IsRefreshUI = false;

	public static bool IsRefreshList = false;

	public static List<MyFriendsRebateInfo> showList = new List<MyFriendsRebateInfo>();

	private UIPanel uiPanel;

	private UIScrollView panelView;

	private UIMyWrapContent myWrap;

	private Item_Rebate[] items = new Item_Rebate[MaxItemNum];

	/// <summary>
	/// Drops the three cached messages but leaves showList and the flags as they are.
	/// </summary>
	public static void ClearMsg()
	{
		UIFriendRebate.myMsg = null;
		UIFriendRebate.addMsg = null;
		UIFriendRebate.rMsg = null;
	}

	public static void CheckRedTip()
	{
		// Reset first, so a null or empty list gives no red dot; any entry still at state 0 sets
		// it.
		UIFriendRebate.HaveRedTip = false;
		if (UIFriendRebate.showList != null)
		{
			for (int i = 0; i < UIFriendRebate.showList.Count; i++)
			{
				if (UIFriendRebate.showList[i].state == 0)
				{
					UIFriendRebate.HaveRedTip = true;
				}
			}
		}
	}

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTime = base.transform.FindChild("Lab_Time").GetComponent<UILabel>();
		this.uiPanel = base.transform.FindChild("panel").GetComponent<UIPanel>();
		this.panelView = this.uiPanel.transform.GetComponent<UIScrollView>();
		this.myWrap = this.uiPanel.transform.GetComponent<UIMyWrapContent>();
		this.myWrap.InitThis();
		this.myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i] = this.uiPanel.transform.FindChild("Item_Info" + (i + 1).ToString()).GetComponent<Item_Rebate>();
		}
	}

	public void ShowUI()
	{
		this.Init();
		this.GetShowList();
		UIFriendRebate.showList.Sort(new Comparison<MyFriendsRebateInfo>(this.sort));
		this.ShowUIListData();
		base.gameObject.SetActive(true);
	}

	private void GetShowList()
	{
		// With no list message the previous showList is kept; otherwise entries 0 to num-1 are
		// copied, skipping null ones.
		if (UIFriendRebate.myMsg != null)
		{
			UIFriendRebate.showList.Clear();
			for (int i = 0; i < UIFriendRebate.myMsg.num; i++)
			{
				if (UIFriendRebate.myMsg.data[i] != null)
				{
					UIFriendRebate.showList.Add(UIFriendRebate.myMsg.data[i]);
				}
			}
		}
	}

	private void AddShowList()
	{
		if (UIFriendRebate.addMsg != null)
		{
			MyFriendsRebateInfo myFriendsRebateInfo = new MyFriendsRebateInfo();
			myFriendsRebateInfo.seqid = UIFriendRebate.addMsg.seqid;
			myFriendsRebateInfo.state = UIFriendRebate.addMsg.state;
			UIFriendRebate.showList.Add(myFriendsRebateInfo);
		}
	}

	private void ShowUIListData()
	{
		// Above six entries the wrap content scrolls: minIndex = 1 - Count, so 10 entries give
		// realIndex 0 down to -9, one per list position.
		if (UIFriendRebate.showList.Count > MaxItemNum)
		{
			this.myWrap.maxIndex = 0;
			this.myWrap.minIndex = 1 - UIFriendRebate.showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				this.items[i].gameObject.SetActive(true);
				this.items[i].SetData(UIFriendRebate.showList[i], UIFriendRebate.showList[i].state);
				this.items[i].transform.localPosition = new Vector3(0f, -(float)this.myWrap.itemSize * i, 0f);
			}
			this.uiPanel.transform.localPosition = new Vector3(98f, 189f, 0f);
			this.uiPanel.clipOffset = Vector2.zero;
			this.panelView.ResetPosition();
		}
		else
		{
			this.myWrap.minIndex = 1 - UIFriendRebate.showList.Count;
			for (int j = 0; j < MaxItemNum; j++)
			{
				this.items[j].transform.localPosition = new Vector3(0f, -(float)this.myWrap.itemSize * j, 0f);
				// Slots past the end of the list are hidden; with an empty list all six are
				// hidden.
				if (j >= UIFriendRebate.showList.Count)
				{
					this.items[j].Hide();
				}
				else
				{
					this.items[j].SetData(UIFriendRebate.showList[j], UIFriendRebate.showList[j].state);
				}
			}
			this.uiPanel.transform.localPosition = new Vector3(98f, 189f, 0f);
			this.uiPanel.clipOffset = Vector2.zero;
			this.panelView.ResetPosition();
		}
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Below seven entries the static layout from ShowUIListData is in use, so recycling
		// callbacks are ignored.
		if (UIFriendRebate.showList.Count < 7 || !this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Info"))
		{
			int num = 0;
			// The slot number comes from the object name; for example, Item_Info3 gives 3 and so
			// items[2].
			int.TryParse(go.name.Replace("Item_Info", string.Empty), out num);
			// A positive realIndex lies above the first entry, so that slot is hidden; otherwise
			// -realIndex is the list position.
			if (realIndex > 0)
			{
				this.items[num - 1].gameObject.SetActive(false);
			}
			else
			{
				int num2 = Mathf.Abs(realIndex);
				if (UIFriendRebate.showList.Count > num2)
				{
					this.items[num - 1].SetData(UIFriendRebate.showList[num2], UIFriendRebate.showList[num2].state);
				}
			}
		}
	}

	private void RefreshItem()
	{
		// Every entry whose seqid matches the result is set to state 1; with duplicates, the last
		// match is what a visible slot is redrawn with.
		if (UIFriendRebate.rMsg != null && UIFriendRebate.showList.Count != 0)
		{
			MyFriendsRebateInfo myFriendsRebateInfo = new MyFriendsRebateInfo();
			for (int i = 0; i < UIFriendRebate.showList.Count; i++)
			{
				if (UIFriendRebate.rMsg.seqid == UIFriendRebate.showList[i].seqid)
				{
					UIFriendRebate.showList[i].state = 1;
					myFriendsRebateInfo = UIFriendRebate.showList[i];
				}
			}
			for (int j = 0; j < MaxItemNum; j++)
			{
				// Only a slot currently showing that seqid is redrawn; other entries show the new
				// state when scrolled in.
				if (UIFriendRebate.rMsg.seqid == this.items[j].ID)
				{
					this.items[j].SetData(myFriendsRebateInfo, myFriendsRebateInfo.state);
				}
			}
		}
	}

	private int sort(MyFriendsRebateInfo A, MyFriendsRebateInfo B)
	{
		// Unclaimed entries come before all others; equal entries compare as 0, and List.Sort does
		// not keep their order.
		if (A.state == 0 && B.state != 0)
		{
			return -1;
		}
		if (A.state != 0 && B.state == 0)
		{
			return 1;
		}
		return 0;
	}

	public void ShowHelp()
	{
		UnitySingleton<UIManager>.Instance.ShowHelp(11100209, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void FixedUpdate()
	{
		if (UIFriendRebate.IsRefreshUI)
		{
			// Each flag is cleared before its work, so a flag raised again is handled on a later
			// tick.
			UIFriendRebate.IsRefreshUI = false;
			this.RefreshItem();
		}
		if (UIFriendRebate.IsRefreshList)
		{
			UIFriendRebate.IsRefreshList = false;
			this.AddShowList();
			// This sort uses the element type's default comparison, not the state ordering that
			// ShowUI applies.
			UIFriendRebate.showList.Sort();
			this.ShowUIListData();
		}
	}
}
