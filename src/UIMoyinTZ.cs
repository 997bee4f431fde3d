/*
 * Shows the MoYin suit configs in a scroll list of seven recycled Item_MoYinTZ rows. For the suit
 * selected through SetCheck, it previews the suit's pieces in ten slot widgets and writes its
 * bonus tiers into a label. The selected suit id lives in the static CheckTZ, which Hide resets to
 * 0. Show reloads the list and selects the first suit, or hides the panel when there are none.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMoyinTZ : MonoBehaviour
{
    private const int AllMoYinEquipNum = 10;
    private const int MaxItemSkillNum = 7;

    //已有魔印列表
    private readonly Item_MoyinInfoTZ[] itemMoYinEquip = new Item_MoyinInfoTZ[AllMoYinEquipNum];
    private readonly Item_MoYinTZ[] item_MoYinTZ = new Item_MoYinTZ[MaxItemSkillNum];

    private readonly List<MoYinSuitInfo> showList = new List<MoYinSuitInfo>();
    /// <summary>
    /// Selected suit id. Hide resets it to 0 so the next SetCheck is not skipped as a repeat of the
    /// old id.
    /// </summary>
    public static int CheckTZ = 0;
    public static int CurrCheckSkillID;
    private UILabel labSuitData;
    private UIPanel panelData;
    private SpringPanel springData;
    private BoxCollider boxCData;

    private UIMyWrapContent uiWrap;
    private SpringPanel springPanel;
    private UIScrollView uiScrollView;
    private UIPanel uiPanel;

    private bool bInit = false;
    void Init()
    {
        if (bInit == true)
        {
            return;
        }
        bInit = true;
        uiScrollView = transform.FindChild("CheckPanel").GetComponent<UIScrollView>();
        uiPanel = uiScrollView.GetComponent<UIPanel>();
        springPanel = uiScrollView.GetComponent<SpringPanel>();
        uiWrap = uiScrollView.GetComponent<UIMyWrapContent>();
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < MaxItemSkillNum; i++)
        {
            item_MoYinTZ[i] = uiScrollView.transform.FindChild("Item_MoYinTZ_" + (i + 1)).GetComponent<Item_MoYinTZ>();
        }

        for (int i = 0; i < AllMoYinEquipNum; i++)
        {
            // All ten preview slots sit under child "1" and are indexed by suit piece position
            // minus one.
            itemMoYinEquip[i] = transform.FindChild("1/Item_MoyinInfoTZ_" + (i + 1).ToString()).GetComponent<Item_MoyinInfoTZ>();
        }
        labSuitData = transform.FindChild("LabPanel/Lab").GetComponent<UILabel>();
        panelData = transform.FindChild("LabPanel").GetComponent<UIPanel>();
        springData = transform.FindChild("LabPanel").GetComponent<SpringPanel>();
        boxCData = transform.FindChild("LabPanel/Lab").GetComponent<BoxCollider>();
    }

    public void Show()
    {
        Init();
        SetMySkillUIData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        Init();
        CheckTZ = 0;
        this.gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }

    /// <summary>
    /// Ignores a repeat of the current id. Otherwise it stores the id, asks every row to refresh
    /// its check mark, and rebuilds the preview and bonus text.
    /// </summary>
    public void SetCheck(int id)
    {
        if (CheckTZ == id)
        {
            return;
        }
        CheckTZ = id;
        for (int i = 0; i < MaxItemSkillNum; i++)
        {
            item_MoYinTZ[i].SetCheck();
        }
        SetCheckInfo();
    }

    /// <summary>
    /// An unknown suit id hides the whole panel. Slots are cleared first so positions the suit
    /// lacks stay empty. Only the first ten compose entries with PosType 1 to 10 are placed, at
    /// slot PosType - 1.
    /// </summary>
    void SetCheckInfo()
    {
        MoYinSuitInfo moYinSuitInfo = UnitySingleton<DataManager>.Instance.GetMoYinSuitInfoConfig(CheckTZ);
        if (moYinSuitInfo == null)
        {
            Hide();
            return;
        }
        for (int i = 0; i < AllMoYinEquipNum; i++)
        {
            itemMoYinEquip[i].ShowEmpty();
        }
        for (int i = 0; i < moYinSuitInfo.MoYinSuitInfoCompose.Count; i++)
        {
            if (i < AllMoYinEquipNum && moYinSuitInfo.MoYinSuitInfoCompose[i].PosType <= AllMoYinEquipNum && moYinSuitInfo.MoYinSuitInfoCompose[i].PosType > 0)
            {
                itemMoYinEquip[moYinSuitInfo.MoYinSuitInfoCompose[i].PosType - 1].Show(UnitySingleton<GoodsManager>.Instance.GetGoods(moYinSuitInfo.MoYinSuitInfoCompose[i].targetgoodsindex));
            }
        }

        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        // Counts equipped pieces whose goods data carries this suit's SuitID; pieces with no goods
        // data are skipped.
        int HaveNum = 0;
        for (EQUIP_MOYINPOS posTypeTemp = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; posTypeTemp < EQUIP_MOYINPOS.MOYIN_POS_MAX; posTypeTemp++)
        {
            if (player.HaveMoYinEquipByPos(posTypeTemp) == true)
            {
                GoodsData tempData = UnitySingleton<GoodsManager>.Instance.GetGoods(player.GetMoYinEquipmentByPos(posTypeTemp).GoodIndex);
                if (tempData == null)
                {
                    continue;
                }
                if (tempData.MoYinSuitID == moYinSuitInfo.SuitID)
                {
                    HaveNum++;
                }
            }
        }
        string AllShowStr = string.Empty;
        // Each bonus tier is a header of required count and score plus one line per property, and
        // tiers are separated by a blank line. Tiers whose Count is reached by HaveNum are
        // coloured green; the others use NGUI colour markup with the score in white. For example,
        // with HaveNum 3, a tier needing 2 is green and one needing 4 is not.
        for (int i = 0; i < moYinSuitInfo.MoYinSuitInfoAddList.Count; i++)
        {
            if (!string.IsNullOrEmpty(AllShowStr))
            {
                AllShowStr += "\n\n";
            }
           
            string ShowStr = string.Empty;
            if (HaveNum >= moYinSuitInfo.MoYinSuitInfoAddList[i].Count)
            {
                ShowStr = string.Format(UnitySingleton<DataManager>.Instance.GetString(501756), moYinSuitInfo.MoYinSuitInfoAddList[i].Count) + "\n";
                ShowStr += string.Format(UnitySingleton<DataManager>.Instance.GetString(532631), moYinSuitInfo.MoYinSuitInfoAddList[i].Score);
                ShowStr = MyColor.SetColor(ShowStr, EMyColor.Green);
            }
            else {
                ShowStr = string.Format("[Ecd6a0]{0}[-]", string.Format(UnitySingleton<DataManager>.Instance.GetString(501756), moYinSuitInfo.MoYinSuitInfoAddList[i].Count)) + "\n";
                ShowStr += string.Format("[Ecd6a0]{0}[-]", string.Format(UnitySingleton<DataManager>.Instance.GetString(532631), string.Format("[ffffff]{0}[-]", moYinSuitInfo.MoYinSuitInfoAddList[i].Score)));
            }
            for (int j = 0; j < moYinSuitInfo.MoYinSuitInfoAddList[i].Property.Count; j++)
            {
                // The header always leaves ShowStr non-empty, so each property starts on its own
                // line.
                if (!string.IsNullOrEmpty(ShowStr))
                {
                    ShowStr += "\n";
                }
                string data = string.Empty;
                if (HaveNum >= moYinSuitInfo.MoYinSuitInfoAddList[i].Count)
                {
                    data = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(moYinSuitInfo.MoYinSuitInfoAddList[i].Property[j].Type, moYinSuitInfo.MoYinSuitInfoAddList[i].Property[j].Value);
                    data = MyColor.SetColor(data, EMyColor.Green);
                }
                else {
                    data = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(moYinSuitInfo.MoYinSuitInfoAddList[i].Property[j].Type, moYinSuitInfo.MoYinSuitInfoAddList[i].Property[j].Value);
                }
                ShowStr +=  data;
            }
            AllShowStr += ShowStr;
        }

        // The text panel is snapped back to its start with the spring off. The collider is sized
        // to the printed text so dragging covers all of it: text 200 units tall gets a 225 by 200
        // box centred 100 below the top.
        labSuitData.text = AllShowStr;
        springData.enabled = false;
        panelData.transform.localPosition = new Vector3(350, 113, 0);
        panelData.clipOffset = new Vector2(0, -3);
        boxCData.size = new Vector3(225, labSuitData.printedSize.y, 0);
        boxCData.center = new Vector3(110, -(labSuitData.printedSize.y / 2), 0);
    }

    /// <summary>
    /// Wrap indices run from 1 - count up to 0. With more than seven suits, the rows show the first
    /// seven and the wrap recycles them; otherwise surplus rows are hidden. After the scroll panel
    /// is reset, the first suit is selected, and an empty config hides the panel.
    /// </summary>
    void SetMySkillUIData()
    {
        showList.Clear();
        showList.AddRange(UnitySingleton<DataManager>.Instance.moYinConfig.MoYinComposeConfig.MoYinSuitInfo);
        uiWrap.minIndex = 1 - showList.Count;
        uiWrap.maxIndex = 0;
        if (showList.Count > MaxItemSkillNum)
        {
            for (int i = 0; i < MaxItemSkillNum; i++)
            {
                item_MoYinTZ[i].Show(showList[i]);
                item_MoYinTZ[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemSkillNum; i++)
            {
                item_MoYinTZ[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    item_MoYinTZ[i].Hide();
                    continue;
                }
                item_MoYinTZ[i].Show(showList[i]);
            }
        }
        uiPanel.transform.localPosition = new Vector3(-350, 110, 0);
        uiPanel.clipOffset = new Vector2(0, 0);
        uiScrollView.ResetPosition();
        springPanel.enabled = false;
        if (showList.Count > 0)
        {
            SetCheck(showList[0].SuitID);
        }
        else
        {
            Hide();
        }
    }


    /// <summary>
    /// The row array index is the number after Item_MoYinTZ_ minus one, and the absolute realIndex
    /// is the suit index. With 10 suits, realIndex -9 shows the last suit and -10 hides the row.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_MoYinTZ_"))
        {
            int i = 0;
            int.TryParse(go.name.Replace("Item_MoYinTZ_", string.Empty), out i);
            int realIndexTemp = Mathf.Abs(realIndex);
            if (realIndexTemp > showList.Count - 1)
            {
                item_MoYinTZ[i - 1].Hide();
                return;
            }
            item_MoYinTZ[i - 1].Show(showList[realIndexTemp]);
        }
    }
}
