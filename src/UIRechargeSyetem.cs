using UnityEngine;

/// <summary>
/// The recharge window: its pages are the recharge list, the VIP page (UIVipSystem), the cumulative
/// recharge and the VIP investment (UIVipInvest); it opens on wantOpenUI. It keeps the player's VIP
/// investment and takes the VIP messages.
/// </summary>
public class UIRechargeSyetem : UIWindow
{
    public static UIRecSyetem_Type wantOpenUI = UIRecSyetem_Type.RECHARGE;
    public static bool HaveRedTip = false;
    public static MSGS2C_MISC_VIPINVEST vipInvestMsg = null;

    UIVipSystem vipSystem;
    UIVipInvest vipInvest;
    UIRecSyetem_Type curType;

    public static void AddHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_VIP_INFO>(OnVipInfo);
        net.AddHandler<MSGS2C_VIP_WEEKREWARD>(msg =>
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetIntData("viprewardweek", 1);
            UIVipSystem.bGetReward = true;
        });
        net.AddHandler<MSGS2C_MISC_VIPINVEST>(OnVipInvest);
        net.AddHandler<MSGS2C_MC_FSTCHARGE_INFO>(msg =>
        {
            UIFirstRecharge.State = msg.state;
            UITopRight_Btn.up_red_tip = true;
            // The HUD shows the recharge button that the new state calls for (first, cumulative or plain).
            UITopRight_Btn hud = UnitySingleton<UIManager>.Instance.GetUI<UITopRight_Btn>(UI_ID_NAME.UITopRight_Btn);
            if (hud != null)
                hud.SetChargeBtnState();
        });
    }

    static void OnVipInfo(MSGS2C_VIP_INFO msg)
    {
        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        main.m_Vip = msg.nVipValue;
        main.vipLevel = msg.nVipLevel;
        main.vipRealLevel = msg.nVipRealLevel;
        main.m_VipTime = msg.nVipTime;
        UIVipSystem.bRefreshUI = true;
    }

    static void OnVipInvest(MSGS2C_MISC_VIPINVEST msg)
    {
        msg.getDay.AddRange(msg.days ?? new int[0]);
        // A first message (or a purchase) lays the page out anew; a claim only refreshes its rows.
        bool bought = vipInvestMsg != null && vipInvestMsg.curday == msg.curday;
        vipInvestMsg = msg;
        if (bought)
            UIVipInvest.bRefreshItem = true;
        else
            UIVipInvest.bRefreshUI = true;
        UIVipInvest.CheckRed();
    }

    public override void InitUI()
    {
        base.InitUI();
        vipSystem = transform.FindChild("UIVipSystem").GetComponent<UIVipSystem>();
        vipInvest = transform.FindChild("UIVipInvest").GetComponent<UIVipInvest>();
    }

    public override void Show()
    {
        base.Show();
        ShowPage(wantOpenUI);
    }

    void ShowPage(UIRecSyetem_Type type)
    {
        curType = type;
        transform.FindChild("Recharge").gameObject.SetActive(type == UIRecSyetem_Type.RECHARGE || type == UIRecSyetem_Type.CumulativeRecharge);
        if (type == UIRecSyetem_Type.VIP)
            vipSystem.NewShow();
        else
            vipSystem.NewHide();
        if (type == UIRecSyetem_Type.VIPINVEST && vipInvestMsg != null)
            vipInvest.Show();
        else
            vipInvest.Hide();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_TabRecharge": ShowPage(UIRecSyetem_Type.RECHARGE); break;
            case "Btn_TabVip": ShowPage(UIRecSyetem_Type.VIP); break;
            case "Btn_TabVipInvest": ShowPage(UIRecSyetem_Type.VIPINVEST); break;
            case "Btn_CloseRecharge": Close(); break;
        }
    }
}
