/*
 * Shows a recharge or spending leaderboard in six recycled item slots. Show records the view type
 * (1 recharge, 2 spending), sends the matching request, sets the title and tip texts and clears
 * the list. The answer arrives later through a static field that FixedUpdate polls. Each answer is
 * consumed once: the field is nulled, the player's own value goes to labMyNum, and the rows refill
 * the list before it is redrawn. Past six rows, the wrap content recycles slots through
 * OnInitializeItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRARank : MonoBehaviour
{
	private const int MaxItemNum = 6;

	public static MSGS2C_MC_RECHARGERANK_ROLELIST rechargeRank = null;

	public static MSGS2C_MC_COSTRANK_ROLELIST costRank = null;

	private UILabel labMyNum;

	private UILabel labTitle;

	/// <summary>
	/// 1 is the recharge ranking and 2 the spending one; any other value sends no request and gets
	/// the same texts as 2.
	/// </summary>
	private int curShowType;

	private UILabel labTip;

	private bool bInit;

	private List<MyRECRankI> showList = new List<MyRECRankI>();

	private Item_RARank[] items = new Item_RARank[MaxItemNum];

	private UIScrollView panelView;

	private UIPanel uiPanel;

	private UIMyWrapContent myWrap;

	private SpringPanel springP;

	private void InitComponent()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTitle = base.transform.FindChild("LabTitle").GetComponent<UILabel>();
		this.labTip = base.transform.FindChild("LabRankTip").GetComponent<UILabel>();
		this.labMyNum = base.transform.FindChild("LabMyNum").GetComponent<UILabel>();
		this.panelView = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.myWrap = this.panelView.GetComponent<UIMyWrapContent>();
		this.springP = this.panelView.GetComponent<SpringPanel>();
		this.uiPanel = this.panelView.GetComponent<UIPanel>();
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i] = this.panelView.transform.FindChild("Item_Rank" + (i + 1).ToString()).GetComponent<Item_RARank>();
		}
		this.myWrap.InitThis();
		this.myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	public void Show(int sType)
	{
		base.gameObject.SetActive(true);
		this.InitComponent();
		this.curShowType = sType;
		if (this.curShowType == 1)
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_RECHARGERANK_QUESTRANK>();
		}
		else if (this.curShowType == 2)
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_COSTRANK_QUESTRANK>();
		}
		this.labTitle.text = ((this.curShowType != 1) ? UnitySingleton<DataManager>.Instance.GetString(502217) : UnitySingleton<DataManager>.Instance.GetString(502216));
		this.labTip.text = ((this.curShowType != 1) ? UnitySingleton<DataManager>.Instance.GetString(502219) : UnitySingleton<DataManager>.Instance.GetString(502218));
		// Shown until an answer arrives; clearing the list hides every slot, so rows from the
		// previous type do not stay on screen.
		this.labMyNum.text = "0";
		this.showList.Clear();
		this.ShowUIListData();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void ShowUIListData()
	{
		// minIndex = 1 - Count, so 8 rows map realIndex 0 down to -7 onto rows 0 to 7.
		if (this.showList.Count > MaxItemNum)
		{
			this.myWrap.maxIndex = 0;
			this.myWrap.minIndex = 1 - this.showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				this.items[i].gameObject.SetActive(true);
				this.items[i].SetData(this.showList[i]);
				this.items[i].transform.localPosition = new Vector3(0f, -(float)this.myWrap.itemSize * i, 0f);
			}
			this.panelView.ResetPosition();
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
					this.items[j].SetData(this.showList[j]);
				}
			}
			// Only this short-list branch moves the panel back, zeroes its clip offset and stops
			// the spring.
			this.uiPanel.transform.localPosition = new Vector3(0f, 110f, 0f);
			this.uiPanel.clipOffset = Vector2.zero;
			this.springP.enabled = false;
			this.panelView.ResetPosition();
		}
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Seven or more rows is exactly the case in which ShowUIListData turned on recycling.
		if (this.showList.Count < 7 || !this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Rank"))
		{
			int num = 0;
			// The slot index comes from the name; for example, Item_Rank4 maps to items[3].
			int.TryParse(go.name.Replace("Item_Rank", string.Empty), out num);
			if (realIndex > 0)
			{
				this.items[num - 1].gameObject.SetActive(false);
			}
			else
			{
				int num2 = Mathf.Abs(realIndex);
				if (this.showList.Count > num2)
				{
					this.items[num - 1].SetData(this.showList[num2]);
				}
			}
		}
	}

	private void DisposRechargeRank()
	{
		// A recharge answer that arrives while the spending view is shown is discarded; with type
		// 1 or any other type it is applied.
		if (this.curShowType == 2)
		{
			UIRARank.rechargeRank = null;
			return;
		}
		this.labMyNum.text = UIRARank.rechargeRank.selfGem.ToString();
		// A null row array leaves the previous list on screen but still updates the player's own
		// value.
		if (UIRARank.rechargeRank.data == null)
		{
			UIRARank.rechargeRank = null;
			return;
		}
		this.showList.Clear();
		for (int i = 0; i < UIRARank.rechargeRank.data.Length; i++)
		{
			this.showList.Add(UIRARank.rechargeRank.data[i]);
		}
		UIRARank.rechargeRank = null;
		this.ShowUIListData();
	}

	private void DisposCostRank()
	{
		if (this.curShowType == 1)
		{
			UIRARank.costRank = null;
			return;
		}
		this.labMyNum.text = UIRARank.costRank.selfGem.ToString();
		if (UIRARank.costRank.data == null)
		{
			UIRARank.costRank = null;
			return;
		}
		this.showList.Clear();
		for (int i = 0; i < UIRARank.costRank.data.Length; i++)
		{
			this.showList.Add(UIRARank.costRank.data[i]);
		}
		UIRARank.costRank = null;
		this.ShowUIListData();
	}

	public void FixedUpdate()
	{
		// Both fields are checked on each tick, and each handler nulls its field, so a message is
		// handled at most once.
		if (UIRARank.rechargeRank != null)
		{
			this.DisposRechargeRank();
		}
		if (UIRARank.costRank != null)
		{
			this.DisposCostRank();
		}
	}
}
