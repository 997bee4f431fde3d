/*
 * Shows a player's goods in a fixed number of slots named Item_SellS_1 to Item_SellS_N. InitMaxNum
 * must be called before the first SetData or Hide, because the slot array and each slot's
 * GoodsPosType are set up once, on that first call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_SellSList : MonoBehaviour
{
    private Item_Good[] Item_myPeiS;

    private bool bInit;
    private GoodsPosType thisGpt;
    public int ItemMaxNum = 0;

    private void InitComponent()
    {
        if(this.bInit)
        {
            return;
        }
        this.bInit = true;

        // The array is sized from ItemMaxNum at first use, and later InitMaxNum calls do not
        // resize it.
        Item_myPeiS = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i] = transform.FindChild("Item_SellS_" + (i + 1)).GetComponent<Item_Good>();
            Item_myPeiS[i].Init(thisGpt, true);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> molList, bool isDecompose)
    {
        gameObject.SetActive(true);
        this.InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < molList.Count)
            {
                // A slot is shown empty when the main player no longer holds goods with that ID.
                // Every slot past the end of the list is emptied as well.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID) == null)
                    Item_myPeiS[i].ShowEmpty(null);
                else
                {
                    Item_myPeiS[i].gameObject.name = "Item_Goods" + molList[i].ID;
                    Item_myPeiS[i].SetData(molList[i], molList[i].Amount, false);
                }
            }
            else
            {
                Item_myPeiS[i].ShowEmpty(null);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(true);
        this.InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i].ShowEmpty(null);
        }
    }
}
