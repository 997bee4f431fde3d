/// <summary>Helpers of the welfare screens.</summary>
public partial class Helper
{
    /// <summary>Seconds as "hh:mm:ss", hours always shown.</summary>
    public static string GetTimeShowAll(int seconds)
    {
        return TimeToString(seconds);
    }

    /// <summary>Gives a button's background the sprite of its look.</summary>
    public static void SetBtnSprite(UISprite spr, EBTN_TYPE type)
    {
        spr.spriteName = type == EBTN_TYPE.EBTN_GREEN_MID ? "button_24" : "button_26";
    }
}
