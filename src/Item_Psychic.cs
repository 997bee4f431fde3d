/*
 * Drives one goods slot in a psychic list: SetData shows the goods, its better-than-equipped
 * marker and a check mark, and SetEmpty blanks the slot. Outside the UILingMeiPack view, a click
 * toggles the goods in UIPsychicDecompose's shared selection and then redraws the check from that
 * selection.
 */
using UnityEngine;

public class Item_Psychic : MonoBehaviour
{
    private Item_Good m_itemGoods;
    private Goods m_gds;
    private GameObject m_goCheck;

    private _Event_OnClick onItemClick;

    private bool m_bInitComponent = false;

    /// <summary>
    /// Components load lazily, so OnClick and both setters work whichever runs first.
    /// </summary>
    private void InitComponent()
    {
        if (m_bInitComponent)
            return;
        m_bInitComponent = true;

        m_itemGoods = transform.FindChild("Item_goods").GetComponent<Item_Good>();

        m_goCheck = transform.FindChild("Choice").gameObject;
    }

    private void OnClick(Item_Good itemGoods)
    {
        InitComponent();

        if (m_gds == null)
            return;

        if (UIPsychicDecompose.HaveThisItem(m_gds) == false)
            UIPsychicDecompose.AddFJItem(m_gds);
        else
            UIPsychicDecompose.RemoveFJItem(m_gds);

        // The check is read back from the selection rather than flipped, so it matches even if
        // AddFJItem ignored a duplicate.
        m_goCheck.SetActive(UIPsychicDecompose.HaveThisItem(m_gds));
    }

    public void SetData(Goods gds, GoodsPosType posType)
    {
        InitComponent();

        m_gds = gds;

        m_itemGoods.SetData(gds, 0, false);

        m_itemGoods.ShowEquipBetter(UIPsychicSystem.IsBetterPsychicThanEquip(UnitySingleton<GoodsManager>.Instance.GetGoods(gds.GoodIndex)));

        m_itemGoods.Init(posType, true);

        // In the package view the slot is display-only, with no check and no click handler.
        if (posType == GoodsPosType.UILingMeiPack)
            m_goCheck.SetActive(false);
        else
        {
            m_goCheck.SetActive(UIPsychicDecompose.HaveThisItem(gds));

            onItemClick = new _Event_OnClick(OnClick);
            m_itemGoods.InitEvent(null, onItemClick);
        }
    }

    public void SetEmpty()
    {
        InitComponent();

        m_itemGoods.ShowEmpty();

        m_goCheck.SetActive(false);
    }
}
