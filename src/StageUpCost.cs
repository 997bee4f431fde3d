/*
 * Drives one selectable cost slot among sibling slots under the same parent, treating each sibling
 * as a StageUpCost. SetData either locks the slot for goods ID 0 or shows the goods with its cost
 * and owned counts. Selecting a slot clears the other slots and writes its goods ID, and on most
 * stages its slot index, into the shared UIGodTreeStage reached through UIGodTree's static fields.
 * Clicking the goods that is already chosen calls ShowNGoods on the item instead of selecting
 * again.
 */
using UnityEngine;

public class StageUpCost : MonoBehaviour {

    private Item_Good m_itemCost;
    private Transform[] m_arrCost;
    private GameObject m_goSelect;
    private GameObject m_goLock;
    /// <summary>
    /// Stays -1 until SetData receives a nonzero goods ID.
    /// </summary>
    private int m_nGoodsID = -1;

    private UILabel m_labNum;
    private bool m_bInit = false;
    private bool m_bLock = false;
    private int m_nIndex;

    private void InitComponent() {
        if (m_bInit) {
            return;
        }
        m_bInit = true;

        m_itemCost = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        // Caches every sibling, this slot included, and records this slot's position as m_nIndex;
        // the array is sized at the first init, so children added later are not in it.
        m_arrCost = new Transform[transform.parent.childCount];
        for (int i = 0; i < transform.parent.childCount;i++) {
            m_arrCost[i] = transform.parent.GetChild(i);
            if (m_arrCost[i] == transform) {
                m_nIndex = i;
            }
        }
        m_goSelect = transform.FindChild("ObjSelect").gameObject;
        m_labNum = transform.FindChild("Label_CostNum").GetComponent<UILabel>();
        m_goLock = transform.FindChild("Lock").gameObject;
    }

    /// <summary>
    /// Locked slots ignore clicks.
    /// </summary>
    public void _OnClick() {
        if (m_bLock) {
            return;
        }
        if (UIGodTree.m_uiGodTreeStage.CostItemID == m_nGoodsID) {
            m_itemCost.ShowNGoods();
        } else {
            SelectCostItem();
        }
    }

    public void SelectCostItem() {
        InitComponent();
        UnSelectOther();
        m_goSelect.SetActive(true);

        UIGodTree.m_uiGodTreeStage.CostItemID = m_nGoodsID;
        // Stages 5, 11 and 17 leave a remainder of 5, so StarUpCostItem keeps its value; stage 6
        // leaves 0, so it is set to this slot's index.
        if (UIGodTree.m_nStage % 6 != 5) {
            UIGodTree.m_uiGodTreeStage.StarUpCostItem = m_nIndex;
        }
    }

    public void UnSelect() {
        InitComponent();
        m_goSelect.SetActive(false);
    }

    /// <summary>
    /// A goods ID of 0, the default, locks the slot and returns early, so m_nGoodsID keeps its
    /// earlier value.
    /// </summary>
    public void SetData(int nGoodsID = 0,int nCost=0) {
        InitComponent();
        if (nGoodsID == 0) {
            LockItem();
            return;
        }
        UnLockItem();
        m_nGoodsID = nGoodsID;
        m_itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(nGoodsID), 0);
        // With a positive cost, the item shows the cost against the owned count and the slot's own
        // label is hidden; otherwise the label shows the owned count alone.
        if (nCost>0) {
            m_labNum.gameObject.SetActive(false);
            m_itemCost.SetNumShow(nCost, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(nGoodsID));
        }
        else {
            m_labNum.gameObject.SetActive(true);
            m_labNum.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(nGoodsID).ToString();
        }
    }

    private void LockItem() {
        m_bLock = true;
        m_goLock.SetActive(true);
    }
    private void UnLockItem() {
        m_bLock = false;
        m_goLock.SetActive(false);
    }

    private void UnSelectOther() {
        for (int i = 0; i < m_arrCost.Length; i++) {
            if (m_arrCost[i] != transform) {
                m_arrCost[i].GetComponent<StageUpCost>().UnSelect();
            }
        }
    }
}
