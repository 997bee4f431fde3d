using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The foundry's picker: the pieces that fit the place clicked (showList, itemPos), one cell each
/// (Grid/Item_Good_N); a click puts the piece in that place and closes the picker.
/// </summary>
public class UIEquFouPut : MonoBehaviour
{
    public static List<Goods> showList;
    public static int itemPos;

    public void ShowData()
    {
        gameObject.SetActive(true);
        Transform grid = transform.Find("Grid");
        for (int i = 0; i < Mathf.Max(showList.Count, grid.childCount); i++)
        {
            Item_Good cell = grid.Find("Item_Good_" + i).GetComponent<Item_Good>();
            cell.gameObject.SetActive(i < showList.Count);
            if (i >= showList.Count)
                continue;
            cell.Init(GoodsPosType.OtherDefault);
            cell.SetData(showList[i]);
            Goods gs = showList[i];
            cell.InitEvent(null, item => Put(gs));
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    void Put(Goods gs)
    {
        UIEquFoundry.PutInGoodsByPos(gs, itemPos);
        UIEquFoundry.bHideMe = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
