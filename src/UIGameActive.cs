/// <summary>
/// The activity window (opened by the HUD's Btn_DayTarget through UIManager.ShowGameActive): its page
/// buttons show the page's panel, Btn_HeroRoom the hero boss challenge (UIArena_Mercenary).
/// </summary>
public class UIGameActive : UIWindow
{
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_HeroRoom":
                transform.Find("UIArena_Mercenary").GetComponent<UIArena_Mercenary>().Show();
                break;
        }
    }
}
