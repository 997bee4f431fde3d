/*
 * Runs the achievement window: a column of first-level tabs that expand to sub-buttons, a six-row
 * recycled scroll list of achievements for the selected sub-button, seven point bars and a
 * claim-all button. Selecting a tab runs _OnClickFirst, which opens its list and picks its first
 * sub-button. _OnClick parses the two types from the sub-button name, and ShowList then flattens,
 * sorts and lays out that sub-list's achievements. UpdateAchievement handles progress changes and
 * redraws rows only when the change touches the open sub-list. The static fBtnList lets UpdateRed
 * reach tabs without a window instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAchievement : UIWindow
{
	private const int MaxItemNum = 6;

	public static bool RetTip = false;

	private bool bInit;

	private GameObject objFBtn;

	private GameObject Flash_red;

	private int curAchieveType;

	private int curAttainType;

	private Transform firstCheck;

	private Transform secondCheck;

	private UIScrollView panelView;

	private UIMyWrapContent myWrap;

	private UIPanel uiPanel;

	private SpringPanel springP;

	private GameObject objTotalInfo;

	/// <summary>
	/// After a claim-all press, bCanClick stays false until FixedUpdate has counted ClickTime down
	/// from 2 seconds.
	/// </summary>
	private float ClickTime = 2f;

	private bool bCanClick = true;

	/// <summary>
	/// Maps each achievement type to its tab and is rebuilt on every ShowData. When two lists share
	/// a type, the first tab is kept.
	/// </summary>
	public static Dictionary<int, Item_AchieveFBtn> fBtnList = new Dictionary<int, Item_AchieveFBtn>();

	private List<Item_AchieveFBtn> firstBtnList = new List<Item_AchieveFBtn>();

	/// <summary>
	/// Holds sub-buttons by name, filled by Item_AchieveFBtn.SetData through AddSecondBtn. It is
	/// used to move the second checkmark.
	/// </summary>
	private Dictionary<string, Transform> secondBtnList = new Dictionary<string, Transform>();

	private List<AchievementQueue> showList = new List<AchievementQueue>();

	private Item_Achieve[] items = new Item_Achieve[MaxItemNum];

	private Item_AchieveBar[] achievebars = new Item_AchieveBar[7];

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.objFBtn = base.transform.FindChild("Item_FirstBtn").gameObject;
		this.firstCheck = base.transform.FindChild("Checkmark_f");
		this.secondCheck = base.transform.FindChild("Checkmark_s");
		this.panelView = base.transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
		this.uiPanel = this.panelView.GetComponent<UIPanel>();
		this.myWrap = this.panelView.GetComponent<UIMyWrapContent>();
		this.myWrap.InitThis();
		this.myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		this.springP = this.panelView.GetComponent<SpringPanel>();
		this.Flash_red = base.transform.FindChild("Btn_FlashReceive/Icon_red").gameObject;
		// Rows are named Item_Achievement1 to Item_Achievement6. OnInitializeItem relies on these
		// names to map a row back to items[n - 1].
		for (int i = 0; i < MaxItemNum; i++)
		{
			this.items[i] = this.myWrap.transform.FindChild("Item_Achievement" + (i + 1)).GetComponent<Item_Achieve>();
		}
		this.objTotalInfo = base.transform.FindChild("ObjTotalBase").gameObject;
		for (int j = 0; j < 7; j++)
		{
			this.achievebars[j] = this.objTotalInfo.transform.FindChild("ItemAhceiveBar" + (j + 1).ToString()).GetComponent<Item_AchieveBar>();
		}
	}

	public override void Show()
	{
		this.ShowData();
		base.Show();
	}

	public void ShowData()
	{
		List<AchievementList> achievementList = UnitySingleton<DataManager>.Instance.achieveConfig.achievementList;
		UIAchievement.fBtnList.Clear();
		Transform transform = base.transform.FindChild("Panel_btn/Tabel").transform;
		// reshow is true when the window has been shown before. Existing tabs are then reused by
		// index with only their red dots refreshed, while new tabs are cloned from the template
		// and filled once.
		bool reshow = this.firstBtnList.Count > 0;
		for (int i = 0; i < achievementList.Count; i++)
		{
			bool reused = i < this.firstBtnList.Count;
			Transform transform2 = (!reused) ? UnityEngine.Object.Instantiate<GameObject>(this.objFBtn).GetComponent<Item_AchieveFBtn>().transform : this.firstBtnList[i].transform;
			transform2.parent = transform;
			// Tabs step down 80 units from y = 280, so the third tab sits at 120.
			transform2.localPosition = new Vector3(0f, (float)(280 - 80 * i), 0f);
			transform2.localScale = Vector3.one;
			if (!reused)
			{
				transform2.transform.GetComponent<Item_AchieveFBtn>().SetData(achievementList[i]);
			}
			else
			{
				transform2.GetComponent<Item_AchieveFBtn>().UpdateRed();
			}
			transform2.gameObject.SetActive(true);
			if (!UIAchievement.fBtnList.ContainsKey(achievementList[i].type))
			{
				UIAchievement.fBtnList.Add(achievementList[i].type, transform2.GetComponent<Item_AchieveFBtn>());
			}
			if (!reused)
			{
				this.firstBtnList.Add(transform2.GetComponent<Item_AchieveFBtn>());
			}
		}
		// The first tab is opened on the first show only if it has sub-lists, since GetFirstBtnName
		// returns empty otherwise. A window shown again keeps the tab that was open.
		if (!reshow && achievementList.Count > 0 && achievementList[0].attainList.Count > 0)
		{
			this._OnClickFirst(this.firstBtnList[0]);
		}
		this.SetAchieveBarV();
		this.Flash_red.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0);
		this.bCanClick = true;
	}

	public static void UpdateRed(int achieveType)
	{
		if (UIAchievement.fBtnList.ContainsKey(achieveType))
		{
			UIAchievement.fBtnList[achieveType].UpdateRed();
		}
	}

	/// <summary>
	/// Also stores the answer in RetTip. With no main player it reports false.
	/// </summary>
	public static bool CheckRedTip()
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
		{
			UIAchievement.RetTip = false;
			return false;
		}
		UIAchievement.RetTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0;
		return UIAchievement.RetTip;
	}

	private void CheckSecondBtn(string name)
	{
		if (this.secondBtnList.ContainsKey(name))
		{
			this.secondCheck.parent = this.secondBtnList[name];
			this.secondCheck.localPosition = Vector3.zero;
			this.secondCheck.localScale = Vector3.one;
		}
	}

	public void AddSecondBtn(string name, Transform tran)
	{
		if (!this.secondBtnList.ContainsKey(name))
		{
			this.secondBtnList.Add(name, tran);
		}
	}

	public void ShowAhievePo()
	{
		UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(34305), GoodsPosType.OtherDefault, null);
	}

	/// <summary>
	/// A press during the cooldown only shows a tip. Otherwise it sends a claim-all request if any
	/// reward is pending, or shows a tip if none is, and in either case it starts the cooldown.
	/// </summary>
	private void FlashReceive()
	{
		if (!this.bCanClick)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100119));
			return;
		}
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0)
		{
			MSGC2S_MISC_ALLACHIEVEREWARD msg = new MSGC2S_MISC_ALLACHIEVEREWARD();
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190502));
		}
		this.bCanClick = false;
	}

	private void ShowList(List<AchieveList> info)
	{
		this.showList.Clear();
		for (int i = 0; i < info.Count; i++)
		{
			this.AchieveSplit(info[i]);
		}
		this.showList.Sort(new Comparison<AchievementQueue>(this.Compare));
		this.ShowUIListData();
	}

	/// <summary>
	/// Orders rows with claimable rewards first (rank -1), then unfinished ones (0), then finished
	/// and claimed ones (1). Ties are broken by ScriptEnum, then Idx. For example, a claimed row of
	/// script 1 sorts after an unfinished row of script 5.
	/// </summary>
	private int Compare(AchievementQueue a, AchievementQueue b)
	{
		bool aHasReward = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward((int)a.ScriptEnum, a.Idx);
		bool bHasReward = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward((int)b.ScriptEnum, b.Idx);
		bool aFinished = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish((int)a.ScriptEnum, a.Idx);
		bool bFinished = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish((int)b.ScriptEnum, b.Idx);
		int aRank = (!aHasReward) ? ((!aFinished) ? 0 : 1) : -1;
		int bRank = (!bHasReward) ? ((!bFinished) ? 0 : 1) : -1;
		if (aRank < bRank)
		{
			return -1;
		}
		if (aRank == bRank && ((int)a.ScriptEnum < (int)b.ScriptEnum || ((int)a.ScriptEnum == (int)b.ScriptEnum && a.Idx < b.Idx)))
		{
			return -1;
		}
		if (aRank == bRank && (int)a.ScriptEnum == (int)b.ScriptEnum && a.Idx == b.Idx)
		{
			return 0;
		}
		return 1;
	}

	public void UpdateAchievement(int scripIndex, int queueId = 0, bool bReach = false)
	{
		AchieveList achieveList = UnitySingleton<DataManager>.Instance.GetAchieveList(scripIndex);
		if (achieveList == null)
		{
			return;
		}
		// Rows are redrawn only for a change in the sub-list on screen. A new completion (bReach)
		// rebuilds and re-sorts the whole list, since a row's rank can change. Otherwise each row
		// re-reads its own data in place.
		if (achieveList.AchieveSetType == this.curAchieveType && achieveList.AttaintListType == this.curAttainType)
		{
			if (bReach)
			{
				this.ShowList(UnitySingleton<DataManager>.Instance.GetAchievement(this.curAchieveType, this.curAttainType));
			}
			else
			{
				for (int i = 0; i < MaxItemNum; i++)
				{
					this.items[i].Refresh();
				}
			}
		}
		// Red dots, the claim-all dot and the bars are updated whichever sub-list changed.
		UIAchievement.UpdateRed(achieveList.AchieveSetType);
		this.Flash_red.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Count > 0);
		this.SetAchieveBarV();
	}

	private void AchieveSplit(AchieveList info)
	{
		for (int i = 0; i < info.queue.Count; i++)
		{
			this.showList.Add(info.queue[i]);
		}
	}

	private void ShowUIListData()
	{
		// With more than six entries, the wrap range runs from 1 - Count up to 0, so 10 entries
		// give -9 to 0. The six rows start with the first six entries, and OnInitializeItem fills
		// rows as they are recycled.
		if (this.showList.Count > MaxItemNum)
		{
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				this.items[i].gameObject.SetActive(true);
				this.items[i].SetData(this.showList[i]);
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
					// Hide also zeroes the row's ids, so the Refresh calls in UpdateAchievement
					// skip it.
					this.items[j].Hide();
				}
				else
				{
					this.items[j].SetData(this.showList[j]);
				}
			}
		}
		// Type 1 shows the totals panel, so the list panel moves down and its clip height shrinks
		// from 660 to 440.
		if (this.curAchieveType == 1)
		{
			this.uiPanel.transform.localPosition = new Vector3(100f, 14f, 0f);
			this.uiPanel.clipOffset = new Vector2(0f, 30f);
			this.uiPanel.baseClipRegion = new Vector4(0f, -183f, 1108f, 440f);
			this.objTotalInfo.SetActive(true);
		}
		else
		{
			this.uiPanel.transform.localPosition = new Vector3(100f, 234f, 0f);
			this.uiPanel.clipOffset = new Vector2(0f, 30f);
			this.uiPanel.baseClipRegion = new Vector4(0f, -293f, 1108f, 660f);
			this.objTotalInfo.SetActive(false);
		}
		// The spring is stopped and the view reset so that a new list starts at its top instead of
		// mid-scroll.
		this.springP.enabled = false;
		this.panelView.ResetPosition();
	}

    /// <summary>
    /// With six entries or fewer, every entry already has a row, so recycling is skipped. realIndex
    /// counts down from 0: a positive index lies before the list and hides the row, and index -k
    /// shows entry k. For example, realIndex -7 in the row named Item_Achievement2 fills items[1]
    /// with showList[7].
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
		if (this.showList.Count < 7)
		{
			return;
		}
		if (!this.bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Achievement"))
		{
			int num = 0;
			int.TryParse(go.name.Replace("Item_Achievement", string.Empty), out num);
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

	/// <summary>
	/// The type comes from the tab name Item_FirstBtn_{type}. Every tab receives the tween call, so
	/// only the clicked tab stays open. An empty first-button name passes through _OnClick with no
	/// effect.
	/// </summary>
	public void _OnClickFirst(Item_AchieveFBtn tranF)
	{
		int num = int.Parse(tranF.name.Replace("Item_FirstBtn_", string.Empty));
		this.firstCheck.parent = tranF.transform;
		this.firstCheck.localPosition = Vector3.zero;
		for (int i = 0; i < this.firstBtnList.Count; i++)
		{
			this.firstBtnList[i].PlayTweenByType(num);
		}
		this._OnClick(tranF.GetFirstBtnName());
	}

	private void SetAchieveBarV()
	{
		for (int i = 0; i < 7; i++)
		{
			this.achievebars[i].RefreshValue();
		}
	}

	public void _OnClick(string name)
	{
		if (name.StartsWith("Item_SecondBtn_"))
		{
			// For example, Item_SecondBtn_3_2 splits into Item, SecondBtn, 3 and 2, giving
			// achievement type 3 and sub-type 2.
			string[] array = name.Split(new char[]
			{
				'_'
			});
			if (array.Length < 4)
			{
				return;
			}
			int achieveType = int.Parse(array[2]);
			int attainType = int.Parse(array[3]);
			// Selecting the sub-list that is already open is ignored, so its rows and scroll
			// position are kept.
			if (this.curAchieveType == achieveType && this.curAttainType == attainType)
			{
				return;
			}
			this.curAchieveType = achieveType;
			this.curAttainType = attainType;
			this.CheckSecondBtn(name);
			this.ShowList(UnitySingleton<DataManager>.Instance.GetAchievement(this.curAchieveType, this.curAttainType));
		}
		switch (name)
		{
		case "Btn_CloseUI":
			base.Hide();
			break;
		case "Btn_FlashReceive":
			this.FlashReceive();
			break;
		}
	}

	public override void InitUI()
	{
		this.Init();
		base.InitUI();
	}

	private void FixedUpdate()
	{
		if (!this.bCanClick)
		{
			// The cooldown ends when less than 0.01 seconds remain, and ClickTime is set back to 2
			// for the next press.
			this.ClickTime -= Time.fixedDeltaTime;
			if (this.ClickTime <= 0.01f)
			{
				this.ClickTime = 2f;
				this.bCanClick = true;
			}
		}
	}
}
