using UnityEngine;

/// <summary>A result slot of a draw: the prize's goods, count and name.</summary>
public class Item_lotteryReward : MonoBehaviour
{
    public void SetData(LotteryReward reward, int starLv)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(reward.goodsIndex);
        if (gd == null)
            return;
        transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(gd, reward.num);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = gd.GetName(true);
    }
}
