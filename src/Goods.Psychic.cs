/// <summary>The quality of one of the player's goods, as the psychic screens read it.</summary>
public partial class Goods
{
    /// <summary>The goods' own quality, or its template's when the server gave none.</summary>
    public int GetQuality()
    {
        int q = GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        GoodsData gd = Data;
        return q > 0 || gd == null ? q : gd.Quality;
    }
}
