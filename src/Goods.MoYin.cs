/// <summary>The seal screens' reading of a goods: its template's quality and whether it is a seal experience goods.</summary>
public partial class Goods
{
    /// <summary>1 for a seal experience goods, 0 for a seal.</summary>
    public int GetGoodsMoYinIsExp()
    {
        GoodsData gd = Data;
        return gd == null ? 0 : gd.IsMoYinExpGoods;
    }
}
