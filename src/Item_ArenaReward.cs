using UnityEngine;

/// <summary>A row of the arena's rewards: the ranks it is for and its goods.</summary>
public class Item_ArenaReward : MonoBehaviour
{
    public void SetData(ArenaReward reward)
    {
        string ranks = reward.minRank == reward.maxRank ? reward.minRank.ToString() : reward.minRank + "-" + reward.maxRank;
        transform.Find("LabRank").GetComponent<UILabel>().text = ranks;
        for (int i = 0; i < reward.goods.Count; i++)
            transform.Find("Item_Good" + (i + 1)).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(reward.goods[i].Name), reward.goods[i].Count);
        gameObject.SetActive(true);
    }
}
