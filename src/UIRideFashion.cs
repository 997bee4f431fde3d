/*
 * Shows the mount appearance browser: a recycled six-row list of appearances, a 3D model, name and
 * unlock labels, and up to four property rows compared against the player's current rank. Show
 * picks the appearance in use, or the rank's appearance when the stored ID is 1000 or more. It
 * displays that appearance and opens the list with that entry near the top. ChangeModelMsg sends a
 * switch request for the appearance being viewed. Outside code sets the static wantShowFID or
 * refreshID, which FixedUpdate applies once and then clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRideFashion : MonoBehaviour
{
    /// <summary>
    /// The number of pooled list widgets. Longer lists are recycled through the wrap content.
    /// </summary>
    private const int MaxItemNum = 6;

    public static uint refreshID = 0;                //弹出后刷新外观
    public static uint wantShowFID = 0;              //弹出后改显示外观

    UILabel labName;
    UILabel labGetTip;
    UILabel labStage;
    /// <summary>
    /// Four property rows; entries beyond four are not shown.
    /// </summary>
    Item_RideProInfo[] itemPro = new Item_RideProInfo[4];

    //当前查看的坐骑ID
    uint CurShowRID = 0;
    //当前玩家所在的阶级
    uint curPlayerRank = 0;
    //当前玩家使用的外观
    uint curPlayerUseRID = 0;
    //当前玩家真正使用的（包含1000-1010）
    uint curPlayerUseTrueRID = 0;
    //换模型按钮
    GameObject objChangeModel;
    Item_UIModelShow itemModel;
    bool bInit = false;

    UIScrollView panelView;                             //坐骑幻化
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    /// <summary>
    /// The list offset set by ShowUIListData. OnInitializeItem subtracts it from realIndex.
    /// </summary>
    int curMoveNum = 0;

    System.Collections.Generic.List<RideIllsionInfo> showList = new System.Collections.Generic.List<RideIllsionInfo>();
    Item_RideFashion[] items = new Item_RideFashion[MaxItemNum];

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labGetTip = transform.FindChild("Label_GetTip").GetComponent<UILabel>();
        labStage = transform.FindChild("Label_Stage").GetComponent<UILabel>();

        for (int i = 0; i < 4; i++)
        {
            itemPro[i] = transform.FindChild("Pro/Item_RideIllusion" + (i + 1)).GetComponent<Item_RideProInfo>();
        }
        itemModel = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();

        panelView = transform.FindChild("Panel_Illusion").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // InitThis runs before the callback is hooked, and the hook is skipped on later calls
        // thanks to bInit.
        myWrap.InitThis();
        myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);
        springP = panelView.GetComponent<SpringPanel>();
        objChangeModel = transform.FindChild("Btn_ChangeModel").gameObject;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_RI_" + (i + 1).ToString()).GetComponent<Item_RideFashion>();
        }
    }

    public void Show()
    {
        // Zeroing CurShowRID forces _ShowRideIllsuionData to redraw even for the same ID.
        CurShowRID = 0;
        InitComponent();
        showList = UnitySingleton<DataManager>.Instance.GetRildeFashionList();
        //初始化当前玩家用的坐骑外观
        curPlayerUseRID = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
        curPlayerUseTrueRID = curPlayerUseRID;

        // The rank is derived from the mount level. It is the fallback appearance and the baseline
        // for property differences.
        curPlayerRank = (uint)UnitySingleton<DataManager>.Instance.GetCurRideRankByLevel((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel);

        //使用的外观如果大于等于1000，则直接用等级对应的外观
        if (curPlayerUseRID >= 1000)
        {
            curPlayerUseRID = curPlayerRank;            
        }

        int numList = 0;
        if (showList.Count > 0)
        {
            //显示当前阶级对应的坐骑规格
            int moveNum = 5;
            _ShowRideIllsuionData(curPlayerUseRID);
            int curPos = FindIllusionInListPos(curPlayerUseRID);
            if (showList.Count > MaxItemNum && curPos > 0)
            {
                numList = curPos - moveNum <= 0 ? 0 : curPos - moveNum;
            }
            ShowUIListData(numList);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示坐骑幻化目前属性list
    /// </summary>

    private void _ShowRideIllsuionData(uint rideIllID)
    {
        // Repeats of the same ID are skipped, so callers zero CurShowRID to force a redraw.
        if (CurShowRID == rideIllID)
        {
            return;
        }

        CurShowRID = rideIllID;
        // The change button shows only when the viewed appearance is not the one truly in use and
        // its ID is not above the player's rank.
        objChangeModel.SetActive((curPlayerUseTrueRID != CurShowRID) && (CurShowRID <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideRank()));
        RideIllsionInfo rs = UnitySingleton<DataManager>.Instance.GetRideModelInfo(CurShowRID);
        if (rs == null)
        {
            return;
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(rs.NameIndex);
        itemModel.ShowModel(rs.ModelID, rs.ModelPosY, rs.ModelScale, 100, 8, 135, true);

        labStage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), rs.GetRank);
        labGetTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501400), rs.GetRank, rs.GetLv);
        _ShowProperty(rs);
    }

    private void _ShowProperty(RideIllsionInfo rss)
    {
        // Rows always list the current rank entry's properties. The third value is the viewed
        // entry's amount minus the rank's amount for the same type: viewing 120 against a current
        // 100 passes 20, and a null argument passes 0.
        RideIllsionInfo rs = UnitySingleton<DataManager>.Instance.GetRideModelInfo(curPlayerRank);
        if (rs == null)
        {
            return;
        }

        for (int i = 0; i < 4; i++)
        {
            if (i < rs.proList.Count)
            {
                int type = rs.proList[i].Type;
                if (rss == null)
                {
                    itemPro[i].SetData(type, rs.proList[i].Value, 0);
                }
                else
                {
                    itemPro[i].SetData(type, rs.proList[i].Value, rss.getProValueByIndex(type) - rs.getProValueByIndex(type));
                }
            }
            else
            {
                itemPro[i].Hide();
            }
        }
    }
    //换模型消息
    public void ChangeModelMsg()
    {
        // Viewing the appearance already in use only shows a tip and sends nothing.
        if (CurShowRID == curPlayerUseTrueRID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }

        MSGC2S_RIDES_CHANGE_MODEL msg = new MSGC2S_RIDES_CHANGE_MODEL();
        msg.nModelID = (int)CurShowRID;        
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        // curPlayerUseTrueRID is left unchanged; Show and refreshID set it again.
        CurShowRID = 0;
        curPlayerRank = 0;
        curPlayerUseRID = 0;
        gameObject.SetActive(false);
    }


    private int FindIllusionInListPos(uint iID)
    {
        // Returns the 1-based position of the first entry whose Rank equals the ID, or -1 if there
        // is none. Show treats results of 0 or below as no match.
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].Rank == iID)
            {
                return i + 1;
            }
        }
        return -1;
    }

    private void CheckAllItem()
    {
        // Every pooled row updates its check mark against CurShowRID.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheckState(CurShowRID);
        }
    }

    private void ItemRefreshAll()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].refreshMe((int)curPlayerUseTrueRID, (int)curPlayerRank, (int)CurShowRID);
        }
    }

    void ShowUIListData(int showItemPos)
    {
        // The wrap index range is shifted by the offset. For 10 entries with offset 3, indices run
        // from -6 to 3, and widget i shows entry i + 3.
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        // With more entries than widgets, all six stay active and are recycled. Otherwise the
        // widgets past the end are hidden.
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);

                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);

                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
            panelView.ResetPosition();
        }
        // Moves the panel back to its start position, zeroes the clip offset and stops the spring,
        // so the list layout starts from the offset set above.
        uiPanel.transform.localPosition = new Vector3(-349, 170, 0);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is needed only with seven or more entries; shorter lists keep their fixed
        // rows.
        if (showList.Count < MaxItemNum + 1)
        {
            return;
        }
        if (!bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_RI_"))
        {
            int num = 0;
            int.TryParse(go.name.Replace("Item_RI_", string.Empty), out num);

            // realIndex minus the offset runs from 0 down to 1 - Count, so its absolute value is
            // the entry index. For 10 entries with offset 3, realIndex -2 gives -5 and shows entry
            // 5.
            int index = realIndex - curMoveNum;
            if(index > 0)
            {
                items[num - 1].gameObject.SetActive(false);
            }
            else
            {
                index = Mathf.Abs(index);
                if (showList.Count > index)
                {
                    items[num - 1].SetData(showList[index], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
        }
    }


    void FixedUpdate()
    {
        // wantShowFID changes only the viewed appearance and the check marks.
        if (wantShowFID > 0)
        {
            _ShowRideIllsuionData(wantShowFID);
            CheckAllItem();
            wantShowFID = 0;
        }

        if (refreshID > 0)
        {
            // refreshID rereads the appearance in use, forces a redraw by zeroing CurShowRID, and
            // refreshes every row. curPlayerRank keeps its value from Show.
            CurShowRID = 0;
            curPlayerUseRID = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
            curPlayerUseTrueRID = curPlayerUseRID;
            //使用的外观如果大于等于1000，则直接用等级对应的外观
            if (curPlayerUseRID >= 1000)
            {
                curPlayerUseRID = curPlayerRank;
            }
            _ShowRideIllsuionData(refreshID);
            ItemRefreshAll();
            refreshID = 0;
        }


    }
}
