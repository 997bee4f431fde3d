/// <summary>A goods' quality and mount equipment slot.</summary>
public partial class Goods
{
    /// <summary>The goods' own quality; the template's when it has none (0).</summary>
    public int GetQuality()
    {
        int q = GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        GoodsData gd = Data;
        return q > 0 || gd == null ? q : gd.Quality;
    }

    /// <summary>The mount equipment slot of the template; RGP_UNKNOW for other goods.</summary>
    public RIDE_GOODS_POS GetRideEquipPos()
    {
        GoodsData gd = Data;
        return gd == null ? RIDE_GOODS_POS.RGP_UNKNOW : gd.RideEquipPosType;
    }
}
