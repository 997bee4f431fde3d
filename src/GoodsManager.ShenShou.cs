/// <summary>Template lookups the creature equipment tip uses.</summary>
public partial class GoodsManager
{
    public string GetGoodsName(uint goodIndex, bool withColor)
    {
        GoodsData gd = GetGoods(goodIndex);
        return gd == null ? string.Empty : gd.GetName(withColor);
    }
}
