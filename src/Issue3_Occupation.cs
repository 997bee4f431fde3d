/// <summary>
/// Occupation rules (smallest version, written for issue 3; the lead reconciles it with the helpers
/// of issue 4).
/// </summary>
public static class Occupation
{
    /// <summary>The base class of an occupation: occupations 1 to 3 are the base classes, and each
    /// advanced occupation n counts as ((n - 1) % 3) + 1; 0 stays 0.</summary>
    public static int GetOccupationType(byte occupation)
    {
        if (occupation == 0)
            return 0;
        return (occupation - 1) % 3 + 1;
    }
}
