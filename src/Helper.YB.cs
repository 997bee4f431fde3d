using UnityEngine;

/// <summary>The hero (YB) texts and sprites: quality, position and type.</summary>
public partial class Helper
{
    /// <summary>The name of a hero quality (string 861000 + quality).</summary>
    public static string GetYBQuality(int quality)
    {
        return UnitySingleton<DataManager>.Instance.GetString(861000 + quality);
    }

    /// <summary>The name of a hero position (string 861010 + position).</summary>
    public static string GetYBPos(int position)
    {
        return UnitySingleton<DataManager>.Instance.GetString(861010 + position);
    }

    /// <summary>The name of a hero type (string 861020 + type).</summary>
    public static string GetYBType(int type)
    {
        return UnitySingleton<DataManager>.Instance.GetString(861020 + type);
    }

    /// <summary>The type mark of a hero card: sprite "YBType_" + type.</summary>
    public static void SetYBType(UISprite spr, int type)
    {
        spr.spriteName = "YBType_" + type;
    }
}
