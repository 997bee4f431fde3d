/*
 * Shows one reward tier of a rank activity and lets the player claim it. SetData keeps the tier
 * and rank type, fills the rank label and goods cells, then calls RefreshMyReward, which can later
 * be called alone with a new rank and state.
 */
using UnityEngine;

/// <summary>
/// One reward tier of a rank activity: its ranks and goods, and, on my own tier, my reward state:
/// the claim button while it waits (state 1), the claimed mark after (state 2).
/// </summary>
public class Item_RecRank : MonoBehaviour
{
    MyRecRankActiveInfo info;
    int rankType;

    public void SetData(MyRecRankActiveInfo info, int rankType, int myRank, int myState)
    {
        this.info = info;
        this.rankType = rankType;
        gameObject.SetActive(true);
        // A single rank shows as "3"; a range shows as "4-10".
        transform.FindChild("LabRank").GetComponent<UILabel>().text = info.nMinRank == info.nMaxRank ? info.nMinRank.ToString() : info.nMinRank + "-" + info.nMaxRank;
        for (int i = 0; i < 4; i++)
        {
            Item_Good good = transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            // Cells past the tier's goods are hidden, so a tier with two goods hides cells 3 and
            // 4.
            if (info.goodsIndex != null && i < info.goodsIndex.Length)
                good.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.goodsIndex[i]), info.goodsNum[i]);
            else
                good.gameObject.SetActive(false);
        }
        RefreshMyReward(myRank, myState);
    }

    public void RefreshMyReward(int rank, int state)
    {
        // Before SetData there is no tier to test against, so nothing changes.
        if (info == null)
            return;
        // Both bounds are inclusive: rank 4 on tier 4-10 counts as mine, while rank 11 hides both
        // marks.
        bool mine = rank >= info.nMinRank && rank <= info.nMaxRank;
        transform.FindChild("Btn_Get").gameObject.SetActive(mine && state == 1);
        transform.FindChild("SprGot").gameObject.SetActive(mine && state == 2);
    }

    public void _OnClick(string name)
    {
        if (name == "Btn_Get")
        {
            MSGC2S_MC_RANKACTIVE_REWARD msg = new MSGC2S_MC_RANKACTIVE_REWARD();
            // The request names only the rank type, not this tier.
            msg.rankType = rankType;
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
