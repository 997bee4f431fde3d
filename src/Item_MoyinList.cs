/*
 * Fills a fixed row of goods slots from a list, showing each goods the main player still owns and
 * blanking the rest. InitMaxNum must be called before the first SetData or Hide, because
 * InitComponent sizes the slot array from ItemMaxNum and runs only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_MoyinList : MonoBehaviour
{
    bool bInit = false;
    GoodsPosType thisGpt;
    public int ItemMaxNum;

    Item_Good[] Item_myPeiS;

    void InitComponent()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;

        Item_myPeiS = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; ++i)
        {
            // Slots are children named Item_myMoy_1 up to Item_myMoy_N.
            Item_myPeiS[i] = transform.FindChild("Item_myMoy_"+(i+1)).GetComponent<Item_Good>();
            Item_myPeiS[i].Init(thisGpt,true);
        }
    }

    public void InitMaxNum(int num,GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> molList, bool isDecompose)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if(i < molList.Count)
            {
                // A goods in the list that is no longer found on the player by its ID shows as an
                // empty slot.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID) == null)
                {
                    Item_myPeiS[i].ShowEmpty();
                }
                else
                {
                    // Slot objects are renamed after each goods ID, so their names change with
                    // every SetData.
                    Item_myPeiS[i].gameObject.name = "Item_Goods" + molList[i].ID;
                    Item_myPeiS[i].SetData(molList[i], molList[i].Amount);

                    Item_myPeiS[i].SetMoYinGoodsData(molList[i].GoodIndex, 0, (int)molList[i].ID);
                }
            }
            else
            {
                Item_myPeiS[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i].ShowEmpty();
        }
    }

    
}
