/// <summary>
/// The main screen's entry to the hero house. The code opens the hero window as a UIManager window
/// (UI_ID_NAME.UIYBSystem, which Item_YB names as the window to return to from UIYBShow), but the
/// first commit's HUD (UITopRight_Btn) has no button for it: this stands for that button
/// (the host: `call UIManager OpenYBSystem`).
/// </summary>
public partial class UIManager
{
    public void OpenYBSystem()
    {
        Open(UI_ID_NAME.UIYBSystem);
    }
}
