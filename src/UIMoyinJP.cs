/*
 * Shows every MoYinJinPo config from DataManager in a scrolling list that reuses five Item_MoyinJP
 * rows. SetMySkillUIData copies the configs, sets the wrap range and fills the rows.
 * OnInitializeItem refills a row when scrolling moves it to a new line, using the absolute
 * realIndex as the config index. Setting the static IsRefreshUI makes FixedUpdate redraw each row
 * from its current position, which runs each row's SetInfo again with the player's latest counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoyinJP : MonoBehaviour
{
    private const int MaxItemSkillNum = 5;

    private bool bInit = false;


    public static bool IsRefreshUI = false;//是否刷新技能显示

    /// <summary>
    /// Rows are found by the names Item_MoyinJP_1 to _5; OnInitializeItem turns that suffix back
    /// into an array index.
    /// </summary>
    Item_MoyinJP[] item_MoyinJP = new Item_MoyinJP[MaxItemSkillNum];

    List<MoYinJinPoConfigList> showList = new List<MoYinJinPoConfigList>();

    UIMyWrapContent uiWrap;
    SpringPanel springPanel;
    UIScrollView uiScrollView;
    UIPanel uiPanel;

    public static int CurrCheckSkillID = 0;//选择查看具体哪个技能

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        uiScrollView = transform.FindChild("UIPanel_JP").GetComponent<UIScrollView>();
        uiPanel = uiScrollView.GetComponent<UIPanel>();
        springPanel = uiScrollView.GetComponent<SpringPanel>();
        uiWrap = uiScrollView.GetComponent<UIMyWrapContent>();
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemSkillNum; ++i)
        {
            item_MoyinJP[i] = uiScrollView.transform.FindChild("Item_MoyinJP_" + (i + 1)).GetComponent<Item_MoyinJP>();
        }
    }

    public void Show()
    {
        Init();
        SetMySkillUIData();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }


    //ButtonFunciton-------
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }


    private void SetMySkillUIData()
    {
        showList.Clear();
        showList.AddRange(UnitySingleton<DataManager>.Instance.moYinConfig.moYinJinPoConfig.moYinPosTypeInfo);

        // realIndex runs from 0 down to 1 - Count, e.g. 0 to -7 for 8 configs.
        uiWrap.minIndex = 1 - showList.Count;
        uiWrap.maxIndex = 0;
        if (showList.Count > MaxItemSkillNum)
        {
            for (int i = 0; i < MaxItemSkillNum; i++)
            {
                item_MoyinJP[i].Show(showList[i]);
                item_MoyinJP[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
            }
        }
        else
        {
            // With five or fewer configs, unused rows are hidden and the rest show the configs in
            // order.
            for (int i = 0; i < MaxItemSkillNum; i++)
            {
                item_MoyinJP[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    item_MoyinJP[i].Hide();
                    continue;
                }
                item_MoyinJP[i].Show(showList[i]);
            }
        }
        // Resets panel position, clip and scroll so the list opens at the top, then stops the
        // spring.
        uiPanel.transform.localPosition = new Vector3(0, 94, 0);
        uiPanel.clipOffset = new Vector2(-2, 0);
        uiScrollView.ResetPosition();
        springPanel.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_MoyinJP_"))
        {
            int posIndex = 0;
            int.TryParse(go.name.Replace("Item_MoyinJP_", string.Empty), out posIndex);

            // realIndex -3 shows config 3; an index past the last config hides the row.
            int i = Mathf.Abs(realIndex);
            if (i > showList.Count - 1)
            {
                item_MoyinJP[posIndex - 1].Hide();
            }
            else
            {
                item_MoyinJP[posIndex - 1].Show(showList[i]);
            }
        }
    }

    void RefreshAllItem()
    {
        // Row positions are multiples of -itemSize, so y divided by itemSize and rounded gives the
        // line, e.g. -3 * itemSize gives 3, and rounding absorbs small float drift.
        for (int i = 0; i < MaxItemSkillNum; i++)
        {
            // Pool row i is filled with the config matching its current wrap position.
            int index = Mathf.Abs(Mathf.RoundToInt(item_MoyinJP[i].transform.localPosition.y / uiWrap.itemSize));
            // Rows past the last config are hidden.
            if (index >= showList.Count)
            {
                item_MoyinJP[i].Hide();
                continue;
            }
            item_MoyinJP[i].Show(showList[index]);
        }
    }

    void FixedUpdate()
    {
        // Lets other code ask for a redraw without a reference to this panel; the flag is cleared
        // before redrawing.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            RefreshAllItem();
        }
    }
}
