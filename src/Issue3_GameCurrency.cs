using System.Collections.Generic;

/// <summary>
/// Currencies (smallest version, written for issue 3; the lead reconciles it with the GameCurrency of
/// issue 4).
/// </summary>
public enum EMoneyList
{
    EML_GOLD = 1,
    EML_GEM = 2,
    EML_LILIAN = 3,
    Gold = EML_GOLD,
    Gem = EML_GEM,
    ECOIN_MOYIN_GOLD = 10,
    ECOIN_ELE_RUNE = 11,
    ECOIN_HS_TIANFU = 12,
    xingu1 = 100,
}

/// <summary>The player's currencies, as the server tells them (no message of this version does: 0).</summary>
public static class GameCurrency
{
    static readonly Dictionary<EMoneyList, uint> amounts = new Dictionary<EMoneyList, uint>();

    public static uint GetCurrency(EMoneyList type)
    {
        uint value;
        return amounts.TryGetValue(type, out value) ? value : 0;
    }
}
