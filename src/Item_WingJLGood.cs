/*
 * Shows one wing cost item. SetData stores the needed goods id and fills the child Item_Good from
 * GoodsManager, then ShowMyHaveNum writes the main player's held count into the label. GethaveNum
 * and GetUpGoodID return the cached count and id, and SetSelect shows the highlight only for a
 * matching id.
 */
using UnityEngine;
using System;

public class Item_WingJLGood : MonoBehaviour {

    bool bInit = false;

    UInt32 CostID = 0;
    UInt32 haveNum = 0;

    UILabel labNum;
    Item_Good itemCost;
    GameObject objIsSelect;

    /// <summary>
    /// Finds the child objects by name only once; each method that touches a child calls it first,
    /// so any of them can run before the others.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labNum = transform.FindChild("Label_CostNum").GetComponent<UILabel>();
        itemCost = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objIsSelect = transform.FindChild("ObjSelect").gameObject;
    }

    public void SetData(WingNeedGood wng)
    {
        InitComponent();
        CostID = wng.gdID;
        itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)wng.gdID), 0, false);

        ShowMyHaveNum();
    }
    
    public void ShowMyHaveNum()
    {
        InitComponent();
        // Until SetData stores a nonzero id, nothing is read and the label keeps its text.
        if (CostID == 0)
            return;
        haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)CostID);
        labNum.text = haveNum.ToString();
    }

    public UInt32 GethaveNum()
    {
        return haveNum;
    }
    
    public UInt32 GetUpGoodID()
    {
        return CostID;
    }

    public void SetSelect(UInt32 id)
    {
        InitComponent();
        objIsSelect.SetActive(id == CostID);
    }
}
