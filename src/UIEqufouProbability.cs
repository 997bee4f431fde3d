using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The foundry's rate picker: the materials that raise a recipe's success rate (Grid/Item_Good_N); a
/// click makes the material the chosen one and the foundry shows its rate.
/// </summary>
public class UIEqufouProbability : MonoBehaviour
{
    public void SetData(List<EquFComposeInfoProbability> list)
    {
        Transform grid = transform.Find("Grid");
        for (int i = 0; i < list.Count; i++)
        {
            Item_Good cell = grid.Find("Item_Good_" + i).GetComponent<Item_Good>();
            cell.Init(GoodsPosType.OtherDefault);
            cell.SetData(GoodsManager.Instance.GetGoods(list[i].goodsindex), 0);
            int index = list[i].goodsindex;
            cell.InitEvent(null, item =>
            {
                UIEquFoundry.CurrChoieProbability = index;
                UIEquFoundry.bRefreshProbability = true;
                Hide();
            });
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
