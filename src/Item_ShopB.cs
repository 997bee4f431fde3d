/*
 * Groups two Item_ShopUI slots into one row and passes every call on to both. SetData fills slot i
 * from list entry i and hides slots past the list's end, so a one-item list fills the first slot
 * and hides the second.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ShopB : MonoBehaviour
{
    private bool bInit = false;
    /// <summary>
    /// Fixed at two entries; every loop below runs over exactly these two.
    /// </summary>
    private Item_ShopUI[] items = new Item_ShopUI[2];

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        items[0] = transform.FindChild("ItemShop1").GetComponent<Item_ShopUI>();
        items[1] = transform.FindChild("ItemShop2").GetComponent<Item_ShopUI>();
    }

    public void SetData(List<ShopGoods> mtri, byte lIdx, uint goodIndex)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            if (i < mtri.Count)
                items[i].SetData(mtri[i], lIdx, goodIndex);
            else
                items[i].Hide();
        }
    }

    public void UpdateNum()
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            items[i].UpdateNum();
        }
    }

    public void RefreshMe()
    {
    }

    public void JudgeCheck(byte CurSelectIdx, uint CurSelectGoodIndex)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            items[i].JudgeCheck(CurSelectIdx, CurSelectGoodIndex);
        }
    }

    /// <summary>
    /// Both slots receive the update, but Item_ShopUI.UpdateData applies it only to the slot whose
    /// list index and goods index match.
    /// </summary>
    public void UpdateData(byte lIdx, uint goodIndex, int amoutNum)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            items[i].UpdateData(lIdx, goodIndex, amoutNum);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
