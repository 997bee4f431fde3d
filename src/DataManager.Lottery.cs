using System.Collections.Generic;

/// <summary>The prize draw's boards and the shop tags, and their lookups.</summary>
public partial class DataManager
{
    [ConfigFile("LotteryConfig.xml")] public LotteryConfig lotteryConfig;
    [ConfigFile("ShopTagConfig.xml")] public ShopTagConfig shopTagConfig;

    /// <summary>The levels of a pool's boards, lowest first.</summary>
    public int[] GetAllLotteryLvByType(int type)
    {
        List<int> lv = lotteryConfig.list.FindAll(l => l.type == type).ConvertAll(l => l.level);
        lv.Sort();
        return lv.ToArray();
    }

    /// <summary>The pool's board for a chosen level: the highest one not above it (the lowest for level 1).</summary>
    public Lottery_NewBase GetLotteryConfigByType(int type, int lv)
    {
        List<Lottery_NewBase> boards = lotteryConfig.list.FindAll(l => l.type == type);
        boards.Sort((a, b) => a.level.CompareTo(b.level));
        Lottery_NewBase best = boards.Count > 0 ? boards[0] : null;
        foreach (Lottery_NewBase l in boards)
            if (l.level <= lv)
                best = l;
        return best;
    }

    public LotteryItem GetLotteryItemInfoByIndex(int type, int position, int lv)
    {
        Lottery_NewBase l = GetLotteryConfigByType(type, lv);
        return l == null ? null : l.list.Find(i => i.position == position);
    }

    /// <summary>The prize won at a place of the board (its goods as the server names them).</summary>
    public LotteryReward GetLotteryItemByIndex(int type, int position, int goodsIndex, int lv)
    {
        LotteryItem item = GetLotteryItemInfoByIndex(type, position, lv);
        LotteryReward r = new LotteryReward();
        r.goodsIndex = goodsIndex;
        r.num = item == null ? 1 : item.num;
        r.effectID = item == null ? 0 : item.effectID;
        return r;
    }

    public List<MyShopTagF> GetShopTags()
    {
        return shopTagConfig.list;
    }
}
