/// <summary>The server clock in whole seconds, as the melee's box timer measures it.</summary>
public partial class Helper
{
    public static long GetUTCTime()
    {
        return Global.ServerTimeForSecond;
    }
}
