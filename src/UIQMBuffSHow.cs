/*
 * Shows the active server-wide effects in a list of four reusable slots and tracks whether a
 * red-point hint is due. Show clears the hint on the server, stores the given list and fills the
 * slots. With more than four effects, scrolling refills the slots through OnInitializeItem, with
 * each realIndex from 0 down to 1 - Count picking an entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全民活动的展示效果
/// 
/// 比如：双倍日开始前，玩家提前(2天前开始了)的展示效果
/// </summary>
public class UIQMBuffSHow : MonoBehaviour
{
    /// <summary>
    /// 显示单项的的最大数量
    /// </summary>
    const int MaxItemNum = 4;

    bool bInit;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;

    /// <summary>
    /// 存储的数据
    /// </summary>
    List<ServerActiveBuffInfo> showList = new List<ServerActiveBuffInfo>();
    /// <summary>
    /// The fixed set of reused row slots. Child Item_BuffN fills slot N-1.
    /// </summary>
    Item_QMBuffShow[] items = new Item_QMBuffShow[MaxItemNum];

    /// <summary>
    /// 有红点
    /// </summary>
    static public bool HaveRedTip = false;
    public static bool haveActiveShow;
    public static void CheckRed()
    {
        HaveRedTip = false;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        // The hint shows while the player's red-point value for this feature is 0.
        HaveRedTip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(PlayerBaseData.PlayerBaseDataType.REDP_ATYBUF.ToString()) == 0;
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        myWrap = uiPanel.GetComponent<UIMyWrapContent>();
        panelView = uiPanel.GetComponent<UIScrollView>();
        springP = uiPanel.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = uiPanel.transform.FindChild("Item_Buff" + (i + 1)).GetComponent<Item_QMBuffShow>();
        }

        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示UI 并 同时设置数据
    /// </summary>
    public void Show(List<ServerActiveBuffInfo> mylist)
    {
        gameObject.SetActive(true);
        InitComponent();
        // Every time the panel opens, the server is told this red point was seen.
        _SendRedClose();

        // The caller's list object itself is kept, not a copy, so later changes to it show up on
        // scroll refills.
        showList = mylist;
        ShowUIListData();
    }

    void _SendRedClose()
    {
        MSGC2S_MISC_CLIENT_REDPOINT msg = new MSGC2S_MISC_CLIENT_REDPOINT();
        msg.nID = (int)REDPOINT_DATA.REDP_ATYBUF;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// 显示UI的数据
    /// </summary>
    void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            // Example with 6 effects: minIndex -5, so realIndex 0 to -5 selects entries 0 to 5.
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                // Slots are stacked downward, one itemSize apart.
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0f);
            }

            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0f);
                if (i >= showList.Count)
                {
                    // Unused slots are hidden. SetData activates them again once they are given
                    // data.
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                    
                }
            }

            // With four or fewer effects nothing scrolls, so the panel is pinned at a fixed
            // position with a zero clip offset.
            springP.enabled = false;
            uiPanel.transform.localPosition = new Vector3(44f, -206f, 0f);

            uiPanel.clipOffset = Vector2.zero;
            panelView.ResetPosition();
        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Refills only apply once there are more effects than slots.
        if (showList.Count < MaxItemNum + 1 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_Buff"))
        {
            int id = 0;
            // The slot names are numbered from 1, so the parsed number minus one is the array
            // index.
            int.TryParse(go.name.Replace("Item_Buff", string.Empty), out id);
            // Rows scrolled above realIndex 0 have no entry and are hidden. Otherwise the absolute
            // value of realIndex selects the entry.
            if (realIndex > 0)
            {
                items[id - 1].gameObject.SetActive(false);
                return;
            }
            int index = Mathf.Abs(realIndex);
            if (showList.Count > index)
            {
                items[id - 1].SetData(showList[index]);
            }
        }
    }
}
