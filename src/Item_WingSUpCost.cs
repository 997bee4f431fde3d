/*
 * Shows one upgrade cost material. SetData takes stuffID from a wingUpGoodInfo, fills the child
 * Item_Good and then reads the main player's held count into the label. GethaveNum and GetUpGoodID
 * return the cached count and id, and SetSelect turns on the highlight only for a matching id.
 */
using UnityEngine;
using System;

public class Item_WingSUpCost : MonoBehaviour
{
    bool bInit = false;
    UInt32 CostID = 0;
    UInt32 haveNum = 0;

    UILabel labNum;
    Item_Good itemCost;
    GameObject objIsSelect;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labNum = transform.FindChild("Label_CostNum").GetComponent<UILabel>();
        itemCost = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objIsSelect = transform.FindChild("ObjSelect").gameObject;
    }

    public void SetData(wingUpGoodInfo wgi)
    {
        InitComponent();
        CostID = wgi.stuffID;
        itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)wgi.stuffID), 0, false);

        ShowMyHaveNum();
    }

    public void ShowMyHaveNum()
    {
        InitComponent();
        // Until SetData stores a nonzero id, nothing is read and the label is left untouched.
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
