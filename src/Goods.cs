/// <summary>
/// One goods the player has: its id, its template (GoodsData, by GoodIndex) and how many. Other
/// members come with the screens that use them (partial).
/// </summary>
public partial class Goods
{
    public uint ID;
    public int GoodIndex;
    public int Amount = 1;
    /// <summary>The template's name (GoodsData.GoodsName), which GoodsManager.GetGoods also takes.</summary>
    public string OrgName = string.Empty;

    public Goods()
    {
    }

    public Goods(int goodIndex, int amount = 1)
    {
        GoodIndex = goodIndex;
        Amount = amount;
        GoodsData data = Data;
        if (data != null)
            OrgName = data.GoodsName;
    }

    /// <summary>The template, or null when data/goods.xml has none for GoodIndex.</summary>
    public GoodsData Data
    {
        get { return UnitySingleton<GoodsManager>.Instance.GetGoods(GoodIndex); }
    }
}
