/// <summary>The equipment window's answers: the upgrade info goes to the open window, goods changes redraw its list, a foundry answer redraws the foundry.</summary>
public partial class PlayerManager
{
    public static void AddEquipmentHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_UPGRADEINFO>(OnUpgradeInfo);
        net.AddHandler<MSGS2C_GOODS_LIST>(msg => UIEquipmentList.bRefresh = true);
        net.AddHandler<MSGS2C_EQUIP_FOUNDRY>(msg => UIEquFoundry.equMakeResult = msg.byResult);
    }

    static void OnUpgradeInfo(MSGS2C_UPGRADEINFO msg)
    {
        UIEquipment ui = UnitySingleton<UIManager>.Instance.GetUI<UIEquipment>(UI_ID_NAME.UIEquipment);
        if (ui != null)
            ui.ShowUpgradeGoods(msg);
    }
}
