public static partial class GameCurrency
{
    /// <summary>The money kinds by the names the welfare screens use.</summary>
    public enum CurrencyIndex
    {
        Diamond = EMoneyList.Gem,
    }

    public static int GetCurrencyGoodsIndex(ECoinType type)
    {
        return GetCurrencyGoodsIndex((int)type);
    }

    public static int GetCurrencyGoodsIndex(CurrencyIndex type)
    {
        return GetCurrencyGoodsIndex((int)type);
    }
}
