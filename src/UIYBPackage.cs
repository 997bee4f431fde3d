/*
 * Shows a list of goods in rows of eight, using five reusable row widgets inside a scrolling,
 * wrapping panel. Show calls SetData, which runs Init once to find the row widgets and panel
 * components, then replaces the goods list from the main player and calls ShowPackage to size the
 * wrap range and fill the rows. When there are more rows than widgets, the wrap component calls
 * OnInitializeItem as rows scroll, and that method refills a widget with the row matching its
 * index. Reset sorts the same list and redraws it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIYBPackage : MonoBehaviour {

    bool bInit = false;
    /// <summary>
    /// Number of row widgets; rows beyond this count are served by recycling these widgets while
    /// scrolling.
    /// </summary>
    const int MaxItemNum = 5;
    /// <summary>
    /// MaxItemLine is the row count computed by ShowPackage and is never below MaxItemNum;
    /// OneLineCount is the number of goods per row.
    /// </summary>
    int MaxItemLine = 0, OneLineCount = 8;
    UIPanel myPanel;
    UIScrollView myScrollView;
    UIMyWrapContent myWrap;
    SpringPanel sprPanel;

    Item_YBPackList[] packLists = new Item_YBPackList[MaxItemNum];

    List<Goods> YBChips = new List<Goods>();

    public UIYBPackage()
    {
      
    }

    public void Show()
    {
        SetData();
        gameObject.SetActive(true);
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < MaxItemNum; i++)
        {
            // Children named Item1 to Item5 fill slots 0 to 4; OnInitializeItem depends on this
            // naming to map a recycled GameObject back to its slot.
            packLists[i] = transform.FindChild("Panel/Item" + (i + 1)).GetComponent<Item_YBPackList>();
        }

        myPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        myScrollView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        sprPanel = transform.FindChild("Panel").GetComponent<SpringPanel>();
        myWrap.InitThis();

        // The callback is assigned only once, because Init returns early on every later call.
        myWrap.onInitializeItem = OnInitializeItem;
    }

    void SetData()
    {
        Init();

        YBChips.Clear();
        YBChips = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSpecialPackageByType(12);
        ShowPackage();
    }

    void ShowPackage()
    {
        // Ceiling division: 17 goods give 17/8 = 2 plus one, so 3 rows, while 16 goods give
        // exactly 2. The result is then raised to at least 5.
        MaxItemLine = YBChips.Count % OneLineCount == 0 ? YBChips.Count / OneLineCount : (YBChips.Count / OneLineCount + 1);
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }
        myWrap.maxIndex = 0;
        // Wrap indices run from 1 - MaxItemLine up to 0, so with 12 rows realIndex ranges from -11
        // to 0, and OnInitializeItem uses its absolute value as the row number.
        myWrap.minIndex = 1 - MaxItemLine;

        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum;i++)
            {
                packLists[i].gameObject.SetActive(true);
                SetItemData(i, i);
                // Widgets are stacked downward by itemSize, so row i sits at -itemSize*i.
                packLists[i].transform.localPosition = new Vector3(0, -myWrap.itemSize*i,0);
            }
        }
        else
        {
            // In this branch MaxItemLine equals MaxItemNum because of the clamp above.
            for (int i = 0; i < MaxItemNum; i++)
            {
                packLists[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    packLists[i].Hide();
                    continue;
                }
                SetItemData(i, i);
            }
        }

        // The spring is disabled before the clip offset and scroll position are reset, so the list
        // starts again at its first row.
        sprPanel.enabled = false;
        myPanel.clipOffset = Vector2.zero;

        myScrollView.ResetPosition();

        // The panel transform is put back to a fixed position, which undoes the offset that
        // scrolling applied to it.
        myPanel.transform.localPosition = new Vector3(-364f, 187f, 0);
    }

    /// <summary>
    /// Handles button clicks by GameObject name; any other name is ignored.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "BtnClose":
                Hide();
                break;
            case "Btn_Rest":
                Reset();
                break;
        }
    }

    /// <summary>
    /// Clears each row widget, sorts the held goods in place with SortEquip, then rebuilds the rows
    /// from the sorted list.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < 5; i++)
        {
            packLists[i].InitData();
        }
        List<Goods> temp = new List<Goods>();
        temp = YBChips;
        YBChips = null;
        temp.Sort(SortEquip);
        YBChips = temp;
        ShowPackage();
    }

    /// <summary>
    /// Orders goods by ascending GoodIndex from their catalogue data; if either item has no data,
    /// the pair is treated as equal.
    /// </summary>
    int SortEquip(Goods A, Goods B)
    {
        GoodsData adata = UnitySingleton<GoodsManager>.Instance.GetGoods(A.OrgName);
        GoodsData bdata = UnitySingleton<GoodsManager>.Instance.GetGoods(B.OrgName);
        if (adata == null || bdata == null)
        {
            return 0;
        }
        if (adata.GoodIndex < bdata.GoodIndex)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Called by the wrap component when it repositions a row widget. It does nothing before Init
    /// has run or when wrapping is not in use.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (MaxItemLine <= MaxItemNum||!bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item"))
        {
            int PanelPos = 0;
            // A widget named Item3 parses to 3, so its slot in packLists is PanelPos - 1 = 2.
            int.TryParse(go.name.Replace("Item", string.Empty), out PanelPos);
            // A positive realIndex lies outside the range set in ShowPackage, so that widget is
            // hidden.
            if (realIndex > 0)
            {
                packLists[PanelPos - 1].gameObject.SetActive(false);
            }
            else
            {
                // For realIndex -4 the widget shows row 4, which holds goods 32 to 39.
                int LinePos = Mathf.Abs(realIndex);
                if (MaxItemLine > LinePos)
                {
                    SetItemData(PanelPos - 1, LinePos);
                }
            }
        }
    }

    /// <summary>
    /// Collects up to eight goods for row LinePos, starting at OneLineCount*LinePos. The last row
    /// may be shorter: row 2 with 19 goods takes indices 16 to 18.
    /// </summary>
    private void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> temp = new List<Goods>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < YBChips.Count)
            {
                temp.Add(YBChips[OneLineCount * LinePos + i]);
            }
        }
        packLists[itemPos].SetData(temp);
    }
}
