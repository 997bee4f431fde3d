/// <summary>
/// Game-wide values (smallest version, written for issue 3; the lead reconciles it with the helpers
/// of issue 4).
/// </summary>
public static class Global
{
    /// <summary>The server's time in seconds, as last told by the server (0 until then).</summary>
    public static ulong ServerTimeForSecond;
}
