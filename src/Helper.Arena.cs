/// <summary>A level as the arena and the battle panels show it.</summary>
public partial class Helper
{
    /// <summary>The level as text: past the cap (SupremeLevel) its supreme level.</summary>
    public static string SupremeLvDaiLv(uint level)
    {
        return SupremeLvNum((int)level).ToString();
    }
}

public static partial class MyColor
{
    /// <summary>The text wrapped in the colour's code (as GetColor).</summary>
    public static string SetColor(string text, EMyColor color)
    {
        return GetColor(text, color);
    }
}
