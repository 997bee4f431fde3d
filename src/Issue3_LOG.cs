/// <summary>
/// Switches for the game's log lines (smallest version, written for issue 3; the lead reconciles it
/// with the helpers of issue 4).
/// </summary>
public static class LOG
{
    public static bool Log = true;
    public static bool LogError = true;
}
