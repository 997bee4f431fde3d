/*
 * Shows the mount's illusions and the chosen one's state, and turns that state into what TryToUp
 * does. ShowList fills six fixed rows from DataManager's list. ShowData works out the chosen
 * illusion's unlocked state, level, properties and cost, and leaves errorType, stuffID and
 * strErrorTip for TryToUp. Rows and other code reach the panel through the statics wantShowFID and
 * bRefresh, which FixedUpdate polls. TryToUse asks the server to show the mount as the chosen
 * illusion, but only when it is unlocked and not already in use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mount window's illusion panel: the illusions (Item_RideIllusion rows, a click picks one) and
/// the one picked: its name, level, experience, the properties of its level with the next level's
/// increase, and what unlocking it or its next level takes. TryToUp unlocks or levels it up,
/// TryToUse shows the mount as it.
/// </summary>
public class UIRideIllusion : MonoBehaviour
{
    /// <summary>
    /// The row count is fixed; illusions past the sixth have no row.
    /// </summary>
    private const int MaxItemNum = 6;

    /// <summary>A row's click: FixedUpdate shows that illusion.</summary>
    public static uint wantShowFID = 0;
    /// <summary>Set when the mount's data or the goods change; FixedUpdate redraws once.</summary>
    public static bool bRefresh = false;

    bool bInit = false;
    UILabel labName;
    UILabel labLevel;
    UILabel labExp;
    UILabel labCostNum;
    Item_Good itemCost;
    /// <summary>
    /// At most four property rows; ShowProperty hides those past the list's end.
    /// </summary>
    Item_RideProInfo[] itemPro = new Item_RideProInfo[4];
    Item_RideIllusion[] items = new Item_RideIllusion[MaxItemNum];
    List<RideIllsionInfo> showList = new List<RideIllsionInfo>();

    /// <summary>
    /// The chosen illusion: 0 until Show picks the first listed one, then kept across shows.
    /// </summary>
    uint curShowID = 0;
    /// <summary>0 unlock or level up can be sent, 1 top level, 2 material short, 3 the earlier illusion's level not reached.</summary>
    int errorType = 0;
    /// <summary>
    /// The material ShowData asked for, used by TryToUp's shortage tip; 0 when there is none.
    /// </summary>
    int stuffID = 0;
    string strErrorTip = string.Empty;

    void InitComponent()
    {
        // Runs once; later Shows skip the lookups.
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labLevel = transform.FindChild("Label_LV").GetComponent<UILabel>();
        labExp = transform.FindChild("LabUpExp").GetComponent<UILabel>();
        labCostNum = transform.FindChild("Label_CostNum").GetComponent<UILabel>();
        itemCost = transform.FindChild("ItemCost").GetComponent<Item_Good>();
        itemCost.Init(GoodsPosType.OtherDefault);
        for (int i = 0; i < 4; i++)
            itemPro[i] = transform.FindChild("Pro/Item_RideIllusion" + (i + 1)).GetComponent<Item_RideProInfo>();
        for (int i = 0; i < MaxItemNum; i++)
            items[i] = transform.FindChild("Panel_Illusion/Item_RI_" + (i + 1)).GetComponent<Item_RideIllusion>();
    }

    public void Show()
    {
        InitComponent();
        showList = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
        if (curShowID == 0 && showList.Count > 0)
            curShowID = showList[0].FashionID;
        ShowList();
        ShowData(curShowID);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void ShowList()
    {
        // Each row gets both the in-use id and the chosen id to mark itself.
        int useID = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (i < showList.Count)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i], useID, curShowID);
            }
            else
                items[i].Hide();
        }
    }

    void ShowData(uint id)
    {
        curShowID = id;
        for (int i = 0; i < MaxItemNum; i++)
            items[i].SetCheckState(id);
        RideIllsionInfo ri = UnitySingleton<DataManager>.Instance.GetRideIllusionInfOnly(id);
        // An id with no config only moves the row checks.
        if (ri == null)
            return;
        DataManager dm = UnitySingleton<DataManager>.Instance;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        bool active = player.RideIllusionIsActive(id);
        uint level = player.GetRideIllusionLevel(id);
        RideIllusionLevelInfo cur = ri.GetIllusionLevelInfoByLevel(level);
        // Level+1 has no entry at the top level, so the increase shown is 0.
        RideIllusionLevelInfo next = ri.GetIllusionLevelInfoByLevel(level + 1);

        labName.text = dm.GetString(ri.NameIndex);
        labLevel.text = "LV." + level;
        // A locked illusion, or one with no entry for its level, shows its config's base proList
        // with no increases.
        ShowProperty(active && cur != null ? cur.proList : ri.proList, active ? cur : null, next);

        errorType = 0;
        strErrorTip = string.Empty;
        labExp.text = string.Empty;
        if (!active && ri.UnLockType != 2)
        {
            // Unlocked by the level of an earlier illusion; no material.
            stuffID = 0;
            itemCost.ShowEmpty();
            RideIllsionInfo pre = dm.GetRideIllusionInfOnly(ri.UnLockPreID);
            strErrorTip = dm.Format(760199, pre == null ? string.Empty : dm.GetString(pre.NameIndex), ri.UnLockPreLv);
            labCostNum.text = strErrorTip;
            // Once the earlier illusion's level is reached, errorType stays 0 and TryToUp sends
            // the unlock; the requirement text stays in labCostNum either way.
            if (player.GetRideIllusionLevel(ri.UnLockPreID) < ri.UnLockPreLv)
                errorType = 3;
            return;
        }
        int needNum;
        // Locked with unlock type 2, it costs the unlock goods. Unlocked with UpExp above 0, it
        // costs the level's stuff and shows experience. Otherwise it is at the top level and
        // errorType is 1.
        if (!active)
        {
            stuffID = ri.UnLockGoodsID;
            needNum = ri.UnLockGoodsNum;
        }
        else if (cur != null && cur.UpExp > 0)
        {
            stuffID = cur.Stuffid;
            needNum = cur.StuffCount;
            // For example, 30 experience toward an UpExp of 100 shows 30/100.
            labExp.text = player.GetRideIllusionExp(id) + "/" + cur.UpExp;
        }
        else
        {
            stuffID = 0;
            itemCost.ShowEmpty();
            labCostNum.text = string.Empty;
            labExp.text = "MAX";
            errorType = 1;
            return;
        }
        uint have = player.GetSameGoodsNum(stuffID);
        itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(stuffID), 0, false);
        labCostNum.text = have + "/" + needNum;
        // For example, 2 owned of 5 needed sets errorType 2 and a red count.
        if (have < needNum)
            errorType = 2;
        labCostNum.color = errorType == 2 ? Color.red : Color.white;
    }

    /// <summary>Four rows: the values now and what the next level adds.</summary>
    void ShowProperty(List<PropertyBase> proList, RideIllusionLevelInfo cur, RideIllusionLevelInfo next)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i >= proList.Count)
            {
                itemPro[i].Hide();
                continue;
            }
            int type = proList[i].Type;
            // The increase is the next level's value of the same property type minus the current
            // one; for example, 120 minus 100 shows 20.
            int add = cur == null || next == null ? 0 : next.getProValueByIndex(type) - cur.getProValueByIndex(type);
            itemPro[i].SetData(type, proList[i].Value, add);
        }
    }

    public void TryToUp()
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        // Acts on what the last ShowData left. Case 0 levels the illusion up if it is unlocked;
        // otherwise it sends the unlock.
        switch (errorType)
        {
            case 0:
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(curShowID))
                    UnitySingleton<NetManager>.Instance.SendMsg(new MSGC2S_RIDES_ILLUSION_LEVELUP { nIllusionID = curShowID });
                else
                    UnitySingleton<NetManager>.Instance.SendMsg(new MSGC2S_RIDES_ILLUSION_UNLOCK { nIllusionID = curShowID });
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, dm.GetString(501412));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(stuffID);
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
        }
    }

    public void TryToUse()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (!player.RideIllusionIsActive(curShowID))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501403));
            return;
        }
        // If the illusion is already in use, tip 501534 shows and nothing is sent.
        if (player.myRideUseFashionID == curShowID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }
        // The illusion id is sent as the model id.
        UnitySingleton<NetManager>.Instance.SendMsg(new MSGC2S_RIDES_CHANGE_MODEL { nModelID = (int)curShowID });
    }

    void FixedUpdate()
    {
        // A row click shows that illusion once; 0 means no request.
        if (wantShowFID > 0)
        {
            ShowData(wantShowFID);
            wantShowFID = 0;
        }
        // Redraws the rows and the current illusion once for each time the flag is set.
        if (bRefresh)
        {
            bRefresh = false;
            ShowList();
            ShowData(curShowID);
        }
    }
}
