/*
 * Shows up to two attribute rows for one goods item in one of two modes. Type 0 reads template
 * attributes of types 2000 to 2004 from the goods' own template. Type 1 reads the template named
 * by OrgName for types 2000 to 2020, but takes the values from the goods' add values. SetLabel
 * then scales each value by a per-mille rate from the goods' HuaShenPosInfo and colours everything
 * by whether EGAP_HUASHEN_STATE is set. HSpro and HSvalue are kept parallel, one value per shown
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIHSEffect : MonoBehaviour
{
	private UILabel labtype;

	private UILabel[] labValues = new UILabel[2];

	private UILabel[] labpros = new UILabel[2];

	private Transform HSEffect1;

	private Transform HSEffect2;

	private List<string> HSpro = new List<string>();

	private List<int> HSvalue = new List<int>();

	private GoodsData gd;

	private Goods curGoods;

	private bool bInt;

	private void Init()
	{
		if (this.bInt)
		{
			return;
		}
		this.bInt = true;
		this.labtype = base.transform.FindChild("Label_type").GetComponent<UILabel>();
		this.HSEffect1 = base.transform.FindChild("HSEffect1").transform;
		this.labValues[0] = this.HSEffect1.FindChild("Label_upvalue").GetComponent<UILabel>();
		this.labpros[0] = this.HSEffect1.FindChild("Label_Pro").GetComponent<UILabel>();
		this.HSEffect2 = base.transform.FindChild("HSEffect2").transform;
		this.labValues[1] = this.HSEffect2.FindChild("Label_upvalue").GetComponent<UILabel>();
		this.labpros[1] = this.HSEffect2.FindChild("Label_Pro").GetComponent<UILabel>();
	}

	public void SetData(Goods goods, int type)
	{
		this.Init();
		this.gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.GoodIndex);
		this.curGoods = goods;
		// Any type other than 0 or 1 matches no case, leaving the labels as they were while gd and
		// curGoods are still replaced.
		int i;
		switch (type)
		{
		case 0:
		{
			this.HSpro.Clear();
			this.HSvalue.Clear();
			for (i = 0; i < this.gd.addInfo.Count; i++)
			{
				if (this.gd.addInfo[i].Type <= 2004 && this.gd.addInfo[i].Type >= 2000)
				{
					if ((int)this.gd.addInfo[i].Type != 2006 && (int)this.gd.addInfo[i].Type != 2007)
					{
						string text = string.Empty;
						if ((int)this.gd.addInfo[i].Type == 2001)
						{
							// Type 2001 shows the integer mean of Value and Value2, so 10 and 15
							// give 12. Its text always includes the number, so its value and text
							// are always added together.
							int averageAtk = (this.gd.addInfo[i].Value + this.gd.addInfo[i].Value2) / 2;
							text = UnitySingleton<DataManager>.Instance.GetString(5500374) + averageAtk;
							this.HSvalue.Add(averageAtk);
						}
						else
						{
							text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(this.gd.addInfo[i].Type, this.gd.addInfo[i].Value);
							// The value is added only with a non-empty text, so the two lists stay
							// aligned.
							if (!string.IsNullOrEmpty(text))
							{
								this.HSvalue.Add(this.gd.addInfo[i].Value);
							}
						}
						if (!string.IsNullOrEmpty(text))
						{
							this.HSpro.Add(text);
						}
					}
				}
			}
			this.SetLabel(0);
			break;
		}
		case 1:
		{
			this.HSpro.Clear();
			this.HSvalue.Clear();
			this.gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
			for (i = 0; i < this.gd.addInfo.Count; i++)
			{
				if (this.gd.addInfo[i].Type <= 2020 && this.gd.addInfo[i].Type >= 2000)
				{
					if ((int)this.gd.addInfo[i].Type != 2006 && (int)this.gd.addInfo[i].Type != 2007)
					{
						string text2 = string.Empty;
						EGOODS_ADDON_PRO proType = (EGOODS_ADDON_PRO)this.gd.addInfo[i].Type;
						// EGAP_BASE_ATK_ADD_CLIENT is read from the goods as EGAP_BASE_MIN_ATK.
						if (proType == EGOODS_ADDON_PRO.EGAP_BASE_ATK_ADD_CLIENT)
						{
							proType = EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK;
						}
						int addValue = goods.GetAddValue(proType);
						// Attributes for which the goods holds no positive value produce no row.
						if (addValue <= 0)
						{
							continue;
						}
						this.HSvalue.Add(addValue);
						if ((int)this.gd.addInfo[i].Type == 2001)
						{
							text2 = UnitySingleton<DataManager>.Instance.GetString(5500374) + addValue;
						}
						else
						{
							text2 = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(this.gd.addInfo[i].Type, addValue);
						}
						this.HSpro.Add(text2);
					}
				}
			}
			this.SetLabel(1);
			break;
		}
		}
	}

	private void SetLabel(int type)
	{
		if (this.HSvalue.Count <= 0)
		{
			this.Hide();
			return;
		}
		base.gameObject.SetActive(true);
		HuaShenPosInfo huaShenPosInfo = UnitySingleton<DataManager>.Instance.GetHuaShenPosInfo(this.curGoods.GetStepLV(), this.curGoods.GetEquipType(), this.curGoods.GetStarLv());
		double rate = 1.0;
		switch (type)
		{
		case 0:
			// Rates are per mille, so a BaseValue of 500 gives 0.5.
			rate = (double)huaShenPosInfo.BaseValue / 1000.0;
			break;
		case 1:
			rate = (double)huaShenPosInfo.QihuaValue / 1000.0;
			break;
		}
		for (int i = 0; i < this.HSpro.Count; i++)
		{
			this.labpros[i].text = this.HSpro[i];
			UILabel valueLabel = this.labValues[i];
			int baseValue = this.HSvalue[i];
			// The shown value is the value plus the value times rate, truncated to int: 100 at
			// rate 0.5 shows 150.
			valueLabel.text = ((int)((double)baseValue + (double)this.HSvalue[i] * rate)).ToString();
			this.labpros[i].color = ((this.curGoods.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0) ? Color.green : Color.grey);
			this.labValues[i].color = ((this.curGoods.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0) ? Color.green : Color.grey);
		}
		// The type label turns white rather than green when the state is set.
		this.labtype.color = ((this.curGoods.GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) > 0) ? Color.white : Color.grey);
		if (this.HSpro.Count == 2)
		{
			this.HSEffect2.gameObject.SetActive(true);
		}
		else
		{
			this.HSEffect2.gameObject.SetActive(false);
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
