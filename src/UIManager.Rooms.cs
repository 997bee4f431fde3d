/// <summary>
/// The HUD panels of the region types: a hidden area (uncharted, usage 4) shows UIUnchared, the gold
/// island (usage 14) UIGoldIsland; another region hides them. The island's totals redraw when the
/// player's named numbers come.
/// </summary>
public partial class UIManager
{
    public static void AddRoomHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_RGNENTER>(msg =>
        {
            UIManager ui = UnitySingleton<UIManager>.Instance;
            ui.ShowInRegion(UI_ID_NAME.UIUnchared, SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_UNCHARTED);
            ui.ShowInRegion(UI_ID_NAME.UIGoldIsland, SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND);
        });
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(msg => UIGoldIsland.bRefresh = true);
        net.AddHandler<MSGS2C_ROOMSTATISINFO>(msg =>
        {
            UINoCardResult.ShowDataMsg = msg;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINoCardResult);
        });
    }

    void ShowInRegion(UI_ID_NAME id, bool show)
    {
        if (show)
            Open(id);
        else if (GetUIByID(id) != null)
            FindWindow(GetUIByID(id)).Hide();
    }
}
