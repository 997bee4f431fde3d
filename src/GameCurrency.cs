using System.Collections.Generic;

/// <summary>
/// The player's money kinds, numbered as the cost types of the configs: 13 gold, 14 bound gold,
/// 15 gems, 16 coupons; psychic pieces from xingu1 on.
/// </summary>
public enum EMoneyList
{
    None = 0,
    Gold = 13,
    BindGold = 14,
    Gem = 15,
    Coupons = 16,
    Coins = 21,
    EML_LILIAN = 22,
    ECOIN_ELE_RUNE = 23,
    ECOIN_HS_TIANFU = 24,
    ECOIN_MOYIN_GOLD = 25,
    xingu1 = 28,
    xingu2 = 29,
    xingu3 = 30,
    xingu4 = 31,
    EML_GOLD = Gold,
    EML_GEM = Gem,
}

/// <summary>The player's money (kept on MainPlayer) and the goods that stand for each kind.</summary>
public static partial class GameCurrency
{
    /// <summary>Goods index of each money kind (its icon and name come from the goods table).</summary>
    static readonly Dictionary<int, int> currencyGoods = new Dictionary<int, int>
    {
        { (int)EMoneyList.Gold, 1 },
        { (int)EMoneyList.BindGold, 2 },
        { (int)EMoneyList.Gem, 3 },
        { (int)EMoneyList.Coupons, 4 },
        { 51, 1 },
        { 52, 3 },
        { 53, 4 },
    };

    public static uint GetCurrency(EMoneyList type)
    {
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        return p == null ? 0u : p.GetCurrency((int)type);
    }

    public static long Gold
    {
        get { return GetCurrency(EMoneyList.Gold); }
    }

    public static uint Gem
    {
        get { return GetCurrency(EMoneyList.Gem); }
    }

    public static long Coupons
    {
        get { return GetCurrency(EMoneyList.Coupons); }
    }

    public static bool GetCurrencyEnough(EMoneyList type, int value)
    {
        return GetCurrency(type) >= value;
    }

    /// <summary>The goods standing for a money kind; the type itself when none is set.</summary>
    public static int GetCurrencyGoodsIndex(int type)
    {
        int index;
        return currencyGoods.TryGetValue(type, out index) ? index : type;
    }

    public static string GetCurrencyIcon(int type)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GetCurrencyGoodsIndex(type));
        return gd == null ? string.Empty : gd.IconName;
    }

    public static string GetCurrencyName(int type)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GetCurrencyGoodsIndex(type));
        return gd == null ? string.Empty : gd.GetName(false);
    }
}

/// <summary>The player's VIP: its level, its real (paid) level and what that level gives.</summary>
public static class MyVip
{
    static Player Main
    {
        get { return UnitySingleton<PlayerManager>.Instance.MainPlayer; }
    }

    public static int vipLV
    {
        get { return Main == null ? 0 : Main.vipLevel; }
    }

    public static int VipRealLV
    {
        get { return Main == null ? 0 : Main.vipRealLevel; }
    }

    /// <summary>What the current VIP level gives for a function index, while the VIP lasts; 0 otherwise.</summary>
    public static int GetVipCountByIndex(int index)
    {
        if (Main == null || vipLV <= 0)
            return 0;
        VipInfo info = DataManager.GetVipInfo(vipLV);
        return info == null ? 0 : info.GetVipCountByIndex(index);
    }

    /// <summary>The buffs the current VIP level shows, while the VIP lasts.</summary>
    public static List<VipBuffInfo> GetVipBuff()
    {
        if (Main == null || vipLV <= 0 || Main.m_VipTime <= Global.ServerTimeForSecond)
            return null;
        VipInfo info = DataManager.GetVipInfo(vipLV);
        return info == null ? null : info.buffs;
    }
}
