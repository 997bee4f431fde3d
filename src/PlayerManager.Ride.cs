/// <summary>The mount's data: kept on the main player, then the open mount screens redraw.</summary>
public partial class PlayerManager
{
    void OnRidesInfo(MSGS2C_RIDES_INFO msg)
    {
        uint oldLevel = Main.myRideLevel;
        uint oldUse = Main.myRideUseFashionID;
        Main.SetRideInfo(msg);
        UIRideSystem.CheckRed();
        // The role window's red dot: its mount page has something to do.
        UIManager.RedTip_RoleMain = UIRideSystem.HaveRedTip;
        UI.ShowAllUIRedTip();
        UIRideSystem.refreshData = true;
        UIRideSystem.refreshBtn = true;
        UIRideSystem.showEffect = Main.myRideLevel > oldLevel;
        UIRideSkill.refreshdata = true;
        UIRideSkill.refreshRedTip = true;
        if (Main.myRideUseFashionID != oldUse && oldUse != 0)
            UIRideFashion.refreshID = Main.myRideUseFashionID >= 1000 ? (uint)Main.GetMyRideRank() : Main.myRideUseFashionID;
        UIRideIllusion.bRefresh = true;
        UIRideJP.bRefresh = true;
        UIRideEquipSystem.bRefreshRed = true;
        UIReForge.bCheck = true;
        UIReEngrave.bCheck = true;
        UIReAddEquip.bRefreshItem = true;
        UIReAddEquip.bRefreshRed = true;
    }

    /// <summary>Goods came or went: the mount screens redraw their materials and the mount equipment.</summary>
    void OnRideGoods(MSGS2C_GOODS_LIST msg)
    {
        UIRideSystem.refreshData = true;
        UIRideSkill.refreshRedTip = true;
        UIRideIllusion.bRefresh = true;
        UIRideJP.bRefresh = true;
        UIReEquip.bRefreshPack = true;
        UIReEquip.bRefreshEquip = true;
        UIRideEquipSystem.bRefreshRed = true;
        UIReForge.bCheck = true;
        UIReEngrave.bCheck = true;
        UIReAddEquip.bRefreshItem = true;
        UIReAddEquip.bRefreshRed = true;
    }
}
