/*
 * Browses the psychic bag, optionally narrowed to one devil seal. SelectFilter copies matching
 * goods from UIPsychicSystem.s_listAllPsychic into m_listCurShow, and SetData sorts that list and
 * sizes two wrap lists. OnInitPackageItem hands out rows of eight from the list, while
 * OnInitFilterItem labels the seal dropdown. Slots are shown as UILingMeiPack, so nothing here can
 * be selected for decomposition. FixedUpdate polls a static bCloseUI flag and hides the panel when
 * it is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPsychicPackage : MonoBehaviour
{
    private UIScrollView m_scrollViewPackage;       //战灵背包
    private UIScrollView m_scrollViewFilter;        //战灵背包筛选
    private UIMyWrapContent m_uiWrapPackage;        //战灵背包
    private UIMyWrapContent m_uiWrapFilter;         //战灵背包筛选
    private GameObject m_goChoseStage;              //筛选物品
    private UISprite m_sprArrow;
    private DevilSealed[] m_arrDevilSealed;         //恶魔封印列表
    private UILabel m_labFilterStage;
    /// <summary>
    /// Rebuilt from scratch by every SetData, this list holds only goods that match m_nSealFilter.
    /// </summary>
    private List<Goods> m_listCurShow = new List<Goods>();
    Dictionary<int, List<Goods>> m_dicPsychicBySealID = new Dictionary<int, List<Goods>>();

    private bool m_bInitComponent                   = false;
    private bool m_bInitData                        = false;

    /// <summary>
    /// A value of 0 means all seals; any other value is a seal id, and seal id n reads its name
    /// from m_arrDevilSealed[n - 1].
    /// </summary>
    private int m_nSealFilter;                      //要筛选的恶魔ID


    public static bool bCloseUI                     = false;


    private void InitData()
    {
        if (this.m_bInitData)
            return;
        this.m_bInitData                            = true;

        // Read once, and its order must match the seal ids for the lookups at m_nSealFilter - 1
        // and nIndex - 1.
        m_arrDevilSealed                            = UnitySingleton<DataManager>.Instance.GetAllDevilSealed().ToArray();
    }

    private void InitComponent()
    {
        if (this.m_bInitComponent)
            return;
        this.m_bInitComponent                       = true;

        m_scrollViewPackage                         = transform.FindChild("Panel").GetComponent<UIScrollView>();
        m_scrollViewFilter                          = transform.FindChild("ObjStage/Panel").GetComponent<UIScrollView>();
        m_uiWrapPackage                             = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        m_uiWrapFilter                              = transform.FindChild("ObjStage/Panel").GetComponent<UIMyWrapContent>();
        m_goChoseStage                              = transform.FindChild("ObjStage").gameObject;
        m_labFilterStage                            = transform.FindChild("ItemChoseStage/LabStage").GetComponent<UILabel>();
        m_sprArrow                                  = transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();
        m_uiWrapPackage.onInitializeItem            = OnInitPackageItem;
        m_uiWrapFilter.onInitializeItem             = OnInitFilterItem;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show(int nSealID)
    {
        InitComponent();
        InitData();
        // The filter must be set before SetData, which rebuilds the list from it.
        m_nSealFilter                               = nSealID;
        SetData();

        gameObject.SetActive(true);
    }

    public void SetData()
    {
        // An id that is neither 0 nor found by IsContainSealID leaves the list empty.
        SelectFilter(m_nSealFilter);

        if (m_listCurShow != null)
            m_listCurShow.Sort(UIPsychicSystem.SortPsychic);

        if (m_nSealFilter == 0)
        {
            m_labFilterStage.text                   = UnitySingleton<DataManager>.Instance.GetString(5600052);
        }
        else
        {
            m_labFilterStage.text                   = UnitySingleton<DataManager>.Instance.GetString(m_arrDevilSealed[m_nSealFilter - 1].NameIndex);
        }

        m_uiWrapPackage.MyUpdate();
        // One filter entry for "all" plus one per seal: with four seals, the indices run 0 to -4.
        m_uiWrapFilter.minIndex                     = -m_arrDevilSealed.Length;
        m_uiWrapPackage.minIndex                    = -9;
        // Rows round up, and the package keeps ten rows unless more are needed. Example: 85 goods
        // give 11 rows, so minIndex becomes -10.
        int nTotalList                              = m_listCurShow.Count / 8 + (m_listCurShow.Count % 8 > 0 ? 1 : 0);
        if (nTotalList > 10)
            m_uiWrapPackage.minIndex                = -nTotalList + 1;
    }

    public void OnClickChoseStage()
    {
        m_goChoseStage.SetActive(!m_goChoseStage.activeSelf);
        if (m_goChoseStage.activeSelf)
        {
            m_sprArrow.transform.eulerAngles        = new Vector3(0, 0, -90);
        }
        else
        {
            m_sprArrow.transform.eulerAngles        = new Vector3(0, 0, 90);
        }

    }

    public void OnSelectSealIDClick(string strSealID)
    {
        // Expects a plain number, such as the names OnInitFilterItem gives the filter entries;
        // anything else makes int.Parse throw.
        int nSelectSealID                           = int.Parse(strSealID);

        // Toggling closes the open dropdown and turns its arrow back.
        OnClickChoseStage();
        m_nSealFilter                               = nSelectSealID;
        SetData();
    }

    private void SelectFilter(int nSealID)
    {
        m_nSealFilter                               = nSealID;
        m_listCurShow.Clear();
        if (nSealID == 0)
        {
            for (int i = 0; i < UIPsychicSystem.s_listAllPsychic.Count; i++)
            {
                m_listCurShow.Add(UIPsychicSystem.s_listAllPsychic[i]);
            }
        }
        else if (IsContainSealID(nSealID) == false)
            return;
        else
        {
            for (int i = 0; i < UIPsychicSystem.s_listAllPsychic.Count; i++)
            {
                // Matching uses the SealID of the goods' GoodsData record, not of the Goods
                // itself.
                if (UnitySingleton<GoodsManager>.Instance.GetGoods(UIPsychicSystem.s_listAllPsychic[i].GoodIndex).SealID == nSealID)
                {
                    m_listCurShow.Add(UIPsychicSystem.s_listAllPsychic[i]);
                }
            }
        }
    }

    /// <summary>
    /// 是否含有某封印
    /// </summary>
    /// <param name="nSealID"></param>
    /// <returns></returns>
    private bool IsContainSealID(int nSealID)
    {
        bool bContain                               = false;
        // A linear scan over UIPsychicSystem.s_arrDvilSealed that compares Id and stops at the
        // first match.
        for(int i = 0; i < UIPsychicSystem.s_arrDvilSealed.Length; i++)
        {
            if(nSealID == UIPsychicSystem.s_arrDvilSealed[i].Id)
            {
                bContain                            = true;
                break;
            }
        }

        return bContain;
    }

    private void OnInitPackageItem(GameObject item, int nWrapIndex, int nRealIndex)
    {
        if (UIPsychicSystem.s_listAllPsychic == null || UIPsychicSystem.s_listAllPsychic.Count == 0)
        {
            item.GetComponent<List_PsychicItem>().SetEmpty();
            return;
        }

        // The absolute value turns the negative real index into a row number.
        int nIndex = Mathf.Abs(nRealIndex);

        int nTotal = UIPsychicSystem.s_listAllPsychic.Count / 8;
        if (UIPsychicSystem.s_listAllPsychic.Count % 8 > 0)
            nTotal++;

        if (nIndex > nTotal)
        {
            item.GetComponent<List_PsychicItem>().SetEmpty();
            return;
        }

        List<Goods> arrTmpPsychic                    = new List<Goods>();
        // Row n takes m_listCurShow items 8n to 8n + 7, stopping at the end of the list; a row
        // past the data gets an empty list and shows blank slots.
        for (int i = nIndex * 8; i < (nIndex + 1) * 8; i++)
        {
            if (i < m_listCurShow.Count)
            arrTmpPsychic.Add(m_listCurShow[i]);
            else
                break;
        }

        // UILingMeiPack makes each slot display-only, with no check mark and no click toggle.
        item.GetComponent<List_PsychicItem>().SetData(arrTmpPsychic, GoodsPosType.UILingMeiPack);
    }

    private void OnInitFilterItem(GameObject item, int nWrapIndex, int nRealIndex)
    {

        // Wrap indices beyond the child count are ignored.
        if (nWrapIndex > m_uiWrapFilter.transform.childCount - 1)
            return;

        int nIndex                                  = Mathf.Abs(nRealIndex);

        Transform child                             = m_uiWrapFilter.transform.GetChild(nWrapIndex);

        // Index 0 is the "all" entry and shares its text with SetData's label for filter 0, while
        // index n shows the name of seal n.
        if (nIndex == 0)
        {
            item.name                               = "0";
            item.transform.FindChild("_Lab").GetComponent<UILabel>().text   = UnitySingleton<DataManager>.Instance.GetString(5600052);
        }
        else
        {
            item.name                               = nIndex.ToString();
            item.transform.FindChild("_Lab").GetComponent<UILabel>().text   = UnitySingleton<DataManager>.Instance.GetString(m_arrDevilSealed[nIndex - 1].NameIndex);
        }
    }


    private void FixedUpdate()
    {
        // The flag is reset before hiding, so one raise closes the panel once.
        if(bCloseUI)
        {
            bCloseUI                                = false;
            Hide();
        }
    }
}
