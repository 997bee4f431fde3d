/*
 * Drives one goods entry in a list whose mode comes from the static UIToGod.curtype. SetData looks
 * up the goods template and fills the name and icon. It then picks a status text, marks the entry
 * selected when it matches UIToGod.CurHSGood, and decides the red dot. SetState and SetRedTip
 * branch on the same mode and check similar conditions: materials in HS mode, owned skill items in
 * Skill mode. Clicking writes the chosen goods into UIToGod's static fields. RedTip is static, so
 * it holds only the result of the most recent SetRedTip call across all entries.
 */
using System;
using System.Text;
using UnityEngine;

public class Item_hszb : MonoBehaviour
{
	public static bool RedTip;

	private Item_Good item_Good;

	private UILabel labName;

	private UILabel labState;

	private GameObject check;

	private GameObject Icon_red;

	private Goods CurGood;

	private bool bInt;

	private void Init()
	{
		if (this.bInt)
		{
			return;
		}
		this.bInt = true;
		this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.item_Good = base.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
		this.labState = base.transform.FindChild("Lab_lv").GetComponent<UILabel>();
		this.check = base.transform.FindChild("Select").gameObject;
		this.Icon_red = base.transform.FindChild("spr_Red").gameObject;
	}

	public void SetData(Goods good)
	{
		this.Init();
		this.Icon_red.gameObject.SetActive(false);
		this.CurGood = good;
		GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(good.GoodIndex);
		// Without template data the method stops here; name, state and check mark keep whatever an
		// earlier SetData wrote.
		if (goods == null)
		{
			return;
		}
		this.labName.text = goods.GetName(true);
		this.item_Good.SetData(good, 0L, false);
		this.SetState(good);
		this.SetCheck(UIToGod.CurHSGood.ID);
		this.SetRedTip();
	}

	private void SetState(Goods good)
	{
		if (UIToGod.curtype == UIToGod.HsType.HS)
		{
			int addValue = this.CurGood.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE);
			// Three states are checked in order: an existing EGAP_HUASHEN_STATE value, then step
			// level 6 or more with star level 2 or more, then the fallback text.
			if (addValue > 0)
			{
				this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500355);
			}
			else if (good.GetStepLV() >= 6 && good.GetStarLv() >= 2)
			{
				this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500354);
			}
			else
			{
				this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500376);
			}
		}
		if (UIToGod.curtype == UIToGod.HsType.Skill)
		{
			int addValue2 = this.CurGood.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID);
			if (addValue2 > 0)
			{
				this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500378);
			}
			else
			{
				this.labState.text = string.Empty;
				HuaShenSkillEquipStep hSSkillStep = UnitySingleton<DataManager>.Instance.GetHSSkillStep(this.CurGood.GetEquipType(), this.CurGood.GetStepLV());
				HuaShenStepInfo hSSkillStepByStepLv = UnitySingleton<DataManager>.Instance.GetHSSkillStepByStepLv(this.CurGood.GetStepLV(), 1);
				if (hSSkillStep == null)
				{
					this.labState.text = string.Empty;
					return;
				}
				// The skill list is comma separated, and entries that do not parse as int are
				// skipped, so "101,x,102" checks skills 101 and 102.
				string[] array = hSSkillStep.HSSkillID.Split(new char[]
				{
					','
				});
				for (int i = 0; i < array.Length; i++)
				{
					int skillId = 0;
					if (int.TryParse(array[i], out skillId))
					{
						HSSkillInfo hSSkillByID = UnitySingleton<DataManager>.Instance.GetHSSkillByID(skillId);
						uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(hSSkillByID.HSSkilleff.HSSkillIndex);
						// The first skill whose item count reaches the HSSkillCount of step row
						// (step level, 1) sets the ready text and ends the method.
						if ((long)sameGoodsNum >= (long)hSSkillStepByStepLv.HSSkillCount)
						{
							this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500377);
							return;
						}
					}
				}
				// Reached when no skill qualified; labState was emptied above, so this fallback
				// text always applies here.
				if (this.labState.text == string.Empty)
				{
					this.labState.text = UnitySingleton<DataManager>.Instance.GetString(5500360);
				}
			}
		}
		if (UIToGod.curtype == UIToGod.HsType.HSchaijie)
		{
			this.labState.text = string.Empty;
		}
	}

	public void SetRedTip()
	{
		// Cleared on every call, so in HSchaijie mode the final branch always hides the icon.
		// Early returns below leave Icon_red as it was; SetData hides it beforehand.
		Item_hszb.RedTip = false;
		if (this.CurGood == null)
		{
			return;
		}
		if (UIToGod.curtype == UIToGod.HsType.HS)
		{
			if (this.CurGood.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0)
			{
				return;
			}
			HuaShenPosInfo huaShenPosInfo = UnitySingleton<DataManager>.Instance.GetHuaShenPosInfo(this.CurGood.GetStepLV(), this.CurGood.GetEquipType(), this.CurGood.GetStarLv());
			if (huaShenPosInfo == null)
			{
				return;
			}
			int readyCount = 0;
			int i = 0;
			while (i < huaShenPosInfo.materInfo.Count)
			{
				uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(huaShenPosInfo.materInfo[i].goodsIndex);
				if ((long)sameGoodsNum >= (long)huaShenPosInfo.materInfo[i].goodsNeedNum)
				{
					readyCount++;
				}
				i++;
			}
			// True only when every material meets its needed count; an empty material list gives 0
			// == 0 and shows the dot.
			Item_hszb.RedTip = (readyCount == huaShenPosInfo.materInfo.Count);
			this.Icon_red.SetActive(Item_hszb.RedTip);
		}
		if (UIToGod.curtype == UIToGod.HsType.Skill)
		{
			if (this.CurGood.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID) > 0)
			{
				return;
			}
			HuaShenSkillEquipStep hSSkillStep = UnitySingleton<DataManager>.Instance.GetHSSkillStep(this.CurGood.GetEquipType(), this.CurGood.GetStepLV());
			HuaShenStepInfo hSSkillStepByStepLv = UnitySingleton<DataManager>.Instance.GetHSSkillStepByStepLv(this.CurGood.GetStepLV(), 1);
			if (hSSkillStep == null)
			{
				return;
			}
			string[] array = hSSkillStep.HSSkillID.Split(new char[]
			{
				','
			});
			int skillId = 0;
			int i = 0;
			while (i < array.Length)
			{
				skillId = 0;
				if (int.TryParse(array[i], out skillId))
				{
					HSSkillInfo hSSkillByID = UnitySingleton<DataManager>.Instance.GetHSSkillByID(skillId);
					uint sameGoodsNum2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(hSSkillByID.HSSkilleff.HSSkillIndex);
					if ((long)sameGoodsNum2 >= (long)hSSkillStepByStepLv.HSSkillCount)
					{
						Item_hszb.RedTip = ((long)sameGoodsNum2 >= (long)hSSkillStepByStepLv.HSSkillCount);
						this.Icon_red.SetActive(Item_hszb.RedTip);
						return;
					}
				}
				i++;
			}
		}
		if (UIToGod.curtype == UIToGod.HsType.HSchaijie)
		{
			this.Icon_red.gameObject.SetActive(Item_hszb.RedTip);
		}
	}

	public void SetCheck(uint ID)
	{
		// Does nothing before Init, since check is only found there.
		if (this.bInt)
		{
			this.check.SetActive(this.CurGood.ID == ID);
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void OnClick()
	{
		// An ID of 0 is ignored, as is a click on the goods already selected.
		if (this.CurGood.ID <= 0u)
		{
			return;
		}
		if (this.CurGood == UIToGod.CurHSGood)
		{
			return;
		}
		UIToGod.CurHSGood = this.CurGood;
		// The position info is looked up from the same step, equip type and star level as in
		// SetRedTip, and RefreshRightList receives the goods ID.
		UIToGod.CurHSPosInfo = UnitySingleton<DataManager>.Instance.GetHuaShenPosInfo(this.CurGood.GetStepLV(), this.CurGood.GetEquipType(), this.CurGood.GetStarLv());
		UIToGod.RefreshRightList = (int)this.CurGood.ID;
	}
}
