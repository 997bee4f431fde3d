/// <summary>The foundry's menus by the number UIEquFoundry.SetBigType takes (81: seal compose, as the goods tip opens it).</summary>
public static class EQUF_MENU_TYPE
{
    public const int EQUFMT_WASHEQU = 81;
}
