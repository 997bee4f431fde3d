/// <summary>Entering a hidden area (a map of XMLMiJing) shows its panel, UIUnchared; leaving it hides it.</summary>
public partial class UIManager
{
    public static void AddUncharedHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_RGNENTER>(msg =>
        {
            UIManager ui = UnitySingleton<UIManager>.Instance;
            if (UnitySingleton<DataManager>.Instance.GetMijingInfo(SceneManager.CurMapID) != null)
                ui.Open(UI_ID_NAME.UIUnchared);
            else if (ui.GetUIByID(UI_ID_NAME.UIUnchared) != null)
                ui.GetUIByID(UI_ID_NAME.UIUnchared).GetComponent<UIUnchared>().Hide();
        });
    }
}
