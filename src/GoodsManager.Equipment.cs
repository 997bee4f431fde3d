/// <summary>What the foundry reads of the goods templates.</summary>
public partial class GoodsManager
{
    /// <summary>The template name (OrigName) of a goods index, or null.</summary>
    public string GetGoodsOrcName(int index)
    {
        GoodsData gd = GetGoods(index);
        return gd != null ? gd.GoodsName : null;
    }
}
