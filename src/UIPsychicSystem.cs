/*
 * Drives the psychic panel for one seal: four equip slots with their level labels, quality effects
 * and red tips, plus the package, skill, decompose and upgrade sub-panels it opens. Much of its
 * state is static so other code can query it: the current seal ID, the cached equip dictionary,
 * the summed addition properties per seal, and s_dictCanUpPos, which lists the positions that can
 * be upgraded now. SetData finds components and loads data once, then redraws the slots and red
 * tips; FixedUpdate polls three static refresh flags and reruns the matching work. IsActive gates
 * all of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPsychicSystem : MonoBehaviour
{
	public UIPsychicPackage m_uiPsychicPackage;

	public UIPsychicSkill m_uiPsychicSkill;

	public UIPsychicDecompose m_uiPsychicDecompose;

	public UIPsychicUpgrade m_uiPsychicUpgrade;

	/// <summary>
	/// Keyed by slot position 1 to 4, which is also the position key in each seal's EquipPsychic
	/// dictionary.
	/// </summary>
	private Dictionary<uint, Transform> m_dictPsychicEquipPosComponent;

	private Dictionary<uint, GameObject> m_dictPsychicEquipRedTip;

	/// <summary>
	/// The seal currently shown; read by click handling, red tips, the skill panel and
	/// GetCurPsychicAdditionProperty.
	/// </summary>
	private static uint s_nCurSealID = 0u;

	public static List<Goods> s_listAllPsychic = new List<Goods>();

	public static UIDevilSealed s_uiDevilSealed;

	public static DevilSealed[] s_arrDvilSealed;

	/// <summary>
	/// Maps seal ID to position to equipped psychic. InitData and CheckRedTip reassign it from
	/// MainPlayer; IsBetterPsychicThanEquip and CanUpgrade read the field directly rather than
	/// through the lazy property, so it must be assigned before they run.
	/// </summary>
	public static Dictionary<uint, Dictionary<uint, EquipPsychic>> s_dictEquipPsychic;

	public static Dictionary<uint, Dictionary<int, int>> s_dictAllPsychicAdditionInfoBySeal = new Dictionary<uint, Dictionary<int, int>>();

	/// <summary>
	/// Setting any of these three flags makes the next FixedUpdate clear it and rerun the matching
	/// refresh.
	/// </summary>
	public static bool bRefreshAllPsychic = false;

	public static bool bRefreshEquipPsychic = false;

	public static bool bRefreshPsychicAddition = false;

	/// <summary>
	/// Maps seal ID to the positions CanUpgrade accepts; each CheckRedTip rebuilds it from scratch.
	/// </summary>
	public static Dictionary<uint, List<uint>> s_dictCanUpPos = new Dictionary<uint, List<uint>>();

	private bool m_bInitComponent;

	private bool m_bInitData;

	/// <summary>
	/// Four quality effect objects per slot; indexes 0 to 3 stand for item quality 3 to 6.
	/// </summary>
	private Dictionary<uint, GameObject[]> m_dictQualityEffect = new Dictionary<uint, GameObject[]>();

	private static bool _HaveRedTip = false;

	/// <summary>
	/// Fills s_dictEquipPsychic from MainPlayer on first use if nothing has assigned it yet.
	/// </summary>
	public static Dictionary<uint, Dictionary<uint, EquipPsychic>> dictEquipPsychic
	{
		get
		{
			if (UIPsychicSystem.s_dictEquipPsychic == null)
			{
				UIPsychicSystem.s_dictEquipPsychic = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_dictEquipPsychic;
			}
			return UIPsychicSystem.s_dictEquipPsychic;
		}
	}

	/// <summary>
	/// Recomputes on every read, so each access rebuilds s_dictCanUpPos.
	/// </summary>
	public static bool HaveRedTip
	{
		get
		{
			UIPsychicSystem.CheckRedTip();
			return UIPsychicSystem._HaveRedTip;
		}
	}

	private void InitData()
	{
		if (this.m_bInitData)
		{
			return;
		}
		this.m_bInitData = true;
		UIPsychicSystem.s_arrDvilSealed = UnitySingleton<DataManager>.Instance.GetAllDevilSealed().ToArray();
		UIPsychicSystem.s_dictEquipPsychic = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_dictEquipPsychic;
		// Needs s_arrDvilSealed to be assigned just above, because it iterates over it.
		this.UpdatePsychicAdditionInfo();
	}

	private void UpdateOwnerPsychic()
	{
		UIPsychicSystem.s_listAllPsychic = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSpecialPackageByType(MainPlayer.PsychicPackageType);
		// When the package holds the maximum count or more, the decompose panel's auto-decompose
		// runs.
		if (UIPsychicSystem.s_listAllPsychic.Count >= UnitySingleton<DataManager>.Instance.GetPsychicMaxCount())
		{
			this.m_uiPsychicDecompose.AutoDecomposeWhenFull();
		}
	}

	private void InitComponent()
	{
		if (this.m_bInitComponent)
		{
			return;
		}
		this.m_bInitComponent = true;
		this.m_uiPsychicPackage = base.transform.FindChild("UILMPackage").GetComponent<UIPsychicPackage>();
		this.m_uiPsychicSkill = base.transform.FindChild("UIPsychicSkill").GetComponent<UIPsychicSkill>();
		this.m_uiPsychicDecompose = base.transform.FindChild("UIPsychicDecompose").GetComponent<UIPsychicDecompose>();
		this.m_uiPsychicUpgrade = base.transform.FindChild("UIPsychicUpgrade").GetComponent<UIPsychicUpgrade>();
		this.m_dictPsychicEquipPosComponent = new Dictionary<uint, Transform>();
		this.m_dictPsychicEquipRedTip = new Dictionary<uint, GameObject>();
		this.m_dictQualityEffect.Clear();
		// Builds slots 1 to 4 from the children LM/Item_LM_1 to LM/Item_LM_4. A missing RedTip or
		// Fire child makes FindChild return null, and the gameObject access then throws.
		for (int i = 1; i <= 4; i++)
		{
			string str = "LM/Item_LM_" + i;
			this.m_dictPsychicEquipPosComponent.Add((uint)i, base.transform.FindChild(str));
			this.m_dictPsychicEquipRedTip.Add((uint)i, base.transform.FindChild(str + "/RedTip").gameObject);
			GameObject[] array = new GameObject[4];
			array[0] = base.transform.FindChild(str + "/Fire_lan").gameObject;
			array[1] = base.transform.FindChild(str + "/Fire_zi").gameObject;
			array[2] = base.transform.FindChild(str + "/Fire_cheng").gameObject;
			array[3] = base.transform.FindChild(str + "/Fire_hong").gameObject;
			this.m_dictQualityEffect.Add((uint)i, array);
		}
	}

	public void SetData(uint nSealID)
	{
		// Checked before any setup, so when the function is unavailable the panel is only hidden.
		if (!UIPsychicSystem.IsActive())
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		this.InitComponent();
		this.InitData();
		// Must be set before SetRedTip, which picks red tips by s_nCurSealID.
		UIPsychicSystem.s_nCurSealID = nSealID;
		this.UpdateOwnerPsychic();
		this.SetEquipPsychicBySealID(nSealID);
		this.SetRedTip();
	}

	public void _OnClick(string strName)
	{
		// Clicks do nothing while the current seal has no entry in UIDevilSealed.SealLevelDic.
		if (!UIDevilSealed.SealLevelDic.ContainsKey(UIPsychicSystem.s_nCurSealID))
		{
			return;
		}
		switch (strName)
		{
		case "BtnLMPackage":
			this.m_uiPsychicDecompose.Hide();
			// The package button opens the package with 0; a slot's Pos button opens it with the
			// current seal ID.
			this.m_uiPsychicPackage.Show(0);
			break;
		case "Pos":
			this.m_uiPsychicDecompose.Hide();
			this.m_uiPsychicPackage.Show((int)UIPsychicSystem.s_nCurSealID);
			break;
		case "BtnLMSkill":
			this.OpenLingMeiSkill();
			break;
		}
	}

	public void OpenLingMeiSkill()
	{
		this.m_uiPsychicSkill.Show(UIPsychicSystem.s_nCurSealID);
	}

	public void OpenLingMeiFJ()
	{
		this.m_uiPsychicPackage.Hide();
		this.m_uiPsychicDecompose.Show();
	}

	public void OpenLingMeiUpgrade(uint nSealID, uint nPos)
	{
		this.m_uiPsychicUpgrade.Show(nSealID, nPos);
	}

	public void SetEquipPsychicBySealID(uint nID)
	{
		Dictionary<uint, EquipPsychic> equipPsychicBySealID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipPsychicBySealID(nID);
		// Turns off every slot's effects first, so effects from a seal or item shown before do not
		// stay lit.
		this.HideQualityEffect();
		// With no equip data, every slot shows empty, with its Pos button shown and no level
		// label.
		if (equipPsychicBySealID == null || equipPsychicBySealID.Count == 0)
		{
			using (Dictionary<uint, Transform>.Enumerator enumerator = this.m_dictPsychicEquipPosComponent.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<uint, Transform> current = enumerator.Current;
					current.Value.FindChild("Item_Goods").GetComponent<Item_Good>().ShowEmpty(null);
					current.Value.FindChild("LabLv").gameObject.SetActive(false);
					current.Value.FindChild("Pos").gameObject.SetActive(true);
				}
			}
			return;
		}
		using (Dictionary<uint, Transform>.Enumerator slotEnumerator = this.m_dictPsychicEquipPosComponent.GetEnumerator())
		{
			while (slotEnumerator.MoveNext())
			{
				KeyValuePair<uint, Transform> slot = slotEnumerator.Current;
				Item_Good component = slot.Value.FindChild("Item_Goods").GetComponent<Item_Good>();
				if (equipPsychicBySealID.ContainsKey(slot.Key) && equipPsychicBySealID[slot.Key].nPsychicGoodsID != 0u)
				{
					GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods((int)equipPsychicBySealID[slot.Key].nPsychicGoodsID);
					component.SetData(goods, 0L, false);
					component.Init(GoodsPosType.UILingMeiEquip, true);
					slot.Value.FindChild("Pos").gameObject.SetActive(false);
					slot.Value.FindChild("LabLv").gameObject.SetActive(true);
					uint num = equipPsychicBySealID[slot.Key].nLevel;
					// The shown level is capped at the item's max level, e.g. a stored 12 with a
					// max of 10 shows Lv.10.
					if (num > goods.PsychicMaxLevel)
					{
						num = (uint)goods.PsychicMaxLevel;
					}
					slot.Value.FindChild("LabLv").GetComponent<UILabel>().text = "Lv." + num;
					// The effect index is quality minus 3, so quality 3 lights Fire_lan and
					// quality 6 lights Fire_hong; other qualities light none.
					if (this.m_dictQualityEffect != null && this.m_dictQualityEffect.ContainsKey(slot.Key) && goods.Quality - 3 >= 0 && goods.Quality - 3 < this.m_dictQualityEffect[slot.Key].Length)
					{
						GameObject gameObject = this.m_dictQualityEffect[slot.Key][goods.Quality - 3];
						gameObject.SetActive(true);
					}
				}
				else
				{
					// Positions that are missing or hold goods ID 0 are drawn empty, with the Pos
					// button shown.
					component.ShowEmpty(null);
					slot.Value.FindChild("Pos").gameObject.SetActive(true);
					slot.Value.FindChild("LabLv").gameObject.SetActive(false);
				}
			}
		}
	}

	private void HideQualityEffect()
	{
		using (Dictionary<uint, Transform>.Enumerator enumerator = this.m_dictPsychicEquipPosComponent.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, Transform> current = enumerator.Current;
				if (this.m_dictQualityEffect != null && this.m_dictQualityEffect.ContainsKey(current.Key))
				{
					for (int i = 0; i < this.m_dictQualityEffect[current.Key].Length; i++)
					{
						this.m_dictQualityEffect[current.Key][i].SetActive(false);
					}
				}
			}
		}
	}

	private void UpdatePsychicAdditionInfo()
	{
		UIPsychicSystem.s_dictAllPsychicAdditionInfoBySeal.Clear();
		// Seals are visited in array order, and the loop stops at the first seal absent from
		// SealLevelDic, so later seals get no entry.
		for (int i = 0; i < UIPsychicSystem.s_arrDvilSealed.Length; i++)
		{
			if (!UIDevilSealed.SealLevelDic.ContainsKey(UIPsychicSystem.s_arrDvilSealed[i].Id))
			{
				break;
			}
			UIPsychicSystem.s_dictAllPsychicAdditionInfoBySeal[UIPsychicSystem.s_arrDvilSealed[i].Id] = this.CalcAdditionInfoBySealID(UIPsychicSystem.s_arrDvilSealed[i].Id);
		}
		// Flags UIDevilSealed to refresh, since the per-seal sums have changed.
		UIDevilSealed.refreshData = true;
	}

	/// <summary>
	/// Sums each property ID across the seal's equipped psychics at their stored levels, e.g.
	/// {1:10, 2:5} and {1:7} give {1:17, 2:5}; positions with goods ID 0 are skipped. Returns null
	/// when the seal has no equip data or any equipped item has no property table, and any partial
	/// sums are dropped.
	/// </summary>
	private Dictionary<int, int> CalcAdditionInfoBySealID(uint nSealID)
	{
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		Dictionary<uint, EquipPsychic> equipPsychicBySealID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipPsychicBySealID(nSealID);
		if (equipPsychicBySealID == null)
		{
			return null;
		}
		foreach (KeyValuePair<uint, EquipPsychic> current in equipPsychicBySealID)
		{
			if (current.Value.nPsychicGoodsID != 0u)
			{
				Dictionary<int, int> psychicAdditionProperty = UnitySingleton<DataManager>.Instance.GetPsychicAdditionProperty(current.Value.nPsychicGoodsID, current.Value.nLevel);
				if (psychicAdditionProperty == null)
				{
					return null;
				}
				foreach (KeyValuePair<int, int> current2 in psychicAdditionProperty)
				{
					if (dictionary.ContainsKey(current2.Key))
					{
						dictionary[current2.Key] += current2.Value;
					}
					else
					{
						dictionary[current2.Key] = current2.Value;
					}
				}
			}
		}
		return dictionary;
	}

	public static Dictionary<int, int> GetCurPsychicAdditionProperty()
	{
		// Returns null when the current seal was never cached or its cached sum is null.
		if (UIPsychicSystem.s_dictAllPsychicAdditionInfoBySeal.ContainsKey(UIPsychicSystem.s_nCurSealID))
		{
			return UIPsychicSystem.s_dictAllPsychicAdditionInfoBySeal[UIPsychicSystem.s_nCurSealID];
		}
		return null;
	}

	public static EquipPsychic GetEquipPsychic(uint nSealID, uint nPos)
	{
		if (!UIPsychicSystem.dictEquipPsychic.ContainsKey(nSealID))
		{
			return null;
		}
		if (!UIPsychicSystem.dictEquipPsychic[nSealID].ContainsKey(nPos))
		{
			return null;
		}
		return UIPsychicSystem.dictEquipPsychic[nSealID][nPos];
	}

	/// <summary>
	/// Puts psychics that beat the equipped item first, then higher quality first, then lower
	/// PsychicPosType first. Example: neither beats its slot, a has quality 5 and b quality 4, so
	/// the result is -1 and a sorts before b. Returns -1 when either item's data is missing.
	/// </summary>
	public static int SortPsychic(Goods a, Goods b)
	{
		GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(a.GoodIndex);
		GoodsData goods2 = UnitySingleton<GoodsManager>.Instance.GetGoods(b.GoodIndex);
		if (goods == null || goods2 == null)
		{
			return -1;
		}
		if (UIPsychicSystem.IsBetterPsychicThanEquip(goods2) && !UIPsychicSystem.IsBetterPsychicThanEquip(goods))
		{
			return 1;
		}
		if (!UIPsychicSystem.IsBetterPsychicThanEquip(goods2) && UIPsychicSystem.IsBetterPsychicThanEquip(goods))
		{
			return -1;
		}
		if ((UIPsychicSystem.IsBetterPsychicThanEquip(goods2) && UIPsychicSystem.IsBetterPsychicThanEquip(goods)) || (!UIPsychicSystem.IsBetterPsychicThanEquip(goods2) && !UIPsychicSystem.IsBetterPsychicThanEquip(goods)))
		{
			if (goods2.Quality > goods.Quality)
			{
				return 1;
			}
			if (goods2.Quality < goods.Quality)
			{
				return -1;
			}
			if (goods2.PsychicPosType < goods.PsychicPosType)
			{
				return 1;
			}
			if (goods2.PsychicPosType > goods.PsychicPosType)
			{
				return -1;
			}
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// True when the item's seal or position has no entry, the position holds goods ID 0, or the
	/// item's quality is strictly higher than the equipped item's; equal quality gives false.
	/// </summary>
	public static bool IsBetterPsychicThanEquip(GoodsData goods)
	{
		if (!UIPsychicSystem.s_dictEquipPsychic.ContainsKey(goods.SealID))
		{
			return true;
		}
		if (UIPsychicSystem.s_dictEquipPsychic[goods.SealID].ContainsKey(goods.PsychicPosType))
		{
			if (UIPsychicSystem.s_dictEquipPsychic[goods.SealID][goods.PsychicPosType].nPsychicGoodsID == 0u)
			{
				return true;
			}
			GoodsData goods2 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)UIPsychicSystem.s_dictEquipPsychic[goods.SealID][goods.PsychicPosType].nPsychicGoodsID);
			if (goods.Quality > goods2.Quality)
			{
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the position holds an item, its level is below both the item's max level and
	/// the number of upgrade entries, and the entry at index level costs no more than the seal's
	/// currency. Example: at level 3 with max 10 and 10 entries, entry 3's cost is compared with
	/// the balance.
	/// </summary>
	private static bool CanUpgrade(uint nSealID, uint nPos)
	{
		if (UIPsychicSystem.s_dictEquipPsychic.ContainsKey(nSealID) && UIPsychicSystem.s_dictEquipPsychic[nSealID].ContainsKey(nPos))
		{
			EquipPsychic equipPsychic = UIPsychicSystem.s_dictEquipPsychic[nSealID][nPos];
			if (equipPsychic.nPsychicGoodsID != 0u)
			{
				GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods((int)equipPsychic.nPsychicGoodsID);
				List<PsychicUp> psychicUpInfo = UnitySingleton<DataManager>.Instance.GetPsychicUpInfo(nSealID, nPos);
				// The currency type is derived from nSealID, so each seal pays from its own
				// currency entry.
				if ((long)((ulong)equipPsychic.nLevel) < goods.PsychicMaxLevel && (long)((ulong)equipPsychic.nLevel) < (long)psychicUpInfo.Count && psychicUpInfo[(int)equipPsychic.nLevel].nCost <= (long)((ulong)GameCurrency.GetCurrency((EMoneyList)(28u + nSealID - 1u))))
				{
					return true;
				}
			}
		}
		return false;
	}

	private static void CheckRedTip()
	{
		// Reset first, so an unavailable function reports no red tip.
		UIPsychicSystem._HaveRedTip = false;
		if (!UIPsychicSystem.IsActive())
		{
			return;
		}
		// Refreshes the static reference from MainPlayer before scanning every seal and position.
		UIPsychicSystem.s_dictEquipPsychic = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_dictEquipPsychic;
		UIPsychicSystem.s_dictCanUpPos.Clear();
		foreach (uint current in UIPsychicSystem.s_dictEquipPsychic.Keys)
		{
			foreach (uint current2 in UIPsychicSystem.s_dictEquipPsychic[current].Keys)
			{
				if (UIPsychicSystem.CanUpgrade(current, current2))
				{
					if (UIPsychicSystem.s_dictCanUpPos.ContainsKey(current))
					{
						UIPsychicSystem.s_dictCanUpPos[current].Add(current2);
					}
					else
					{
						List<uint> list = new List<uint>();
						list.Add(current2);
						UIPsychicSystem.s_dictCanUpPos.Add(current, list);
					}
				}
			}
		}
		if (UIPsychicSystem.s_dictCanUpPos.Count > 0)
		{
			UIPsychicSystem._HaveRedTip = true;
		}
	}

	public void SetRedTip()
	{
		UIPsychicSystem.CheckRedTip();
		// A seal with no upgradable positions turns all four red tips off.
		if (!UIPsychicSystem.s_dictCanUpPos.ContainsKey(UIPsychicSystem.s_nCurSealID))
		{
			using (Dictionary<uint, GameObject>.ValueCollection.Enumerator enumerator = this.m_dictPsychicEquipRedTip.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject current = enumerator.Current;
					current.gameObject.SetActive(false);
				}
				return;
			}
		}
		using (Dictionary<uint, GameObject>.KeyCollection.Enumerator posEnumerator = this.m_dictPsychicEquipRedTip.Keys.GetEnumerator())
		{
			while (posEnumerator.MoveNext())
			{
				uint pos = posEnumerator.Current;
				// A slot's tip is shown exactly when its position is in the seal's upgradable
				// list.
				if (UIPsychicSystem.s_dictCanUpPos[UIPsychicSystem.s_nCurSealID].Contains(pos))
				{
					this.m_dictPsychicEquipRedTip[pos].SetActive(true);
				}
				else
				{
					this.m_dictPsychicEquipRedTip[pos].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// SetData, CheckRedTip and HaveRedTip all depend on this gate.
	/// </summary>
	public static bool IsActive()
	{
		return UnitySingleton<DataManager>.Instance.FunctionCanUse(120, false);
	}

	private void FixedUpdate()
	{
		// Each flag is cleared before its work, so one set triggers one refresh; the package and
		// decompose panels call SetData only while they are active.
		if (UIPsychicSystem.bRefreshAllPsychic)
		{
			UIPsychicSystem.bRefreshAllPsychic = false;
			this.UpdateOwnerPsychic();
			if (this.m_uiPsychicPackage.gameObject.activeSelf)
			{
				this.m_uiPsychicPackage.SetData();
			}
			if (this.m_uiPsychicDecompose.gameObject.activeSelf)
			{
				this.m_uiPsychicDecompose.SetData();
			}
		}
		if (UIPsychicSystem.bRefreshEquipPsychic)
		{
			UIPsychicSystem.bRefreshEquipPsychic = false;
			// Reruns the full SetData, which redraws the slots and red tips for the current seal.
			this.SetData(UIPsychicSystem.s_nCurSealID);
		}
		if (UIPsychicSystem.bRefreshPsychicAddition)
		{
			UIPsychicSystem.bRefreshPsychicAddition = false;
			// Recomputes the sums for all seals and flags UIDevilSealed to refresh.
			this.UpdatePsychicAdditionInfo();
		}
	}
}
