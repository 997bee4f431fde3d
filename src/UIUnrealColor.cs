/*
 * Confirms splitting one packet item into the goods listed in its split config. The static SetData
 * records the item and must be called before Show. Show runs PreConditionCheck, fills the result
 * cells, and closes the window on failure. Confirm checks bag space, then sends MSGC2S_EQUIP_SPLIT
 * with the item id. Hide clears the static state, so each opening needs a fresh SetData.
 */
using UnityEngine;

public class UIUnrealColor : UIWindow
{
	//3个item
	private UIGrid resultGrid;
	
	public static GoodsData goodsData;
	
	//三个item
	private Item_Good[] itemGoods;   //拆分后的物品
	GameObject[] randomLab;
	
	/// <summary>
	/// Static so SetData can record the item before any window instance is shown.
	/// </summary>
	private static uint goodsId;
	private static Goods goods;
	private static int occLimit;
	private static int stepLev;
	
	private bool bInit = false;
	
	void Init()
	{
		if (bInit) return;
		bInit = true;
		
		resultGrid = transform.Find("Result").GetComponent<UIGrid>();
		
		itemGoods = resultGrid.transform.GetComponentsInChildren<Item_Good>();
		randomLab = new GameObject[itemGoods.Length];
		for(int i = 0; i < itemGoods.Length; i++)
		{
			randomLab[i] = itemGoods[i].transform.Find("_Lab").gameObject;
			randomLab[i].SetActive(false);
		}
	}
	
	#region Interface;
	public override void Show()
	{
		Init();
		if(PreConditionCheck())
		{
			ShowDetail();
			base.Show();
		}
		else
		{
			Hide();
		}
	}
	
	public override void Hide()
	{
		Clear();
		base.Hide();
	}
	
	public void _OnClick(string btnName)
	{
		switch(btnName)
		{
			case "Btn_Confirm":
				{
					if(ConditionCheck())
					{
						SendRequest();
					}
					break;
				}

			case "Btn_Cancel":
				{
					Hide();
					break;
				}
		}
	}
	#endregion
	
	public static void SetData(uint id,GoodsPosType posType)
	{
		goodsId = id;
		switch (posType)
		{
		// Only packet positions look the item up here.
		case GoodsPosType.Packet:
			{
				goods = PlayerManager.Instance.MainPlayer.GetGoods(id);
				break;
			}
				
		}
		

		goodsData = GoodsManager.Instance.GetGoods(goods.GoodIndex);
		occLimit = goodsData.OccLimit;
		stepLev = goodsData.StepLv;
	}		
	
	void Clear()
	{
		goodsId = 0;
		goods = null;
		goodsData = null;
		occLimit =0;
		stepLev = 0;
	}
	
	void ShowDetail()
	{
		var list = DataManager.Instance.GetClientShowBySplitIndex(goodsData.split);
		if (list == null) return;

		// Fills at most as many cells as both the cell count and the split list allow; isRand == 1
		// shows the cell's "_Lab" marker.
		for (int i = 0; i < itemGoods.Length; i++)
		{
			if (i == list.Count)
				break;
			var data = GoodsManager.Instance.GetGoods(list[i].orcName);
			itemGoods[i].SetData(data, 0);
			itemGoods[i].SetNumShow(list[i].count);
			randomLab[i].SetActive(list[i].isRand == 1);
		}

		resultGrid.repositionNow = true;
	}

	bool PreConditionCheck()
	{
		bool result = true;
		// Upgraded, suit, inlaid or recast items cannot be split.
		if (goods.GetAddValue (EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0 
		    || goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID) > 0
		    || goods._HasInaly
		    || goods.RecastList.Count > 0)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(540076));
			result=false;
		}

		int pwdRight = PlayerManager.Instance.MainPlayer.GetIntData("SafeFlag");
		// With the safe flag on, a safe-locked item makes the window close and opens the unlock
		// window instead.
		if(result && PlayerManager.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && goodsData.isSafeLcok == 1)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(540077));
			Hide();
			UIManager.Instance.Open(UI_ID_NAME.UIUnLock);
			result=false;
		}

		return result;
	}

	bool ConditionCheck()
	{
		bool result = true;
		//检查背包物品格子
		int gridCount = PlayerManager.Instance.MainPlayer.PackegGoods.Count;
		int packagNum = PlayerManager.Instance.MainPlayer.MaxPackegItem_N;
		// Three free slots are required: with 58 used out of 60, 58 + 3 = 61 > 60 blocks the
		// request.
		if(gridCount + 3 > packagNum)
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(180112));
			result = false;
			Hide();
		}

		return result;
	}

	void SendRequest()
	{
		MSGC2S_EQUIP_SPLIT getGoodsMsg = new MSGC2S_EQUIP_SPLIT();

		getGoodsMsg.nGoodsID = goodsId;
		UnitySingleton<NetManager>.Instance.SendMsg(getGoodsMsg);

		Hide();
	}
}
