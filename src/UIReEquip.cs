/*
 * Shows the main player's four equipped ride equipment slots and a scrolling grid of the ride
 * equipment package, six goods per row over seven reused rows. Show first fills the slots through
 * SetPosGoodsData; then SetMyUIData sorts the package, counts rows and fills them. Once there are
 * more than seven rows, OnInitializeItem refills a row from its realIndex while scrolling.
 * FixedUpdate consumes static flags for one slot change, a package refresh, a slot refresh and a
 * red tip refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIReEquip : MonoBehaviour {

    private const int AllReEquipNum = 4;
    private const int MaxItemNum = 7;

    private bool bInit = false;

    /// <summary>
    /// Slot i shows the equipment at position i + 1.
    /// </summary>
    private Item_ReEquipInfo[] itemReEquip = new Item_ReEquipInfo[AllReEquipNum];

    private int MaxItemLine = 0;
    private Item_ReEquipList[] item_ReEquipList = new Item_ReEquipList[MaxItemNum];

    private int OneLineCount = 6;

    private UIScrollView panelViewGoods;
    private UIMyWrapContent myWrapGoods;
    private UIPanel uiPanelGoods;
    private SpringPanel springPGoods;

    private List<Goods> myShowList = new List<Goods>();

    /// <summary>
    /// Any value above 0 makes the next FixedUpdate redraw that one slot, after which the value
    /// goes back to RGP_UNKNOW.
    /// </summary>
    public static RIDE_GOODS_POS EquipPosChange = RIDE_GOODS_POS.RGP_UNKNOW;
    public static bool bRefreshPack = false;
    public static bool bRefreshEquip = false;
    public static bool bRefreshiRed = false;

    #region 初始化
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < AllReEquipNum; i++)
        {
            itemReEquip[i] = this.transform.FindChild("ObjEquip/Item_ReEquipInfo_" + (i + 1).ToString()).GetComponent<Item_ReEquipInfo>();
            itemReEquip[i].Init(GoodsPosType.UIReEquUI, i + 1, true);
        }

        panelViewGoods = this.transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
        uiPanelGoods = panelViewGoods.GetComponent<UIPanel>();
        springPGoods = panelViewGoods.GetComponent<SpringPanel>();
        myWrapGoods = panelViewGoods.GetComponent<UIMyWrapContent>();

        myWrapGoods.InitThis();
        myWrapGoods.onInitializeItem = OnInitializeItem;

        for(int i = 0; i < MaxItemNum; i++)
        {
            item_ReEquipList[i] = myWrapGoods.transform.FindChild("Item_ReEquipList_" + (i + 1)).GetComponent<Item_ReEquipList>();
            item_ReEquipList[i].InitMaxNum(OneLineCount, GoodsPosType.UIRePack);
        }
    }
    #endregion

    #region 界面逻辑
    public void Show()
    {
        InitComponent();

        SetPosGoodsData();
        SetMyUIData();

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        InitComponent();

        this.gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch(btnName)
        {
            case "ObjHelp":
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(310037, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                break;
            case "Btn_ZZ":
                {
                    UIManager.SetUIReOpenData(UI_ID_NAME.UIRideEquipSystem, UI_ID_NAME.UIEquFoundry, null);
                    UIEquFoundry.SetBigType(21);
                }
                break;
        }
    }

    private void SetPosGoodsData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        for(RIDE_GOODS_POS EPos = RIDE_GOODS_POS.RGP_WEAPON; EPos < RIDE_GOODS_POS.RGP_ENGRAVE; EPos++)
        {
            if (player.HaveRideEquipByPos(EPos))
            {
                // (int)EPos - 1 must fall in 0..3, so the positions from RGP_WEAPON to just before
                // RGP_ENGRAVE map onto the four slots.
                itemReEquip[(int)EPos - 1].Show(player.GetRideEquipmentByPos(EPos));
            }
            else
            {
                itemReEquip[(int)EPos - 1].ShowEmpty();
            }
        }

        player = null;
    }

    private void ChangeEquip(RIDE_GOODS_POS EPos)
    {
        int index = (int)EPos;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        uint TIndex = itemReEquip[index - 1].GIndex;
        if (player.HaveRideEquipByPos(EPos))
        {
            itemReEquip[index - 1].Show(player.GetRideEquipmentByPos(EPos));
        }
        else
        {
            itemReEquip[index - 1].ShowEmpty();
        }
        player = null;
    }

    private void SetMyUIData()
    {
        CheckShowGoodsList();

        // Rows are the goods count divided by six, rounded up, and never fewer than seven: 40
        // goods give 7 rows, and 50 give 9.
        MaxItemLine = (((myShowList.Count % OneLineCount) != 0) ? (myShowList.Count / OneLineCount + 1) : (myShowList.Count / OneLineCount));
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }

        ShowUIListData();
    }

    private void CheckShowGoodsList()
    {
        myShowList.Clear();
        myShowList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSpecialPackageByType((int)PackageType.PackageRideEquip));
        // Sorted by ComperPackegPos, so the grid puts higher quality first.
        myShowList.Sort(ComperPackegPos);
    }

    private void ShowUIListData()
    {
        myWrapGoods.maxIndex = 0;
        // minIndex 1 - MaxItemLine lets realIndex run from 0 down, e.g. to -8 for 9 rows.
        myWrapGoods.minIndex = (1 - MaxItemLine);

        // With more than seven rows the wrap recycles the seven views; otherwise the seven views
        // show rows 0 to 6 in place.
        if (MaxItemLine > MaxItemNum)
        {
            myWrapGoods.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ReEquipList[i].gameObject.SetActive(true);
                SetItemData(i, i);

                item_ReEquipList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ReEquipList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i);

                if (i >= MaxItemLine)
                {
                    item_ReEquipList[i].Hide();
                    continue;
                }
                SetItemData(i, i);
            }
        }

        springPGoods.enabled = false;
        // Resets the panel to its start position and clip so the grid opens at the first row.
        uiPanelGoods.transform.localPosition = new Vector3(119f, 244f, 0f);
        uiPanelGoods.clipOffset = Vector2.zero;
        panelViewGoods.ResetPosition();
    }

    private void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> ShowList = new List<Goods>();
        // Row LinePos holds goods 6*LinePos to 6*LinePos+5, e.g. row 2 holds 12 to 17; a shorter
        // last row is padded with empty slots by Item_ReEquipList.
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < myShowList.Count)
            {
                ShowList.Add(myShowList[OneLineCount * LinePos + i]);
            }
        }
        item_ReEquipList[itemPos].SetData(ShowList, false);
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With seven rows or fewer, or before InitComponent, rows stay as ShowUIListData set them.
        if (MaxItemLine < (MaxItemNum + 1) || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_ReEquipList_"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_ReEquipList_", string.Empty), out index);

            // A positive realIndex lies outside the 1 - MaxItemLine to 0 range, so that view is
            // hidden.
            if (realIndex > 0)
            {
                item_ReEquipList[index - 1].gameObject.SetActive(false);
                return;
            }

            int QueueIndex = Mathf.Abs(realIndex);

            if (MaxItemLine > QueueIndex)
            {
                SetItemData(index - 1, QueueIndex);
            }
        }
    }

    /// <summary>
    /// Orders higher quality first, then lower ride equipment position, then lower PackegPos; a
    /// null on either side returns 1.
    /// </summary>
    private int ComperPackegPos(Goods a, Goods b)
    {
        if (a == null || b == null)
        {
            return 1;
        }
        if (a.GetQuality() > b.GetQuality())
        {
            return -1;
        }
        if (a.GetQuality() == b.GetQuality())
        {
            if (a.GetRideEquipPos() < b.GetRideEquipPos())
            {
                return -1;
            }
            else if (a.GetRideEquipPos() == b.GetRideEquipPos())
            {
                return (a.PackegPos >= b.PackegPos ? 1 : -1);
            }
        }
        return 1;
    }
    #endregion



    private void FixedUpdate()
    {
        // Only positive positions trigger a slot redraw, and resetting afterwards makes it run
        // once.
        if (EquipPosChange > 0)
        {
            ChangeEquip(EquipPosChange);
            EquipPosChange = RIDE_GOODS_POS.RGP_UNKNOW;
        }

        if (bRefreshPack)
        {
            bRefreshPack = false;
            SetMyUIData();
        }

        if (bRefreshEquip)
        {
            bRefreshEquip = false;
            SetPosGoodsData();
        }

        if (bRefreshiRed)
        {
            bRefreshiRed = false;
            // InitComponent runs first so the slots exist even if Show has not run yet.
            InitComponent();
            for (int i = 0; i < AllReEquipNum; i++)
            {
                itemReEquip[i].SetRed();
            }
        }
    }
}
