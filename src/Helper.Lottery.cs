/// <summary>The free draw's countdown.</summary>
public partial class Helper
{
    /// <summary>Seconds as "hh:mm:ss".</summary>
    public string SetHourTimeShow(int seconds)
    {
        return TimeToString(seconds);
    }
}
