/*
 * Drives the wing window end to end through a scripted server. Open plays the wing scenario, waits
 * until the worn wing, the wing info and the wing's properties have all arrived, then clicks
 * through the equipment window to open the window on its make tab. Each test reads labels, sprites
 * and active flags by scene path. A test records the count of game.Received() before a click, then
 * uses SentAfter or CountAfter from that count to check which request went out, or that a refused
 * action sent nothing. Server lines sent mid-test are matched with game.Until, which waits for the
 * UI to redraw.
 */
using Xunit;

public class WingTests
{
    /// <summary>
    /// Every tab and picker path below is built on this root, so a renamed root changes all of them
    /// at once.
    /// </summary>
    const string Win = "UIRoot/UIWIngSystem";
    const string Make = Win + "/UIWingMake";
    const string Refine = Win + "/UIWingUP";
    const string Up = Win + "/UIWingSystemUp";
    const string JL = Win + "/UIWingSystemJL";
    const string Adv = Win + "/UIWingAdvance";
    /// <summary>
    /// The one chooser window shared by the make slots, refine's wing slot and advance's
    /// current-wing slot. Tests click its rows by index.
    /// </summary>
    const string Picker = Win + "/UIChoseEquip";

    // The wing data of host/scenarios/wing.txt.
    static readonly string[] Lines =
    {
        "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":6101,\"nAmount\":1,\"nPos\":11,\"bEquip\":1,\"nQuality\":3},{\"nID\":22,\"nGoodsIndex\":6102,\"nAmount\":1,\"nPos\":0,\"nQuality\":4},{\"nID\":23,\"nGoodsIndex\":6101,\"nAmount\":1,\"nPos\":1,\"nQuality\":3},{\"nID\":24,\"nGoodsIndex\":3101,\"nAmount\":7,\"nPos\":2},{\"nID\":25,\"nGoodsIndex\":3102,\"nAmount\":3,\"nPos\":3},{\"nID\":26,\"nGoodsIndex\":3103,\"nAmount\":2,\"nPos\":4},{\"nID\":27,\"nGoodsIndex\":3104,\"nAmount\":1,\"nPos\":5},{\"nID\":28,\"nGoodsIndex\":3001,\"nAmount\":5,\"nPos\":6},{\"nID\":29,\"nGoodsIndex\":3002,\"nAmount\":1,\"nPos\":7},{\"nID\":30,\"nGoodsIndex\":3105,\"nAmount\":3,\"nPos\":8},{\"nID\":31,\"nGoodsIndex\":3106,\"nAmount\":3,\"nPos\":9},{\"nID\":32,\"nGoodsIndex\":3108,\"nAmount\":4,\"nPos\":10},{\"nID\":33,\"nGoodsIndex\":3109,\"nAmount\":2,\"nPos\":11},{\"nID\":34,\"nGoodsIndex\":1003,\"nAmount\":1,\"nPos\":12,\"nQuality\":4}]}",
        "MSGS2C_WING_INFO {\"nSystemLevel\":1,\"nSystemExp\":40,\"jlList\":[{\"listID\":1,\"curLv\":1},{\"listID\":2,\"curLv\":0},{\"listID\":3,\"curLv\":0}],\"souls\":[{\"nSoulID\":1,\"nUseNum\":3}]}",
        "MSGS2C_WING_PROPERTY {\"nWingID\":21,\"nHp\":400,\"nRaiseRate\":120}",
    };

    /// <summary>The player of the wing scenario; the window opens from the worn wing's tip (forge) in the equipment window.</summary>
    static Game Open(params string[] more)
    {
        // In the scenario's goods list, ID 21 is the worn wing (bEquip, nPos 11), and wings 22 and
        // 23 sit in bag positions 0 and 1. The refine wear test relies on this when it expects bag
        // index 1 for ID 23.
        Game game = Scenario.Start(Lines);
        // Lets a caller push extra server lines before the window opens. Every test here calls
        // Open with none.
        foreach (string line in more)
            game.Server.SendLine(line);
        // The wait covers all three scenario lines: the worn wing, the wing info list and the HP
        // addon of 400 from the property line. Opening earlier could draw the refine tab without
        // that HP.
        game.Until(() => Ui.Main.GetEquipment(EQUIP_POS.EPOS_WINGS) != null && ((MainPlayer)Ui.Main).mySerWIList != null
            && Ui.Main.GetEquipment(EQUIP_POS.EPOS_WINGS).GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP) == 400);
        Ui.Frames(2);
        // The path is the forge button, then the worn wing in equipment slot 11, then the tip's
        // Btn_DZ, which opens the wing window.
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Forging");
        Ui.Click("UIRoot/UIEquipment/UIEquipList/Equip/Item_Equip_11");
        Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_DZ");
        // The frames let the window finish opening, so each test can assert on it as soon as Open
        // returns.
        Ui.Frames(2);
        return game;
    }

    /// <summary>
    /// The checkmark's y tells which toggle is marked: make reads 0, refine -90 and advance -360 in
    /// the tests below.
    /// </summary>
    static float CheckY()
    {
        return Ui.Find(Win + "/Toggles/Checkmark").transform.localPosition.y;
    }

    [Fact]
    public void TheWindowOpensOnMakeSwitchesItsTabsAndAQueuedRequestOpensTheAskedTab()
    {
        using (Game game = Open())
        {
            Assert.False(Ui.Active("UIRoot/UIGoodsTips"));
            Assert.True(Ui.Active(Make));
            Assert.Equal(0f, CheckY());
            // The toggle and tab arrays run in parallel. Make comes last, so the loop ends on the
            // tab the window opened with.
            string[] toggles = { "ToggleRefine", "ToggleUpgrade", "ToggleWingJL", "ToggleAdvance", "ToggleMake" };
            string[] tabs = { Refine, Up, JL, Adv, Make };
            for (int i = 0; i < tabs.Length; i++)
            {
                Ui.Click(Win + "/Toggles/" + toggles[i]);
                Assert.True(Ui.Active(tabs[i]));
                // (i + 5 - 1) % 5 is the previous tab. For i = 0 it wraps to 4, which is Make, the
                // tab open before the loop. Every switch therefore checks that the old tab was
                // hidden.
                Assert.False(Ui.Active(tabs[(i + tabs.Length - 1) % tabs.Length]));
            }
            Ui.Click(Win + "/Toggles/ToggleAdvance");
            Assert.Equal(-360f, CheckY());

            // The way of the bag wing's tip (its link of XMLLinkConfig) asks for the refine tab.
            Ui.Click("UIRoot/UIEquipment/UIEquipList/Bag/Grid/Item_Good_0");
            Assert.Equal("Wing workshop", Ui.Text("UIRoot/UIGoodsTips/objEquip/Ways/Item_Way_0/Lab_Name"));
            Ui.Click("UIRoot/UIGoodsTips/objEquip/Ways/Item_Way_0");
            Assert.False(Ui.Active("UIRoot/UIGoodsTips"));
            // The way opens refine although advance was the last tab shown. The checkmark moves to
            // refine's position as well.
            Assert.True(Ui.Active(Refine));
            Assert.False(Ui.Active(Adv));
            Assert.Equal(-90f, CheckY());
            // The queued tab is used once.
            Ui.Call(Win, "Hide");
            Ui.Frames(1);
            Ui.Click("UIRoot/UIEquipment/UIEquipList/Equip/Item_Equip_11");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_DZ");
            // Reopening the window by the forge button lands on make, not refine. The refine
            // request was dropped once it had been used.
            Assert.True(Ui.Active(Make));
        }
    }

    [Fact]
    public void MakeListsTheWingsAndTheirMaterialsAgainstWhatThePlayerOwnsAndSendsTheRequest()
    {
        using (Game game = Open())
        {
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Make + "/WingList/Item_Wing0/Label"));
            Assert.Equal("[d200ff]Wing of Dusk[-]", Ui.Text(Make + "/WingList/Item_Wing1/Label"));
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Make + "/LabName"));
            Assert.Equal("Icon_feather", Ui.Sprite(Make + "/ItemNeed1/SprIcon"));
            // 7 is the amount of goods 3101 (ID 24), and 5 is what the first wing needs. The
            // wing-list test raises ID 24 to 12 to show "12/10" on the second wing.
            Assert.Equal("7/5", Ui.Text(Make + "/ItemNeed1/Lab_Num"));
            Assert.True(Ui.Active(Make + "/ItemNeed2/SprLock"));
            Assert.Equal("Success rate: 60%", Ui.Text(Make + "/LabRatio"));
            // Baseline for SentAfter. Only messages after this count are searched, so traffic from
            // opening the window is not matched.
            int before = game.Received().Count;
            Ui.Click(Make + "/Btn_Make");
            MSGC2S_WING_COMPOSE msg = game.SentAfter<MSGC2S_WING_COMPOSE>(before);
            // The first wing in the list is sent as list 1. num is 0 because no equipment was put
            // in.
            Assert.Equal(1u, msg.nListID);
            Assert.Equal(0, msg.num);

            // The second wing takes a Wing of Dawn from the bag (put in by itself) and more feathers.
            Ui.Click(Make + "/WingList/Item_Wing1");
            Assert.Equal("[d200ff]Wing of Dusk[-]", Ui.Text(Make + "/LabName"));
            Assert.Equal("Icon_wing1", Ui.Sprite(Make + "/ItemNeed1/SprIcon"));
            // The wing slot starts filled: a matching bag wing is put in by itself, so its
            // take-out control shows.
            Assert.True(Ui.Active(Make + "/ItemNeed1/PutEquipOut"));
            // The second wing needs 10 feathers against the 7 owned. A short count is wrapped in
            // the red markup, while the first wing's "7/5" was plain.
            Assert.Equal("[ff0000]7[-]/10", Ui.Text(Make + "/ItemNeed2/Lab_Num"));
            Assert.Equal("Success rate: 40%", Ui.Text(Make + "/LabRatio"));
        }
    }

    [Fact]
    public void MakingTellsWhatIsMissingAndEquipmentPutInRaisesTheRate()
    {
        using (Game game = Open())
        {
            Ui.Click(Make + "/WingList/Item_Wing1");
            int before = game.Received().Count;
            Ui.Click(Make + "/Btn_Make");
            // The wing slot is filled, so the shortfall named is the feathers.
            Assert.Equal("[00ff00]Wing Feather[-] is not enough", Ui.UIManager.CurrentTip);
            // An empty wing slot names the wing it wants; clicking it offers the bag's wings.
            Ui.Call(Make + "/ItemNeed1", "PutOut");
            Ui.Click(Make + "/Btn_Make");
            Assert.Equal("Put in a Generation 1 wing first", Ui.UIManager.CurrentTip);
            Ui.Click(Make + "/ItemNeed1");
            Ui.Frames(2);
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Picker + "/Grid/Item_WingOpera0/LabName"));
            // Only one row is active in the picker for this slot.
            Assert.False(Ui.Active(Picker + "/Grid/Item_WingOpera1"));
            Ui.Click(Picker + "/Grid/Item_WingOpera0");
            Ui.Frames(2);
            Assert.False(Ui.Active(Picker));
            // Choosing from the picker marks the slot as satisfied again.
            Assert.True(Ui.Find(Make + "/ItemNeed1").GetComponent<Item_WingMake>().isEnough);

            // The first wing with a quality 4 sword put in: 60% + 15%, sent with the request.
            Ui.Click(Make + "/WingList/Item_Wing0");
            // With the first wing selected, the third equipment slot shows its lock.
            Assert.True(Ui.Active(Make + "/ItemUp3/sprLock"));
            Ui.Click(Make + "/ItemUp1");
            Ui.Frames(2);
            // The picker lists the quality 4 goods 1003, ID 34 at bag position 12. That ID is the
            // one sent below.
            Assert.Equal("[d200ff]Sturdy Sword[-]", Ui.Text(Picker + "/Grid/Item_WingOpera0/LabName"));
            Ui.Click(Picker + "/Grid/Item_WingOpera0");
            Ui.Frames(2);
            Assert.Equal("Success rate: 75%", Ui.Text(Make + "/LabRatio"));
            Ui.Click(Make + "/Btn_Make");
            // The earlier refused click sent no compose message, so the first match after the
            // baseline is this request.
            MSGC2S_WING_COMPOSE msg = game.SentAfter<MSGC2S_WING_COMPOSE>(before);
            Assert.Equal(new uint[] { 34 }, msg.nEquipID);
            // Taking it out again: the rate falls back.
            Ui.Call(Make + "/ItemUp1", "PutOut");
            Ui.Frames(2);
            // Removing the sword takes its 15% back off: 75 - 15 = 60.
            Assert.Equal("Success rate: 60%", Ui.Text(Make + "/LabRatio"));
        }
    }

    [Fact]
    public void NewGoodsRedrawTheOpenTabsCounts()
    {
        using (Game game = Open())
        {
            Ui.Click(Make + "/WingList/Item_Wing1");
            // bAll 0 updates only ID 24, raising goods 3101 from 7 to 12. Until waits for the open
            // make tab to redraw to 12 against the 10 needed.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":24,\"nGoodsIndex\":3101,\"nAmount\":12,\"nPos\":2}]}");
            game.Until(() => Ui.Text(Make + "/ItemNeed2/Lab_Num") == "12/10");
            Ui.Click(Win + "/Toggles/ToggleWingJL");
            // ID 33 (goods 3109) drops from 2 to 1. The JL tab, now open instead, redraws its cost
            // count.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":33,\"nGoodsIndex\":3109,\"nAmount\":1,\"nPos\":11}]}");
            game.Until(() => Ui.Text(JL + "/Item_WingJLGood0/Label_CostNum") == "1");
        }
    }

    [Fact]
    public void RefineShowsTheWornWingsLevelPropertiesAndCostAndSendsTheRequest()
    {
        using (Game game = Open())
        {
            Ui.Click(Win + "/Toggles/ToggleRefine");
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Refine + "/LabName"));
            // nHp 400 shows as is, and nRaiseRate 120 shows as 1.2%, a hundredth of the raw value.
            // Later, 200 and 500 follow the same scale.
            Assert.Equal("HP: 400 (+10 to +30)\nRaise rate: 1.2% (+0.05% to +0.15%)", Ui.Text(Refine + "/LabPro"));
            // (40 + 178.7) of (100 + 744.7) is 25%: one star.
            Assert.Equal("Refined 25%", Ui.Text(Refine + "/LabStar"));
            // One star is drawn at a width of 35.
            Assert.Equal(35, Ui.Get<UISprite>(Refine + "/spr_Star").width);
            Assert.Equal("Level: 20\nClass: Templar\nStep: 5", Ui.Text(Refine + "/ItemMyWing/LabInfo"));
            Assert.Equal("Cost: [00ff00]Refine Stone[-]", Ui.Text(Refine + "/LabCostName"));
            Assert.Equal("Have: 3[-]/2", Ui.Text(Refine + "/LabCostNum"));
            int before = game.Received().Count;
            Ui.Call(Refine, "SendRefineMsg");
            // The request carries the worn wing's ID, 21.
            Assert.Equal(21u, game.SentAfter<MSGC2S_WING_EVOLUTION>(before).nWingID);

            // The server's new values redraw the tab: past 3000 the dearer tier, which is short.
            game.Server.SendLine("MSGS2C_WING_PROPERTY {\"nWingID\":21,\"nHp\":1000,\"nRaiseRate\":200}");
            game.Until(() => Ui.Text(Refine + "/LabPro").StartsWith("HP: 1000 (full)"));
            // The dearer tier needs 4 against 3 owned, so the owned count turns red.
            Assert.Equal("Have: [ff0000]3[-]/4", Ui.Text(Refine + "/LabCostNum"));
            Ui.Call(Refine, "SendRefineMsg");
            // The short stone is refused with a tip and no request.
            Assert.Equal("[00ff00]Refine Stone[-] is not enough", Ui.UIManager.CurrentTip);
            game.Server.SendLine("MSGS2C_WING_PROPERTY {\"nWingID\":21,\"nHp\":1000,\"nRaiseRate\":500}");
            // Raise rate 500 takes the refine to 100%. After that, SendRefineMsg refuses with the
            // full tip.
            game.Until(() => Ui.Text(Refine + "/LabStar") == "Refined 100%");
            Ui.Call(Refine, "SendRefineMsg");
            Assert.Equal("This wing is fully refined", Ui.UIManager.CurrentTip);
            // Three SendRefineMsg calls were made but one request went out: the short and full
            // cases sent nothing.
            Assert.Equal(1, game.CountAfter<MSGC2S_WING_EVOLUTION>(before));
        }
    }

    [Fact]
    public void WithNoWingWornRefineTellsSoAndOffersTheBagsWingsToWear()
    {
        using (Game game = Open())
        {
            // An amount of 0 for ID 21 removes the worn wing. Until waits for the wings slot to
            // report empty.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"data\":[{\"nID\":21,\"nGoodsIndex\":6101,\"nAmount\":0}]}");
            game.Until(() => Ui.Main.GetEquipment(EQUIP_POS.EPOS_WINGS) == null);
            Ui.Click(Win + "/Toggles/ToggleRefine");
            Assert.Equal(string.Empty, Ui.Text(Refine + "/LabName"));
            // With no worn wing, the name is blank and the empty-slot marker shows.
            Assert.True(Ui.Active(Refine + "/ItemMyWing/objNoG"));
            int before = game.Received().Count;
            Ui.Call(Refine, "SendRefineMsg");
            Assert.Equal("Wear a wing to refine it", Ui.UIManager.CurrentTip);

            Ui.Click(Refine + "/ItemMyWing");
            Ui.Frames(2);
            // The picker lists both bag wings, Dusk (ID 22) first and Dawn (ID 23) second.
            Assert.Equal("[d200ff]Wing of Dusk[-]", Ui.Text(Picker + "/Grid/Item_WingOpera0/LabName"));
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Picker + "/Grid/Item_WingOpera1/LabName"));
            Ui.Click(Picker + "/Grid/Item_WingOpera1");
            Ui.Frames(2);
            // Picking a bag wing sends an equip request for ID 23 from bag index 1, matching its
            // nPos in the scenario.
            MSGC2S_EQUIP equip = game.SentAfter<MSGC2S_EQUIP>(before);
            Assert.Equal(23u, equip.nGoodID);
            Assert.Equal(1, equip.nBackPackPosIndex);
            Assert.Equal("[00a2ff]Wing of Dawn[-]", Ui.Text(Refine + "/LabName"));
            // The newly worn wing's own values, HP 100 and raise rate 0.5%, replace the empty
            // state without a refine being sent.
            Assert.Equal("HP: 100 (+10 to +30)\nRaise rate: 0.5% (+0.05% to +0.15%)", Ui.Text(Refine + "/LabPro"));
            Assert.Equal(0, game.CountAfter<MSGC2S_WING_EVOLUTION>(before));
        }
    }

    [Fact]
    public void UpgradeShowsTheLevelItsPropertiesAndCostsAndSendsTheChosenGoods()
    {
        using (Game game = Open())
        {
            Ui.Click(Win + "/Toggles/ToggleUpgrade");
            const string page = Up + "/Upgrade";
            Assert.Equal("Level 1", Ui.Text(page + "/LabLevel"));
            // 40 is nSystemExp from the scenario, out of the 300 needed at level 1.
            Assert.Equal("40/300", Ui.Text(page + "/LabExp"));
            Assert.Equal("Attack:", Ui.Text(page + "/Item_WingSUpInfo0/Label_Name"));
            Assert.Equal("50", Ui.Text(page + "/Item_WingSUpInfo0/Label_Cur"));
            Assert.Equal("+50", Ui.Text(page + "/Item_WingSUpInfo0/Label_Add"));
            Assert.Equal("Defence:", Ui.Text(page + "/Item_WingSUpInfo1/Label_Name"));
            Assert.Equal("0", Ui.Text(page + "/Item_WingSUpInfo1/Label_Cur"));
            // Only the rows that have a property are shown, so the fourth row stays hidden.
            Assert.False(Ui.Active(page + "/Item_WingSUpInfo3"));
            // 3 is the owned amount of goods 3106 (ID 31). That goods is preselected and is the
            // nStuffID sent below. The second goods is owned 0 times.
            Assert.Equal("3", Ui.Text(page + "/Item_WingSUpCost0/Label_CostNum"));
            Assert.Equal("0", Ui.Text(page + "/Item_WingSUpCost1/Label_CostNum"));
            Assert.True(Ui.Active(page + "/Item_WingSUpCost0/ObjSelect"));
            // The red dot on the upgrade toggle is shown while the first goods can be fed.
            Assert.True(Ui.Active(Win + "/Toggles/ToggleUpgrade/objRed"));
            int before = game.Received().Count;
            Ui.Click(page + "/Btn_Up");
            Assert.Equal(3106u, game.SentAfter<MSGC2S_WING_SYSTEM_UPGRADE>(before).nStuffID);

            // A goods the player lacks is told; at the last level nothing more is fed.
            Ui.Click(page + "/Item_WingSUpCost1");
            // Selection is exclusive: picking the second goods clears the first.
            Assert.True(Ui.Active(page + "/Item_WingSUpCost1/ObjSelect"));
            Assert.False(Ui.Active(page + "/Item_WingSUpCost0/ObjSelect"));
            Ui.Click(page + "/Btn_Up");
            Assert.Equal("[00a2ff]Wing Exp Crystal[-] is not enough", Ui.UIManager.CurrentTip);
            game.Server.SendLine("MSGS2C_WING_INFO {\"nSystemLevel\":2,\"jlList\":[]}");
            // The level 2 info has no nSystemExp and an empty jlList. The tab still redraws to the
            // last level.
            game.Until(() => Ui.Text(page + "/LabLevel") == "Level 2");
            Assert.Equal("Highest level reached", Ui.Text(page + "/LabExp"));
            // At the last level the next-value column is blank.
            Assert.Equal(string.Empty, Ui.Text(page + "/Item_WingSUpInfo1/Label_Add"));
            Ui.Click(page + "/Btn_Up");
            Assert.Equal("Highest level reached", Ui.UIManager.CurrentTip);
            // Only the first upgrade was sent: the missing goods and the last level each sent
            // nothing.
            Assert.Equal(1, game.CountAfter<MSGC2S_WING_SYSTEM_UPGRADE>(before));
        }
    }

    [Fact]
    public void SoulFeedingShowsUsesAndBonusAndSendsOnlyWhatCanBeFed()
    {
        using (Game game = Open())
        {
            Ui.Click(Win + "/Toggles/ToggleUpgrade");
            Ui.Click(Up + "/Toggles/ToggleSoul");
            const string rows = Up + "/UIWingSystemJP/Grid";
            // nUseNum 3 from the scenario, out of 10 uses.
            Assert.Equal("3/10", Ui.Text(rows + "/Item_WingSoul0/LabUseNum"));
            // The slider shows uses over the cap, 3 / 10 = 0.3, compared to three decimals.
            Assert.Equal(0.3f, Ui.Get<UISlider>(rows + "/Item_WingSoul0/ProgressNum").value, 3);
            Assert.Equal("Attack+60", Ui.Text(rows + "/Item_WingSoul0/LabProA"));
            // A feedable soul puts a red dot on its button, and on the soul toggle as well.
            Assert.True(Ui.Active(rows + "/Item_WingSoul0/Btn_Use/objRed"));
            // The second soul shows a lock text in place of its bonus, since the wing level is
            // still 1.
            Assert.Equal("Opens at wing level 2", Ui.Text(rows + "/Item_WingSoul1/LabProA"));
            Assert.True(Ui.Active(Up + "/Toggles/ToggleSoul/objRed"));
            int before = game.Received().Count;
            Ui.Click(rows + "/Item_WingSoul0/Btn_Use");
            Assert.Equal(1u, game.SentAfter<MSGC2S_WING_FEED_SOUL>(before).nSoulID);
            Ui.Click(rows + "/Item_WingSoul1/Btn_Use");
            // The locked soul refuses with a tip and sends nothing.
            Assert.Equal("Needs wing level 2", Ui.UIManager.CurrentTip);

            // Fed to the full (the server's count) the row says so and sends nothing.
            game.Server.SendLine("MSGS2C_WING_INFO {\"nSystemLevel\":1,\"jlList\":[],\"souls\":[{\"nSoulID\":1,\"nUseNum\":10}]}");
            game.Until(() => Ui.Text(rows + "/Item_WingSoul0/LabUseNum") == "10/10");
            // At 10 of 10 the row's red dot goes away.
            Assert.False(Ui.Active(rows + "/Item_WingSoul0/Btn_Use/objRed"));
            Ui.Click(rows + "/Item_WingSoul0/Btn_Use");
            Assert.Equal("This soul is fed to the full", Ui.UIManager.CurrentTip);
            // Across three clicks only the first feed went out.
            Assert.Equal(1, game.CountAfter<MSGC2S_WING_FEED_SOUL>(before));
        }
    }

    [Fact]
    public void JLShowsTheLinesLevelsAndGoodsAndSendsTheRaise()
    {
        using (Game game = Open())
        {
            Ui.Click(Win + "/Toggles/ToggleWingJL");
            Assert.Equal("[c8a000]Well: 2.5% bonus chapter 1%[-]\n[c8a000]Storm[-] (not raised)", Ui.Text(JL + "/Itme_GWCQP/LabPro"));
            Assert.Equal("Well", Ui.Text(JL + "/LabName"));
            Assert.Equal("Level 1", Ui.Text(JL + "/LabLevel"));
            // The next level's bonus and its cost of 2 are shown beside the current ones.
            Assert.Equal("Now: 2.5% / chapter 1%\nNext: 5% / chapter 2%, costs 2", Ui.Text(JL + "/LabPro"));
            // 2 is the owned amount of goods 3109 (ID 33). That goods is the nStuffID of the
            // raise.
            Assert.Equal("2", Ui.Text(JL + "/Item_WingJLGood0/Label_CostNum"));
            Assert.True(Ui.Active(Win + "/Toggles/ToggleWingJL/objRed"));
            int before = game.Received().Count;
            Ui.Click(JL + "/Btn_JL");
            MSGC2S_WING_JL msg = game.SentAfter<MSGC2S_WING_JL>(before);
            // The raise is sent for the selected line, list 1.
            Assert.Equal(1u, msg.nListID);
            Assert.Equal(3109u, msg.nStuffID);

            Ui.Click(JL + "/Item_WingJLGood1");
            Ui.Click(JL + "/Btn_JL");
            // The second goods is not owned, so the raise is refused by name.
            Assert.Equal("[d200ff]JL Pearl[-] is not enough", Ui.UIManager.CurrentTip);
            game.Server.SendLine("MSGS2C_WING_INFO {\"nSystemLevel\":1,\"jlList\":[{\"listID\":1,\"curLv\":1},{\"listID\":2,\"curLv\":0},{\"listID\":3,\"curLv\":1}]}");
            // The test waits for list 3 to reach level 1 before opening Btn_Line2. At that level
            // the line is already at its highest.
            game.Until(() => ((MainPlayer)Ui.Main).GetOneSWIByListID(3).curLv == 1);
            Ui.Click(JL + "/Btn_Line2");
            Assert.Equal("Ever", Ui.Text(JL + "/LabName"));
            Assert.Equal("Now: 1% / chapter 2.5%\nHighest level reached", Ui.Text(JL + "/LabPro"));
            Ui.Click(JL + "/Btn_JL");
            Assert.Equal("Highest level reached", Ui.UIManager.CurrentTip);
            // Only the first raise went out: the short goods and the top level each sent nothing.
            Assert.Equal(1, game.CountAfter<MSGC2S_WING_JL>(before));
        }
    }

    [Fact]
    public void AdvanceShowsTheMaterialsAgainstTheCountsAndTheResultingWingAndSendsTheRequest()
    {
        using (Game game = Open())
        {
            Ui.Click(Win + "/Toggles/ToggleAdvance");
            // LabelNo stands in for the result panel until a wing is put in.
            Assert.True(Ui.Active(Adv + "/Right/LabelNo"));
            int before = game.Received().Count;
            Ui.Click(Adv + "/Btn_Advance");
            // With no wing in, advancing is refused with a tip.
            Assert.Equal("Put in a wing to advance first", Ui.UIManager.CurrentTip);
            Ui.Click(Adv + "/Btn_WingHelp");
            Assert.Equal("Put in a wing of the last generation and the materials listed, then advance it.", Ui.Text("UIRoot/UIHelp/Lab_Content"));

            Ui.Click(Adv + "/Left/CurWing");
            Ui.Frames(2);
            // The picker offers the bag's Wing of Dusk, ID 22.
            Assert.Equal("[d200ff]Wing of Dusk[-]", Ui.Text(Picker + "/Grid/Item_WingOpera0/LabName"));
            Ui.Click(Picker + "/Grid/Item_WingOpera0");
            Ui.Frames(2);
            Assert.Equal("[ff9600]Wing of Storm[-]", Ui.Text(Adv + "/Label_CurWingName"));
            Assert.Equal("Icon_wing2", Ui.Sprite(Adv + "/Left/CurWing/SprIcon"));
            Assert.Equal("Icon_wcrystal", Ui.Sprite(Adv + "/Left/ItemGoods5/SprIcon"));
            // Each material slot shows owned against needed; 3/3 and 2/2 are both met, so neither
            // is red.
            Assert.Equal("3/3", Ui.Text(Adv + "/Left/ItemGoods5/Lab_BR"));
            Assert.Equal("Icon_wing3", Ui.Sprite(Adv + "/Left/ItemGoods6/SprIcon"));
            Assert.Equal("Icon_down", Ui.Sprite(Adv + "/Left/ItemGoods1/SprIcon"));
            Assert.Equal("2/2", Ui.Text(Adv + "/Left/ItemGoods1/Lab_BR"));
            // Speed 15 to 20, HP (300 - 300) * 1.2 + 800, raise rate 1% to 2%.
            const string right = Adv + "/Right/Panel/Table";
            Assert.Equal("Speed:", Ui.Text(right + "/Item_WingBase1/Label_Name"));
            Assert.Equal("20", Ui.Text(right + "/Item_WingBase1/Label_Add"));
            // HP is (300 - 300) * 1.2 + 800 = 0 + 800 = 800.
            Assert.Equal("800", Ui.Text(right + "/Item_WingBase2/Label_Add"));
            Assert.Equal("2%", Ui.Text(right + "/Item_WingBase3/Label_Add"));
            Assert.Equal("Attack:", Ui.Text(right + "/Item_WingUp1/Label_Name"));
            Assert.Equal("Well bonus:", Ui.Text(right + "/Item_WingWell1/Label_Name"));
            Assert.Equal("2.5%", Ui.Text(right + "/Item_WingWell1/Label_Cur"));
            Ui.Click(Adv + "/Btn_Advance");
            MSGC2S_WING_COMPOSE msg = game.SentAfter<MSGC2S_WING_COMPOSE>(before);
            Assert.Equal(11u, msg.nListID);
            // Advance reuses the compose message, sent with list 11 and the wing put in, ID 22.
            Assert.Equal(22u, msg.nWingID);

            // The answer empties the tab; with a material used up, advancing is refused.
            game.Server.SendLine("MSGS2C_WING_RESULT {\"byType\":1,\"byResult\":1}");
            // A result line brings LabelNo back, so the wing and materials must be put in again.
            game.Until(() => Ui.Active(Adv + "/Right/LabelNo"));
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"data\":[{\"nID\":27,\"nGoodsIndex\":3104,\"nAmount\":0}]}");
            // Zeroing ID 27 leaves no goods 3104. The test waits on the goods count rather than on
            // a label, since the emptied tab shows no material counts.
            game.Until(() => Ui.Main.GetSameGoodsNum(3104) == 0);
            Ui.Click(Adv + "/Left/CurWing");
            Ui.Frames(2);
            Ui.Click(Picker + "/Grid/Item_WingOpera0");
            Ui.Frames(2);
            // Putting the wing back in redraws the materials, and the used-up one reads 0 of 1 in
            // red.
            Assert.Equal("[ff0000]0/1[-]", Ui.Text(Adv + "/Left/ItemGoods2/Lab_BR"));
            Ui.Click(Adv + "/Btn_Advance");
            Assert.Equal("Not enough materials to advance", Ui.UIManager.CurrentTip);
            // The refused advance sent nothing, so the first compose remains the only one.
            Assert.Equal(1, game.CountAfter<MSGC2S_WING_COMPOSE>(before));
        }
    }
}
