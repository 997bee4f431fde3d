/*
 * Runs the equipment window, which hosts several sub-panels and shows one at a time. Static fields
 * let other code pick the first panel (openType, also set through SetGoWayInfo) and raise refresh
 * flags; FixedUpdate reads and clears those flags. InitUI must run Init before Show or a click,
 * because Init looks up every child panel, red dot and checkmark that the rest of the class uses.
 * ShowByType switches panels by hiding the one in curType, then showing the new one along with the
 * shared equipment list where that panel uses it.
 */
using UnityEngine;
using System.Threading;
using System;

/// <summary>
/// 装备主界面
/// </summary>

public class UIEquipment : UIWindow
{
    /// <summary>
    /// The panel Show opens; None is replaced by Upgrade there.
    /// </summary>
    public static EquipUIType openType = EquipUIType.Upgrade;

    /// <summary>
    /// Set from outside; FixedUpdate redraws the red dots and clears it, but only after Init has
    /// run.
    /// </summary>
    public static bool bRefreshRedTip = false;

    /// <summary>
    /// Set from outside; FixedUpdate clears it and continues refining only if the refine panel is
    /// active.
    /// </summary>
    public static bool showRefineTip = false;

    public static bool bRefreshInlayGood = false;

	bool bInit = false;

	/// <summary>
	/// The panel now shown; ShowByType skips a request that equals it, and Hide resets it to None
	/// so the next Show always reopens a panel.
	/// </summary>
	EquipUIType curType;

    UIEquipmentList upl;

	UIUpgrade uiUpgrade;
	UIInlay uiInlay;
	UIRefine uirefine;
	UIEquipSuit uiSuit;
    UISagecraft uiJL;
    UIMastery uiZJ;                 // 铸甲
    GameObject uiHelp;
	UILabel labDes;

	Transform tranCheck;

    UIToGod uitogod;

	GameObject       RedUpgrade;
	GameObject       RedRefine;
	GameObject       RedInlay;
	GameObject       RedTaoZhuang;
    GameObject       RedJL;
    GameObject       RedZJ;
    GameObject       RedHS;

	void Init()
	{
		// Init runs once; later InitUI calls reuse the lookups made here.
		if (bInit)
		{
            return;
		}
		bInit = true;

		uiUpgrade = transform.FindChild("UIUpgrade").GetComponent<UIUpgrade>();

		uiInlay = transform.FindChild("UIInlay").GetComponent<UIInlay>();

		uirefine = transform.FindChild("UIRefine").GetComponent<UIRefine>();

		uiSuit = transform.FindChild("UISuit").GetComponent<UIEquipSuit>();

        uiJL = transform.FindChild("UISagecraft").GetComponent <UISagecraft>();

        uiZJ = transform.FindChild("UIMastery").GetComponent<UIMastery>();

        uitogod =  transform.FindChild("UIToGod").GetComponent<UIToGod>();

		uiHelp = transform.FindChild("UIEquipHelp").gameObject;

		labDes = transform.FindChild("UIEquipHelp/Label_des").GetComponent<UILabel>();

		RedUpgrade = transform.FindChild("BtnList/Btn_Upgrade/Icon_red").gameObject;

		RedInlay  = transform.FindChild("BtnList/Btn_Inlay/Icon_red").gameObject;

		RedRefine   = transform.FindChild("BtnList/Btn_XiLian/Icon_red").gameObject;

        RedJL = transform.FindChild("BtnList/Btn_Sagecraft/Icon_red").gameObject;

        RedZJ = transform.FindChild("BtnList/Btn_ZJ/Icon_red").gameObject;

        RedHS = transform.FindChild("BtnList/Btn_HS/Icon_red").gameObject;

        // Each Lock overlay is shown when its function cannot be used yet.
        transform.FindChild("BtnList/Btn_Inlay/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(26, false));

        transform.FindChild("BtnList/Btn_TaoZhuang/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(75, false));

		transform.FindChild("BtnList/Btn_XiLian/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(28, false));

        transform.FindChild("BtnList/Btn_Sagecraft/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(85, false));

        transform.FindChild("BtnList/Btn_ZJ/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(108, false));

        // The HS button and its lock use the same check, so when the button is visible its lock
        // stays hidden.
        transform.FindChild("BtnList/Btn_HS").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(1033, false));

        transform.FindChild("BtnList/Btn_HS/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(1033, false));

		upl = transform.FindChild("UIEquipList").GetComponent<UIEquipmentList>();

		tranCheck = transform.FindChild("BtnList/Checkmark");

	}

	public override void Show()
	{
		if(openType==EquipUIType.None)
			openType=EquipUIType.Upgrade;
		ShowByType(openType);

        ShowRed();

		base.Show();
	}

	public override void Hide()
	{
		// Hide the active sub-panel before clearing curType, otherwise CloseCurUIByType would no
		// longer know which panel to hide.
		CloseCurUIByType();
		curType = EquipUIType.None;
		base.Hide();
	}
	public override void InitUI()
	{
		Init();
		base.InitUI();
	}

	public void Close()
	{
		Hide();
	}

	public void ShowHelp()
	{
		// Only Upgrade, Refine and Inlay have help text; other panels do nothing here.
		switch(curType)
		{
		case EquipUIType.Upgrade:
            UnitySingleton<UIManager>.Instance.ShowHelp(150062, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
			break;
		case EquipUIType.UIRefine:
            UnitySingleton<UIManager>.Instance.ShowHelp(100258, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
			break;
		case EquipUIType.Inlay:
            UnitySingleton<UIManager>.Instance.ShowHelp(150292, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
			break;
		}
	}

	public void HideHelp()
	{
		uiHelp.SetActive(false);
	}

	void CloseCurUIByType()
	{
        // Hide can run before Init, when the panel fields are still null.
        if (!bInit)
            return;
		switch (curType)
		{
		case EquipUIType.Upgrade:
			uiUpgrade.Hide();
			break;
		case EquipUIType.Inlay:
			uiInlay.Hide();
			break;
		case EquipUIType.UIRefine:
			uirefine.HIde();
			break;
		case EquipUIType.Suit:
			uiSuit.Hide();
			break;
		case EquipUIType.UIJL:
			uiJL.Hide();
			break;
    	case EquipUIType.UIZJ:
			uiZJ.Hide();
			break;
    	case EquipUIType.UIHS:
			uitogod.Hide();
			break;
		}
	}

	public void ShowByType(EquipUIType type)
	{
		// Reselecting the open panel does nothing, so that panel is not hidden and shown again.
		if(curType == type)
		{
			return;
		}

		HideHelp();

		CloseCurUIByType();

	
		curType = type;

		// Moves the checkmark down 90 units per step of the enum value: a value of 1 gives y 0,
		// and a value of 3 gives y -180.
		tranCheck.localPosition = new Vector3(0,-90*((int)type-1),0);
		switch(type)
		{
		case EquipUIType.Upgrade:
			uiUpgrade.Show();
			upl.ShowByType(curType);
			break;
		case EquipUIType.Inlay:
		    upl.ShowByType(curType);
			uiInlay.Show();
			break;
		case EquipUIType.UIRefine:
			// Refine, JL, ZJ and HS hide the shared equipment list, while Upgrade, Inlay and Suit
			// fill it for their own type.
			upl.gameObject.SetActive(false);
			uirefine.Show();
			break;
		case EquipUIType.Suit:
			upl.ShowByType(curType);
			uiSuit.Show (1);
			break;
		case EquipUIType.UIJL:
			upl.gameObject.SetActive(false);
			uiJL.ShowUI();
			break;
		case EquipUIType.UIZJ:
			upl.gameObject.SetActive(false);
			uiZJ.ShowUI();
			break;
		case EquipUIType.UIHS:
			upl.gameObject.SetActive(false);
			uitogod.ShowUI();
			break;
		}
	}

	public void ShowStone()
	{

	}

	public void EquipStoneChecked(int pos)
	{

	}

	public void UpdateInlay(int type)
	{

	}

	public void ShowUpgradeGoods(MSGS2C_UPGRADEINFO msg)
	{
        // Recompute the upgrade state first so the global red tips and this window's dots both use
        // the new result.
        UIUpgrade.CheckUpgrade();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		ShowRed();
		uiUpgrade.ShowUpgradeGoods(msg);
	}
	public void ShowUpgradeResult()
	{
		uiUpgrade.ShowResult();
	}

	public void ShowSuit(string btnName)
	{
		int index = 1;

		// "Btn_Suit_3" gives 3. If the suffix is not a number, TryParse sets index to 0, so the
		// starting value of 1 is lost.
		int.TryParse(btnName.Replace("Btn_Suit_", string.Empty),out index);

		uiSuit.Show(index);

		upl.ShowByType(EquipUIType.Suit);
	}

    public void ShowHSOK()
    {
        uitogod.ShowResult();
    }

	public void ShowEquip(bool bShow)
	{
		upl.gameObject.SetActive(bShow);
	}

	void FixedUpdate()
	{
		// The flag is cleared before the active check, so a request made while refine is hidden is
		// dropped.
		if(showRefineTip)
		{
			showRefineTip = false;
			if(uirefine.gameObject.activeSelf)
			{
				uirefine.ContinueTryRefine();
			}
		}

		if(bRefreshInlayGood)
		{
			upl.RefreshCurGood();
			uiInlay.RefreshCurGood();
			bRefreshInlayGood = false;
		}

		// ShowRed needs the red-dot objects found in Init, so the flag stays set until Init has
		// run.
		if(bRefreshRedTip&&bInit)
		{
			ShowRed();
			bRefreshRedTip = false;
		}
	}

	public void _OnClick(string name)
	{
		switch(name)
		{
		case "Btn_Upgrade":
			ShowByType(EquipUIType.Upgrade);
			break;
		case "Btn_XiLian":
            // Every button except Upgrade is gated. Clicks call FunctionCanUse with true, while
            // Init calls it with false only to set the lock overlays.
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(28, true))
				return;
			ShowByType(EquipUIType.UIRefine);
			break;
		case "Btn_Inlay":
			if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(26, true))
				return;
			ShowByType(EquipUIType.Inlay);
			break;
		case "Btn_TaoZhuang":
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(75, true))
				return;
			ShowByType(EquipUIType.Suit);
				break;
		case "Btn_Sagecraft":
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(85, true))
				return;
			ShowByType(EquipUIType.UIJL);
			break;
		case "Btn_ZJ":
			if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(108, true))
				return;
			ShowByType(EquipUIType.UIZJ);
			break;
		case "Btn_HS":
			if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(1033, true))
				return;
			ShowByType(EquipUIType.UIHS);
			break;
		}
	}


	/// <summary>
	/// True if the upgrade, refine, sagecraft or mastery panel reports a red tip.
	/// </summary>
	public static bool RedTip {get { return UIUpgrade.RedTip || UIRefine.RedTip || UISagecraft.HaveRedTip||UIMastery.HaveAllRedTip; } }

    /// <summary>
    /// Recomputes each panel's static red-tip state; read RedTip or call ShowRed after this so they
    /// use fresh values.
    /// </summary>
    public static void CheckEquipment()
    {
        UIUpgrade.CheckUpgrade();
        UIRefine.CheckEquipCanRefine();
        UISagecraft.CheckRedTip();
        UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(2);
        UIMastery.CheckAllRedTip();
        UIToGod.CheckRedTip();
    }
	public void ShowRed()
	{
		RedUpgrade.SetActive(UIUpgrade.RedTip);

        // The inlay dot is always hidden here.
        RedInlay.SetActive(false);
		RedRefine.SetActive(UIRefine.RedTip);

        RedJL.SetActive(UISagecraft.HaveRedTip);

        // The ZJ dot also needs function 108 to be usable.
        RedZJ.SetActive(UIMastery.HaveAllRedTip &&UnitySingleton<DataManager>.Instance.FunctionCanUse(108, false));

        RedHS.SetActive(UIToGod.HaveRedTip);
	}

	internal static void SetGoWayInfo(GoWayInfo gwInfo)
	{
		// Casts the raw SpecialType number straight to the enum; Show then opens that panel.
		openType=(EquipUIType)gwInfo.SpecialType;
	}
}
