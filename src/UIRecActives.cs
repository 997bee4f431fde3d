/*
 * Receives the rank activity messages into statics that the UIRecARank page and UIRARank read, and
 * shows that one page for either the recharge or the spending rank. The info handlers copy each
 * message's data into its showList, mark that an activity exists, and flag the top-right button
 * for a refresh. The self-rank handlers set the reward red dots and ask the page to redraw its
 * rewards.
 */
using UnityEngine;

/// <summary>
/// The rank activities window: a recharge rank and a spending rank page (UIRecARank), shown one at
/// a time. It takes the rank activity messages into UIRecARank's and UIRARank's statics.
/// </summary>
public class UIRecActives : UIWindow
{
    public static bool HaveRecActive = false;
    public static bool HaveRedTip = false;

    UIRecARank page;

    public static void AddHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MC_RECHARGERANK_ROLELIST>(msg => UIRARank.rechargeRank = msg);
        net.AddHandler<MSGS2C_MC_COSTRANK_ROLELIST>(msg => UIRARank.costRank = msg);
        net.AddHandler<MSGS2C_MC_RECHARGERANK_INFO>(msg =>
        {
            // A null data array adds nothing; the entries are appended to the message's own
            // showList.
            msg.showList.AddRange(msg.data ?? new MyRecRankActiveInfo[0]);
            UIRecARank.rechargeRankMsg = msg;
            HaveRecActive = true;
            UITopRight_Btn.refreshRecActiveShow = true;
        });
        net.AddHandler<MSGS2C_MC_COSTRANK_INFO>(msg =>
        {
            msg.showList.AddRange(msg.data ?? new MyRecRankActiveInfo[0]);
            UIRecARank.costRankMsg = msg;
            HaveRecActive = true;
            UITopRight_Btn.refreshRecActiveShow = true;
        });
        net.AddHandler<MSGS2C_MC_RECHARGERANK_SELFRANK>(msg =>
        {
            UIRecARank.myRechareRankR = msg;
            // The red dot shows only when rewardstate is 1.
            UIRecARank.haveRechargeRankRed = msg.rewardstate == 1;
            UIRecARank.bRefreshReward = true;
        });
        net.AddHandler<MSGS2C_MC_COSTRANK_SELFRANK>(msg =>
        {
            UIRecARank.myCostRankRewardM = msg;
            UIRecARank.haveCostRankRed = msg.rewardstate == 1;
            // Both self-rank messages share one redraw flag.
            UIRecARank.bRefreshReward = true;
        });
    }

    public override void InitUI()
    {
        base.InitUI();
        page = transform.FindChild("UIRecARank").GetComponent<UIRecARank>();
    }

    public override void Show()
    {
        base.Show();
        // The recharge page opens first when its info has come; otherwise the spending page opens.
        ShowPage(UIRecARank.rechargeRankMsg != null ? UIRecAcitve_Type.RechargeRankA : UIRecAcitve_Type.CostRankActive);
    }

    /// <summary>A page shows only once its activity's message has come.</summary>
    void ShowPage(UIRecAcitve_Type type)
    {
        // The cast to object lets the two message types share one null test, which picks the
        // message that matches the type.
        if ((type == UIRecAcitve_Type.RechargeRankA ? (object)UIRecARank.rechargeRankMsg : UIRecARank.costRankMsg) == null)
        {
            page.Hide();
            return;
        }
        page.Show(type);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_RechargeRank": ShowPage(UIRecAcitve_Type.RechargeRankA); break;
            case "Btn_CostRank": ShowPage(UIRecAcitve_Type.CostRankActive); break;
            case "Btn_MyRank": page.ShowMyRank(); break;
            case "Btn_RankHelp": page.ShowHelp(); break;
            case "Btn_CloseActives": Close(); break;
        }
    }
}

public enum UIRecAcitve_Type
{
    RechargeRankA = 1,
    CostRankActive = 2,
}
