/// <summary>
/// The wing messages: the player's wing data, a wing's refine values and the answers to the wing
/// window's requests, after which its open tabs redraw.
/// </summary>
public partial class PlayerManager
{
    void AddWingHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_WING_INFO>(OnWingInfo);
        net.AddHandler<MSGS2C_WING_PROPERTY>(OnWingProperty);
        net.AddHandler<MSGS2C_WING_RESULT>(OnWingResult);
        net.AddHandler<MSGS2C_GOODS_LIST>(OnWingGoods);
    }

    /// <summary>Goods came or went: the open tabs redraw what they count of the bag, and the red dots.</summary>
    void OnWingGoods(MSGS2C_GOODS_LIST msg)
    {
        UIWingSystem.CheckRed();
        UIWingSystem.bRefreshRed = true;
        UIWingMake.bRefreshGoods = true;
        UIWingRefine.wingRefineResult = 1;
        UIWingSystemUpgrade.bRefreshNum = true;
        UIWingSystemJL.bRefreshNum = true;
        UIWingSystemJP.bRefresh = true;
    }

    void OnWingInfo(MSGS2C_WING_INFO msg)
    {
        Main.SetWingInfo(msg);
        RefreshWing();
    }

    static void RefreshWing()
    {
        UIWingSystem.CheckRed();
        UIWingSystem.bRefreshRed = true;
        UIWingSystemUpgrade.bRefresh = true;
        UIWingSystemJP.bRefresh = true;
        UIWingSystemJL.bRefresh = true;
    }

    void OnWingProperty(MSGS2C_WING_PROPERTY msg)
    {
        Goods wing = Main.GetGoods(msg.nWingID);
        if (wing == null)
            return;
        wing.SetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP, msg.nHp);
        wing.SetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE, msg.nRaiseRate);
        UIWingRefine.wingRefineResult = 1;
    }

    void OnWingResult(MSGS2C_WING_RESULT msg)
    {
        if (msg.byType == 1)
        {
            if (UIWingAdvance.OpenAdvance)
                UIWingAdvance.Advanced = true;
            else
                UIWingMake.bRefresh = true;
        }
        else if (msg.byType == 2)
            UIWingRefine.wingRefineResult = 1;
        else
            RefreshWing();
    }
}
