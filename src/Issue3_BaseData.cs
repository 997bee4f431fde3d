/// <summary>
/// Platform values (smallest version, written for issue 3; the lead reconciles it with the helpers of
/// issue 4).
/// </summary>
public static class BaseData
{
    /// <summary>The recharge channel of this platform: the reType of RechargeConfig's channels.</summary>
    public static int PlatformRechargeType = 0;
}
