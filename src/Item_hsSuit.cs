/*
 * Fills one suit-collection bonus row from a SuitCollectInfoList. SetData keeps only attributes of
 * types 2631 to 2633 that have a formatted name. SetLabel then writes them into up to two effect
 * rows, scaling each value by a per-mille multiplier. The type label and rows turn green when the
 * current piece count reaches the suit's required count and the HS flag is set, and grey
 * otherwise. SuitComple and WriteCount are reset on each SetData call and left for callers to read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Item_hsSuit : MonoBehaviour
{
	private UILabel labtype;

	private UILabel[] labValues = new UILabel[2];

	private UILabel[] labpros = new UILabel[2];

	private Transform HSEffect1;

	private Transform HSEffect2;

	private List<string> HSpro = new List<string>();

	private List<long> HSvalue = new List<long>();

	private bool bInt;

	public bool SuitComple;

	public int WriteCount;

	/// <summary>
	/// Looks up the child labels once; later calls stop at the bInt guard, so SetData can call it
	/// every time.
	/// </summary>
	private void Init()
	{
		if (this.bInt)
		{
			return;
		}
		this.bInt = true;
		this.labtype = base.transform.FindChild("Label_Pro").GetComponent<UILabel>();
		this.HSEffect1 = base.transform.FindChild("HSEffect1").transform;
		this.labValues[0] = this.HSEffect1.FindChild("Label_upvalue").GetComponent<UILabel>();
		this.labpros[0] = this.HSEffect1.FindChild("Label_Pro").GetComponent<UILabel>();
		this.HSEffect2 = base.transform.FindChild("HSEffect2").transform;
		this.labValues[1] = this.HSEffect2.FindChild("Label_upvalue").GetComponent<UILabel>();
		this.labpros[1] = this.HSEffect2.FindChild("Label_Pro").GetComponent<UILabel>();
	}

	public void SetData(SuitCollectInfoList scil, int ThisSuitCount, int per, bool HS = false)
	{
		this.Init();
		this.HSpro.Clear();
		this.HSvalue.Clear();
		// Reset before filling so that a row which ends up hidden does not report an earlier
		// suit's state.
		this.SuitComple = false;
		this.WriteCount = 0;
		this.labtype.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501756), scil.Count);
		string text = string.Empty;
		for (int i = 0; i < scil.proList.Count; i++)
		{
			if ((int)scil.proList[i].Type < 2631 || (int)scil.proList[i].Type > 2633)
			{
				continue;
			}
			text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(scil.proList[i].Type, scil.proList[i].Value);
			// A type without a name is skipped with its value, so each shown text keeps its own
			// value. SetLabel hides the row when no value is left.
			if (!string.IsNullOrEmpty(text))
			{
				this.HSvalue.Add(scil.proList[i].Value);
				this.HSpro.Add(text);
			}
		}
		this.SetLabel(scil.Count, ThisSuitCount, per, HS);
		this.labtype.color = ((ThisSuitCount >= scil.Count) ? Color.green : Color.grey);
		// Set from the counts alone; HS only affects the colours.
		this.SuitComple = (ThisSuitCount >= scil.Count);
		if (!HS)
		{
			this.labtype.color = Color.gray;
		}
	}

	private void SetLabel(int SuitCount, int CurCount, int mul, bool isHS)
	{
		if (this.HSvalue.Count <= 0)
		{
			this.Hide();
			return;
		}
		base.gameObject.SetActive(true);
		this.WriteCount = this.HSpro.Count;
		for (int i = 0; i < this.HSpro.Count; i++)
		{
			this.labpros[i].text = this.HSpro[i];
			// The multiplier is per mille and the long division truncates: value 200 with mul 250
			// gives 200 + 50000 / 1000 = 250.
			this.labValues[i].text = (this.HSvalue[i] + this.HSvalue[i] * (long)mul / 1000L).ToString();
			if (!isHS)
			{
				this.labpros[i].color = Color.grey;
				this.labValues[i].color = Color.grey;
			}
			else
			{
				this.labpros[i].color = ((CurCount >= SuitCount) ? Color.green : Color.grey);
				this.labValues[i].color = ((CurCount >= SuitCount) ? Color.green : Color.grey);
			}
		}
		// The second row is shown only when exactly two entries were collected.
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
