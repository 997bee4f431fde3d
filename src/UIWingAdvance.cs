/*
 * Runs the wing-advance window. The player places one wing, and the window shows the materials
 * needed to advance it, the resulting wing's model and name, and a right-hand panel comparing
 * current and next stats. Show caches the widgets once and resets to the empty state. AddData
 * fills everything for the chosen wing and stores it in UseWing, which ShowRightInfo, AdvanceMake
 * and SendMsg all depend on. AdvanceMake checks the player's stock before SendMsg sends the
 * compose request, and FixedUpdate polls static flags to return the window to empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWingAdvance : UIWindow
{
	/// <summary>
	/// These sizes match the numbered child objects looked up in Init, e.g. Item_WingUp1 to
	/// Item_WingUp7.
	/// </summary>
	private const int MaxUpListNum = 7;
	private const int MaxGoodsNum = 6;
	private const int MaxBaseListNum = 3;

	/// <summary>
	/// Nothing in this class sets PutOut or Advanced to true. FixedUpdate polls both and clears
	/// each after resetting the window. OpenAdvance is raised by SendMsg and cleared when Advanced
	/// is handled.
	/// </summary>
	public static bool PutOut = false;
	public static bool Advanced = false;
	public static bool OpenAdvance = false;
	private UILabel labCurWName;
	private UILabel lab_sum;
	private UITable table;

	private GameObject objLabUp;
	private GameObject objNoWell;
	private GameObject objNoEver;

	private UIPanel RightPanel;
	private GameObject objNoWing;

	private Item_WingSUpInfo[] ItemUpLists = new Item_WingSUpInfo[MaxUpListNum];
	private Item_WingSUpInfo[] ItemBaseLists = new Item_WingSUpInfo[MaxBaseListNum];
	private Item_WingSUpInfo[] ItemWellLists = new Item_WingSUpInfo[2];
	private Item_WingSUpInfo ItemEver = new Item_WingSUpInfo();
	private Item_Good[] item_goods = new Item_Good[MaxGoodsNum];

	private Item_UIModelShow itemModel;
    private Item_WingMake curWing;
	private bool bInit;
	/// <summary>
	/// The wing currently placed for advancing. Null is the empty state, and AdvanceMake refuses to
	/// proceed without it.
	/// </summary>
	private Goods UseWing = null;
	public static bool WingAdvOpen;
	private List<ServerWingInfo> curSerWIList = new List<ServerWingInfo>();

	public override void Show()
	{
		base.Show();
		Init();
        SetData();
	}
		
	public override void Hide()
	{
		// Clearing UseWing and removing the placed wing through curWing.PutOut means the next Show
		// starts with no leftover selection.
		UseWing = null;
		curWing.PutOut();
		WingAdvOpen = false;
		base.Hide();
	}

	private void Init()
	{
		// Child lookups run once per window instance. ShowEmpty does nothing until they have run.
		if (bInit)
		{
			return;
		}

		bInit = true;

		labCurWName = transform.FindChild("Label_CurWingName").GetComponent<UILabel>();
        curWing = transform.FindChild("Left/CurWing").GetComponent<Item_WingMake>();
		lab_sum = transform.FindChild("Label_sum").GetComponent<UILabel>();

		objNoWing = transform.FindChild("Right/LabelNo").gameObject;

		RightPanel = transform.FindChild("Right/Panel").GetComponent<UIPanel>();

		table = transform.FindChild("Right/Panel/Table").GetComponent<UITable>();
		objLabUp = transform.FindChild("Right/Panel/Table/_LabUp").gameObject;
		objNoWell = transform.FindChild("Right/Panel/Table/_LabNoWell").gameObject;
		objNoEver = transform.FindChild("Right/Panel/Table/_LabNoEver").gameObject;

		for (int i = 0; i < MaxGoodsNum; ++i)
		{
			item_goods[i] = transform.FindChild("Left/ItemGoods" + (i + 1)).GetComponent<Item_Good>();
		}

		for (int i = 0; i < MaxUpListNum; ++i)
        {
            ItemUpLists[i] = transform.FindChild("Right/Panel/Table/Item_WingUp" + (i + 1)).GetComponent<Item_WingSUpInfo>();
		}

		// The bound is a literal and must match the size of ItemWellLists.
		for (int i = 0; i < 2; ++i)
        {
            ItemWellLists[i] = transform.FindChild("Right/Panel/Table/Item_WingWell" + (i + 1)).GetComponent<Item_WingSUpInfo>();
		}

		for (int i = 0; i < MaxBaseListNum; ++i)
		{
            ItemBaseLists[i] = transform.FindChild("Right/Panel/Table/Item_WingBase" + (i + 1)).GetComponent<Item_WingSUpInfo>();
		}

        ItemEver = transform.FindChild("Right/Panel/Table/Item_WingEver").GetComponent<Item_WingSUpInfo>();

		itemModel = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
	}

	public void Onclick(string name)
	{
		// Dispatches by the clicked button's name; any other name is ignored.
		switch (name)
		{
			case "Btn_Advance":
				AdvanceMake();
				break;
			case "Btn_WingHelp":
				ShowWHelp();
				break;
			default:
				break;
		}
	}

	public void SetData()
	{
        // The left slot's Type is set before ShowEmpty lists the advanceable wings in it.
        curWing.Type = 1;
        WingAdvOpen = true;
        ShowEmpty();
    }

    private void ShowEmpty()
    {
        if (!bInit)
            return;

        // Row visibility changes after this, so the NGUI table is asked to lay itself out again.
        table.repositionNow = true;
        UseWing = null;

        RightPanel.gameObject.SetActive(false);
        objNoWing.SetActive(true);

        labCurWName.text = string.Empty;
        for (int i = 0; i < MaxGoodsNum; ++i)
        {
            item_goods[i].ShowEmpty();
        }

        List<int> wingList = UnitySingleton<DataManager>.Instance.GetWingCanAddvance();
        itemModel.gameObject.SetActive(false);
        curWing.ShowWingInfo(0, wingList);
    }

	public void AddData(Goods gs)
	{
		if (gs == null)
		{
			return;
		}

        // The recipe is found from the current wing's goods index. Its ListID selects the extra
        // materials, StuffID and StuffCount give the main material, and ResultList[0] is the
        // resulting wing.
        WingMakeInfo mInfo = UnitySingleton<DataManager>.Instance.GetNextWingInfoByCurWing(gs.GoodIndex.ToString());
        List<WingAdvanceInfo> infoList = UnitySingleton<DataManager>.Instance.GetWingAdvanceGoods(mInfo.ListID);

		if (infoList == null)
		{
			return;
		}

        GoodsData curGD = UnitySingleton<GoodsManager>.Instance.GetGoods(mInfo.StuffID);
        GoodsData nextGD = UnitySingleton<GoodsManager>.Instance.GetGoods(mInfo.ResultList[0]);
        uint myNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mInfo.StuffID);
		// If either goods entry is missing, nothing on screen changes and UseWing keeps its
		// previous value.
		if (nextGD == null || curGD == null)
		{
			return;
		}

		UseWing = gs;
        curWing.PutWingIn(gs);
        // Slot layout: 0 to 3 hold the extra materials, 4 the main material with required and
        // owned counts, and 5 the result wing.
        item_goods[5].SetData(nextGD);
		item_goods[4].SetData(curGD);
		item_goods[4].SetNumShow(mInfo.StuffCount, (int)myNum);

		// Reads exactly the first four entries of infoList, so the recipe list must hold at least
		// four.
		for (int i = 0; i < 4; ++i)
		{
			GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(infoList[i].GoodIndex);
			uint GoodNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(infoList[i].GoodIndex);

            item_goods[i].SetData(gData);
			item_goods[i].SetNumShow(infoList[i].GoodCount, (int)GoodNum);
		}

        ShowMyUpInfo(nextGD);
	}

	private void ShowMyUpInfo(GoodsData gd)
	{
        if (gd != null)
        {
            itemModel.ShowModel(gd.Modelid, 0, 1, -150, 8, 0, false);
            labCurWName.text = gd.GetName(true);
            itemModel.gameObject.SetActive(true);
        }

        ShowRightInfo();
    }

	//The info of right
	private void ShowRightInfo()
	{
		// Without a placed wing, the right panel keeps whatever it last showed.
		if (UseWing == null)
		{
			return;
		}

        objNoWing.gameObject.SetActive(false);
        RightPanel.gameObject.SetActive(true);

        GoodsData newGD = UnitySingleton<GoodsManager>.Instance.GetGoods(UseWing.GoodIndex);

        SetRightBase(UseWing, newGD);
        SetRightUpgrade(UseWing, newGD);

		curSerWIList = UnitySingleton<PlayerManager>.Instance.MainPlayer.mySerWIList;
		if (curSerWIList == null)
		{
			// The table is repositioned even on this early exit, because the base and upgrade rows
			// have already changed.
			table.repositionNow = true;
			return;
		}

		// Config entries 0 and 1 feed the two well rows, and entry 2 feeds the ever row. The
		// player's level for each is looked up by that entry's list ID.
		ServerWingInfo proLv0 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].listID);
        ServerWingInfo proLv1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].listID);
		ServerWingInfo proLv2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].listID);

        SetRightWell(UseWing, newGD, proLv0, proLv1);
        SetRightEver(UseWing, newGD, proLv2);

		//Reset the Table info
		table.repositionNow = true;
	}

	#region Right
	private void SetRightEver(Goods gs, GoodsData gd, ServerWingInfo proLv2)
	{
		// An occupation match decides whether the row shows values or the cannot-wear state.
		bool bOccLimit = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == gd.OccLimit;

		int iCount = 0;
        WingJLLevel wjlLv2 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].GetOneWingJLLevelByLv((int)proLv2.curLv);
        // The row is hidden when the level is 0 or has no config entry. It is shown only when both
        // checks pass, e.g. chapter 25 displays 2.5 as both current and next.
        if (wjlLv2 == null)
        {
            ItemEver.Hide();
        }

        if (proLv2.curLv == 0)
        {
            ItemEver.Hide();
        }

        if (proLv2.curLv > 0 && wjlLv2 != null)
        {
            iCount++;
            if (bOccLimit)
            {
                ItemEver.SetPercentageData(5500464, wjlLv2.chapter / 10.0f, wjlLv2.chapter / 10.0f);
            }
            else
            {
                ItemEver.SetCanNotDress(5500464);
            }
        }

		objNoEver.gameObject.SetActive(iCount <= 0);
	}

	private void SetRightWell(Goods gs, GoodsData gd, ServerWingInfo proLv0, ServerWingInfo proLv1)
	{
		bool bOccLimit = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == gd.OccLimit;

		// Same pattern as the ever row for two rows. Row 0 uses the level's value and row 1 its
		// chapter, each divided by 10. iCount counts shown rows, so the no-data label appears only
		// when both rows are hidden.
		int iCount = 0;
        WingJLLevel wjlLv0 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[0].GetOneWingJLLevelByLv((int)proLv0.curLv);
        if (wjlLv0 == null)
        {
            ItemWellLists[0].Hide();
        }

        if (proLv0.curLv == 0)
        {
            ItemWellLists[0].Hide();
        }

        if (proLv0.curLv > 0 && wjlLv0 != null)
        {
            iCount++;
            if (bOccLimit)
            {
                ItemWellLists[0].SetPercentageData(5500462, wjlLv0.value / 10.0f, wjlLv0.value / 10.0f);
            }
            else
            {
                ItemWellLists[0].SetCanNotDress(5500462);
            }
        }

		WingJLLevel wjlLv1 = UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[1].GetOneWingJLLevelByLv((int)proLv1.curLv);
		if (wjlLv1 == null)
		{
			ItemWellLists[1].Hide();
		}

		if (proLv1.curLv == 0)
		{
			ItemWellLists[1].Hide();
		}

		if (proLv1.curLv > 0 && wjlLv1 != null)
		{
			iCount++;
			if (bOccLimit)
			{
                ItemWellLists[1].SetPercentageData(5500463, wjlLv1.chapter / 10.0f, wjlLv1.chapter / 10.0f);
			}
			else
			{
                ItemWellLists[1].SetCanNotDress(5500463);
			}
		}

		objNoWell.gameObject.SetActive(iCount <= 0);
	}

	private void SetRightUpgrade(Goods gs, GoodsData gd)
    {
        uint uSysLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel;
		WingSystemLevelInfo wsi = UnitySingleton<DataManager>.Instance.GetWingSystemLevelInfo((int)uSysLv);
		// With no entry for the player's wing-system level, all seven rows and their heading are
		// hidden.
		if (wsi == null)
		{
			for (int i = 0; i < MaxUpListNum; i++)
			{
                ItemUpLists[i].Hide();
			}

            objLabUp.gameObject.SetActive(false);

			return;
		}

		bool bOccLimit = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == gd.OccLimit;

		int iCount = 0;
		// Rows take wsi.wpi entries in order, up to seven. Later entries are not shown, and unused
		// rows are hidden. A matching occupation shows the value as both current and next.
		if (!bOccLimit)
		{
			for (int i = 0; i < MaxUpListNum; i++)
			{
				if (i < wsi.wpi.Count)
				{
					ItemUpLists[i].SetCanNotDress(wsi.wpi[i].Type);
					iCount++;
				}
				else
				{
                    ItemUpLists[i].Hide();
				}
			}
		}
		else
		{
			for (int i = 0; i < MaxUpListNum; i++)
			{
				if (i < wsi.wpi.Count)
				{
                    ItemUpLists[i].SetData(wsi.wpi[i].Type, (int)wsi.wpi[i].Value, (int)wsi.wpi[i].Value);
					iCount++;
				}
				else
				{
                    ItemUpLists[i].Hide();
				}
			}
		}

		objLabUp.gameObject.SetActive(iCount > 0);
	}

	private void SetRightBase(Goods gs, GoodsData gd)
	{
		if (gs == null && gd == null)
		{
			return;
		}

		if (gd == null)
		{
			// gd falls back to a lookup by OrgName only when it is missing.
			gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
		}

        WingMakeInfo curMakeInfo = UnitySingleton<DataManager>.Instance.GetNextWingInfoByCurWing(gs.GoodIndex.ToString());
        WingRefineInfo nextWCInfo = UnitySingleton<DataManager>.Instance.GetWingRefineInfo(curMakeInfo.ResultList[0]);
        GoodsData nextGD = UnitySingleton<GoodsManager>.Instance.GetGoods(curMakeInfo.ResultList[0]);
        WingRefineInfo curWCInfo = UnitySingleton<DataManager>.Instance.GetWingRefineInfo(curMakeInfo.NeedWingList[0]);

        if (nextWCInfo == null)
        {
            return;
        }

		// AdvanceRate is in ten-thousandths, so 15000 gives a rate of 1.5.
		float iRate = nextWCInfo.AdvanceRate / 10000.0f;

        // Speed comes from the goods templates of this wing and the next. HP and raise rate come
        // from the wing instance and are scaled.
        int SpeedValue = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_SPEED);
        int SpeedNextV = nextGD.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_SPEED);
        ItemBaseLists[0].SetMoreData(5500459, SpeedValue, SpeedNextV);

        int HpValue = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP);
        // HP above the current base is scaled and added to the next base. For example, HP 1200,
        // current InitHp 1000, rate 1.5 and next InitHp 1500 give 200 × 1.5 + 1500 = 1800.
        int HpNextV = Convert.ToInt32((HpValue - curWCInfo.InitHp) * iRate + nextWCInfo.InitHp);
        ItemBaseLists[1].SetMoreData(5500460, HpValue, HpNextV);

		int AStepV = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
		// The raise rate is scaled the same way, then divided by 100. For example, 250 with bases
		// 200 and 300 at rate 1.5 gives (75 + 300) / 100 = 3.75, shown beside 250 / 100 = 2.5.
		float AStepNextV = 1.0f * ((AStepV - curWCInfo.InitRaiseRate) * iRate + nextWCInfo.InitRaiseRate) / 100;
		// Adding 0.005 before truncating to hundredths rounds half up for positive values, e.g.
		// 3.756 becomes 3.76.
		AStepNextV = (int)((AStepNextV + 0.005) * 100.0) / 100.0f;
		ItemBaseLists[2].SetPercentageData(5500461, AStepV / 100.0f, AStepNextV);
	}
	#endregion

	private void AdvanceMake()
	{
		if (UseWing == null)
		{
		    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500465));

			return;
		}

        WingMakeInfo mInfo = UnitySingleton<DataManager>.Instance.GetNextWingInfoByCurWing(UseWing.GoodIndex.ToString());
        List<WingAdvanceInfo> infoList = UnitySingleton<DataManager>.Instance.GetWingAdvanceGoods(mInfo.ListID);
        GoodsData curGD = UnitySingleton<GoodsManager>.Instance.GetGoods(mInfo.StuffID);
        uint myNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mInfo.StuffID);
		// The main material is checked first, then every extra material. Any shortfall shows the
		// same not-enough tip and sends nothing.
		if (myNum < mInfo.StuffCount)
		{
		    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500466));

			return;
		}

		for (int i = 0; i < infoList.Count; ++i)
		{
		    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(infoList[i].GoodIndex) < infoList[i].GoodCount)
		    {
		        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500466));
		        return;
		    }
		}

		SendMsg();
	}

	private void SendMsg()
	{
        WingMakeInfo mInfo = UnitySingleton<DataManager>.Instance.GetNextWingInfoByCurWing(UseWing.GoodIndex.ToString());
		MSGC2S_WING_COMPOSE nwmw = new MSGC2S_WING_COMPOSE();

		// The request carries the recipe list ID and the placed wing's ID. OpenAdvance stays true
		// until FixedUpdate handles Advanced.
		nwmw.num = 0;
		nwmw.nListID = (uint)mInfo.ListID;
		nwmw.nWingID = UseWing.ID;

		OpenAdvance = true;

		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(nwmw));
	}

	private void ShowWHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(91202, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
	}
	
	private void FixedUpdate()
    {
		// If either flag is set before Init has run, ShowEmpty does nothing, but the flags are
		// still cleared.
		if (PutOut)
		{
			ShowEmpty();
            PutOut = false;
		}

		if (Advanced)
		{
			ShowEmpty();
            OpenAdvance = false;
            Advanced = false;
		}
	}
}
