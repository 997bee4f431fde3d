/*
 * Shows the skills tied to one seal: a detail panel on the left for the selected skill, and a
 * wrapping list on the right laid out three skills per row. Show finds its components once, then
 * SetData loads the seal's skills into a dictionary and an array, sums the capped levels of the
 * psychics equipped on that seal, and selects the first skill. The row callback and the detail
 * panel both compare that level sum with each skill's unlock level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPsychicSkill : MonoBehaviour
{
	private UISprite m_sprSkillIcon;

	private UILabel m_labSkillName;

	private UILabel m_labCurLevel;

	private UILabel m_labSkillEffect;

	private UIMyWrapContent m_uiWrapSkillRow;

	private Dictionary<int, PsychicSkill> m_dictShowPsychicSkill;

	private PsychicSkill[] m_arrPsychicShowSkill;

	/// <summary>
	/// Static, so the last selected skill ID is shared by every instance.
	/// </summary>
	public static int s_nCurSelectedSkillID;

	/// <summary>
	/// Sum of the levels of psychics equipped on the current seal, each capped at its item's max
	/// level.
	/// </summary>
	private int m_nCurLevelSum;

	private bool m_bInitComponent;

	private void InitComponent()
	{
		if (this.m_bInitComponent)
		{
			return;
		}
		this.m_bInitComponent = true;
		this.m_sprSkillIcon = base.transform.FindChild("Left/Skill_Icon").GetComponent<UISprite>();
		this.m_labSkillName = base.transform.FindChild("Left/Skill_Name").GetComponent<UILabel>();
		this.m_labCurLevel = base.transform.FindChild("Left/_Lab_bottom").GetComponent<UILabel>();
		this.m_labSkillEffect = base.transform.FindChild("Left/Scroll View/Panel/Tabel/Item_Cureff/LabPro").GetComponent<UILabel>();
		this.m_uiWrapSkillRow = base.transform.FindChild("Right").GetComponent<UIMyWrapContent>();
		this.m_uiWrapSkillRow.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitSkillRow);
	}

	public void Show(uint nSealID)
	{
		this.InitComponent();
		this.SetData(nSealID);
		base.gameObject.SetActive(true);
	}

	private void SetData(uint nSealID)
	{
		this.m_dictShowPsychicSkill = UnitySingleton<DataManager>.Instance.GetPsychicSkillInfoBySealID(nSealID);
		// The array gives the positional order that rows index into; it follows the dictionary's
		// enumeration order, and element 0 is the default selection.
		this.m_arrPsychicShowSkill = new PsychicSkill[this.m_dictShowPsychicSkill.Values.Count];
		this.m_dictShowPsychicSkill.Values.CopyTo(this.m_arrPsychicShowSkill, 0);
		Dictionary<uint, EquipPsychic> equipPsychicBySealID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipPsychicBySealID(nSealID);
		this.m_nCurLevelSum = 0;
		// Rows hold three skills each and are indexed into negative numbers; OnInitSkillRow takes
		// the absolute index. With 7 skills this is -2.
		this.m_uiWrapSkillRow.minIndex = -(this.m_dictShowPsychicSkill.Count / 3);
		this.m_uiWrapSkillRow.InitThis();
		// Rows built here still see m_nCurLevelSum at zero; the MyUpdate call at the end runs only
		// after the sum below is complete.
		this.m_uiWrapSkillRow.WrapContentForce();
		if (equipPsychicBySealID != null)
		{
			foreach (KeyValuePair<uint, EquipPsychic> current in equipPsychicBySealID)
			{
				if (current.Value.nPsychicGoodsID != 0u)
				{
					GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods((int)current.Value.nPsychicGoodsID);
					int num = (int)current.Value.nLevel;
					// Example: level 12 on an item whose max is 10 adds 10.
					if (num > goods.PsychicMaxLevel)
					{
						num = goods.PsychicMaxLevel;
					}
					this.m_nCurLevelSum += num;
				}
			}
		}
		if (this.m_arrPsychicShowSkill != null && this.m_arrPsychicShowSkill.Length > 0)
		{
			this.SetSelectSkillData(this.m_arrPsychicShowSkill[0].nSkillID);
		}
		this.m_uiWrapSkillRow.MyUpdate();
	}

	public void SetSelectSkillData(int nSkillID)
	{
		UIPsychicSkill.s_nCurSelectedSkillID = nSkillID;
		// Throws KeyNotFoundException if nSkillID is not among the current seal's skills, so
		// callers must pass IDs taken from m_dictShowPsychicSkill.
		PsychicSkill psychicSkill = this.m_dictShowPsychicSkill[nSkillID];
		SkillOne skillByID = UnitySingleton<DataManager>.Instance.GetSkillByID(nSkillID);
		this.m_labSkillName.text = UnitySingleton<DataManager>.Instance.GetString(psychicSkill.nSkillName);
		this.m_sprSkillIcon.spriteName = psychicSkill.nIconName;
		string text;
		// Red while the level sum is below the unlock level, e.g. a sum of 15 against 20; green
		// once the sum reaches it.
		if (this.m_nCurLevelSum < psychicSkill.nPsychicUnLockLevel)
		{
			text = MyColor.SetColor(this.m_nCurLevelSum.ToString(), EMyColor.Red);
		}
		else
		{
			text = MyColor.SetColor(this.m_nCurLevelSum.ToString(), EMyColor.Green);
		}
		this.m_labCurLevel.text = UnitySingleton<DataManager>.Instance.GetString(5600059) + UnitySingleton<DataManager>.Instance.Format(5600061, new object[]
		{
			text,
			psychicSkill.nPsychicUnLockLevel
		});
		string[] separator = new string[]
		{
			","
		};
		// The comma-separated values become the description's format arguments, e.g. "10,20"
		// yields two arguments.
		string[] array = psychicSkill.strValue.Split(separator, StringSplitOptions.None);
		string text2 = UnitySingleton<DataManager>.Instance.Format(psychicSkill.nSkillDesc, array);
		// Turns literal backslash-n sequences from the text data into real line breaks.
		this.m_labSkillEffect.text = text2.Replace("\\n", "\n");
		this.m_uiWrapSkillRow.MyUpdate();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void OnInitSkillRow(GameObject goItem, int nWrapIndex, int nRealIndex)
	{
		// Row indices arrive negative because minIndex is negative; the absolute value is the row
		// number.
		int num = Mathf.Abs(nRealIndex);
		int num2 = this.m_dictShowPsychicSkill.Count / 3;
		if (num > num2)
		{
			goItem.GetComponent<List_PsychicSkillItem>().SetEmpty();
			return;
		}
		List<PsychicSkill> list = new List<PsychicSkill>();
		// Row r takes array items 3r to 3r+2 and stops at the array end, so with 7 skills row 2
		// holds only item 6.
		for (int i = num * 3; i < (num + 1) * 3; i++)
		{
			if (i >= this.m_arrPsychicShowSkill.Length)
			{
				break;
			}
			list.Add(this.m_arrPsychicShowSkill[i]);
		}
		goItem.GetComponent<List_PsychicSkillItem>().SetData(this.m_nCurLevelSum, list, num);
	}

	public void OnClickSkillItem(int nSkillID)
	{
		this.SetSelectSkillData(nSkillID);
	}
}
