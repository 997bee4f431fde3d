/*
 * Checks the recharge window's VIP and investment tabs, the recharge and spending rank activity,
 * and the daily targets window against scripted server lines. Lines holds the vip scenario's
 * server messages except its main player line. Open logs in with chosen lines, waits for the
 * recharge button and clicks through to one tab. Dispose clears the statics the windows fill, so
 * server data from one test never shows in another.
 */
using System.IO;
using System.Linq;
using Xunit;

public class VipTests : System.IDisposable
{
    /// <summary>The windows keep what the server sent in statics, which outlive each test's program.</summary>
    public void Dispose()
    {
        UIRecARank.rechargeRankMsg = null;
        UIRecARank.costRankMsg = null;
        UIRecARank.myRechareRankR = null;
        UIRecARank.myCostRankRewardM = null;
        UIRecARank.haveRechargeRankRed = UIRecARank.haveCostRankRed = false;
        UIRecActives.HaveRecActive = false;
        UIRechargeSyetem.vipInvestMsg = null;
        UIVipInvest.HaveRedTip = false;
    }

    const string Recharge = "UIRoot/UIRechargeSystem";
    const string Vip = Recharge + "/UIVipSystem";
    const string Invest = Recharge + "/UIVipInvest";
    const string Ranks = "UIRoot/UIRecActives/UIRecARank";

    /// <summary>
    /// The scenario file is read once for the class, five levels up from App.DataPath; only MSGS2C_
    /// lines other than MSGS2C_MAINPLAYER_INFO are kept.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "vip.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();

    static Game Open(string tab, params string[] lines)
    {
        // The first recharge done: the HUD of the next region shows the recharge button in its place.
        Game game = Scenario.Start(lines.Concat(new[] { "MSGS2C_MC_FSTCHARGE_INFO {\"state\":2}", "MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":0}" }).ToArray());
        // When the caller sends an investment message, Open also waits until vipInvestMsg is
        // stored, so the investment tab opens on the server's data; otherwise only the recharge
        // button is awaited.
        game.Until(() => (UIRechargeSyetem.vipInvestMsg != null || !lines.Any(l => l.StartsWith("MSGS2C_MISC_VIPINVEST")))
            && Ui.Active("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_Recharge"));
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_Recharge");
        // The tab name is a child of the recharge window, clicked after the window has been
        // opened.
        Ui.Click(Recharge + "/" + tab);
        return game;
    }

    [Fact]
    public void TheVipPageShowsTheLevelItsProgressTimeAndPrivilegesAndPages()
    {
        using (Game game = Open("Btn_TabVip", Lines))
        {
            Assert.Equal("VIP 2", Ui.Text(Vip + "/HaveVip/LabCurrPage"));
            // 200 of 400 is what sets the slider to 0.5.
            Assert.Equal("200/400", Ui.Text(Vip + "/HaveVip/Slider/Reduced_value"));
            Assert.Equal(0.5f, Ui.Get<UISlider>(Vip + "/HaveVip/Slider").value);
            Assert.Equal("[00ff00]1d 04:21[-]", Ui.Text(Vip + "/HaveVip/LabCountdown"));
            Assert.Equal("title_baron", Ui.Sprite(Vip + "/HaveVip/TitleIcon"));
            // Paging up from VIP 2 shows VIP 1's page and its privileges.
            Ui.Click(Vip + "/HaveVip/btn_PageUp");
            Assert.Equal("VIP 1", Ui.Text(Vip + "/HaveVip/LabCurrPage"));
            Assert.Equal("Free revives 2, daily gifts 5", Ui.Text(Vip + "/HaveVip/VipDes/Item_VipDes_2/Label"));
            // VIP 1 is the first page, so the page-up button is hidden there.
            Assert.False(Ui.Active(Vip + "/HaveVip/btn_PageUp"));
        }
    }

    [Fact]
    public void TheTopVipLevelShowsItsPageAndPagesNoFurther()
    {
        // Only the VIP line is sent, so the page is built from level 4 alone.
        using (Game game = Open("Btn_TabVip", "MSGS2C_VIP_INFO {\"nVipValue\":3000,\"nVipLevel\":4,\"nVipRealLevel\":4,\"nVipTime\":1767400000}"))
        {
            game.Until(() => MyVip.vipLV == 4);
            // The tab is clicked again once level 4 has landed, so the page is drawn from it and
            // not from the state Open saw.
            Ui.Click(Recharge + "/Btn_TabVip");
            Ui.Frames(2);
            Assert.Equal("VIP 4", Ui.Text(Vip + "/HaveVip/LabCurrPage"));
            Assert.Equal("1500/2500", Ui.Text(Vip + "/HaveVip/Slider/Reduced_value"));
            Assert.Equal("title_duke", Ui.Sprite(Vip + "/HaveVip/TitleIcon"));
            // At the top level there is no page below, so page-down is hidden.
            Assert.False(Ui.Active(Vip + "/HaveVip/btn_PageDown"));
        }
    }

    [Fact]
    public void ACardIsBoughtWithGemsAndTooFewGemsIsTold()
    {
        // VIP level 0 makes the tab show the card choice instead of the VIP page.
        using (Game game = Open("Btn_TabVip", "MSGS2C_VIP_INFO {\"nVipValue\":0,\"nVipLevel\":0}"))
        {
            game.Until(() => MyVip.vipLV == 0);
            Ui.Click(Recharge + "/Btn_TabVip");
            Assert.Equal("Month card", Ui.Text(Vip + "/NoVip/Toggles/BtnCard_2/labDes"));
            Assert.Equal("1000", Ui.Text(Vip + "/NoVip/Toggles/BtnCard_3/labNum"));
            int before = game.Received().Count;
            Ui.Click(Vip + "/NoVip/Toggles/BtnCard_2");
            // The month card is not affordable, so no purchase is sent.
            Ui.Click(Vip + "/NoVip/Btn_dredge");
            Assert.Equal(0, game.CountAfter<MSGC2S_VIP_PURCHASE>(before));
            // Either the batch window or a tip counts as the refusal.
            Assert.True(Ui.Active("UIRoot/UIBatch") || Ui.UIManager.CurrentTip != "");
            Ui.Click(Vip + "/NoVip/Toggles/BtnCard_1");
            Ui.Click(Vip + "/NoVip/Btn_dredge");
            // Card 1 is affordable and is sent with nType 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_VIP_PURCHASE>(before).nType);
        }
    }

    [Fact]
    public void TheInvestmentListsItsDaysByStateAndClaimsAndBuys()
    {
        using (Game game = Open("Btn_TabVipInvest", Lines))
        {
            // Today (day 2) first, then the days to come, then the past ones.
            Assert.Equal("Day 2", Ui.Text(Invest + "/PanelReward/item_Reward1/Label_Des"));
            Assert.True(Ui.Active(Invest + "/PanelReward/item_Reward1/btn_Get"));
            Assert.Equal("Day 3", Ui.Text(Invest + "/PanelReward/item_Reward2/Label_Des"));
            Assert.True(Ui.Active(Invest + "/PanelReward/item_Reward2/btn_NoBuy"));
            Assert.Equal("Day 1", Ui.Text(Invest + "/PanelReward/item_Reward4/Label_Des"));
            Assert.True(Ui.Active(Invest + "/PanelReward/item_Reward4/sprIsGet"));
            // Three days are left to claim in the server's investment data.
            Assert.Equal("3 days left to claim", Ui.Text(Invest + "/Lab_LastGetNum"));
            int before = game.Received().Count;
            Ui.Click(Invest + "/PanelReward/item_Reward1/btn_Get");
            // Claiming today's row sends the reward request.
            game.SentAfter<MSGC2S_MISC_REWARDVIPINVEST>(before);
            // The answer lists days 1 and 2 as taken, which turns today's row to claimed.
            game.Server.SendLine("MSGS2C_MISC_VIPINVEST {\"curday\":2,\"buylevel\":30,\"days\":[1,2]}");
            game.Until(() => Ui.Active(Invest + "/PanelReward/item_Reward1/sprIsGet"));

            // curday -1 puts the investment back to not bought, which brings back the buy button.
            game.Server.SendLine("MSGS2C_MISC_VIPINVEST {\"curday\":-1}");
            game.Until(() => Ui.Active(Invest + "/btn_Buy"));
            Ui.Click(Invest + "/btn_Buy");
            // The mark is not taken again, so the buy request only has to follow the earlier
            // claim.
            game.SentAfter<MSGC2S_MISC_BUYVIPINVEST>(before);
        }
    }

    [Fact]
    public void TheRankActivityShowsItsTiersMyClaimTheCountdownAndTheLiveRanking()
    {
        using (Game game = Scenario.Start(Lines))
        {
            // The rank data must be stored before the activity window is opened.
            game.Until(() => UIRecARank.myRechareRankR != null);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_RecActive");
            Assert.Equal("At least 100 gems to rank", Ui.Text(Ranks + "/LabInfo"));
            Assert.Equal("Recharge 12/31 to 1/2, ends in 11:41", Ui.Text(Ranks + "/LabActiveInfo"));
            Assert.Equal("2-5", Ui.Text(Ranks + "/Panel/Item_Recharge2/LabRank"));
            // The first tier's claim button is hidden while the second's is shown.
            Assert.False(Ui.Active(Ranks + "/Panel/Item_Recharge1/Btn_Get"));
            int before = game.Received().Count;
            Ui.Click(Ranks + "/Panel/Item_Recharge2/Btn_Get");
            // rankType 0 is the recharge ranking's claim.
            Assert.Equal(0, game.SentAfter<MSGC2S_MC_RANKACTIVE_REWARD>(before).rankType);

            Ui.Click("UIRoot/UIRecActives/Btn_MyRank");
            // Btn_MyRank asks the server for the live ranking.
            game.SentAfter<MSGC2S_MC_RECHARGERANK_QUESTRANK>(before);
            game.Server.SendLine("MSGS2C_MC_RECHARGERANK_ROLELIST {\"selfGem\":640,\"data\":[{\"rank\":1,\"szName\":\"Borin\",\"nValue\":5000},{\"rank\":2,\"szName\":\"Cyra\",\"nValue\":1200},{\"rank\":3,\"szName\":\"Aria\",\"nValue\":640}]}");
            // The answer's selfGem fills LabMyNum, and its three entries fill rows 1 to 3.
            game.Until(() => Ui.Text(Ranks + "/UIRRankS/LabMyNum") == "640");
            Assert.Equal("Borin", Ui.Text(Ranks + "/UIRRankS/Panel/Item_Rank1/LabName"));
            // Only three entries came, so a fourth row stays inactive.
            Assert.False(Ui.Active(Ranks + "/UIRRankS/Panel/Item_Rank4"));
        }
    }

    [Fact]
    public void WhileBothRankActivitiesRunTheTabsSwitchBetweenThem()
    {
        // A spending rank line is appended so both rank activities are live at once.
        using (Game game = Scenario.Start(Lines.Concat(new[] { "MSGS2C_MC_COSTRANK_INFO {\"nMinValue\":250,\"nStartTime\":1767200000,\"nEndTime\":1767350000,\"nRewardStartTime\":1767350000,\"nRewardEndTime\":1767400000,\"data\":[{\"nMinRank\":1,\"nMaxRank\":3,\"goodsIndex\":[3002],\"goodsNum\":[4]}]}" }).ToArray()))
        {
            // Both messages must be stored before the window opens, or only one tab would have
            // data.
            game.Until(() => UIRecARank.costRankMsg != null && UIRecARank.rechargeRankMsg != null);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_RecActive");
            Assert.Equal("At least 100 gems to rank", Ui.Text(Ranks + "/LabInfo"));
            Ui.Click("UIRoot/UIRecActives/Btn_CostRank");
            // Switching tabs redraws the info line and tiers from the spending rank's data.
            Assert.Equal("At least 250 gems spent to rank", Ui.Text(Ranks + "/LabInfo"));
            Assert.Equal("1-3", Ui.Text(Ranks + "/Panel/Item_Recharge1/LabRank"));
            Ui.Click("UIRoot/UIRecActives/Btn_RechargeRank");
            // Switching back restores the recharge rank's text.
            Assert.Equal("At least 100 gems to rank", Ui.Text(Ranks + "/LabInfo"));
        }
    }

    [Fact]
    public void ADailyTargetsHelpShowsAndTheWindowCloses()
    {
        using (Game game = Scenario.Start())
        {
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            // ObjHelp on row 201 opens the help window with that row's text.
            Ui.Click("UIRoot/UIGameActive/DayActive/Grid/201/ObjHelp");
            Assert.Equal("Daily targets help", Ui.Text("UIRoot/UIHelp/Lab_Content"));
            Ui.Click("UIRoot/UIGameActive/Btn_CloseActive");
            // The close button hides the whole activity window.
            Assert.False(Ui.Active("UIRoot/UIGameActive"));
        }
    }

    [Fact]
    public void TheDailyTargetsListTheActivitiesWithProgressAndGoOrAskBeforeHelping()
    {
        // Wolf hunt and help run each count one run done.
        using (Game game = Scenario.Start("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"wolfhunt\",\"nValue\":1},{\"szName\":\"helprun\",\"nValue\":1}]}"))
        {
            // The int data must have arrived before the window is opened.
            game.Until(() => Ui.Main.GetIntData("helprun") == 1);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            const string Grid = "UIRoot/UIGameActive/DayActive/Grid/";
            // Open ones first (by id), then the one closed at this hour, then the one above the level.
            Assert.Equal("Wolf hunt", Ui.Text(Grid + "201/Lab_Name"));
            // Progress of 1 of 3 is shown in green.
            Assert.Equal("[00ff00]1/3[-]", Ui.Text(Grid + "201/Lab_Num"));
            Assert.True(Ui.Active(Grid + "201/btn_GetReward"));
            // Row 204 offers help instead of a go button, with its help value shown.
            Assert.True(Ui.Active(Grid + "204/btn_HelpFight"));
            Assert.Equal("Help value 500", Ui.Text(Grid + "204/Lab_HFV"));
            // Row 202 is closed at this hour, so its button only shows a tip.
            Ui.Click(Grid + "202/btn_GetReward");
            Assert.Equal("Not open now", Ui.UIManager.CurrentTip);
            // Row 203 needs level 50, so it is locked with that level shown.
            Assert.True(Ui.Active(Grid + "203/SprLock"));
            Assert.Equal("Unlocks at Lv.50", Ui.Text(Grid + "203/SprLock/Lab"));

            // Helping first asks for confirmation in a message box.
            Ui.Click(Grid + "204/btn_HelpFight");
            Assert.True(Ui.Active("UIRoot/UIMessageTip"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // Confirming opens UIAchievement and closes the activity window.
            game.Until(() => Ui.Active("UIRoot/UIAchievement"));
            Assert.False(Ui.Active("UIRoot/UIGameActive"));

            // A way names its window's tab: the trial opens the transformation window on its talents.
            Ui.Frames(1);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            Ui.Click(Grid + "205/btn_GetReward");
            Assert.True(Ui.Active("UIRoot/UIHuaShen/UIHuaShenTF"));
            Assert.False(Ui.Active("UIRoot/UIHuaShen/UIHuaShenFB"));
            // Closing the window the way opened returns to the activity window.
            Ui.Click("UIRoot/UIHuaShen/Btn_Close");
            Assert.False(Ui.Active("UIRoot/UIHuaShen"));
            // The row's name can be read again, so the activity window is back.
            Assert.Equal("Transformation trial", Ui.Text(Grid + "205/Lab_Name"));
        }
    }

    [Fact]
    public void TheCodesOwnActivitiesShowVitalityAndCooldownAndEnterTheGuildHallMatchOrEscort()
    {
        // This scenario's main player line is kept, since the test needs level 170 from it.
        string[] lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "dayactive.txt"))
            .Where(l => l.StartsWith("MSGS2C_")).ToArray();
        using (Game game = Scenario.Start(lines))
        {
            // The level and day active state 1 for id 2 must both be in place before the window
            // opens.
            game.Until(() => Ui.Main.byLevel == 170 && UnitySingleton<DataManager>.Instance.GetMyDayActiveInfo(2).state == 1);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            const string Grid = "UIRoot/UIGameActive/DayActive/Grid/";
            Assert.Equal("[00ff00]2/4[-]", Ui.Text(Grid + "101/Lab_Num"));
            // Row 101 shows vitality as 20 of 30 beside its run count.
            Assert.Equal("20/30", Ui.Text(Grid + "101/Lab_HYD"));
            // Row 104 is on cooldown, shown as a countdown under ten minutes.
            Assert.StartsWith("Ready in 00:0", Ui.Text(Grid + "104/Lab_CDT"));
            Assert.True(Ui.Active(Grid + "104/Lab_VitalityS"));
            Assert.True(Ui.Active(Grid + "105/btn_GetReward"));
            int before = game.Received().Count;
            Ui.Click(Grid + "101/btn_GetReward");
            // Row 101's go asks for confirmation first; OK enters the guild region.
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            game.SentAfter<MSGC2S_FAMILY_ENTERREGION>(before);
            Ui.Click(Grid + "103/btn_GetReward");
            // Row 103 creates a match with index 403.
            Assert.Equal(403, game.SentAfter<MSGC2S_CREATEMATCH>(before).index);
            Ui.Click(Grid + "104/btn_GetReward");
            // Row 104 opens UIFKSY and closes the activity window.
            Assert.True(Ui.Active("UIRoot/UIFKSY"));
            Assert.False(Ui.Active("UIRoot/UIGameActive"));
        }
    }
}
