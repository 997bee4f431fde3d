using UnityEngine;

/// <summary>A place of the prize board: the prize's goods and count; the marker runs over these.</summary>
public class Item_Lottery : MonoBehaviour
{
    LotteryItem item;

    public void SetData(LotteryItem li)
    {
        item = li;
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(li.goodsIndex);
        if (gd != null)
            transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(gd, li.num);
    }

    /// <summary>Whether this place is the board position the server drew.</summary>
    public bool IsThisGoods(int position)
    {
        return item != null && item.position == position;
    }
}
