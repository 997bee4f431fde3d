/*
 * Lists the main player's equipped ride equipment in a scrolling list of six reused item views and
 * tracks which equipment position is selected. Show sets the list mode and calls ShowRank, which
 * rebuilds showList, sets the wrap index range and fills the views; while scrolling,
 * OnInitializeItem maps each view to an entry of showList. The selection lives in the static
 * ChoisePos, which UIReEngrave reads, and SetCheck raises the bCheck flag of UIReForge or
 * UIReEngrave so they redraw. FixedUpdate consumes the static bRefreshItem and bRefreshRed flags
 * once each.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIReAddEquip : MonoBehaviour {

    private const int MAXNUM = 6;

    private bool bInit = false;

    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    private UILabel lab_Tip;

    private Item_ReAddEquip[] item_ReAddEquip = new Item_ReAddEquip[MAXNUM];
    private int CurrType = 0;
    private List<Goods> showList = new List<Goods>();

    /// <summary>
    /// Holds a RIDE_GOODS_POS as an int; 0 means nothing is chosen, and ShowRank then picks the
    /// first listed entry.
    /// </summary>
    public static int ChoisePos = 0;
    public static bool bRefreshItem = false;
    public static bool bRefreshRed = false;


    #region 初始化
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        lab_Tip = this.transform.FindChild("Lab_Tip").GetComponent<UILabel>();

        uiWrap = this.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = this.transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = this.transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = this.transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int i = 0; i < MAXNUM; i++)
        {
            item_ReAddEquip[i] = this.transform.FindChild("Panel/Item_ReAddEquip_" + (i + 1).ToString()).GetComponent<Item_ReAddEquip>();
        }

        uiWrap.onInitializeItem = OnInitializeItem;
    }
    #endregion

    #region 界面逻辑
    public void Show(int tType)
    {
        // Only positive types are accepted; 1 lists every equipped piece, and any other value
        // filters in ShowRank.
        if(tType <= 0)
        {
            return;
        }
        CurrType = tType;

        InitComponent();

        ShowRank();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        CurrType = 0;
        // Clearing the selection here lets the next ShowRank pick the first entry again.
        ChoisePos = 0;
        InitComponent();
        this.gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch(btnName)
        {

        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_ReAddEquip_"))
        {
            int index = 0;
            // The number after the prefix is the 1-based view slot, e.g. Item_ReAddEquip_3 uses
            // item_ReAddEquip[2].
            int.TryParse(go.name.Replace("Item_ReAddEquip_", string.Empty), out index);

            // realIndex runs from 0 down to minIndex, so its absolute value is the showList index.
            int QueueIndex = Mathf.Abs(realIndex);
            if(QueueIndex > showList.Count - 1)
            {
                item_ReAddEquip[index - 1].Hide();
                return;
            }            

            item_ReAddEquip[index - 1].Show(showList[QueueIndex]);
        }
    }

    public void ShowRank()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if(player == null)
        {
            return;
        }
        showList.Clear();

        // Walks every position from RGP_WEAPON up to, but not including, RGP_ENGRAVE.
        for (RIDE_GOODS_POS EPos = RIDE_GOODS_POS.RGP_WEAPON; EPos < RIDE_GOODS_POS.RGP_ENGRAVE; EPos++)
        {
            if (player.HaveRideEquipByPos(EPos))
            {
                Goods GS = player.GetRideEquipmentByPos(EPos);
                if (GS == null)
                {
                    continue;
                }

                if (CurrType == 1)
                {
                    showList.Add(GS);
                }
                else
                {
                    // Outside mode 1, goods of quality 3 or lower and goods whose EGAP_MK_STATE
                    // add value is not 0 are left out.
                    if (GS.GetQuality() <= 3 || GS.GetAddValue(EGOODS_ADDON_PRO.EGAP_MK_STATE) != 0)
                    {
                        continue;
                    }

                    showList.Add(GS);
                }
            }
        }

        // With maxIndex 0, the wrap allows realIndex from 1 - Count to 0, one step per entry; e.g.
        // 9 entries give -8 to 0.
        uiWrap.minIndex = (1 - showList.Count);
        if (showList.Count > MAXNUM)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = (1 - showList.Count);

            for (int i = 0; i < MAXNUM; i++)
            {
                item_ReAddEquip[i].Show(showList[i]);
                item_ReAddEquip[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i);
            }
        }
        else
        {
            uiWrap.minIndex = (1 - showList.Count);
            for (int i = 0; i < MAXNUM; i++)
            {
                // Views are stacked downward one itemSize apart, and views past the list end are
                // hidden.
                item_ReAddEquip[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i);

                if (i >= showList.Count)
                {
                    item_ReAddEquip[i].Hide();
                    continue;
                }

                item_ReAddEquip[i].Show(showList[i]);
            }
        }

        // Puts the panel back at its start position and stops any spring motion so the list opens
        // at its top.
        panelSe.transform.localPosition = new Vector3(488f, 193f, 0f);
        panelSe.clipOffset = Vector2.zero;
        uiScrollViewSe.ResetPosition();
        springP.enabled = false;

        if (showList.Count > 0 && ChoisePos == 0)
        {
            ChoisePos = (int)showList[0].GetRideEquipPos();
        }

        lab_Tip.text = CurrType == 1 ? UnitySingleton<DataManager>.Instance.GetString(533003) : UnitySingleton<DataManager>.Instance.GetString(533004);
        // The tip text is shown only when the list is empty.
        this.lab_Tip.gameObject.SetActive(showList.Count <= 0);

        for (int i = 0; i < MAXNUM; i++)
        {
            item_ReAddEquip[i].SetCheck();
        }
    }

    /// <summary>
    /// Choosing the current position again does nothing; otherwise every view redraws its check
    /// state and the open forge or engrave page is told to refresh.
    /// </summary>
    public void SetCheck(int choise)
    {
        if(ChoisePos == choise)
        {
            return;
        }
        ChoisePos = choise;

        for (int i = 0; i < MAXNUM; i++)
        {
            item_ReAddEquip[i].SetCheck();
        }

        if (UIRideEquipSystem.curShowUIType == UIRideEquip_Type.Re_Forge)
        {
            UIReForge.bCheck = true;
        }
        if (UIRideEquipSystem.curShowUIType == UIRideEquip_Type.Re_Engrave)
        {
            UIReEngrave.bCheck = true;
        }
    }

    public void RefreshItem()
    {
        for (int i = 0; i < MAXNUM; i++)
        {
            item_ReAddEquip[i].SetName();
        }
    }

    public void RefreshRed()
    {
        for (int i = 0; i < MAXNUM; i++)
        {
            item_ReAddEquip[i].SetRed();
        }
    }
    #endregion


    private void FixedUpdate()
    {
        // Each flag is cleared before its refresh, so one request gives one refresh.
        if(bRefreshItem)
        {
            bRefreshItem = false;
            RefreshItem();
        }

        if (bRefreshRed)
        {
            bRefreshRed = false;
            RefreshRed();
        }
    }
}
