/*
 * Fills a fixed row of goods slots, children named Item_ReEquip_1 to Item_ReEquip_N, from a list
 * of goods. InitMaxNum must run before the first SetData or Hide, because the slot array is built
 * once, at that first call, with the size ItemMaxNum holds then.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ReEquipList : MonoBehaviour {

    public int ItemMaxNum = 0;

    private Item_Good[] Item_myRideE;
    private GoodsPosType thisGpt;

    private bool bInit = false;

    private void InitComponent()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;

        // Built only once, so the slot count is fixed from here on.
        Item_myRideE = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myRideE[i] = this.transform.FindChild("Item_ReEquip_" + (i + 1)).GetComponent<Item_Good>();
            Item_myRideE[i].Init(thisGpt, true);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> molList, bool isDecompose)
    {
        this.gameObject.SetActive(true);
        InitComponent();

        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Slots past the end of molList are cleared, so a short list, e.g. 4 goods in 6 slots,
            // leaves 2 empty slots.
            if (i < molList.Count)
            {
                // A good the main player no longer holds, looked up by ID, leaves its slot empty.
                Goods good = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID);
                if (good == null)
                {
                    Item_myRideE[i].ShowEmpty(null);
                    continue;
                }

                this.Item_myRideE[i].gameObject.name = "Item_Goods" + molList[i].ID;
                this.Item_myRideE[i].SetData(molList[i], (long)molList[i].Amount, false);
                Item_myRideE[i]._ShowRideEquipUp(molList[i]);
            }
            else
            {
                Item_myRideE[i].ShowEmpty(null);
            }
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(true);
        InitComponent();

        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myRideE[i].ShowEmpty(null);
        }
    }
}
