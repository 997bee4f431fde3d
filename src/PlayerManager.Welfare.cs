/*
 * Registers the welfare and gift handlers on a NetManager. Most handlers store their message in a
 * screen's static field and set that screen's refresh flag. Handlers for messages that change what
 * can be claimed also call WelfareRedTips, which checks the welfare tips again and flags the tab
 * markers and the HUD. The level and power reward answers edit the entries of the last stored
 * query in place rather than waiting for a new query.
 */
using System.Collections.Generic;

/// <summary>
/// The welfare window's data from the server (the level and power rewards, the timing rewards, the
/// prayers, the closed-test rebate, the invites and their rebates) and the gifts' (new-player gift,
/// opening gift), kept in the screens' statics, whose flags make the open screens redraw and the red
/// tips follow; the evaluation request opens its page.
/// </summary>
public partial class PlayerManager
{
    public void AddWelfareHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MC_LEVEL_QUERY>(OnLevelWelfare);
        net.AddHandler<MSGS2C_MC_LEVEL_REWARD>(OnLevelWelfareReward);
        net.AddHandler<MSGS2C_MC_FIGHTPWR_QUERY>(OnPowerWelfare);
        net.AddHandler<MSGS2C_MC_FIGHTPWR_REWARD>(OnPowerWelfareReward);
        net.AddHandler<MSGS2C_MC_REFRESH_GETACTIVITY>(msg =>
        {
            UITimingWelfare.msg = msg;
            UITimingWelfare.IsRefreshUI = true;
            WelfareRedTips();
        });
        net.AddHandler<MSGS2C_MISC_WELPRAY>(msg =>
        {
            // nType 0 becomes 1, nType 1 becomes 2, and so on, so any type of 0 or more leaves a
            // nonzero value.
            UIPrayWelfare.showEffect = msg.nType + 1;
            UIPrayWelfare.refreshUI = true;
        });
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(msg =>
        {
            // The message's contents aren't read; any such message just makes both screens and the
            // tips refresh.
            UIPrayWelfare.refreshUI = true;
            UITimingWelfare.IsRefreshUI = true;
            WelfareRedTips();
        });
        net.AddHandler<MSGS2C_NEICEFANLI_CONDITION>(msg =>
        {
            UINCRebate.msg = msg;
            UINCRebate.bSend = true;
            WelfareRedTips();
        });
        net.AddHandler<MSGS2C_NEICEFANLI_RECEIVE>(msg =>
        {
            // The stored condition is set to state 3 at once, so the tip check below sees the
            // change without a new condition message; before any condition arrives there is
            // nothing to set, but bGet is still raised.
            if (UINCRebate.msg != null)
                UINCRebate.msg.nState = 3;
            UINCRebate.bGet = true;
            WelfareRedTips();
        });
        net.AddHandler<MSGS2C_MISC_FIRSTREWARDINFO>(msg =>
        {
            UINewPlayerGift.MsgNPlayerGiftInfo = msg;
            UIManager.TimeForNPG = msg.time;
            UITopRight_Btn.bHaveNPGift = true;
            UnitySingleton<UIManager>.Instance.SetNewPlayerGift();
            UINewPlayerGift.bFlash = true;
        });
        // The message body is ignored; it only opens UIFBDianZan.
        net.AddHandler<MSGS2C_MISC_EVALUATE>(msg => UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFBDianZan));
        net.AddHandler<MSGS2C_MISC_NEWAREAGIFT_INFO>(msg =>
        {
            UIBeginGift.msgBeginGift = msg;
            UIBeginGift.CheckHaveReword();
            UIBeginGift.CheckHaveActive();
            UIBeginGift.bRefreshUI = true;
            UITopRight_Btn.up_red_tip = true;
            UITopRight_Btn top = UI.GetUI<UITopRight_Btn>(UI_ID_NAME.UITopRight_Btn);
            // The button is updated directly only while its object is active; up_red_tip is raised
            // either way.
            if (top != null && top.gameObject.activeSelf)
                top.UpdateBeginActiveObj();
        });
        net.AddHandler<MSGS2C_INVITECODE_INFO>(msg =>
        {
            // Each invite answer goes into its own static, and all three share one refresh flag.
            UINewInviteF.infoMsg = msg;
            UINewInviteF.IsRefreshUI = true;
        });
        net.AddHandler<MSGS2C_INVITECODE_BINDRESULT>(msg =>
        {
            UINewInviteF.rMsg = msg;
            UINewInviteF.IsRefreshUI = true;
        });
        net.AddHandler<MSGS2C_INVITECODE_ADDPLAYER>(msg =>
        {
            UINewInviteF.aMsg = msg;
            UINewInviteF.IsRefreshUI = true;
        });
        net.AddHandler<MSGS2C_INVITECODE_REWARDLIST>(msg =>
        {
            UIFriendRebate.myMsg = msg;
            UIFriendRebate.showList.Clear();
            // The rebate list is replaced whole; null data empties it.
            UIFriendRebate.showList.AddRange(msg.data ?? new MyFriendsRebateInfo[0]);
            // The rebates count for the invite tab's marker and so for the HUD's welfare dot.
            WelfareRedTips();
        });
        net.AddHandler<MSGS2C_INVITECODE_ADDREWARD>(msg =>
        {
            UIFriendRebate.addMsg = msg;
            UIFriendRebate.IsRefreshList = true;
            UITopRight_Btn.up_red_tip = true;
        });
        net.AddHandler<MSGS2C_INVITECODE_GETREWARDRESULT>(msg =>
        {
            UIFriendRebate.rMsg = msg;
            UIFriendRebate.IsRefreshUI = true;
            // The claimed rebate (state 1, as UIFriendRebate marks it) no longer counts for the red dots.
            MyFriendsRebateInfo got = UIFriendRebate.showList.Find(r => r.seqid == msg.seqid);
            // A seqid not in the list changes nothing, but the tips are still checked again.
            if (got != null)
                got.state = 1;
            WelfareRedTips();
        });
    }

    /// <summary>The welfare flags again, then its tab markers and the HUD's red tips.</summary>
    static void WelfareRedTips()
    {
        UIWelfare.CheckHaveTip();
        UIWelfare.ReSetRedTipShow = true;
        UITopRight_Btn.up_red_tip = true;
    }

    void OnLevelWelfare(MSGS2C_MC_LEVEL_QUERY msg)
    {
        // Copies the received list into the message's showList, which the reward handler later
        // edits in place; a null list adds nothing.
        msg.showList.AddRange(msg.list ?? new LevelWelfareReward[0]);
        UILevelWelfare.LevelWelfareMsg = msg;
        UILevelWelfare.bGetWelfareMsg = true;
        WelfareRedTips();
    }

    void OnLevelWelfareReward(MSGS2C_MC_LEVEL_REWARD msg)
    {
        // Every entry with the claimed level takes the new state and limit. Before any query has
        // arrived, only rewardGetLevel is set.
        if (UILevelWelfare.LevelWelfareMsg != null)
            foreach (LevelWelfareReward r in UILevelWelfare.LevelWelfareMsg.showList)
                if (r.nLevel == msg.nLevel)
                {
                    r.nState = msg.nState;
                    r.nAmountLimit = msg.nAmountLimit;
                }
        UILevelWelfare.rewardGetLevel = msg.nLevel;
        WelfareRedTips();
    }

    void OnPowerWelfare(MSGS2C_MC_FIGHTPWR_QUERY msg)
    {
        msg.showList.AddRange(msg.list ?? new PowerWelfareReward[0]);
        UIPowerWelfare.PowerWelfareMsg = msg;
        UIPowerWelfare.bGetWelfareMsg = true;
        WelfareRedTips();
    }

    void OnPowerWelfareReward(MSGS2C_MC_FIGHTPWR_REWARD msg)
    {
        // Works like the level rewards, but entries are matched on the power value.
        if (UIPowerWelfare.PowerWelfareMsg != null)
            foreach (PowerWelfareReward r in UIPowerWelfare.PowerWelfareMsg.showList)
                if (r.nFightpwr == msg.fightpwr)
                {
                    r.nState = msg.nState;
                    r.nAmountLimit = msg.nAmountLimit;
                }
        UIPowerWelfare.rewardGetPower = msg.fightpwr;
        WelfareRedTips();
    }
}
