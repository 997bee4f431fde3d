/*
 * Shows one material slot for an elder skill upgrade, in one of two modes. SetMustGoodData shows a
 * fixed required good with a green or red owned/needed count, and the player cannot change it.
 * SetUpGoodListData makes an empty optional slot backed by a candidate list, and SetUpGoodInfo
 * fills that slot with one candidate, taking the candidate's added ratio into upRadio. OnClick
 * clears or requests an optional good through the static UIElderSkillUP.UpGoodState, and shows a
 * goods tip for a fixed good.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemElserSkillG : MonoBehaviour
{
	private bool bInit;
	private int curGoodIndex;
	private UISprite sprIcon;
	private UISprite sprQuan;
	private bool CanChooseGood;
	private UILabel labGoodNum;
	/// <summary>
	/// Stays 0 unless SetUpGoodInfo finds the chosen good in the candidate list.
	/// </summary>
	public int upRadio;
	private GameObject objUPStr;
	private ElderUpGood mustGood;
	public bool isEnough;
	private List<ElderUpGood> elderUpG;

	private void InitComponent()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		objUPStr = base.transform.FindChild("_LabTip").gameObject;
		labGoodNum = base.transform.FindChild("Lab_N").GetComponent<UILabel>();
		sprIcon = base.transform.FindChild("SprIcon").GetComponent<UISprite>();
		sprQuan = base.transform.FindChild("sprQuan").GetComponent<UISprite>();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void SetMustGoodData(ElderUpGood eug)
	{
		InitComponent();
		mustGood = eug;
		upRadio = 0;
		CanChooseGood = false;
		curGoodIndex = eug.GoodIndex;
		elderUpG = null;

		GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodIndex);
		// The icon and the frame are hidden when the good index has no goods data, while the count
		// is still shown.
		sprIcon.enabled = (goods != null);
		sprQuan.enabled = (goods != null);

		if (goods != null)
		{
			sprIcon.spriteName = goods.IconName;
			Helper.SetGoodQualityName(sprQuan, goods.Quality);
		}

		uint nCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
		labGoodNum.text = nCount + "/" + eug.UpStuffCount;
		// The uint count is widened to long for the comparison, so owning exactly UpStuffCount
		// counts as enough.
		isEnough = (nCount >= eug.UpStuffCount);
		labGoodNum.color = isEnough ? Color.green : Color.red;
		objUPStr.SetActive(false);
		gameObject.SetActive(true);
	}

	public void SetUpGoodListData(List<ElderUpGood> eug)
	{
		InitComponent();
		mustGood = null;
		elderUpG = eug;
		upRadio = 0;
		CanChooseGood = true;
		curGoodIndex = 0;
		sprIcon.enabled = false;
		isEnough = false;
		sprQuan.enabled = false;
		objUPStr.SetActive(true);
		labGoodNum.text = string.Empty;

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Returns an optional slot to its empty state: no icon, ratio 0 and the hint text visible.
	/// </summary>
	private void OutGood()
	{
		InitComponent();
		upRadio = 0;
		curGoodIndex = 0;
		sprIcon.enabled = false;
		sprQuan.enabled = false;
		isEnough = false;
		objUPStr.SetActive(true);
		curGoodIndex = 0;
		labGoodNum.text = string.Empty;
	}

	public void SetUpGoodInfo(int goodIndex)
	{
		InitComponent();
		objUPStr.SetActive(false);
		GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
		sprIcon.enabled = (goods != null);
		sprQuan.enabled = (goods != null);
		curGoodIndex = goodIndex;

		if (goods != null)
		{
			sprIcon.spriteName = goods.IconName;
			Helper.SetGoodQualityName(sprQuan, goods.Quality);
		}

		// Needs the candidate list from SetUpGoodListData; after SetMustGoodData the list is null.
		// If no entry matches, upRadio and the label keep their previous values. If several
		// entries match, the last one wins.
		for (int i = 0; i < elderUpG.Count; i++)
		{
			if (goodIndex == elderUpG[i].GoodIndex)
			{
				upRadio = elderUpG[i].UpaDDStuffRatio;
				labGoodNum.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodIndex) 
					+ "/" + elderUpG[i].UpStuffCount;
				labGoodNum.color = Color.white;
			}
		}
	}

	public void OnClick()
	{
		// Clicking a filled optional slot empties it and reports state 1; clicking an empty one
		// reports state 2.
		if (CanChooseGood && curGoodIndex != 0)
		{
			OutGood();
			UIElderSkillUP.UpGoodState = 1;
		}
		else if (CanChooseGood && curGoodIndex == 0)
		{
			UIElderSkillUP.UpGoodState = 2;
		}

		// Only fixed slots reach this, because both optional branches need CanChooseGood to be
		// true.
		if (!CanChooseGood && curGoodIndex > 0)
		{
			UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodIndex), GoodsPosType.OtherDefault);
		}
	}
}
