using System;
using UnityEngine;

/// <summary>
/// Shared helpers (smallest version, written for issue 3 with the members its files call; the lead
/// reconciles it with the Helper of issue 4).
/// </summary>
public class Helper : MySingleton<Helper>
{
    /// <summary>A coordinate to a grid index: the whole part, rounded down.</summary>
    public static int DoubleToInt(double value)
    {
        return (int)Math.Floor(value + 1e-6);
    }

    /// <summary>The facing of a direction in degrees (0 along +z, 90 along +x) as a vector.</summary>
    public static Vector3 GetDir(float degrees)
    {
        float rad = degrees * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
    }

    /// <summary>A number as shown on screen; type 0 plain, any other type shortens it with K and M.</summary>
    public static string GetNumShowString(ulong value, int type)
    {
        if (type == 0)
            return value.ToString();
        if (value >= 1000000)
            return (value / 1000000) + "M";
        if (value >= 10000)
            return (value / 1000) + "K";
        return value.ToString();
    }

    /// <summary>The fight power a property adds: its value, one point each.</summary>
    public float GetFightPower(int occType, int propType, int value, bool isPercent)
    {
        return value;
    }
}
