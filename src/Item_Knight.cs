/*
 * Shows one knight rank entry: its name, its bonus attributes, and a status text. The bonuses
 * appear as two newline-joined columns of names and '+' values. The status comes from comparing
 * the entry's KnightID with the main player's. SetData fills the texts once and then calls
 * UpdateState, which can also be called alone when the player's knight id changes.
 */
using System;
using UnityEngine;

public class Item_Knight : MonoBehaviour
{
	private int knightID;

	private UILabel labName;

	private UILabel labState;

	private UILabel labProName;

	private bool bInit;

	private UILabel labProValue;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labState = base.transform.FindChild("LabState").GetComponent<UILabel>();
		this.labName = base.transform.FindChild("LabName").GetComponent<UILabel>();
		this.labProName = base.transform.FindChild("LabProName").GetComponent<UILabel>();
		this.labProValue = base.transform.FindChild("LabProValue").GetComponent<UILabel>();
	}

	public void SetData(KnightInfo info)
	{
		this.Init();
		base.gameObject.SetActive(true);
		this.labName.text = UnitySingleton<DataManager>.Instance.GetString(info.NameIndex);
		this.knightID = info.KnightID;
		string text = string.Empty;
		string text2 = string.Empty;
		// Names and values are built together, with a newline before every entry after the first,
		// so line k of both labels describes the same bonus.
		for (int i = 0; i < info.addList.Count; i++)
		{
			if (i > 0)
			{
				text += "\n";
				text2 += "\n";
			}
			text += UnitySingleton<DataManager>.Instance.GetAddtionProName(info.addList[i].Type);
			text2 = text2 + "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.addList[i].Type, info.addList[i].Value, 0);
		}
		this.labProName.text = text;
		this.labProValue.text = text2;
		this.UpdateState();
	}

	public void UpdateState()
	{
		// The value colour is reset first because only one branch paints it green. Without the
		// reset, a reused entry would keep an earlier green.
		this.labProValue.color = Color.white;
		int knightID = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
		if (knightID == this.knightID)
		{
			this.labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
		}
		else if (knightID < this.knightID)
		{
			this.labState.text = UnitySingleton<DataManager>.Instance.GetString(190835);
			this.labProValue.color = Color.green;
		}
		else if (knightID > this.knightID)
		{
			this.labState.text = UnitySingleton<DataManager>.Instance.GetString(500021);
		}
	}
}
