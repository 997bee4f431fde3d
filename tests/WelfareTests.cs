/*
 * Tests the welfare window and its tabs, the new player and opening gifts, the rebates and
 * invites, the evaluation page and the web activity, driven by the welfare scenario's server
 * lines. Start logs in with those lines plus any extra ones, then waits until the friend rebate
 * list has arrived and NewAreaStatis is 2. OpenWelfare then clicks the HUD button, optionally a
 * tab, and leaves two frames for layout. The constructor and Dispose both reset the statics the
 * screens fill, so data left by an earlier test or class is cleared before each test and after it.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The welfare window and its tabs, the gifts, the rebates and invites, the evaluation page and the web activity.</summary>
public class WelfareTests : IDisposable
{
    /// <summary>
    /// Root of the welfare window; the other paths are built from it.
    /// </summary>
    const string W = "UIRoot/UIWelfare";
    /// <summary>
    /// Level and power rows are named with a number appended to these paths, starting at 1.
    /// </summary>
    const string Level = W + "/UILevelWelfare/PanelReward/item_LevelReward";
    const string Power = W + "/UIPowerWelfare/PanelReward/item_PowerReward";
    const string Pray = W + "/UIWelfarePray";
    const string Invite = W + "/UIInviteFriend";

    /// <summary>host/scenarios/welfare.txt: Monday 20:00, level 32, power 12345, 30 gems, one paid gold prayer made.</summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "welfare.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>
    /// Running Dispose here also clears statics left by any test that ran before this class.
    /// </summary>
    public WelfareTests()
    {
        Dispose();
    }

    /// <summary>The screens keep the server's data in statics: none of it is carried to the next test.</summary>
    public void Dispose()
    {
        UILevelWelfare.LevelWelfareMsg = null;
        UIPowerWelfare.PowerWelfareMsg = null;
        UITimingWelfare.msg = null;
        UINCRebate.msg = null;
        UIFriendRebate.myMsg = null;
        // The list is emptied before CheckRedTip, so the marker is recomputed from no rebates.
        UIFriendRebate.showList.Clear();
        UIFriendRebate.CheckRedTip();
        UINewPlayerGift.MsgNPlayerGiftInfo = null;
        UITopRight_Btn.bHaveNPGift = false;
        // The new player gift timer is reset to zero.
        UIManager.TimeForNPG = 0f;
        UIBeginGift.ClearData();
        UIBeginGift.bHaveActive = false;
        // CheckHaveTip recomputes the window's marker from the statics cleared above, so it has to
        // come last.
        UIWelfare.CheckHaveTip();
    }

    static Game Start(params string[] more)
    {
        // Extra lines are appended after the scenario's own, so they are handled later and win
        // over them.
        Game game = Scenario.Start(Lines.Concat(more).ToArray());
        // Waiting on both conditions means the rebate list and the opening gift data have been
        // handled before the test acts.
        game.Until(() => UIFriendRebate.myMsg != null && Ui.Main.GetIntData("NewAreaStatis") == 2);
        return game;
    }

    static Game OpenWelfare(string tab, params string[] more)
    {
        Game game = Start(more);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Welfare");
        // With no tab given, the window keeps the tab it chose itself on opening.
        if (tab != null)
            Ui.Click(W + "/Toggles/" + tab);
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void TheWindowOpensOnTheFirstUsableTabShowsOneViewAtATimeAndItsMarkers()
    {
        using (Game game = OpenWelfare(null))
        {
            // The player came before entering: the HUD laid its buttons out for level 32.
            Assert.True(Ui.Active("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Welfare"));
            // Sign-in is locked (level 200) and no online reward came: the level rewards open.
            Assert.True(Ui.Active(W + "/UILevelWelfare"));
            // Starting at 0 searches all traffic, so the level query sent on opening is found.
            game.SentAfter<MSGC2S_MC_LEVEL_QUERY>(0);
            // Tabs that do not apply here are hidden.
            Assert.False(Ui.Active(W + "/Toggles/Toggle_28T"));
            Assert.False(Ui.Active(W + "/Toggles/Toggle_LineR"));
            Assert.True(Ui.Active(W + "/Toggles/Toggle_MondayWel"));
            // The level tab's y of -90 checks where the visible tabs are laid out.
            Assert.Equal(-90f, Ui.Find(W + "/Toggles/Toggle_LevelR").transform.localPosition.y);
            // Level 30 and power 10000 are reached, the Monday reward is open, the evening one taken.
            Assert.True(Ui.Active(W + "/Toggles/Toggle_LevelR/sprRedTip"));
            Assert.True(Ui.Active(W + "/Toggles/Toggle_PowerR/sprRedTip"));
            Assert.True(Ui.Active(W + "/Toggles/Toggle_MondayWel/sprRedTip"));
            Assert.False(Ui.Active(W + "/Toggles/Toggle_NightWel/sprRedTip"));
            // The HUD welfare button's dot is lit as well.
            Assert.True(Ui.Find("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Welfare/Icon_red").activeSelf);

            Ui.Click(W + "/Toggles/Toggle_PowerR");
            Assert.True(Ui.Active(W + "/UIPowerWelfare"));
            // Only one view is active at a time, so the level view goes when the power view opens.
            Assert.False(Ui.Active(W + "/UILevelWelfare"));
            // The check mark moves to the tab shown.
            Assert.NotNull(Ui.TryFind(W + "/Toggles/Toggle_PowerR/sprCheck"));
        }
    }

    [Fact]
    public void TheRebatesMarkerShowsOnceTheServerPaysIt()
    {
        using (Game game = OpenWelfare(null))
        {
            // The rebate pays its gems once the server says so, then the marker goes.
            game.Server.SendLine("MSGS2C_NEICEFANLI_CONDITION {\"nGem\":500,\"nState\":2}");
            // HaveRedTip is static, so the marker can be waited on without reading the window.
            game.Until(() => UINCRebate.HaveRedTip);
            Ui.Frames(2);
            Assert.True(Ui.Active(W + "/Toggles/Toggle_NCRebate/sprRedTip"));
        }
    }

    [Fact]
    public void LevelRewardsShowTheirStateAndAReachedOneIsClaimed()
    {
        using (Game game = OpenWelfare(null))
        {
            Assert.Equal("Level 20", Ui.Text(Level + "1/Label_Lv"));
            // Level 20 is claimed: its row shows the claimed mark and no button.
            Assert.True(Ui.Active(Level + "1/sprIsGet"));
            Assert.False(Ui.Active(Level + "1/btn_Get"));
            // Level 30 is reached but not claimed, so its button says Claim.
            Assert.Equal("Claim", Ui.Text(Level + "2/btn_Get/Lab"));
            Assert.Equal("Icon_ore", Ui.Sprite(Level + "2/PanelGoods/Item_Goods2/SprIcon"));
            // The next level is not reached, and its row shows the 5 left to claim.
            Assert.Equal("Not reached", Ui.Text(Level + "3/btn_Get/Lab"));
            Assert.Equal("Left: 5", Ui.Text(Level + "3/Label_LimitNum"));
            // Only three level rewards exist, so no fourth row is active.
            Assert.False(Ui.Active(Level + "4"));

            int before = game.Received().Count;
            // GetTheReward is called directly on the row's component rather than through its
            // button.
            Ui.Call(Level + "2", "GetTheReward");
            Assert.Equal(30, game.SentAfter<MSGC2S_MC_LEVEL_REWARD>(before).nLevel);
            // nState 2 marks level 30 as claimed; the row changes only once this answer comes.
            game.Server.SendLine("MSGS2C_MC_LEVEL_REWARD {\"nLevel\":30,\"nState\":2,\"nAmountLimit\":-1}");
            game.Until(() => Ui.Active(Level + "2/sprIsGet"));
            Assert.False(Ui.Active(Level + "2/btn_Get"));
            // With level 30 taken no level reward is left to claim, so the marker clears.
            Assert.False(UILevelWelfare.HaveRedTip);
        }
    }

    [Fact]
    public void ARewardNotYetReachedIsToldAndNotAsked()
    {
        using (Game game = OpenWelfare(null))
        {
            int before = game.Received().Count;
            // Level 3's row is not reached, so only a tip is shown.
            Ui.Call(Level + "3", "GetTheReward");
            Assert.Equal("This reward is not reached yet", Ui.UIManager.CurrentTip);
            Ui.Click(W + "/Toggles/Toggle_PowerR");
            // Power row 2 needs 20000 and the player has 12345, so it is refused the same way.
            Ui.Call(Power + "2", "GetTheReward");
            Assert.Equal("This reward is not reached yet", Ui.UIManager.CurrentTip);
            // Neither kind of reward request was sent for the refused rows.
            Assert.Equal(0, game.CountAfter<MSGC2S_MC_LEVEL_REWARD>(before) + game.CountAfter<MSGC2S_MC_FIGHTPWR_REWARD>(before));

            // In the answer event a reached reward is not claimed: the tip says so and nothing is sent.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":5,\"nMapResID\":1,\"usage\":13}");
            // The scene type must change before the claim, or the check would not apply yet.
            game.Until(() => SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER);
            // Power row 1 is reached, yet it is refused here because of the region.
            Ui.Call(Power + "1", "GetTheReward");
            Assert.Equal("Rewards cannot be claimed here", Ui.UIManager.CurrentTip);
            Ui.Click(W + "/Toggles/Toggle_LevelR");
            Ui.Call(Level + "2", "GetTheReward");
            Assert.Equal("Rewards cannot be claimed here", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MC_LEVEL_REWARD>(before) + game.CountAfter<MSGC2S_MC_FIGHTPWR_REWARD>(before));
        }
    }

    [Fact]
    public void PowerRewardsCompareThePlayersPowerAndAReachedOneIsClaimed()
    {
        using (Game game = OpenWelfare("Toggle_PowerR"))
        {
            Assert.Equal("Power 10000", Ui.Text(Power + "1/Label_Lv"));
            // 12345 of 10000 is reached, so row 1's button gets the button_24 sprite; 12345 of
            // 20000 is not, so row 2 gets button_26.
            Assert.Equal("(12345/10000)", Ui.Text(Power + "1/Label_LimitNum"));
            Assert.Equal("button_24", Ui.Sprite(Power + "1/btn_Get/Background"));
            Assert.Equal("(12345/20000)", Ui.Text(Power + "2/Label_LimitNum"));
            Assert.Equal("button_26", Ui.Sprite(Power + "2/btn_Get/Background"));
            int before = game.Received().Count;
            Ui.Call(Power + "1", "GetTheReward");
            // The claim sends the row's power threshold, not the player's power.
            Assert.Equal(10000, game.SentAfter<MSGC2S_MC_FIGHTPWR_REWARD>(before).fightpwr);
        }
    }

    [Fact]
    public void PrayingForGoldIsFreeOnceItsTimeHasPassedAndCostsGemsOtherwise()
    {
        using (Game game = OpenWelfare("Toggle_DayPray"))
        {
            // The free prayer comes back in an hour: the second prayer costs 20 gems for 8000 gold.
            Assert.True(Ui.Active(Pray + "/ItemMoneyPray/ObjCost"));
            // The 20 gems are shown in the cost panel with the 8000 gold beside them.
            Assert.Equal("20", Ui.Text(Pray + "/ItemMoneyPray/ObjCost/LabCost"));
            Assert.Equal("8000 gold", Ui.Text(Pray + "/ItemMoneyPray/LabGoldNum"));
            // 1/3 counts the one paid gold prayer made out of three.
            Assert.Equal("1/3", Ui.Text(Pray + "/ItemMoneyPray/ObjCost/LabNum"));
            Assert.Equal("Free in 01:00:00", Ui.Text(Pray + "/ItemMoneyPray/LabFreeTime"));
            Assert.Equal("20000 experience", Ui.Text(Pray + "/ItemExpPray/LabExpNum"));
            int before = game.Received().Count;
            Ui.Call(Pray, "TrySendGoldPray");
            // nType 0 is the gold prayer and 1 the experience prayer.
            Assert.Equal(0, game.SentAfter<MSGC2S_MISC_WELPRAY>(before).nType);
            before = game.Received().Count;
            Ui.Call(Pray, "TrySendExpPray");
            Assert.Equal(1, game.SentAfter<MSGC2S_MISC_WELPRAY>(before).nType);

            // Its time passed: free, with the red tip.
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"WPrayGF\",\"nValue\":1767643000}]}");
            game.Until(() => Ui.Active(Pray + "/ItemMoneyPray/LabFree"));
            // With the prayer free the cost panel is hidden.
            Assert.False(Ui.Active(Pray + "/ItemMoneyPray/ObjCost"));
            Assert.True(Ui.Active(Pray + "/ItemMoneyPray/Btn_PryThis/Red"));
            // The static bRed agrees with the button's red tip.
            Assert.True(UIPrayWelfare.bRed);
        }
    }

    [Fact]
    public void TooFewGemsOrNoPrayersLeftIsTold()
    {
        // Only 10 gems, below the 20-gem cost, and WPrayE at 2 uses up both experience prayers.
        using (Game game = OpenWelfare("Toggle_DayPray",
            "MSGS2C_MAINPLAYER_INFO {\"dwID\":7,\"szName\":\"Aria\",\"byLevel\":32,\"Gem\":10,\"serverTime\":1767643200000}",
            "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"WPrayE\",\"nValue\":2}]}"))
        {
            // Both lines must have been handled before the clicks, so the test waits on the gem
            // count and the 2/2 label.
            game.Until(() => GameCurrency.Gem == 10 && Ui.Text(Pray + "/ItemExpPray/ObjCost/LabNum") == "2/2");
            int before = game.Received().Count;
            Ui.Call(Pray, "TrySendGoldPray");
            // The gold prayer is refused on gems.
            Assert.Equal("[d200ff]Gem[-] is not enough", Ui.UIManager.CurrentTip);
            Ui.Call(Pray, "TrySendExpPray");
            // The experience prayer is refused on count, shown by its own tip.
            Assert.Equal("No prayers left today", Ui.UIManager.CurrentTip);
            // Neither refusal sent a prayer request.
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_WELPRAY>(before));
        }
    }

    [Fact]
    public void TimingRewardsShowTheirGoodsClaimOnceAndTellWhenTaken()
    {
        using (Game game = OpenWelfare("Toggle_MondayWel"))
        {
            // The Monday view shows its name and two goods; a third goods row stays inactive.
            Assert.Equal("Monday welfare", Ui.Text(W + "/UITimingWelfare/Lab_Name"));
            Assert.Equal("Icon_ore", Ui.Sprite(W + "/UITimingWelfare/objAllGoods/Item_Wel2/SprIcon"));
            Assert.False(Ui.Active(W + "/UITimingWelfare/objAllGoods/Item_Wel3"));
            int before = game.Received().Count;
            Ui.Call(W + "/UITimingWelfare", "_SendMsg");
            // The Monday reward is sent with type 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_MC_GETACTIVITY>(before).type);

            Ui.Click(W + "/Toggles/Toggle_NightWel");
            // The evening reward is already taken, so its button reads Claimed.
            Assert.Equal("Claimed", Ui.Text(W + "/UITimingWelfare/Btn_OK/Lab"));
            before = game.Received().Count;
            Ui.Call(W + "/UITimingWelfare", "_SendMsg");
            // Claiming it again only shows a tip and sends nothing.
            Assert.Equal("Already claimed", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MC_GETACTIVITY>(before));
        }
    }

    [Fact]
    public void TheClosedTestRebateIsAskedForConfirmedAndClaimed()
    {
        using (Game game = OpenWelfare("Toggle_NCRebate"))
        {
            // Opening the tab queried the rebate's condition.
            game.SentAfter<MSGC2S_NEICEFANLI_CONDITION>(0);
            Ui.Click(W + "/UINCRebate/Btn_GetNCRebate");
            // No condition has come from the server yet, so the claim only shows a tip.
            Assert.Equal("No rebate to claim", Ui.UIManager.CurrentTip);

            // The server now reports 500 gems with nState 2, which lets the rebate be claimed.
            game.Server.SendLine("MSGS2C_NEICEFANLI_CONDITION {\"nGem\":500,\"nState\":2}");
            game.Until(() => UINCRebate.msg != null);
            Ui.Click(W + "/UINCRebate/Btn_GetNCRebate");
            // The confirmation text carries the gem amount from the condition message.
            Assert.Equal("Claim the rebate of 500 gems?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // Only OK sends the receive request.
            game.SentAfter<MSGC2S_NEICEFANLI_RECEIVE>(before);
            // An empty receive answer is enough to mark the rebate claimed.
            game.Server.SendLine("MSGS2C_NEICEFANLI_RECEIVE {}");
            game.Until(() => Ui.Text(W + "/UINCRebate/Btn_GetNCRebate/Lab") == "Claimed");
        }
    }

    [Fact]
    public void BelowLevel30TheRebateIsTold()
    {
        // The extra main player line sets level 20, below the rebate's level 30.
        using (Game game = OpenWelfare("Toggle_NCRebate", "MSGS2C_MAINPLAYER_INFO {\"dwID\":7,\"szName\":\"Aria\",\"byLevel\":20,\"Gem\":30,\"serverTime\":1767643200000}"))
        {
            // The level must be 20 before the click, or the old level would pass.
            game.Until(() => Ui.Main.byLevel == 20);
            Ui.Click(W + "/UINCRebate/Btn_GetNCRebate");
            Assert.Equal("The rebate opens at level 30", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void InvitesBindACodeAndFriendsRebatesAreClaimed()
    {
        // Level 100 is used here, and the invite tab's marker is lit for this player.
        using (Game game = OpenWelfare("Toggle_Invite", Scenario.MainPlayer.Replace("\"byLevel\":32", "\"byLevel\":100")))
        {
            Assert.True(Ui.Active(W + "/Toggles/Toggle_Invite/sprRedTip"));
            // The player's own code and the name shown beside it come from the scenario.
            Assert.Equal("A1B2", Ui.Text(Invite + "/UINewInviteF/Lab_mI"));
            Assert.Equal("Cyra Dain", Ui.Text(Invite + "/UINewInviteF/Lab_mF"));
            // No code is bound yet, so the input is shown.
            Assert.True(Ui.Active(Invite + "/UINewInviteF/objInput"));
            int before = game.Received().Count;
            // An empty code is refused with a tip and nothing sent.
            Ui.Call(Invite + "/UINewInviteF", "_SendMsg");
            Assert.Equal("Enter an invite code", Ui.UIManager.CurrentTip);
            Ui.Get<UIInput>(Invite + "/UINewInviteF/objInput/Input").value = "K7Q2";
            Ui.Call(Invite + "/UINewInviteF", "_SendMsg");
            // The typed code is sent as invitecode.
            Assert.Equal("K7Q2", game.SentAfter<MSGC2S_INVITECODE_BIND>(before).invitecode);
            game.Server.SendLine("MSGS2C_INVITECODE_BINDRESULT {\"szBindInviteCode\":\"K7Q2\",\"szBindInviteName\":\"Borin\"}");
            // The bind result replaces the input with objState, showing the inviter's name.
            game.Until(() => Ui.Active(Invite + "/UINewInviteF/objState"));
            Assert.Equal("Borin", Ui.Text(Invite + "/UINewInviteF/objState/Lab_N"));

            // The rebate to claim sorts first.
            Assert.Equal("Dain", Ui.Text(Invite + "/UIFriendRebate/panel/Item_Info1/Lab_Name"));
            Assert.True(Ui.Active(Invite + "/UIFriendRebate/panel/Item_Info1/Btn_Get"));
            // Row 2 holds a rebate already taken, so it sorts after the claimable one.
            Assert.True(Ui.Active(Invite + "/UIFriendRebate/panel/Item_Info2/sprIsGet"));
            Assert.True(UIFriendRebate.HaveRedTip);
            before = game.Received().Count;
            Ui.Click(Invite + "/UIFriendRebate/panel/Item_Info1/Btn_Get");
            // The claim sends the seqid of the rebate in row 1.
            Assert.Equal(2, game.SentAfter<MSGC2S_INVITECODE_GETREWARD>(before).seqid);
            // The row turns claimed only after the server echoes that seqid.
            game.Server.SendLine("MSGS2C_INVITECODE_GETREWARDRESULT {\"seqid\":2}");
            game.Until(() => Ui.Active(Invite + "/UIFriendRebate/panel/Item_Info1/sprIsGet"));
            // With nothing left to claim, the invite tab's marker goes out.
            game.Until(() => !Ui.Active(W + "/Toggles/Toggle_Invite/sprRedTip"));
        }
    }

    [Fact]
    public void RebatesToClaimLightTheHudsWelfareDotAtLogon()
    {
        // The gold prayer is not free yet, so only the rebates can light it.
        using (Game game = Scenario.Start("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"WPrayGF\",\"nValue\":1767400000}]}",
            "MSGS2C_INVITECODE_REWARDLIST {\"data\":[{\"seqid\":1,\"state\":0,\"szName\":\"Cyra\",\"nGem\":20},{\"seqid\":2,\"state\":0,\"szName\":\"Dain\",\"nGem\":50}]}"))
        {
            // Start is not used here, so only the rebate list is awaited.
            game.Until(() => UIFriendRebate.myMsg != null);
            Ui.Frames(2);
            // The HUD dot is lit from the rebate list alone.
            Assert.True(Ui.Active("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Welfare/Icon_red"));
        }
    }

    [Fact]
    public void TheNewPlayerGiftWaitsItsTimeThenIsClaimed()
    {
        using (Game game = Start())
        {
            const string Hud = "UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_NewPlayerGift";
            // The gift button is on the HUD from login.
            Assert.True(Ui.Active(Hud));
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_NewPlayerGift");
            // The gift is still counting down, so the claim button is hidden.
            Assert.StartsWith("Claim in 00:0", Ui.Text("UIRoot/UINewPlayerGift/Label_Countdown"));
            Assert.False(Ui.Active("UIRoot/UINewPlayerGift/Btn_Get"));
            Assert.Equal("Icon_ore", Ui.Sprite("UIRoot/UINewPlayerGift/GiftFrame/Item_Goods1/SprIcon"));
            // The first gift holds one goods, so the second goods slot stays inactive.
            Assert.False(Ui.Active("UIRoot/UINewPlayerGift/GiftFrame/Item_Goods2"));
            // After 300 frames the countdown has run out, and both the claim button and the HUD
            // dot appear.
            Ui.Frames(300);
            Assert.True(Ui.Active("UIRoot/UINewPlayerGift/Btn_Get"));
            Assert.True(Ui.Active(Hud + "/Icon_red"));

            // The last gift: claimed, the window and the HUD button go.
            game.Server.SendLine("MSGS2C_MISC_FIRSTREWARDINFO {\"id\":2,\"end\":1,\"time\":0,\"goodsindex\":[3002,0,0,0,0],\"goodscount\":[1,0,0,0,0]}");
            // The gift message must have replaced the stored one before the claim.
            game.Until(() => UINewPlayerGift.MsgNPlayerGiftInfo.id == 2);
            int before = game.Received().Count;
            Ui.Click("UIRoot/UINewPlayerGift/Btn_Get");
            // The claim names gift 2 by its id.
            Assert.Equal(2, game.SentAfter<MSGC2S_MISC_GETFIRSTONLINEREWARD>(before).id);
            Assert.False(Ui.Active("UIRoot/UINewPlayerGift"));
            // After the last gift both the window and the HUD button go.
            Assert.False(Ui.Active(Hud));
        }
    }

    [Fact]
    public void TheOpeningGiftShowsItsDaysAndClaimsToday()
    {
        using (Game game = Start())
        {
            const string G = "UIRoot/UIBeginActive/UIBeginGift";
            const string Hud = "UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_BeginActive";
            // The opening gift's dot is lit once its data has arrived, so it is awaited before
            // opening.
            game.Until(() => Ui.Active(Hud + "/Icon_red"));
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_BeginActive");
            Ui.Frames(2);
            Assert.Equal("1/3", Ui.Text(G + "/Slider/Reduced_value"));
            // DayInfo2 reads Day 3, so rows count from DayInfo0; with three days there is no
            // DayInfo3.
            Assert.Equal("Day 3", Ui.Text(G + "/Panel_Info/drag/DayInfo2/Lab_Day"));
            Assert.False(Ui.Active(G + "/Panel_Info/drag/DayInfo3"));
            // Today is day 2, open to claim.
            Assert.Equal("Icon_soulstone", Ui.Sprite(G + "/GoodsList/Item_Goods0/SprIcon"));
            // Today's goods are shown and its claim button is active.
            Assert.True(Ui.Active(G + "/Btn_Get"));
            int before = game.Received().Count;
            Ui.Click(G + "/Btn_Get");
            // The claim names day 2, today's.
            Assert.Equal(2, game.SentAfter<MSGC2S_MISC_AREAGIFT_GET>(before).day);

            // Day 3 is tomorrow's.
            Ui.Click(G + "/Panel_Info/drag/DayInfo2");
            Ui.Frames(2);
            // Day 3's goods are shown, but it cannot be claimed, so the tomorrow label shows
            // instead.
            Assert.Equal("Icon_potion", Ui.Sprite(G + "/GoodsList/Item_Goods0/SprIcon"));
            Assert.False(Ui.Active(G + "/Btn_Get"));
            Assert.True(Ui.Active(G + "/labtomor"));

            // States 2, 2 and 0 leave nothing to claim today, so the dot goes out.
            game.Server.SendLine("MSGS2C_MISC_NEWAREAGIFT_INFO {\"newAreaInfo\":[{\"state\":2},{\"state\":2},{\"state\":0}]}");
            game.Until(() => !Ui.Active(Hud + "/Icon_red"));
            // The HUD button stays while a day is still to come.
            Assert.True(Ui.Active(Hud));
        }
    }

    [Fact]
    public void TheWelfareAndGiftWindowsCloseButtonsCloseThem()
    {
        using (Game game = OpenWelfare(null))
        {
            Ui.Click(W + "/Btn_Close");
            // The welfare window's close button hides the whole window.
            Assert.False(Ui.Active(W));
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_BeginActive");
            Ui.Click("UIRoot/UIBeginActive/UIBeginGift/Btn_Close");
            // The opening gift's close button hides only the UIBeginGift node under UIBeginActive.
            Assert.False(Ui.Active("UIRoot/UIBeginActive/UIBeginGift"));
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_NewPlayerGift");
            Ui.Click("UIRoot/UINewPlayerGift/Btn_Close");
            Assert.False(Ui.Active("UIRoot/UINewPlayerGift"));
        }
    }

    [Fact]
    public void TheEvaluationPageOpensOnTheServersAskAndTheWebActivityStepsThroughItsBanners()
    {
        using (Game game = Start())
        {
            // An empty evaluation message from the server is enough to open the page.
            game.Server.SendLine("MSGS2C_MISC_EVALUATE {}");
            game.Until(() => Ui.Active("UIRoot/UIFBDianZan"));
            int before = game.Received().Count;
            Ui.Call("UIRoot/UIFBDianZan", "TiaoZhuan");
            // TiaoZhuan sends the evaluation message with type 2 and closes the page.
            Assert.Equal(2, game.SentAfter<MSGC2S_MISC_EVALUATE>(before).type);
            Assert.False(Ui.Active("UIRoot/UIFBDianZan"));

            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_WEBAC");
            Ui.Frames(2);
            // The web activity opens on its first banner's texture.
            Assert.Equal("webac_spring", Ui.Get<UITexture>("UIRoot/UIwangyehuod/Spr_Content").mainTexture.name);
            before = game.Received().Count;
            Ui.Click("UIRoot/UIwangyehuod/Btn_NoTips");
            MSGC2S_MISC_IGNORETODAY ignore = game.SentAfter<MSGC2S_MISC_IGNORETODAY>(before);
            // The ignore-today request is sent with boolnum 1 and type 0.
            Assert.Equal(1, ignore.boolnum);
            Assert.Equal(0, ignore.type);
            // The first close only steps to the next banner; the second close hides the window.
            Ui.Click("UIRoot/UIwangyehuod/Btn_Close");
            Ui.Frames(2);
            Assert.Equal("webac_default", Ui.Get<UITexture>("UIRoot/UIwangyehuod/Spr_Content").mainTexture.name);
            Ui.Click("UIRoot/UIwangyehuod/Btn_Close");
            Assert.False(Ui.Active("UIRoot/UIwangyehuod"));
        }
    }
}
