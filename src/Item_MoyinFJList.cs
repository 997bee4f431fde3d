/*
 * Fills a fixed row of decomposition slots from a goods list. Call InitMaxNum before the first
 * SetData, RefreshItemCheck or Hide, because Init sizes the slot array from ItemMaxNum and hands
 * the stored GoodsPosType to each slot it binds. SetData keeps the list so that RefreshItemCheck
 * can redraw just the slot whose goods ID matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_MoyinFJList : MonoBehaviour
{
    bool bInit = false;
    GoodsPosType thisGpt;
    public int ItemMaxNum;
    List<Goods> myList;

    Item_myMoyinFJ[] FJgoodsList;

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        // Runs once. It binds the children named Item_myMoyinFJ_1 and upward by index.
        FJgoodsList = new Item_myMoyinFJ[this.ItemMaxNum];
        for (int i = 0; i < 8; i++)
        {
            FJgoodsList[i] = this.transform.FindChild("Item_myMoyinFJ_" + (i + 1)).GetComponent<Item_myMoyinFJ>();
            FJgoodsList[i].Init(thisGpt, i + 1, false);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> gdList)
    {
        Init();

        this.myList = gdList;

        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (gdList.Count > i)
            {
                // An entry the main player no longer holds is shown as an empty slot rather than
                // stale data.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(gdList[i].ID) == null)
                {
                    FJgoodsList[i].ShowEmpty();
                    continue;
                }
                FJgoodsList[i].gameObject.name = "Item_Goods" + gdList[i].ID;
                FJgoodsList[i].SetData(gdList[i]);
            }
            else
            {
                FJgoodsList[i].ShowEmpty();
            }
        }

        base.gameObject.SetActive(true);
    }

    public void RefreshItemCheck(uint gdID)
    {
        Init();

        if (myList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < myList.Count; i++)
        {
            // List index and slot index are the same, so a match at index 3 redraws slot 3 with
            // that entry.
            if (gdID == myList[i].ID)
            {
                FJgoodsList[i].SetData(myList[i]);
            }
        }
    }

    public void Hide()
    {
        base.gameObject.SetActive(true);

        Init();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            FJgoodsList[i].ShowEmpty();
        }
    }
}
