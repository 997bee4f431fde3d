/// <summary>The activity window's hero boss challenge page (UIArena_Mercenary).</summary>
public partial class UIGameActive : UIWindow
{
    /// <summary>The page's tab button (Btn_HeroRoom, wired to this by the prefab).</summary>
    public void ShowHeroRoom()
    {
        transform.Find("UIArena_Mercenary").GetComponent<UIArena_Mercenary>().Show();
    }
}
