/*
 * Builds one first-level tab of the achievement window, with an expandable list of second-level
 * buttons, one per sub-list of an AchievementList. SetData names the tab and each sub-button so
 * that UIAchievement can parse the types back out of the names. It also registers each sub-button
 * with the open UIAchievement window and sizes the background to the list. UpdateRed refreshes the
 * red dots on the tab and its sub-buttons, and PlayTweenByType opens or closes the list as tabs
 * are clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_AchieveFBtn : MonoBehaviour
{
	private bool bOpen;

	private UISprite bg;

	private UIPlayTween pt;

	private int[] smallType;

	private UILabel lab_Name;

	private List<GameObject> showlist = new List<GameObject>();

	private GameObject objRed;

	private int myAchieveType;

	private bool bInit;

	private GameObject item_btn;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.lab_Name = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.bg = base.transform.FindChild("Tween/bg").GetComponent<UISprite>();
		this.item_btn = base.transform.FindChild("Tween/Item_SecondBtn").gameObject;
		this.objRed = base.transform.FindChild("Icon_red").gameObject;
		this.pt = base.GetComponent<UIPlayTween>();
		this.bOpen = false;
	}

	public string GetFirstBtnName()
	{
		if (this.showlist.Count > 0)
		{
			return this.showlist[0].name;
		}
		return string.Empty;
	}

	public void SetData(AchievementList info)
	{
		this.Init();
		this.lab_Name.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);
		base.name = "Item_FirstBtn_" + info.type;
		this.myAchieveType = info.type;
		// With one sub-list or none, the tween is disabled, so PlayTweenByType never expands this
		// tab.
		int count = info.attainList.Count;
		if (count <= 1)
		{
			base.GetComponent<UIPlayTween>().enabled = false;
		}
		// Buttons from an earlier call are hidden first and then reused by index. Only missing
		// buttons are cloned from the template under Tween.
		for (int i = 0; i < this.showlist.Count; i++)
		{
			this.showlist[i].SetActive(false);
		}
		this.smallType = new int[count];
		for (int j = 0; j < count; j++)
		{
			if (j >= this.showlist.Count)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.item_btn);
				gameObject.transform.parent = base.transform.FindChild("Tween").transform;
				gameObject.transform.localScale = Vector3.one;
				this.showlist.Add(gameObject);
			}
			if (j < count)
			{
				this.smallType[j] = info.attainList[j].type;
			}
			// Sub-buttons step down 48 units from y = -20, giving -20, -68, -116.
			this.showlist[j].transform.localPosition = new Vector3(0f, (float)(-20 - j * 48), 0f);
			// UIAchievement._OnClick splits this Item_SecondBtn_{type}_{subtype} name on '_' to
			// recover both types.
			this.showlist[j].name = "Item_SecondBtn_" + info.type + "_" + info.attainList[j].type;
			this.showlist[j].transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.attainList[j].StringID);
			if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement) != null)
			{
				UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().AddSecondBtn(this.showlist[j].name, this.showlist[j].transform);
			}
			this.showlist[j].SetActive(true);
		}
		this.UpdateRed();
		// For example, 3 sub-buttons give a background 149 units high.
		this.bg.height = 5 + count * 48;
	}

	/// <summary>
	/// Type 0 queries the tab's own red dot, and each sub-button uses its sub-type. Before SetData
	/// runs, smallType is null and only the tab's dot is updated.
	/// </summary>
	public void UpdateRed()
	{
		this.objRed.SetActive(UnitySingleton<DataManager>.Instance.GetReachRed(this.myAchieveType, 0));
		if (this.smallType == null)
		{
			return;
		}
		for (int i = 0; i < this.smallType.Length; i++)
		{
			this.showlist[i].transform.FindChild("Icon_red").gameObject.SetActive(UnitySingleton<DataManager>.Instance.GetReachRed(this.myAchieveType, this.smallType[i]));
		}
	}

	/// <summary>
	/// Called on every tab with the clicked tab's type. The clicked tab toggles and any other open
	/// tab closes, so at most one list is open at a time.
	/// </summary>
	public void PlayTweenByType(int Type)
	{
		if (this.pt != null && this.pt.enabled)
		{
            if (myAchieveType == Type)
			{
				this.bOpen = !this.bOpen;
				this.pt.Play(this.bOpen);
			}
			else if (this.bOpen)
			{
				this.bOpen = false;
				this.pt.Play(false);
			}
		}
	}
}
