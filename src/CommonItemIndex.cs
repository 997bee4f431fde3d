/// <summary>String ids of common UI items (the titles the help window shows).</summary>
public static class CommonItemIndex
{
    public const int CommonItemIndex_BTN_Help = 100242;
}
