/*
 * Runs the psychic decomposition panel, which shows every goods in
 * UIPsychicSystem.s_listAllPsychic in rows of eight. The chosen goods live in static maps shared
 * by Item_Psychic clicks, the quality-based auto selection and the preview: s_dictWantFJ holds the
 * selected IDs per GoodIndex, and s_dictCurrency holds the currency each choice would yield.
 * Decompose turns the selection into a network message. FixedUpdate polls the static flags
 * bRefresh and bDecomposeSuccessful, and the quality filter and the auto-decompose switch persist
 * through LocalSetting.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPsychicDecompose : MonoBehaviour
{
    private UIMyWrapContent m_uiWrapFJItemList;
    /// <summary>
    /// The selection, mapping each GoodIndex to the IDs of the chosen goods. It is static so that
    /// Item_Psychic and DecomposePreview can reach it without an instance, and SetData empties it.
    /// </summary>
    private static Dictionary<int, List<uint>> s_dictWantFJ             = new Dictionary<int, List<uint>>();

    private DecomposePreview m_decomposePreviewWindow;

    private List_PsychicItem[] m_arrFJList;

    private UILabel m_labFilterStage;

    public static bool bRefresh                                         = false;                            //是否刷新
    /// <summary>
    /// Kept in step with s_dictWantFJ by AddFJItem and RemoveFJItem.
    /// </summary>
    public static Dictionary<int, int> s_dictCurrency                   = new Dictionary<int, int>();       // Key 货币类型, Value 数量

    public static bool bDecomposeSuccessful = false;
    private ParticleSystem m_psEffect;

    /// <summary>
    /// A value of 0 turns auto selection off, and 3 to 6 are quality caps whose label text is in
    /// m_dictQualityText. SetData throws on any other value because of that lookup.
    /// </summary>
    private int m_nQualityFilter = -1;
    private const int CLEAR_SELECTED_PSYCHIC = 0;

    private const string c_strKeyAutoDecompose = "AutoDecompose";
    private const string c_strKeyDecomposeFilter = "DecomposeQuality";

    private bool m_bInitComponent                                       = false;
    private bool m_bInitData                                            = false;

    private GameObject m_goChoseStage;
    private GameObject m_goNoTip;
    private UISprite m_sprArrow;

    private Dictionary<int, List<Goods>> m_dictPsychicBySealID          = new Dictionary<int, List<Goods>>();
    private DevilSealed[] m_arrDevilSealed;

    private Dictionary<int, int> m_dictQualityText                      = new Dictionary<int, int>();

    private void InitComponent()
    {
        if (this.m_bInitComponent)
            return;
        this.m_bInitComponent = true;

        m_uiWrapFJItemList                  = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        m_uiWrapFJItemList.onInitializeItem = OnInitFJItem;

        m_decomposePreviewWindow            = transform.FindChild("DecomposePreview").GetComponent<DecomposePreview>();

        m_goChoseStage                      = transform.FindChild("ObjStage").gameObject;
        m_goNoTip                           = transform.FindChild("BtnChoise/Gou").gameObject;
        m_labFilterStage                    = transform.FindChild("ItemChoseStage/LabStage").GetComponent<UILabel>();
        m_sprArrow                          = transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();
        m_psEffect                          = transform.FindChild("Fx_FengJie").GetComponent<ParticleSystem>();

        m_arrFJList                         = new List_PsychicItem[m_uiWrapFJItemList.transform.childCount];
        for (int i = 0; i < m_uiWrapFJItemList.transform.childCount; i++)
        {
            m_arrFJList[i]                  = m_uiWrapFJItemList.transform.GetChild(i).GetComponent<List_PsychicItem>();
        }
    }

    private void InitData()
    {
        if (this.m_bInitData)
            return;
        this.m_bInitData                    = true;

        m_arrDevilSealed                    = UnitySingleton<DataManager>.Instance.GetAllDevilSealed().ToArray();

        // Keys 3 to 6 map to string ids 5600064 to 5600067.
        for (int i = 0; i < 4; i++)
        {
            m_dictQualityText.Add(3 + i, 5600064 + i);  //对应 品质筛选的String
        }
    }

    public void Show()
    {
        InitComponent();
        InitData();

        // A saved value of -1 means auto-decompose is off, so the filter falls back to 3.
        if (LocalSetting.GetOnlineSetting(c_strKeyDecomposeFilter) >= 0)
        {
            m_nQualityFilter = LocalSetting.GetOnlineSetting(c_strKeyDecomposeFilter);
        }
        else
        {
            m_nQualityFilter = 3;
        }

        // SetData empties the selection, so auto selection must follow it, not precede it.
        SetData();
        AutoSelectDecomposeItem();

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData()
    {
        s_dictWantFJ.Clear();
        s_dictCurrency.Clear();

        List<Goods> listAllGoods = UIPsychicSystem.s_listAllPsychic;
        // Sorting works in place on the shared list, so other views that read it see the new order
        // too.
        if (listAllGoods != null)
            listAllGoods.Sort(UIPsychicSystem.SortPsychic);

        if (m_nQualityFilter == CLEAR_SELECTED_PSYCHIC)
        {
            m_labFilterStage.text = UnitySingleton<DataManager>.Instance.GetString(5600051);
        }
        else
        {
            m_labFilterStage.text = UnitySingleton<DataManager>.Instance.GetString(m_dictQualityText[m_nQualityFilter]);
        }

        // A minIndex of -9 gives real indices 0 to -9, which is ten rows of eight.
        m_uiWrapFJItemList.minIndex = -9;
        m_uiWrapFJItemList.MyUpdate();

        // The check mark mirrors the saved auto-decompose switch.
        m_goNoTip.SetActive(LocalSetting.GetOnlineSetting(c_strKeyAutoDecompose) == 1);
    }

    public void OnClickChoseStage()
    {
        m_goChoseStage.SetActive(!m_goChoseStage.activeSelf);
        if (m_goChoseStage.activeSelf)
        {
            // The arrow turns to -90 degrees when the list is open and to 90 degrees when it is
            // closed.
            m_sprArrow.transform.eulerAngles            = new Vector3(0, 0, -90);
        }
        else
        {
            m_sprArrow.transform.eulerAngles            = new Vector3(0, 0, 90);
        }

    }

    public void OnSelectQualityClick(string strQuality)
    {
        // A button name such as "Btn_S4" becomes 4; a name that is not Btn_S followed by digits
        // makes int.Parse throw.
        strQuality                                      = strQuality.Replace("Btn_S", string.Empty);
        int nSelectQuality                              = int.Parse(strQuality);

        // Toggles the quality list and its arrow, closing the list when it is open.
        OnClickChoseStage();

        m_nQualityFilter                                = nSelectQuality;

        this.SetData();

        // Saving comes after the filter change, so the stored quality is the new one.
        this.SetAutoDecomposeQuality();
        this.AutoSelectDecomposeItem();
    }

    private void OnInitFJItem(GameObject item, int nWrapIndex, int nRealIndex)
    {
        if (UIPsychicSystem.s_listAllPsychic == null || UIPsychicSystem.s_listAllPsychic.Count == 0)
        {
            item.GetComponent<List_PsychicItem>().SetEmpty();
            return;
        }

        List<Goods> listAllPsychich = UIPsychicSystem.s_listAllPsychic;

        // Negative real indices from the negative minIndex map to row numbers through the absolute
        // value.
        int nIndex = Mathf.Abs(nRealIndex);

        // Rows are rounded up: 19 goods give 2 full rows plus 1, so nTotal is 3.
        int nTotal = UIPsychicSystem.s_listAllPsychic.Count / 8;
        if (UIPsychicSystem.s_listAllPsychic.Count % 8 > 0)
            nTotal++;

        if (nIndex > nTotal)
        {
            item.GetComponent<List_PsychicItem>().SetEmpty();
            return;
        }

        List<Goods> arrTmpPsychic = new List<Goods>();
        // Row 2 takes items 16 to 23, stopping at the end of the list, so with 19 goods it gets
        // items 16 to 18. A row past the data gets an empty list, which List_PsychicItem.SetData
        // turns into blank slots.
        for (int i = nIndex * 8; i < (nIndex + 1) * 8; i++)
        {
            if (i < listAllPsychich.Count)
                arrTmpPsychic.Add(listAllPsychich[i]);
            else
                break;
        }

        // OtherDefault lets each slot toggle its goods in the selection when clicked.
        item.GetComponent<List_PsychicItem>().SetData(arrTmpPsychic, GoodsPosType.OtherDefault);
    }

    public void OnClickDecompse()
    {
        Decompose();
    }

    /// <summary>
    /// 分解
    /// </summary>
    public void Decompose()
    {
        // When nothing is selected, a tip is shown and nothing is sent.
        if (s_dictWantFJ.Count == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600060));
            return;
        }

        //发送分解消息
        MSGC2S_SEAL_PSYCHIC_DECOMPOSE msg = new MSGC2S_SEAL_PSYCHIC_DECOMPOSE();
        List<PsychicDecompose> listPsychicDecompose = new List<PsychicDecompose>();
        PsychicDecompose psychicDecompose = null;
        // Only the count of selected IDs per GoodIndex is sent, not the IDs themselves.
        foreach (KeyValuePair<int, List<uint>> kvp in s_dictWantFJ)
        {
            psychicDecompose = new PsychicDecompose();
            psychicDecompose.nGoodsID   = (uint)kvp.Key;
            psychicDecompose.nCount     = kvp.Value.Count;
            listPsychicDecompose.Add(psychicDecompose);
        }
        msg.num = listPsychicDecompose.Count;
        msg.data = listPsychicDecompose.ToArray();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_SEAL_PSYCHIC_DECOMPOSE>(msg);
    }

    private void DecomposeSuccessful()
    {
        // The pending gains are cleared here; the selection itself is cleared only by SetData.
        s_dictCurrency.Clear();
        UIPsychicSystem.bRefreshEquipPsychic    = true; //重载战灵装备
        // Play is skipped while the effect is already running, so a second success does not
        // restart it.
        if (m_psEffect.isPlaying == false)
            m_psEffect.Play();
    }


    #region 预览
    public void OpenDecomposePreview()
    {
        m_decomposePreviewWindow.Show();
    }
    #endregion

    #region 分解 选择

    /// <summary>
    /// 自动勾选分解项
    /// </summary>
    public void AutoSelectDecomposeItem()
    {
        // Components load here too, because AutoDecomposeWhenFull can call this method before Show
        // has run.
        InitComponent();

        List<Goods> listAllPsychic              = UIPsychicSystem.s_listAllPsychic;
        // A filter of 0 leaves the selection as it is.
        if (listAllPsychic == null || m_nQualityFilter == CLEAR_SELECTED_PSYCHIC)
            return;

        for (int i = 0; i < listAllPsychic.Count; i++)
        {
            if (HaveThisItem(listAllPsychic[i]) == false)
            {
                // Goods at or below the cap are added: with filter 4, quality 3 and 4 are chosen
                // and quality 5 is not. This loop keeps earlier picks and removes none.
                if (listAllPsychic[i].GetQuality() <= m_nQualityFilter)
                    AddFJItem(listAllPsychic[i]);
            }
        }

        // Redraws the rows so their check marks show the new picks.
        m_uiWrapFJItemList.MyUpdate();
    }


    public static bool HaveThisItem(Goods gds)
    {
        // Returns true only when both the GoodIndex key and the exact ID are present.
        if (s_dictWantFJ.ContainsKey(gds.GoodIndex) && s_dictWantFJ[gds.GoodIndex].Contains(gds.ID))
            return true;

        return false;
    }

    /// <summary>
    /// 添加分解物品
    /// </summary>
    /// <param name="gds"></param>
    public static void AddFJItem(Goods gds)
    {
        //存储要分解的物品
        if (s_dictWantFJ.ContainsKey(gds.GoodIndex) && s_dictWantFJ[gds.GoodIndex].Contains(gds.ID))
            return;

        if (s_dictWantFJ.ContainsKey(gds.GoodIndex) == false)
        {
            List<uint> listID = new List<uint>();
            listID.Add(gds.ID);
            s_dictWantFJ.Add(gds.GoodIndex, listID);
        }
        else
            s_dictWantFJ[gds.GoodIndex].Add(gds.ID);

        //更新货币数量
        GoodsData gd        = UnitySingleton<GoodsManager>.Instance.GetGoods(gds.GoodIndex);
        // Example: two selected goods of SealID 2 that each yield 5 put 10 under xingu1 + 1.
        int nCurrencyType   = (int)EMoneyList.xingu1 + (int)gd.SealID - 1;                      //ID为（星愈碎片-星愈金片-星愈紫片-星愈蓝片）
        if (s_dictCurrency.ContainsKey(nCurrencyType))
            s_dictCurrency[nCurrencyType] += gd.PsychicDecomposeNum;
        else
            s_dictCurrency.Add(nCurrencyType, gd.PsychicDecomposeNum);
    }

    /// <summary>
    /// 移除分解物品
    /// </summary>
    /// <param name="gds"></param>
    public static void RemoveFJItem(Goods gds)
    {
        if (s_dictWantFJ.ContainsKey(gds.GoodIndex) && s_dictWantFJ[gds.GoodIndex].Contains(gds.ID))
        {
            // Only a selected ID is removed, so the subtraction mirrors an earlier AddFJItem; the
            // key stays even when its list empties.
            s_dictWantFJ[gds.GoodIndex].Remove(gds.ID);

            //更新货币数量
            GoodsData gd        = UnitySingleton<GoodsManager>.Instance.GetGoods(gds.GoodIndex);
            int nCurrencyType   = (int)EMoneyList.xingu1 + (int)gd.SealID - 1;
            if (s_dictCurrency.ContainsKey(nCurrencyType))
                s_dictCurrency[nCurrencyType] -= gd.PsychicDecomposeNum;
        }
    }
    #endregion

    /// <summary>
    /// 背包满自动分解
    /// </summary>
    public void AutoDecomposeWhenFull()
    {
        // SetAutoDecomposeQuality writes both keys together, so when the switch is 1 the filter
        // key holds a quality chosen in this panel.
        if (LocalSetting.GetOnlineSetting(c_strKeyAutoDecompose) == 1)
        {
            m_nQualityFilter = LocalSetting.GetOnlineSetting(c_strKeyDecomposeFilter);
            AutoSelectDecomposeItem();
            // Sends everything selected, including goods picked by hand before this call.
            this.Decompose();
        }
    }

    public void SelectAutoDecomposeWhenFull()
    {
        // The mark is flipped first, and the save below reads its new state.
        m_goNoTip.SetActive(!m_goNoTip.activeSelf);

        SetAutoDecomposeQuality();
    }

    private void SetAutoDecomposeQuality()
    {
        // When unchecked, -1 and 0 are stored; when checked, the current filter and 1 are stored.
        LocalSetting.SetOnlineSetting(c_strKeyDecomposeFilter, !m_goNoTip.activeSelf ? -1 : m_nQualityFilter);
        LocalSetting.SetOnlineSetting(c_strKeyAutoDecompose, !m_goNoTip.activeSelf ? 0 : 1);
    }

    public static int GetSelectCurrencyByType(int nType)
    {
        // A missing type gives 0, which the preview shows as no gain.
        if (s_dictCurrency.ContainsKey(nType))
            return s_dictCurrency[nType];

        return 0;
    }

    private void FixedUpdate()
    {
        // Each flag is reset before its work, so a set flag is handled once. Both flags can be
        // handled in the same tick, with the refresh first.
        if (bRefresh)
        {
            bRefresh = false;
            SetData();

            this.AutoSelectDecomposeItem();
        }

        if(bDecomposeSuccessful)
        {
            bDecomposeSuccessful = false;

            this.DecomposeSuccessful();
        }
    }
}
