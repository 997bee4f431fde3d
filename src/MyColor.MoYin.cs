/// <summary>MyColor as the seal screens call it.</summary>
public static partial class MyColor
{
    /// <summary>The text wrapped in the colour's code (as GetColor).</summary>
    public static string SetColor(string text, EMyColor color)
    {
        return GetColor(text, color);
    }
}
