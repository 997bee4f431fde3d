/*
 * One row of a soul-feeding panel working in ride mode (showType 1) or genie mode (showType 2).
 * SetData shows the material icon with owned versus needed count, a use-count progress bar, and
 * the property bonus earned so far. It also records in errorType why feeding is blocked. TryToUse
 * later reads errorType and either sends the feed message for the row's mode or shows the matching
 * tip. RefreshByID rebuilds the row only for the soul ID it already holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_RideJP : MonoBehaviour {
    Item_Good itemG;
    UILabel labPro;
    UILabel labNum;
    int showType = 0;
    UISlider barNum;
    bool bInit = false;

    uint mySoulID = 0;

    /// <summary>
    /// SetData runs its checks in order, and a later check overwrites an earlier one. A row lacking
    /// material (2) that is also at its use cap becomes 1, and an unmet rank or evolution
    /// requirement (3) overrides both.
    /// </summary>
    int errorType = 0;//0可用 1，已达到上限 2可用精魄材料不足
    string strErrorTip = string.Empty;
    int goodIndex = 0;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        barNum = transform.FindChild("ProgressNum").GetComponent<UISlider>();
        labPro = transform.FindChild("LabProA").GetComponent<UILabel>();
        labNum = transform.FindChild("LabUseNum").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void SetData(RideGenieSoul rs,int sTYpe)
    {
        InitComponent();
        // A soul without material hides the row and leaves the stored state untouched, so TryToUse
        // still acts on the earlier data.
        if (rs.Stuffid <= 0)
        {
            Hide();
            return;
        }
        showType = sTYpe;
        errorType = 0;
        strErrorTip = string.Empty;
        mySoulID = rs.SoulID;
        uint myHave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rs.Stuffid);
        goodIndex = rs.Stuffid;
        itemG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rs.Stuffid));
        itemG.SetNumShow(rs.StuffCount, (int)myHave);

        if (myHave < rs.StuffCount)
        {
            errorType = 2;
        }

        int CurUseNum = showType == 1? UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideSoulNum(rs.SoulID):UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieSoulNum(rs.SoulID);
        labNum.text = CurUseNum+"/"+rs.MaxUseNum;
        // Fraction of the use cap reached: 3 of 10 gives 0.3. The 1.0f factor avoids integer
        // division, which would give 0.
        barNum.value = 1.0f * CurUseNum / rs.MaxUseNum;

        if (CurUseNum >= rs.MaxUseNum)
        {
            errorType = 1;
            strErrorTip = UnitySingleton<DataManager>.Instance.GetString(501413);
        }

        // When the requirement is unmet, the property label shows the requirement text instead of
        // the bonus.
        if (showType == 1)
        {
            if (rs.NeedRideRank > 0 && rs.NeedRideRank > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideRank())
            {
                labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501420),rs.NeedRideRank);
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501421), rs.NeedRideRank);
                errorType = 3;
            }
            else
                _setPropertyInfo(rs.proList, CurUseNum);
        }
        else
        {
            if (rs.NeedGenieEvoID > 0 && !UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoIsUnlock(rs.NeedGenieEvoID))
            {
                string str = UnitySingleton<DataManager>.Instance.GetGenieEvoName(rs.NeedGenieEvoID);
                labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501530), str);
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501531), str);
                errorType = 3;
            }
            else
                _setPropertyInfo(rs.proList, CurUseNum);
        }
        this.gameObject.SetActive(true);
    }

    private void _setPropertyInfo(List<PropertyBase> proList,int CurUseNum)
    {
        string strLb = string.Empty;
        for (int i = 0; i < proList.Count; ++i)
        {
            // Each property value is multiplied by the current use count, so the label shows the
            // total gained. Example: 20 per use after 3 uses shows 60. Each entry is followed by a
            // space.
            strLb += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString((EGOODS_ADDON_PRO)proList[i].Type, proList[i].Value * CurUseNum)+" ";
        }
        labPro.text = strLb;
    }
    /// <summary>
    /// 刷新指定id显示
    /// </summary>
    public void RefreshByID(uint uID)
    {
        if (uID != mySoulID)
        {
            return;
        }
        // The soul is read from the table that matches the row's mode. SetData then rebuilds
        // everything, errorType included.
        RideGenieSoul rs;
        if (showType == 1)
        {
            rs = UnitySingleton<DataManager>.Instance.GetRideSoulBySoulID(uID);
        }
        else
        {
            rs = UnitySingleton<DataManager>.Instance.GetGenieSoulBySoulID(uID);
        }
        if (rs == null)
        {
            return;
        }

        SetData(rs,showType);
    }

    public void TryToUse()
    {
        // Only errorType 0 sends a request, and only for showType 1 or 2. Errors 1 and 3 show the
        // tip text SetData built; error 2 shows a fixed string.
        switch(errorType)
        {
            case 0:
                if (showType == 1)
                {
                    MSGC2S_RIDES_FEED_SOUL msg = new MSGC2S_RIDES_FEED_SOUL();
                    msg.nSoulID = mySoulID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                else if (showType == 2)
                {
                    MSGC2S_PET_FEED_SOUL msg = new MSGC2S_PET_FEED_SOUL();
                    msg.nSoulID = mySoulID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501422));
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
        }
    }
}
