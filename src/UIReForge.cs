/*
 * Drives the upgrade panel for the mount equipment slot chosen in UIReAddEquip.ChoisePos. ShowRank
 * reads the slot's level and looks up the entries for the current and next level. It then fills a
 * six-widget recycled property list, the material item, the level labels and the success rate. The
 * numeric state bHave decides what the upgrade button does and whether its red dot shows. Other
 * code asks for a redraw by setting the static bCheck or bRefresh, which FixedUpdate consumes
 * once; bRefresh also plays the glow effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIReForge : MonoBehaviour
{
    private bool bInit = false;

    /// <summary>
    /// 锁格子
    /// </summary>
    private GameObject objLock;
    private Item_Good item_CurrGood;
    private Item_Good item_NeedGood;
    private Item_Good item_ResultGood;
    private UILabel labCurr;
    private UILabel labNext;
    private UILabel labProbability;

    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;

    private const int MAXNUM = 6;
    /// <summary>
    /// Six pooled row widgets. When there are more than six properties, the wrap content recycles
    /// these rows as the list scrolls.
    /// </summary>
    private Item_ReForgeAdd[] item_ReForgeAdd = new Item_ReForgeAdd[MAXNUM];
    /// <summary>
    /// One row per property of the current level. Value holds the current level's amount and Value2
    /// the next level's; Value2 stays unset at max level.
    /// </summary>
    private List<PropertyBase> showList = new List<PropertyBase>();
    private ParticleSystem objBao;
    private GameObject objRed;
    //当前装备
    private Goods CurrGS;

    private bool bMaxLv = false;
    //0-表示不可提示；1-数量不够；2-够；3-满级（不可升级）
    private int bHave;
    /// <summary>
    /// The current level's success rate, compared against 50 when the button is clicked. It is
    /// reset to 0 at the start of every ShowRank.
    /// </summary>
    private int SuccessRate;
    /// <summary>
    /// Online setting key. A stored value of 1 or more skips the low-rate confirmation dialog.
    /// </summary>
    private const string keyRideEquip_QHRare = "RideEquip_QHRare";

    /// <summary>
    /// Static one-shot requests that reach whichever instance is active. FixedUpdate clears each
    /// one before redrawing.
    /// </summary>
    public static bool bCheck = false;
    public static bool bRefresh = false;

    void InitComponent()
    {
        // Child lookups run once. Both Show and Hide call this, so either may be called first.
        if (bInit)
        {
            return;
        }
        bInit = true;

        objLock = transform.FindChild("ObjLock").gameObject;
        item_CurrGood = transform.FindChild("Item_CurrGood").GetComponent<Item_Good>();
        item_NeedGood = transform.FindChild("Item_NeedGood").GetComponent<Item_Good>();
        item_ResultGood = transform.FindChild("Item_ResultGood").GetComponent<Item_Good>();
        labCurr = transform.FindChild("Lab_Curr").GetComponent<UILabel>();
        labNext = transform.FindChild("Lab_Next").GetComponent<UILabel>();
        labProbability = transform.FindChild("Lab_Probability").GetComponent<UILabel>();

        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();

        for (int i = 0; i < MAXNUM; i++)
        {
            // Rows are named Item_ReForgeAdd1 to Item_ReForgeAdd6. OnInitializeItem parses the
            // numeric suffix back to find the array slot.
            item_ReForgeAdd[i] = transform.FindChild("Panel/Item_ReForgeAdd" + (i + 1).ToString()).GetComponent<Item_ReForgeAdd>();
        }
        uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

        objBao = transform.FindChild("bao_glow").GetComponent<ParticleSystem>();

        objRed = transform.FindChild("Btn_QH/RedTip").gameObject;
        // Stays off until ShowRank finds enough material.
        objRed.SetActive(false);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Called when the wrap content repositions a row. The name suffix gives the slot
        // (Item_ReForgeAdd3 maps to index 2). The absolute realIndex picks the data row, because
        // indices run from 0 down to minIndex. With 8 properties, realIndex -7 shows showList[7];
        // an index past the end hides the row.
        if (go.name.StartsWith("Item_ReForgeAdd"))
        {
            int num = 0;
            int.TryParse(go.name.Replace("Item_ReForgeAdd", string.Empty), out num);

            int index = Mathf.Abs(realIndex);
            if (index > showList.Count - 1)
            {
                item_ReForgeAdd[num - 1].Hide();
            }
            else
            {
                item_ReForgeAdd[num - 1].Show(showList[index], bMaxLv);
            }
        }
    }

    public void Show()
    {
        // The components must exist before ShowRank writes to labels and items.
        InitComponent();
        ShowRank();
        gameObject.SetActive(true);
    }

    public void ShowRank()
    {
        // Everything is cleared first. Each early return below then leaves the panel locked and
        // empty with bHave 0, so a button click does nothing.
        BaseHide();
        bHave = 0;
        SuccessRate = 0;
        // A ChoisePos of 0 or below means no slot is chosen.
        if (UIReAddEquip.ChoisePos <= 0)
        {
            return;
        }

        Player MainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (MainPlayer == null)
        {
            return;
        }

        CurrGS = MainPlayer.GetRideEquipmentByPos((RIDE_GOODS_POS)UIReAddEquip.ChoisePos);
        if (CurrGS == null)
        {
            return;
        }

        RideEquipPosUpInfo rideEquipPosUpInfo = UnitySingleton<DataManager>.Instance.GetRideEquipPosUpInfoByPos(UIReAddEquip.ChoisePos);
        // A Pos of 0 marks a missing table entry for this slot.
        if (rideEquipPosUpInfo.Pos == 0)
        {
            return;
        }

        int index = MainPlayer.GetRideEquipPosLvByPos(UIReAddEquip.ChoisePos);
        // A level at or above MaxLv counts as max. In that case only the current level's entry is
        // needed.
        bMaxLv = rideEquipPosUpInfo.MaxLv <= index;

        RideEquipPosUpInfoList rideEquipPosUpInfoList = rideEquipPosUpInfo.GetrideEquipPosUpInfoListByLv(index);
        if (rideEquipPosUpInfoList.StuffIndex == 0)
        {
            return;
        }

        // Starts as an empty entry so the variable is assigned even at max level, where it is not
        // read.
        RideEquipPosUpInfoList rideEquipPosUpInfoList2 = new RideEquipPosUpInfoList();
        if (!bMaxLv)
        {
            rideEquipPosUpInfoList2 = rideEquipPosUpInfo.GetrideEquipPosUpInfoListByLv(index + 1);
            if (rideEquipPosUpInfoList2.StuffIndex == 0)
            {
                return;
            }
        }

        showList.Clear();
        for (int i = 0; i < rideEquipPosUpInfoList.Property.Count; i++)
        {
            PropertyBase rep = new PropertyBase();
            rep.Type = rideEquipPosUpInfoList.Property[i].Type;
            rep.Value = rideEquipPosUpInfoList.Property[i].Value;
            if (!bMaxLv)
            {
                // The next level's value is looked up by property type, so the two entries need
                // not list properties in the same order.
                rep.Value2 = rideEquipPosUpInfoList2.GetPropertyValue(rideEquipPosUpInfoList.Property[i].Type);
            }
            showList.Add(rep);
        }

        // Rows are indexed 0, -1, -2 and so on, so the lowest index is 1 - Count. For example, 8
        // properties give -7.
        uiWrap.minIndex = 1 - showList.Count;

        // More properties than widgets: fill the first six and let the wrap content recycle them.
        // maxIndex 0 keeps the first property at the top.
        if (showList.Count > MAXNUM)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MAXNUM; i++)
            {
                item_ReForgeAdd[i].Show(showList[i], bMaxLv);
                // Each row sits one itemSize lower than the previous one.
                item_ReForgeAdd[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;

            // Six or fewer properties: position all six widgets and hide the ones past the end of
            // the list.
            for (int i = 0; i < MAXNUM; i++)
            {
                item_ReForgeAdd[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    item_ReForgeAdd[i].Hide();
                    continue;
                }
                item_ReForgeAdd[i].Show(showList[i], bMaxLv);
            }
        }
        panelSe.gameObject.SetActive(true);
        objLock.SetActive(false);
        // Moves the panel back to its start position, zeroes the clip offset and stops the spring.
        // Each redraw therefore opens at the first row.
        panelSe.transform.localPosition = new Vector3(-18, -115, 0);
        panelSe.clipOffset = Vector2.zero;
        uiScrollViewSe.ResetPosition();
        springP.enabled = false;

        // At max level only the result item and labNext are filled, and labCurr stays empty from
        // BaseHide. bHave becomes 3.
        if (bMaxLv)
        {
            item_ResultGood.SetData(CurrGS, 0, false);
            labNext.text = index.ToString();
            bHave = 3;
        }
        else
        {
            item_CurrGood.SetData(CurrGS, 0, false);
            item_ResultGood.SetData(CurrGS, 0, false);

            labCurr.text = index.ToString();
            labNext.text = (index + 1).ToString();

            GoodsData goods_Need = UnitySingleton<GoodsManager>.Instance.GetGoods(rideEquipPosUpInfoList.StuffIndex);
            item_NeedGood.SetData(goods_Need, 0, false);

            uint num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rideEquipPosUpInfoList.StuffIndex);
            item_NeedGood.SetNumShow(rideEquipPosUpInfoList.StuffCount, (int)num);
            // For example, needing 5 with 3 owned gives 1, which shows a red 0% rate. Needing 5
            // with 5 owned gives 2.
            bHave = num < rideEquipPosUpInfoList.StuffCount ? 1 : 2;
        }

        SuccessRate = rideEquipPosUpInfoList.SuccessRate;

        // bHave is always 1, 2 or 3 here, because every return above happens before it is set.
        switch (bHave)
        {
            case 1:
                labProbability.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(533014), MyColor.SetColor("0%", EMyColor.Red));
                break;
            case 2:
                labProbability.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(533014), rideEquipPosUpInfoList.SuccessRate + "%");
                break;
            case 3:
                labProbability.text = UnitySingleton<DataManager>.Instance.GetString(100102);
                break;
        }

        // The red dot shows only when an upgrade can be sent.
        objRed.SetActive(bHave == 2);
    }

    private void BaseHide()
    {
        // Hides the list and the three items and shows the lock. ShowRank turns these back on only
        // after every lookup succeeds.
        panelSe.gameObject.SetActive(false);
        labCurr.text = string.Empty;
        labNext.text = string.Empty;
        labProbability.text = string.Empty;
        objLock.SetActive(true);

        item_CurrGood.gameObject.SetActive(false);
        item_NeedGood.gameObject.SetActive(false);
        item_ResultGood.gameObject.SetActive(false);
    }

    public void Hide()
    {
        InitComponent();
        // With CurrGS cleared, a later _SendQH returns without sending until ShowRank sets CurrGS
        // again.
        CurrGS = null;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (bCheck)
        {
            // The flag is cleared before the redraw, so a flag set again during ShowRank is kept
            // for the next tick.
            bCheck = false;
            ShowRank();
        }
        if (bRefresh)
        {
            bRefresh = false;
            ShowRank();
            if (objBao != null)
            {
                objBao.Play();
            }
        }
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_QH":
                switch (bHave)
                {
                    case 1:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180152));
                        break;
                    case 2:
                        // A rate below 50 opens a confirmation dialog unless the setting is
                        // already 1 or more. If the dialog is confirmed, OnMessageTip sends the
                        // request.
                        if (SuccessRate < 50)
                        {
                            if (LocalSetting.GetOnlineSetting(keyRideEquip_QHRare) < 1)
                            {
                                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(533015), MessageDisposType.RideEquip_QHRare, OnMessageTip, null);
                                return;
                            }
                            else
                            {
                                _SendQH();
                            }
                        }
                        else
                        {
                            _SendQH();
                        }
                        break;
                    case 3:
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100102));
                        break;
                }
                break;
        }
    }

    void _SendQH()
    {
        MSGC2S_RIDES_UPGRADE_EQUIP msg = new MSGC2S_RIDES_UPGRADE_EQUIP();
        // Sends the upgrade request by equipment ID. Nothing local changes here; the panel redraws
        // only when a refresh flag is set.
        if (CurrGS == null)
        {
            return;
        }
        msg.nEquipID = CurrGS.ID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only OK proceeds. The bCheck parameter is the dialog's checkbox and hides the static
        // field of the same name. When it is ticked, storing 1 makes later low-rate clicks skip
        // the dialog.
        switch (messageType)
        {
            case MessageDisposType.RideEquip_QHRare:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(keyRideEquip_QHRare, 1);
                    }
                    _SendQH();
                }
                break;
        }
    }
}
