/// <summary>
/// Text colours (smallest version, written for issue 3; the lead reconciles it with the MyColor of
/// issue 4). The MC_ values are goods qualities (GoodsData.Quality), the others text colours.
/// </summary>
public enum EMyColor
{
    MC_NONE = 0,
    MC_WHITE = 1,
    MC_BLUE = 2,
    MC_GOLD = 3,
    MC_PINK = 4,
    MC_PURPLE = 5,
    MC_YELLOW = 6,
    White = 10,
    Red,
    Green,
    GRAY,
    DarkGold,
}

public static class MyColor
{
    public static string GetColorCode(EMyColor color)
    {
        switch (color)
        {
            case EMyColor.MC_WHITE: return "ffffff";
            case EMyColor.MC_BLUE: return "3c9bff";
            case EMyColor.MC_GOLD: return "ffc800";
            case EMyColor.MC_PINK: return "ff78c8";
            case EMyColor.MC_PURPLE: return "c850ff";
            case EMyColor.MC_YELLOW: return "ffff00";
            case EMyColor.Red: return "ff0000";
            case EMyColor.Green: return "00ff00";
            case EMyColor.GRAY: return "808080";
            case EMyColor.DarkGold: return "b48c3c";
            default: return "ffffff";
        }
    }

    /// <summary>The text in NGUI colour markup: [rrggbb]text[-].</summary>
    public static string GetColor(string text, EMyColor color)
    {
        return "[" + GetColorCode(color) + "]" + text + "[-]";
    }

    /// <summary>The string table's text for id, in colour.</summary>
    public static string GetColor(int stringId, EMyColor color)
    {
        return GetColor(UnitySingleton<DataManager>.Instance.GetString(stringId), color);
    }
}
