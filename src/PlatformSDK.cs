/// <summary>The platforms BaseData.SDKPlatform names, beside 2 (cafe), 3 (iOS) and 4 (Android).</summary>
public static class PlatformSDK
{
    public const int M86 = 5;
}
