/*
 * Shows the main player's equipped wing in a refine panel: its model, name, HP and raise-rate
 * bonuses against the current cost tier's ranges, a percentage star bar, and the material cost.
 * Show binds the child widgets once and then calls SetMyWingRefine, which reads the wings slot and
 * has _SetWingRefine fill the widgets and set errorType. SendRefineMsg later reads errorType to
 * either send the evolution request or show a tip. EquipAndShowRefine sends an equip message for a
 * chosen wing and redraws at once. FixedUpdate redraws whenever the public static wingRefineResult
 * holds a positive value.
 */
using UnityEngine;

public class UIWingRefine : MonoBehaviour
{
    private UILabel labPro;
    private UILabel labName;
    private UILabel labStar;
    private UILabel labCostNum;
    private UILabel labCostName;
    /// <summary>
    /// Polled by FixedUpdate: any positive value triggers one redraw on the next fixed step, after
    /// which it is reset to 0.
    /// </summary>
    public static int wingRefineResult = 0;

    private bool bInit = false;

    /// <summary>
    /// Guarded by bInit so the FindChild lookups run only once; every widget field stays null until
    /// Show has called this.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        labStar = transform.FindChild("LabStar").GetComponent<UILabel>();
        labCostName = transform.FindChild("LabCostName").GetComponent<UILabel>();
        labCostNum = transform.FindChild("LabCostNum").GetComponent<UILabel>();
        sprStar = transform.FindChild("spr_Star").GetComponent<UISprite>();

        itemWR = transform.FindChild("ItemMyWing").GetComponent<Item_WingRefine>();
        itemRefineCost = transform.FindChild("ItemUPCost").GetComponent<Item_Good>();
        modelShow = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
    }

    public void Show()
    {
        // Widgets must be bound before SetMyWingRefine writes into them.
        InitComponent();

        gameObject.SetActive(true);

        SetMyWingRefine();
    }

    /// <summary>
    /// Clears every label, sets the star sprite to zero size so no stars show, and sets errorType 1
    /// so a refine click shows a tip instead of sending a message.
    /// </summary>
    void ShowEmptyUI()
    {
        labName.text = string.Empty;

        sprStar.SetDimensions(0, 0);

        labPro.text = string.Empty;

        labStar.text = string.Empty;

        itemRefineCost.ShowEmpty();
        labCostName.text = string.Empty;
        labCostNum.text = string.Empty;

        errorType = 1;

        itemWR.ShowWing(null);
    }

    Item_WingRefine itemWR;
    Item_Good itemRefineCost;
    Item_UIModelShow modelShow;
    Goods MyEquipWing;
    UISprite sprStar;

    void SetMyWingRefine()
    {
        // The wings slot is read again on every call, so each redraw reflects the current
        // equipment.
        MyEquipWing = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS);
        if (MyEquipWing == null)
        {
            ShowEmptyUI();
            return;
        }

        _SetWingRefine();
    }

    int errorType = 0;//0:加成 1：还没有翅膀 2：材料不足 3：已满级
    void _SetWingRefine()
    {
        // Reset at the start so that a state from an earlier draw does not carry over; later steps
        // may raise it to 2, and then to 3, which is checked last and so wins over 2.
        errorType = 0;

        GoodsData item = UnitySingleton<GoodsManager>.Instance.GetGoods(MyEquipWing.OrgName);
        if (item == null)
        {
            ShowEmptyUI();
            return;
        }

        WingRefineInfo wri = UnitySingleton<DataManager>.Instance.GetWingRefineInfo(item.GoodIndex);
        if (wri == null)
        {
            return;
        }

        modelShow.ShowModel(wri.ModelID, wri.PosY, wri.ModelScale, -150f);

        labName.text = item.GetName();

        itemWR.ShowWing(MyEquipWing);

        int hp_add = MyEquipWing.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP);
        int rateAdd = MyEquipWing.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
        // Folds both bonuses into one score that selects the cost tier; the float casts keep
        // rateAdd/10000 from truncating to 0. Example: hp_add 300 and rateAdd 5000 give 300 +
        // (int)(0.5 * 7447 * 20) = 300 + 74470 = 74770.
        int totalChastity = hp_add + (int)((float)rateAdd / (float)10000 * 7447 * 20);
        
        WingRefineCast wrc = wri.GetWingCast(totalChastity);
        if (wrc == null)
        {
            return;
        }

        string showStr = string.Empty;
        // Below the cap the string shows the current value with the tier's min and max; at or
        // above the cap it shows only the current value.
        if (hp_add < wri.MaxHP)
        {
            showStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501703), hp_add, wrc.MinHp, wrc.MaxHp) + '\n';
        }
        else
        {
            showStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501708), hp_add) + '\n';
        }

        if (rateAdd < wri.MaxRaiseRate)
        {
            // Raise rates are stored in hundredths and divided by 100 for display, so 5000 shows
            // as 50.
            showStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501704), rateAdd / (float)100, wrc.MinRaiseRate / (float)100, wrc.MaxRaiseRate / (float)100);
        }
        else
        {
            showStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(501709), rateAdd / (float)100);
        }
        labPro.text = showStr;

        // Percentage of max uses the same weighting but with HP /10 and rate *2. Example: hp 300,
        // rate 5000 give fShow = 30 + 7447 = 7477; with MaxHP 1000 and MaxRaiseRate 10000, fMax =
        // 100 + 14894 = 14994, so iR = (int)(747700 / 14994) = 49.
        float fShow = hp_add / (float)10 + rateAdd / (float)10000 * 7447 * 2;
        float fMax = wri.MaxHP / (float)10 + wri.MaxRaiseRate / (float)10000 * 7447 * 2;
        int iR = 0;
        // If both maxima are 0, fMax is 0 and iR stays 0 instead of dividing by zero.
        if (Mathf.Abs(fMax) > 0.00001f)
        {
            iR = (int)(fShow * 100 / fMax);
        }

        // One star for each full 20 percent: iR 49 gives 2 stars and a 70-pixel-wide sprite, and
        // 100 gives 5 stars at 175 pixels.
        int iSprID = iR / 20;

        sprStar.SetDimensions(35 * iSprID, 33);

        labStar.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501705), iR);
        
        // When StuffID is 0 or less, the cost widgets are left untouched.
        if (wrc.StuffID > 0)
        {
            itemRefineCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(wrc.StuffID));
            uint haveCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(wrc.StuffID);

            GoodsData cost = UnitySingleton<GoodsManager>.Instance.GetGoods(wrc.StuffID);
            if (cost != null)
            {
                labCostName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101418), cost.GetName());
                // If the player has too little material, errorType becomes 2 and needCostID is
                // kept for SendRefineMsg; the owned count is drawn in red with NGUI color tags.
                if (haveCount < wrc.StuffCount)
                {
                    errorType = 2;
                    needCostID = wrc.StuffID;
                    labCostNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101419), "[ff0000]" + haveCount + "[-]/" + wrc.StuffCount);
                }
                else
                {
                    labCostNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101419), haveCount + "[-]/" + wrc.StuffCount);
                }
            }
        }

        // Requires both bonuses to equal their maxima exactly; this overrides a shortage set
        // above.
        if (hp_add == wri.MaxHP && rateAdd == wri.MaxRaiseRate)
        {
            errorType = 3;
        }
    }

    /// <summary>
    /// A null gs shows the empty UI and sends nothing; otherwise the equip request is sent and the
    /// panel is redrawn from gs right away, without waiting for a reply.
    /// </summary>
    public void EquipAndShowRefine(Goods gs)
    {
        MyEquipWing = gs;
        if (MyEquipWing == null)
        {
            ShowEmptyUI();
            return;
        }

        MSGC2S_EQUIP msgEq = new MSGC2S_EQUIP();
        msgEq.nGoodID = gs.ID;
        msgEq.nBackPackPosIndex = gs.PackegPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgEq));

        _SetWingRefine();
    }

    int needCostID = 0;
    public void SendRefineMsg()
    {
        // Dispatches on the errorType left by the last draw; only case 0 sends anything to the
        // server.
        switch (errorType)
       {
            case 0:
                MSGC2S_WING_EVOLUTION msg = new MSGC2S_WING_EVOLUTION();
                msg.nWingID = MyEquipWing.ID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501707));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(needCostID);
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501729));
                break;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (wingRefineResult > 0)
        {
            SetMyWingRefine();
            // Cleared after the redraw, so one positive value causes exactly one refresh.
            wingRefineResult = 0;
        }
    }
}
