/*
 * Shows one wing-soul entry: the item it consumes with the owned count, how many times it has been
 * fed against its maximum, and the bonuses gained so far. SetData fills the entry from a
 * WingSoulInfo and the main player's state, and stores one errorType. TryToUse then reads that
 * errorType to either send the feed request or show the matching tip. RefreshByID and
 * RefreshBySelf reload the same soul from DataManager and run SetData again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_WingSoul : MonoBehaviour
{
    private bool bInit = false;

    private uint mySoulID = 0;
    private UILabel labPro;
    private UILabel labNum;
    private Item_Good itemG;
    private UISlider barNum;

    /// <summary>
    /// 0 means usable; 1 use limit reached, 2 not enough items, 3 wing level too low, 4 no usable
    /// equipped wing.
    /// </summary>
    private int errorType = 0;
    private int goodIndex = 0;
    private string strErrorTip;

    private GameObject objRedTip;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        barNum = transform.FindChild("ProgressNum").GetComponent<UISlider>();
        labPro = transform.FindChild("LabProA").GetComponent<UILabel>();
        labNum = transform.FindChild("LabUseNum").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objRedTip = transform.FindChild("Btn_Use/objRed").gameObject;
    }

    public void SetData(WingSoulInfo rs)
    {
        InitComponent();

        // A non-positive item ID hides the entry and leaves the previous soul ID and error state
        // as they were.
        if (rs.Stuffid <= 0)
        {
            Hide();
            return;
        }

        // The checks below overwrite errorType in order, so the last failing check wins: 3 beats
        // 4, 4 beats 1, and 1 beats 2. For example, a soul at its use limit with no wings equipped
        // ends as 4.
        errorType = 0;
        strErrorTip = string.Empty;

        mySoulID = rs.SoulID;

        uint myNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rs.Stuffid);
        goodIndex = rs.Stuffid;
        itemG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rs.Stuffid));
        itemG.SetNumShow(rs.StuffCount, (int)myNum);

        if (myNum < rs.StuffCount)
        {
            errorType = 2;
        }

        uint CurUseNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingSoulUseNum(rs.SoulID);
        labNum.text = CurUseNum + "/" + rs.MaxUseNum;
        // Fill ratio, e.g. 3 uses out of 10 gives 0.3.
        barNum.value = (float)CurUseNum / (float)rs.MaxUseNum;

        if (CurUseNum >= rs.MaxUseNum)
        {
            errorType = 1;
            strErrorTip = UnitySingleton<DataManager>.Instance.GetString(501739);
        }

        // Type 4 is set when no wings are equipped, or when the equipped wings carry a non-zero
        // timeout addon.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS) != null)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS).GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT) != 0)
            {
                errorType = 4;
            }
        }
        else
        {
            errorType = 4;
        }

        // When the level is too low, the property label shows the requirement instead of the
        // bonuses, and this tip replaces any use-limit tip.
        if (rs.NeedWingLevel > 0 && rs.NeedWingLevel > UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel)
        {
            labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501740), rs.NeedWingLevel);
            strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501741), rs.NeedWingLevel);
            errorType = 3;
        }
        else
        {
            _setPropertyInfo(rs.proList, CurUseNum);
        }

        // The red marker appears only when nothing blocks feeding.
        objRedTip.SetActive(errorType == 0);
        gameObject.SetActive(true);
    }

    private void _setPropertyInfo(List<wingPropInfo> proList, uint CurUseNum)
    {
        // Each bonus is the per-use value times the current use count, so a value of 5 after 3
        // uses shows "+15". Entries are joined with single spaces.
        string ss = string.Empty;

        for (int i = 0; i < proList.Count; i++)
        {
            if (!string.IsNullOrEmpty(ss))
            {
                ss += " ";
            }

            string ProName = UnitySingleton<DataManager>.Instance.GetAddtionProName(proList[i].Type);
            string ValueName = "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proList[i].Type, (int)(proList[i].Value * CurUseNum), 1);
            ss = ss + ProName + ValueName;
        }

        labPro.text = ss;
    }

    public void RefreshByID(uint uID)
    {
        // An entry showing a different soul ignores the call, and a soul missing from DataManager
        // leaves the entry unchanged.
        if (uID != mySoulID)
        {
            return;
        }

        WingSoulInfo wsInfo = UnitySingleton<DataManager>.Instance.GetWingSoulByID(uID);

        if (wsInfo == null)
        {
            return;
        }

        SetData(wsInfo);
    }

    public void RefreshBySelf()
    {
        // 0 means SetData has not yet accepted a soul.
        if (mySoulID != 0)
        {
            RefreshByID(mySoulID);
        }
    }

    public void TryToUse()
    {
        // Uses the errorType from the last SetData. Only case 0 sends the feed request; cases 1
        // and 3 show the text SetData stored, and cases 2 and 4 show fixed strings.
        switch (errorType)
        {
            case 0:
                MSGC2S_WING_FEED_SOUL msg = new MSGC2S_WING_FEED_SOUL();
                msg.nSoulID = mySoulID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501422));
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
            case 4:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501743));
                break;
            default:
                break;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
