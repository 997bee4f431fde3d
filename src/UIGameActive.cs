/// <summary>The activity window (opened by the HUD's Btn_DayTarget through UIManager.ShowGameActive); its pages come in their own files.</summary>
public partial class UIGameActive : UIWindow
{
}
