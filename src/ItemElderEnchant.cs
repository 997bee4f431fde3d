/*
 * Shows one enchant of an elder as a row with a name, a current/max level, a check mark and a red
 * tip. SetData stores the elder ID, the enchant ID and the max level, then calls RefreshLvData.
 * RefreshLvData reads the player's current level and lights the tip only when every requirement
 * for the next level is met. Those requirements are role level, prerequisite enchant level, LiLian
 * currency and materials. SetCheck toggles the selection mark on its own.
 */
using UnityEngine;

public class ItemElderEnchant : MonoBehaviour
{
	private int maxLv;
	private bool bInit;
	private int elderID;
	private UILabel labLv;
	private UILabel labName;
	private GameObject objRed;
	private GameObject objCheck;
	public int ElderEnchantID;

	private void InitComponent()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		labName = base.transform.FindChild("LabName").GetComponent<UILabel>();
		labLv = base.transform.FindChild("LabLv").GetComponent<UILabel>();
		objCheck = base.transform.FindChild("tranCheck").gameObject;
		objRed = base.transform.FindChild("RedTip").gameObject;
	}

	public void SetCheck(bool bcheck)
	{
		InitComponent();
		objCheck.SetActive(bcheck);
	}

	public void SetData(int eID, ElderEnchant ee)
	{
		InitComponent();
		labName.text = UnitySingleton<DataManager>.Instance.GetString(ee.NameIndex);
		ElderEnchantID = ee.EnchantID;
		elderID = eID;
		maxLv = ee.MaxLv;
		RefreshLvData();
		gameObject.SetActive(true);
		// Activation happens before the check mark is cleared, so a reused row never keeps an old
		// selection.
		SetCheck(false);
	}

	public void RefreshLvData()
	{
		ElderInfo elderByEID = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)elderID);
		// The tip is cleared first, so every early return below leaves it hidden.
		objRed.SetActive(false);
		int elderEnchantLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, ElderEnchantID);
		labLv.text = "(" + elderEnchantLv + "/" + maxLv + ")";
		int elderEnchantLv2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, ElderEnchantID);
		ElderEnchant enchantLvInfo = elderByEID.GetEnchantLvInfo(ElderEnchantID, elderEnchantLv2);
		// A missing row for a level above 0 stops the check, while level 0 without a row still
		// goes on to test level 1.
		if (enchantLvInfo == null && elderEnchantLv2 > 0)
		{
			return;
		}
		ElderEnchant enchantLvInfo2 = elderByEID.GetEnchantLvInfo(ElderEnchantID, elderEnchantLv2 + 1);
		if (enchantLvInfo == null && enchantLvInfo2 == null)
		{
			return;
		}
		// No row for the next level means the enchant cannot go higher, so no tip is shown.
		if (enchantLvInfo2 == null)
		{
			return;
		}
		if (enchantLvInfo2.NeedRoleLevel > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < enchantLvInfo2.NeedRoleLevel)
		{
			return;
		}
		if (enchantLvInfo2.PreEnchantID > 0)
		{
			int elderEnchantLv3 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderEnchantLv(elderID, enchantLvInfo2.PreEnchantID);
			if (elderEnchantLv3 < enchantLvInfo2.PreEnchantLv)
			{
				return;
			}
		}
		uint currency = GameCurrency.GetCurrency(EMoneyList.EML_LILIAN);
		if (currency < enchantLvInfo2.NeedLiLian)
		{
			return;
		}
		// With exactly one material, that material alone must reach UpStuffCount; with zero
		// materials this whole check is skipped.
		if (enchantLvInfo2.elderUpG.Count == 1)
		{
			uint sameGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(enchantLvInfo2.elderUpG[0].GoodIndex);
			if (sameGoodsNum < enchantLvInfo2.elderUpG[0].UpStuffCount)
			{
				return;
			}
		}
		else if (enchantLvInfo2.elderUpG.Count > 1)
		{
			// With several materials, one owned material is enough if BaseRatio plus its added
			// ratio reaches 8000; for example, 6000 + 2500 = 8500 qualifies, while 6000 + 1500
			// does not.
			bool flag = false;
			for (int i = 0; i < enchantLvInfo2.elderUpG.Count; i++)
			{
				uint sameGoodsNum2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(enchantLvInfo2.elderUpG[i].GoodIndex);
				if (sameGoodsNum2 < enchantLvInfo2.elderUpG[i].UpStuffCount)
				{
					continue;
				}
				if (enchantLvInfo2.BaseRatio + enchantLvInfo2.elderUpG[i].UpaDDStuffRatio >= 8000)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				return;
			}
		}
		objRed.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
