using System.Collections.Generic;

/// <summary>
/// The HUD panels of the region types: a hidden area (uncharted, usage 4) shows UIUnchared, the gold
/// island (usage 14) UIGoldIsland; another region hides them. The island's totals redraw when the
/// player's named numbers come. MSGS2C_ROOMTIME brings the room's time and exit countdown,
/// MSGS2C_SHAPEPOS the magic gate lords' places (UIMagicTip).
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
            ui.HideUIByID(UI_ID_NAME.UIRoomMatch);
        });
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(msg => UIGoldIsland.bRefresh = true);
        net.AddHandler<MSGS2C_ROOMTIME>(msg =>
        {
            Global.LifeTime = msg.lifetime;
            if (msg.exitcountdown > 0)
            {
                UITopRight_Btn.ExitCountdown = msg.exitcountdown;
                UITopRight_Btn.bStartCountDown = true;
            }
        });
        net.AddHandler<MSGS2C_SHAPEPOS>(msg =>
        {
            Dictionary<int, List<ShapePos>> map = UnitySingleton<DataManager>.Instance.mapShapePos;
            map.Clear();
            foreach (ShapePos pos in msg.data ?? new ShapePos[0])
            {
                if (!map.ContainsKey(pos.type))
                    map[pos.type] = new List<ShapePos>();
                map[pos.type].Add(pos);
            }
            UIMagicTip.bRefresh = true;
        });
        net.AddHandler<MSGS2C_ROOMSTATISINFO>(msg =>
        {
            // A room with cards (prices) opens the card picker, another the dungeon result.
            if (msg.moneyCost.Length > 0)
            {
                UIRoomResult.ShowDataMsg = msg;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoomResult);
                return;
            }
            UINoCardResult.ShowDataMsg = msg;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINoCardResult);
        });
        net.AddHandler<MSGS2C_REGIONVALUE>(msg =>
        {
            SceneManager.SceneRegionValues[msg.szName] = msg.nValue;
            UITopRight_Btn hud = UnitySingleton<UIManager>.Instance.GetUI<UITopRight_Btn>(UI_ID_NAME.UITopRight_Btn);
            if (hud != null && hud.transform.FindChild("RoomBtnList/BloodRoomBtn").gameObject.activeSelf)
                hud.UpdateBloodBtnShow();
        });
        // The brothers on entering 403 redraw all three buttons; one brother's change redraws his, with its flash.
        net.AddHandler<MSGS2C_DEVILLACEY_NPCS>(msg =>
        {
            ScSwRoomManager.Npcs.Clear();
            foreach (ScSwNpcInfo npc in msg.data)
                ScSwRoomManager.Npcs[npc.index] = npc;
            UITopRight_Btn.InitScSwBtnIndex = true;
        });
        net.AddHandler<MSGS2C_DEVILLACEY_NPCHP>(msg =>
        {
            ScSwRoomManager.Npcs[msg.npc.index] = msg.npc;
            UITopRight_Btn.UpdateScSwBtnIndex = msg.npc.index;
        });
        net.AddHandler<MSGS2C_ROOMSTATISSELECT>(msg => UIRoomResult.openOneMsg = msg);
        // A fall: the revive countdown where a revive in place is allowed, else the leave countdown.
        net.AddHandler<MSGS2C_RELIVE>(msg =>
        {
            UIOutXuwu.ShowType = msg.type == 2 ? 1 : 0;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOutXuwu);
        });
        net.AddHandler<MSGS2C_ROOMSTATISS_ALLGOODS>(msg =>
        {
            UIRoomResult result = UnitySingleton<UIManager>.Instance.GetUI<UIRoomResult>(UI_ID_NAME.UIRoomResult);
            if (result != null && result.showWindow)
                result.ShowAllReward(msg);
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
