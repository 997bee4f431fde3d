/*
 * Drives shared HUD screens end to end against a scripted server: the buff panel, the event buffs
 * button, the magic gate tip, the level-up effect and power float, the new-function preview and
 * the offline experience tiers. Each test starts a Game from Scenario, feeds server lines through
 * game.Server.SendLine, waits on UI state with game.Until, then reads widgets through Ui by their
 * scene path. Client requests are checked by first taking game.Received().Count as a mark.
 * SentAfter or CountAfter then look only at messages of one type sent after that mark, so traffic
 * from login or an earlier step never matches.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SharedScreensTests
{
    const string TopLeft = "UIRoot/UITopLeft_New";
    /// <summary>
    /// Rows of the buff list are named Item_Buff0, Item_Buff1 and so on under this wrap, so one
    /// row's widgets are reached by appending the row name and a child name.
    /// </summary>
    const string Buffs = TopLeft + "/UIBuffs/List/Wrap";

    [Fact]
    public void TheBuffPanelAsksForTheBuffsAndListsThoseTheServerSends()
    {
        using (Game game = Scenario.Start())
        {
            // The mark is taken before ShowBUFF so that SentAfter only sees the request the panel
            // itself makes.
            int before = game.Received().Count;
            // ShowBUFF is invoked by name rather than through a click, and the panel must send
            // MSGC2S_BUFFSHOW before the server's buff list is fed in.
            Ui.Call(TopLeft, "ShowBUFF");
            game.SentAfter<MSGC2S_BUFFSHOW>(before);
            game.Server.SendLine(Scenario.Buffs);
            // Waiting on the button label lets the buff message be handled before anything is
            // read; X2 matches the two buffs that show as rows.
            game.Until(() => Ui.Text(TopLeft + "/Btns/Btn_Buff/lab") == "X2");
            // Two more frames pass before the rows are read.
            Ui.Frames(2);
            // Sorted newest first (the attack buff, then the VIP's, which has no start); the list's
            // rows take them from the bottom up. Buff 9 has no table entry and is dropped.
            Assert.Equal("VIP blessing", Ui.Text(Buffs + "/Item_Buff0/labName"));
            Assert.Equal("Blessing", Ui.Text(Buffs + "/Item_Buff1/labName"));
            Assert.Equal("Attack up by 10%", Ui.Text(Buffs + "/Item_Buff1/labDesc"));
            Assert.Equal("buff_atk", Ui.Sprite(Buffs + "/Item_Buff1/sprIcon"));
            Assert.Equal("01:00:00", Ui.Text(Buffs + "/Item_Buff1/labTime"));
            // No third row is active, because only two of the scenario's buffs are listed.
            Assert.False(Ui.Active(Buffs + "/Item_Buff2"));
            // Sixty frames are enough for the countdown to lose one second, so the label moves
            // from 01:00:00 to 00:59:59.
            Ui.Frames(60);
            Assert.Equal("00:59:59", Ui.Text(Buffs + "/Item_Buff1/labTime"));
            // The static check answers from the same buff data the list shows, without going
            // through the panel's widgets.
            Assert.True(UIBuffShow.CheckPlayerHaveBuffByID(1, 1));

            Ui.Click(TopLeft + "/UIBuffs/CloseBuffShow");
            // The close button hides the whole UIBuffs node, not just its list.
            Assert.False(Ui.Active(TopLeft + "/UIBuffs"));

            // Many buffs that began at once are all listed.
            string buff = "{\"id\":1,\"Level\":1,\"begintime\":1767297000,\"lastTime\":1767300600}";
            // Twenty identical entries are joined into one buffdatas array; the label then reads
            // X21, so entries with the same id and start time are not merged.
            game.Server.SendLine("MSGS2C_BUFFSHOW {\"buffdatas\":[" + string.Join(",", Enumerable.Repeat(buff, 20)) + "]}");
            game.Until(() => Ui.Text(TopLeft + "/Btns/Btn_Buff/lab") == "X21");
        }
    }

    [Fact]
    public void TheEventBuffsButtonOpensTheEventBuffsAndClearsItsRedDot()
    {
        // The buff lines are given to Scenario.Start, so they arrive during login rather than
        // after a request.
        using (Game game = Scenario.Start(Scenario.Buffs))
        {
            // The event buffs button only appears once those buffs have been handled, so the test
            // waits for it.
            game.Until(() => Ui.Active("UIRoot/UILeft_new/Btn_QMBuff"));
            // The red dot must start lit for its clearing to be checked below.
            Assert.True(Ui.Active("UIRoot/UILeft_new/Btn_QMBuff/Icon_red"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UILeft_new/Btn_QMBuff");
            const string panel = "UIRoot/UIQMBuffSHow/Panel";
            Assert.Equal("Double experience", Ui.Text(panel + "/Item_Buff1/labName"));
            Assert.Equal("Experience x2", Ui.Text(panel + "/Item_Buff1/labDesc"));
            // Either 24:00:00 or any second of 23:59:5x is accepted, since a few frames may pass
            // between opening the panel and reading the label.
            Assert.Matches(@"^(24:00:00|23:59:5\d)$", Ui.Text(panel + "/Item_Buff1/labTime"));
            Assert.False(Ui.Active(panel + "/Item_Buff2"));
            // Opening the panel sends a red point message whose nID is REDP_ATYBUF; the dot itself
            // goes out two frames later.
            Assert.Equal((int)REDPOINT_DATA.REDP_ATYBUF, game.SentAfter<MSGC2S_MISC_CLIENT_REDPOINT>(before).nID);
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UILeft_new/Btn_QMBuff/Icon_red"));
        }
    }

    [Fact]
    public void TheMagicTipCountsDownTheMagicGatesEvent()
    {
        // 20:05 server time: the 20:00 run of the magic gate (30 minutes) has 25 minutes left, and
        // its lords move next at 20:15.
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":5,\"usage\":18}"))
        {
            // Entering map 5 with usage 18 makes the tip appear.
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UIMagicTip));
            // The time label starts empty, so the test waits for its first tick before matching
            // its text.
            game.Until(() => Ui.Text("UIRoot/UIMagicTip/LabTime").Length > 0);
            // 25:00 or any second of 24:5x is accepted for the same timing reason as the buff
            // timer.
            Assert.Matches(@"^Lords move in (25:00|24:5\d)$", Ui.Text("UIRoot/UIMagicTip/LabTime"));
            // The row's 10:00 is the time from 20:05 to the lords' next move at 20:15.
            Assert.Equal("10:00", Ui.Text("UIRoot/UIMagicTip/Grid/Item_Maigc0/Lab_Time"));
            string before = Ui.Text("UIRoot/UIMagicTip/LabTime");
            Ui.Frames(60);
            // After sixty frames the countdown must have changed, which shows the tip keeps
            // ticking.
            Assert.NotEqual(before, Ui.Text("UIRoot/UIMagicTip/LabTime"));
            // The lords' places, from the server.
            game.Server.SendLine("MSGS2C_SHAPEPOS {\"data\":[{\"type\":2,\"mapid\":5,\"x\":12.5,\"z\":30}]}");
            // The x of 12.5 and z of 30 show as 12,30, so the row does not keep the fraction.
            game.Until(() => Ui.Text("UIRoot/UIMagicTip/Grid/Item_Maigc0/Lab_Pos") == "12,30");

            // Leaving the gate's region takes the tip away.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":0}");
            game.Until(() => !Ui.UIManager.HasThisUI(UI_ID_NAME.UIMagicTip));
        }
    }

    [Fact]
    public void TheMagicTipClosesOutsideTheEventsTime()
    {
        using (Game game = Scenario.Start())
        {
            // 21:05: the 20:00 run is over. Entering the gate shows the tip; its first tick closes it.
            game.Server.SendLine(Scenario.MainPlayer.Replace(Scenario.ServerTime.ToString(), (Scenario.ServerTime + 3600000).ToString()));
            // The new time must be in place before the region is entered; entered at the old time,
            // the event would still be running.
            game.Until(() => Global.ServerTime >= Scenario.ServerTime + 3600000);
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":5,\"usage\":18}");
            game.Until(() => SceneManager.CurMapID == 5);
            // Sixty frames give the tip its first tick, after which it must already be gone.
            Ui.Frames(60);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMagicTip));
        }
    }

    [Fact]
    public void ANewLevelPlaysItsEffectAndANewPowerFloats()
    {
        using (Game game = Scenario.Start())
        {
            // Level 32 becomes 33 and 12345 becomes 12500, a rise of 155 that the float shows as
            // Power +155.
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"byLevel\":32", "\"byLevel\":33").Replace("12345", "12500"));
            game.Until(() => Ui.Find("UIRoot/UIEffect/effect").transform.childCount == 1);
            // The level effect is instantiated as the effect node's only child, so its clone name
            // is read from child 0.
            Assert.Equal("effect_464(Clone)", Ui.Find("UIRoot/UIEffect/effect").transform.GetChild(0).name);
            // The float holds exactly one line, so only the power change is shown.
            Assert.Equal(new List<string> { "Power +155" }, Ui.Get<HUDText>("UIRoot/UIProShow/showtip").Lines);
            // After 160 frames both the level effect and the floating text have been removed.
            Ui.Frames(160);
            Assert.Equal(0, Ui.Find("UIRoot/UIEffect/effect").transform.childCount);
            Assert.Empty(Ui.Get<HUDText>("UIRoot/UIProShow/showtip").Lines);
        }
    }

    [Fact]
    public void TheNewFunctionPreviewShowsTheFunctionAndItsClaimSendsTheRequest()
    {
        // The preview for function 20 is pushed by the server at login.
        using (Game game = Scenario.Start("MSGS2C_NEWFUNCTION {\"nID\":20}"))
        {
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UINewFunction));
            Assert.Equal("Mount", Ui.Text("UIRoot/UINewFunction/Lab_Name"));
            Assert.Equal("Icon_potion", Ui.Sprite("UIRoot/UINewFunction/Icon"));
            Assert.Equal("quality_2", Ui.Sprite("UIRoot/UINewFunction/sprQuality"));
            // Level 32 has reached level 20, and the function gives a goods: claim.
            Assert.True(Ui.Active("UIRoot/UINewFunction/Btn_Get"));
            Assert.False(Ui.Active("UIRoot/UINewFunction/ObjNoReach"));
            int before = game.Received().Count;
            Ui.Call("UIRoot/UINewFunction", "GetReward");
            // The nID field is unsigned, hence 20u; claiming also closes the preview at once.
            Assert.Equal(20u, game.SentAfter<MSGC2S_MISC_NEWFUNC_ACHIEVE>(before).nID);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UINewFunction));
        }
    }

    [Fact]
    public void ANewFunctionStillLockedShowsWhatItNeeds()
    {
        // Function 33 is still locked at login, so the preview shows what it needs instead of a
        // claim.
        using (Game game = Scenario.Start("MSGS2C_NEWFUNCTION {\"nID\":33}"))
        {
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UINewFunction));
            Assert.Equal("func_letter", Ui.Sprite("UIRoot/UINewFunction/Icon"));
            Assert.True(Ui.Active("UIRoot/UINewFunction/ObjNoReach"));
            Assert.False(Ui.Active("UIRoot/UINewFunction/Btn_Reach"));
            // The data manager agrees with the preview that function 33 is not yet usable.
            Assert.False(UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false));
            game.Server.SendLine(Scenario.Quests);
            // The quest lines in Scenario.Quests are what unlock function 33.
            game.Until(() => UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false));
        }
    }

    [Fact]
    public void OfflineExperienceIsClaimedAtItsThreeTiers()
    {
        using (Game game = Scenario.Start("MSGS2C_OFFLINEEXP {\"nExp\":1000}"))
        {
            const string ui = "UIRoot/UIOfflineExp";
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UIOfflineExp));
            // The normal tier pays the server's 1000; the gold and coupon tiers pay 1.5 and 2
            // times that, 1500 and 2000.
            Assert.Equal("1000", Ui.Text(ui + "/Item_Active_N/LabExp_N"));
            Assert.Equal("1500", Ui.Text(ui + "/Item_Active_G/LabExp_G"));
            // The gold tier's cost of 25000 is shown in short form as 2.5w.
            Assert.Equal("2.5w", Ui.Text(ui + "/Item_Active_G/LabNum"));
            Assert.Equal("2000", Ui.Text(ui + "/Item_Active_C/LabExp_C"));

            int before = game.Received().Count;
            Ui.Click(ui + "/Item_Active_N/Btn_Get_N");
            // nType names the tier: 0 for the free one, 1 for gold, 2 for coupons.
            Assert.Equal(0, game.SentAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before).nType);

            // 30000 gold pays the gold tier's 25000.
            before = game.Received().Count;
            Ui.Click(ui + "/Item_Active_G/Btn_Get_G");
            Assert.Equal(1, game.SentAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before).nType);

            // 20 coupons are short of 50; with the gems it is enough, once the player agrees.
            before = game.Received().Count;
            Ui.Click(ui + "/Item_Active_C/Btn_Get_C");
            // No request goes out before the player confirms the coupon payment.
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before));
            Assert.Equal("Pay 50 coupons (gems make up the rest)?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(2, game.SentAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before).nType);

            // A later message with nExp 0 closes the window, since nothing is left to claim.
            game.Server.SendLine("MSGS2C_OFFLINEEXP {\"nExp\":0}");
            game.Until(() => !Ui.UIManager.HasThisUI(UI_ID_NAME.UIOfflineExp));
        }
    }

    [Fact]
    public void OfflineExperienceClosesUnclaimed()
    {
        using (Game game = Scenario.Start("MSGS2C_OFFLINEEXP {\"nExp\":1000}"))
        {
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UIOfflineExp));
            int before = game.Received().Count;
            // Closing unclaimed must send no claim request.
            Ui.Click("UIRoot/UIOfflineExp/btn_CloseUI");
            Assert.False(Ui.Active("UIRoot/UIOfflineExp"));
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before));
        }
    }

    [Fact]
    public void OfflineExperienceRefusesATierThePlayerCannotPay()
    {
        using (Game game = Scenario.Start("MSGS2C_OFFLINEEXP {\"nExp\":1000}"))
        {
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UIOfflineExp));
            // Gold goes from 30000 to 100 and gems from 80 to 0, so neither paid tier can be met.
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"Gold\":30000", "\"Gold\":100").Replace("\"Gem\":80", "\"Gem\":0"));
            // The currency must be updated before clicking, or the old amounts would still pay.
            game.Until(() => Ui.Main.GetCurrency((int)EMoneyList.Gold) == 100);
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIOfflineExp/Item_Active_G/Btn_Get_G");
            Assert.Equal("Not enough gold", Ui.UIManager.CurrentTip);
            Ui.Click("UIRoot/UIOfflineExp/Item_Active_C/Btn_Get_C");
            // Without gems to make up the coupons the confirmation box is never opened; a tip is
            // shown instead.
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMessageTip));
            Assert.Equal("[d200ff]Gem[-] is not enough", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(before));
        }
    }
}
