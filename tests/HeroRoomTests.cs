/*
 * Each test starts the game against the test server, with server lines (a message class name, then
 * its fields as JSON) that Scenario.Start queues. It then drives the UI by object path through Ui,
 * and asserts on labels, sprites and the messages the client sent. Most hero room tests go through
 * Open, which loads two heroes, a proficiency and one goods stack, waits for them and opens the
 * challenge page on the second boss. Checks on sent messages take Received().Count before an
 * action and pass it to SentAfter or CountAfter, so only later messages count. The using block
 * disposes Game, which stops the server and resets the engine between tests.
 */
using System.Linq;
using Xunit;

/// <summary>The hero boss challenge, its mercenary team and side panel, the arena match screens and the crystal battle panels.</summary>
public class HeroRoomTests
{
    /// <summary>
    /// Team and Side hang off these paths; Team lives inside the challenge page, and Side lives
    /// under the left HUD, not the activity window.
    /// </summary>
    const string Page = "UIRoot/UIGameActive/UIArena_Mercenary/ObjChallenge";
    const string Team = Page + "/UIMercenaryTeam";
    const string Side = "UIRoot/UILeft_new/Left_Arena_Mercenary";

    /// <summary>
    /// Hero 1 is level 2 and hero 2 is level 1, so the team list, which puts the higher level
    /// first, shows hero 1 in row 1 and hero 2 in row 2.
    /// </summary>
    const string Heroes = "MSGS2C_HEROHOUSE_INFO {\"heros\":[{\"heroID\":1,\"level\":2},{\"heroID\":2,\"level\":1}]}";
    /// <summary>
    /// Proficiency 30 belongs to hero index 1, the boss that Open picks as list item 2; this is why
    /// its bar reads "30/100".
    /// </summary>
    const string Profic = "MSGS2C_HEROROOM_PROFIC {\"heroindex\":1,\"profic\":30}";
    /// <summary>
    /// A single package entry of goods 3001; Open waits for the package count to reach 1 before it
    /// clicks anything.
    /// </summary>
    const string Ore = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":3001,\"nAmount\":2,\"nPos\":0,\"nQuality\":1}]}";

    /// <summary>
    /// Builds the player int data line that the client reads for the day's use and buy counts. From
    /// the asserts: Counts(1, 0) shows green "1/3", Counts(3, 0) shows red "3/3", and Counts(3, 1)
    /// shows green "3/4", so each bought count adds one to the base limit of three.
    /// </summary>
    static string Counts(int used, int bought)
    {
        return "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"heroroomusecount\",\"nValue\":" + used + "},{\"szName\":\"heroroombuycount\",\"nValue\":" + bought + "}]}";
    }

    /// <summary>The challenge page opened from the HUD (the activity window's hero room page), with the Wolf Hero (proficiency 30) chosen.</summary>
    static Game Open(params string[] lines)
    {
        // Concat puts the caller's lines after the shared three, so a test's count line arrives
        // after the heroes, the proficiency and the goods.
        Game game = Scenario.Start(new[] { Heroes, Profic, Ore }.Concat(lines).ToArray());
        // Clicking before both heroes and the goods have landed would draw the boss and team lists
        // from empty data, so the wait comes first.
        game.Until(() => Ui.Main.myPlayerYBSystem.dicYBHeros.Count == 2 && Ui.Main.Package.Count == 1);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
        // The HUD button opens the activity window; ShowHeroRoom is then called by name to switch
        // it to the hero room page.
        Ui.Call("UIRoot/UIGameActive", "ShowHeroRoom");
        // Bosses are ordered by level, so item 2 is hero index 1 and item 1 (the Fox Hero) is hero
        // index 3. Two frames let the page redraw for the new choice.
        Ui.Click(Page + "/MerBossList/Item_MerBoss_2");
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void TheChallengeScreenShowsTheBossesTheirProficiencyAndDrops()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            // Lowest level first; the chosen boss is checked.
            Assert.Equal("Fox Hero", Ui.Text(Page + "/MerBossList/Item_MerBoss_1/LabName"));
            Assert.Equal("Lv30", Ui.Text(Page + "/MerBossList/Item_MerBoss_2/LabLv"));
            Assert.Equal("Warrior", Ui.Text(Page + "/MerBossList/Item_MerBoss_2/LabState"));
            Assert.True(Ui.Active(Page + "/MerBossList/Item_MerBoss_2/ObjCheck"));
            // The normal tab lists just two bosses.
            Assert.False(Ui.Active(Page + "/MerBossList/Item_MerBoss_3"));
            Assert.Equal("[00ff00]1/3[-]", Ui.Text(Page + "/Num_SDlave"));
            Assert.Equal("30/100", Ui.Text(Page + "/UIModelInfo/ModelDown/Lab_Adept/Progress_Adept/Label_PNum"));
            Assert.Equal("Single challenge", Ui.Text(Page + "/UIModelInfo/ModelDown/Lab_OorT"));
            Ui.Click(Page + "/Btn_Attribute");
            // Each attribute line is a coloured name, padding, a tab and the value, ending with a
            // newline.
            Assert.Equal("[FFD283FF]Attack:[-]          \t500\n[FFD283FF]Defence:[-]          \t120\n", Ui.Text(Page + "/UIAttribute/LabInfo1"));

            // Its drops at proficiency 30: what the client shows of the 0-50 band.
            Ui.Click(Page + "/Btn_Drop");
            Assert.Equal("Icon_ore", Ui.Sprite(Page + "/UIDrop/Goods_Panel/Item_Goods(Clone)/SprIcon"));
            // At proficiency 30 the drop panel holds exactly one goods item.
            Assert.Equal(1, Ui.Find(Page + "/UIDrop/Goods_Panel").transform.childCount);

            // A new proficiency redraws the bar of the boss shown.
            Ui.Click(Page + "/Btn_ModelInfo");
            // Sent while the model info view is open, so the bar of the boss shown must redraw
            // from 30 to 60 without a click.
            game.Server.SendLine("MSGS2C_HEROROOM_PROFIC {\"heroindex\":1,\"profic\":60}");
            game.Until(() => Ui.Text(Page + "/UIModelInfo/ModelDown/Lab_Adept/Progress_Adept/Label_PNum") == "60/100");

            // The time-limited tab: the boss of 20:00 to 21:00 is there at 20:05.
            Ui.Click(Page + "/Toggle/TogPanel/ToggleS2");
            Assert.Equal("Bear Hero", Ui.Text(Page + "/MerBossList/Item_MerBoss_1/LabName"));
            Ui.Frames(2);
            // At 20:05, a boss that leaves at 21:00 has 55 minutes left. The label is read after
            // two more frames because it is filled after the tab switch.
            Assert.Equal("Leaves in 0h 55m", Ui.Text(Page + "/MerBossList/Item_MerBoss_1/Lab_DisAppear"));
            Assert.True(Ui.Active(Page + "/LabTip"));
        }
    }

    [Fact]
    public void BuyingACountAsksTheServerAndItsAnswerRedrawsTheCounts()
    {
        using (Game game = Open(Counts(3, 0)))
        {
            Ui.Click(Page + "/Btn_AddNum");
            // 20 gems buy one count. A VIP 2 player may buy two a day and has bought 0, and the
            // next VIP level (3) buys three.
            Assert.Equal("Buy one more challenge for 20 gems?\nVIP 2 purchases today: [00ff00]0/2[-]\nVIP 3 buys 3 challenges a day", Ui.Text(Page + "/BuyInfo/Lab_Buy"));
            int before = game.Received().Count;
            Ui.Click(Page + "/BuyInfo/btn_buy");
            // SentAfter waits for a buy request sent after the snapshot; the buy box closes as
            // soon as the request goes.
            game.SentAfter<MSGC2S_HEROROOM_BUYCOUNT>(before);
            Assert.False(Ui.Active(Page + "/BuyInfo"));

            game.Server.SendLine(Counts(3, 1));
            // The new counts come first, then the result; the label reads 3 used of 3 + 1.
            game.Server.SendLine("MSGS2C_HEROROOM_BUYCOUNTRESULT {}");
            game.Until(() => Ui.Text(Page + "/Num_SDlave") == "[00ff00]3/4[-]");
        }
    }

    [Fact]
    public void TooFewCountsOrGemsIsTold()
    {
        using (Game game = Open(Counts(3, 0)))
        {
            int before = game.Received().Count;
            // Three of three used: neither entering nor a quick clear opens.
            Assert.Equal("[ff0000]3/3[-]", Ui.Text(Page + "/Num_SDlave"));
            Ui.Click(Page + "/Btn_Enter");
            Assert.Equal("No challenges left today", Ui.UIManager.CurrentTip);
            Assert.False(Ui.Active(Team));
            Ui.Click(Page + "/Btn_SaoDang");
            Assert.False(Ui.Active(Page + "/UIEnterSD"));

            // 10 gems, 20 needed.
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"Gem\":80", "\"Gem\":10"));
            game.Until(() => GameCurrency.Gem == 10);
            Ui.Click(Page + "/Btn_AddNum");
            Ui.Click(Page + "/BuyInfo/btn_buy");
            Assert.Equal("Not enough gems", Ui.UIManager.CurrentTip);
            // No buy request may follow the snapshot, either from the refused entry or from the
            // gem shortfall.
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROROOM_BUYCOUNT>(before));
        }
    }

    [Fact]
    public void AllBoughtOrNoVipOpensTheVipPageInsteadOfBuying()
    {
        // At VIP 2 both purchases are used (3 used, 2 bought), so buying again sends the player to
        // the VIP page.
        using (Game game = Open(Counts(3, 2)))
        {
            int before = game.Received().Count;
            Ui.Click(Page + "/Btn_AddNum");
            // The count in brackets is the next VIP level's daily purchases: 3 at VIP 2 here, and
            // 1 at VIP 0 below.
            Assert.StartsWith("A higher VIP buys more challenges (3)", Ui.Text(Page + "/BuyInfo/Lab_Buy"));
            Ui.Click(Page + "/BuyInfo/btn_buy");
            Assert.Equal(UIRecSyetem_Type.VIP, UIRechargeSyetem.wantOpenUI);
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROROOM_BUYCOUNT>(before));
            // Closing the VIP page brings the activity window back.
            Ui.Click("UIRoot/UIRechargeSystem/Btn_CloseRecharge");
            // Closing the recharge window brings back the activity window the buy was made from.
            Assert.True(Ui.Active("UIRoot/UIGameActive"));

            game.Server.SendLine(Scenario.MainPlayer.Replace("\"vipLevel\":2", "\"vipLevel\":0"));
            game.Until(() => MyVip.vipLV == 0);
            Ui.Click(Page + "/Btn_AddNum");
            Assert.Equal("A higher VIP buys more challenges (1)\nYou are not VIP yet\nVIP 1 buys 1 challenges a day", Ui.Text(Page + "/BuyInfo/Lab_Buy"));
        }
    }

    [Fact]
    public void AQuickClearSendsItsRequestAndShowsTheGoodsItBrought()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            Ui.Click(Page + "/Btn_SaoDang");
            Assert.Equal("[00ff00]2/1[-]", Ui.Text(Page + "/UIEnterSD/Sweep/LabCount"));
            int before = game.Received().Count;
            Ui.Click(Page + "/UIEnterSD/BtnEnterSD");
            // The quick clear request carries the boss that Open chose, hero index 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_HEROROOM_RADIS>(before).heroindex);

            game.Server.SendLine("MSGS2C_HEROROOM_RADISRESULT {\"data\":[{\"goodsindex\":3001,\"goodscount\":3},{\"goodsindex\":3002,\"goodscount\":1}]}");
            game.Until(() => Ui.Active(Page + "/UIEnterSD/Result"));
            Assert.Equal("Icon_soulstone", Ui.Sprite(Page + "/UIEnterSD/Result/DL_Container/Item_DL2/SprIcon"));
            // Result items follow the message order: item 1 is goods 3001 with count 3, and item 2
            // is goods 3002, shown by its icon.
            Assert.Equal("3", Ui.Text(Page + "/UIEnterSD/Result/DL_Container/Item_DL1/Lab_BR"));
            // Only two goods came, so no third slot is active.
            Assert.False(Ui.Active(Page + "/UIEnterSD/Result/DL_Container/Item_DL3"));
            // Again, from the result.
            before = game.Received().Count;
            // Clearing again from the result sends a fresh request for the same boss.
            Ui.Click(Page + "/UIEnterSD/Result/Btn_SDAgain");
            Assert.Equal(1, game.SentAfter<MSGC2S_HEROROOM_RADIS>(before).heroindex);
        }
    }

    /// <summary>
    /// Picks list row `row` into team slot `slot`. Each click is followed by two frames, because
    /// the selection list and the slot redraw on later frames.
    /// </summary>
    static void Pick(int slot, int row)
    {
        Ui.Click(Team + "/One/MercenaryList/Item_ArenaMer_" + slot);
        Ui.Frames(2);
        Ui.Click(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_" + row);
        Ui.Frames(2);
    }

    [Fact]
    public void TheTeamSendsThePickedHeroesWithTheEnterRequest()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            Ui.Click(Page + "/Btn_Enter");
            // The chosen boss takes at most two mercenaries, so the count starts at 0/2 and slot 3
            // is hidden.
            Assert.Equal("0/2", Ui.Text(Team + "/One/Lab_MercenaryNum"));
            Assert.Equal("Aria", Ui.Text(Team + "/One/Label_Name"));
            Assert.False(Ui.Active(Team + "/One/MercenaryList/Item_ArenaMer_3"));
            // The fates panel opens with none of its eight fates set.
            Ui.Click(Team + "/btn_Fate");
            Assert.True(Ui.Active(Team + "/Fate"));
            // No fate row is active, as no fates are set.
            Assert.False(Ui.Active(Team + "/Fate/Content/Fate_1"));
            Ui.Call(Team, "HideFate");

            // The list: higher level first; a picked hero leaves it.
            Ui.Click(Team + "/One/MercenaryList/Item_ArenaMer_1");
            Ui.Frames(2);
            Assert.Equal("Knight", Ui.Text(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_1/LabName"));
            Assert.Equal("Warrior(Front)", Ui.Text(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_1/LabState"));
            Ui.Click(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_2");
            Ui.Frames(2);
            // Row 2 was hero 2, so slot 1 now shows its avatar and the count becomes 1/2.
            Assert.Equal("hero_2", Ui.Sprite(Team + "/One/MercenaryList/Item_ArenaMer_1/Avatar"));
            Assert.Equal("1/2", Ui.Text(Team + "/One/Lab_MercenaryNum"));
            // Hero 2 has left the list, so row 1 is still hero 1, and it goes into slot 2.
            Pick(2, 1);
            Assert.False(Ui.Active(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_2"));

            // A full team goes at once.
            int before = game.Received().Count;
            Ui.Click(Team + "/btn_IntoFuben");
            MSGC2S_HEROROOM_SINGLE_ENTER enter = game.SentAfter<MSGC2S_HEROROOM_SINGLE_ENTER>(before);
            Assert.Equal(1, enter.heroindex);
            // Enter lists the heroes in slot order (hero 2, then hero 1), and num is the team
            // size. A full team sends without asking.
            Assert.Equal(new[] { 2, 1 }, enter.data.Select(d => d.convoyindex));
            Assert.Equal(2, enter.num);
        }
    }

    [Fact]
    public void TheTypeFilterListsTheHeroesOfTheTypeChosen()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            Ui.Click(Page + "/Btn_Enter");
            Ui.Click(Team + "/One/MercenaryList/Item_ArenaMer_1");
            Ui.Frames(2);
            Ui.Click(Team + "/Select_Mer/Btn_ChoseType");
            // Type 2 leaves only the Archer, hero 2, in the list, and choosing a type closes the
            // type panel.
            Ui.Click(Team + "/Select_Mer/ObjArenaType/Btn_Type2");
            Assert.False(Ui.Active(Team + "/Select_Mer/ObjArenaType"));
            Assert.Equal("Archer", Ui.Text(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_1/LabName"));
            Assert.False(Ui.Active(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_2"));
            Ui.Click(Team + "/Select_Mer/Btn_ChoseType");
            // Type 0 is labelled "All" and brings every owned hero back.
            Ui.Click(Team + "/Select_Mer/ObjArenaType/Btn_Type0");
            Assert.Equal("All", Ui.Text(Team + "/Select_Mer/Btn_ChoseType"));
            Assert.True(Ui.Active(Team + "/Select_Mer/MyArena_List/Item_PlayerMer_2"));
        }
    }

    [Fact]
    public void TooFewMercenariesIsToldAndAPartTeamAsksFirst()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            int before = game.Received().Count;
            // The Fox Hero takes two to four.
            Ui.Click(Page + "/MerBossList/Item_MerBoss_1");
            Ui.Frames(2);
            Ui.Click(Page + "/Btn_Enter");
            Pick(1, 1);
            Ui.Click(Team + "/btn_IntoFuben");
            // One mercenary is below the Fox Hero's minimum of two, so only a tip shows and no
            // confirmation opens.
            Assert.Equal("Too few mercenaries", Ui.UIManager.CurrentTip);
            Assert.False(Ui.Active(Team + "/AreYouSure"));

            Pick(2, 1);
            Ui.Click(Team + "/btn_IntoFuben");
            Assert.Equal("Your team is not full. Enter anyway?", Ui.Text(Team + "/AreYouSure/IntoTips"));
            // A team of two out of four asks first; nothing is sent until the player confirms.
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROROOM_SINGLE_ENTER>(before));
            // Saying No closes the question and still sends no request.
            Ui.Click(Team + "/AreYouSure/btn_No");
            Assert.False(Ui.Active(Team + "/AreYouSure"));
            Ui.Click(Team + "/btn_IntoFuben");
            Ui.Click(Team + "/AreYouSure/btn_Sure");
            // After confirming, the request names the Fox Hero, hero index 3.
            Assert.Equal(3, game.SentAfter<MSGC2S_HEROROOM_SINGLE_ENTER>(before).heroindex);
        }
    }

    [Fact]
    public void TheSidePanelShowsTheBossRoomsGoalsHpAndDamage()
    {
        using (Game game = Open(Counts(1, 0)))
        {
            Ui.Click(Page + "/Btn_Enter");
            Pick(1, 1);
            Pick(2, 1);
            Ui.Click(Team + "/btn_IntoFuben");
            // Sent waits for the enter request before the server answers with the region entry
            // that opens the side panel.
            game.Sent<MSGC2S_HEROROOM_SINGLE_ENTER>();

            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"nMapResID\":1,\"nRegionID\":101,\"usage\":2}");
            game.Until(() => Ui.Active(Side));
            // The fight is counted in; no skills until it ends.
            Assert.Equal("three_font", Ui.Sprite("UIRoot/UITop/bg_Countdown"));
            Assert.False(Ui.Main.CanUseSkill);
            // 260 frames outlast the countdown (the arena test below steps it every 50 frames),
            // after which the sprite clears and skills unlock.
            Ui.Frames(260);
            Assert.Equal("", Ui.Sprite("UIRoot/UITop/bg_Countdown"));
            Assert.True(Ui.Main.CanUseSkill);
            // The goal text comes from the room's clear condition: kill the boss within 180
            // seconds.
            Assert.Equal("Defeat the boss\nWin within 180 s", Ui.Text(Side + "/Lab_Aims"));
            Assert.Equal("Knight", Ui.Text(Side + "/Panel_HeroRoom/Item_MerInfo1/Lab_Name"));
            Assert.Equal("Lv:2", Ui.Text(Side + "/Panel_HeroRoom/Item_MerInfo1/Lab_Lv"));
            // Only two mercenaries entered, so the third row is hidden.
            Assert.False(Ui.Active(Side + "/Panel_HeroRoom/Item_MerInfo3"));

            // Hero 1 (Health 200 at level 2) has 80 left.
            game.Server.SendLine("MSGS2C_HEROROOM_CURHP {\"convoyindex\":1,\"hurt\":10,\"curhp\":80}");
            // 80 left of hero 1's 200 Health at level 2 sets the slider to 80 / 200 = 0.4.
            game.Until(() => Ui.Get<UISlider>(Side + "/Panel_HeroRoom/Item_MerInfo1/Slider_Hp").value == 0.4f);

            Ui.Click(Side + "/Btn_Hurt");
            game.Server.SendLine("MSGS2C_HEROROOM_CONVOYINFO {\"totalhurt\":1000,\"data\":[{\"convoyindex\":1,\"level\":2,\"hurt\":250},{\"convoyindex\":2,\"level\":1,\"hurt\":750}]}");
            // The damage view fills after its message arrives: hero 2's 750 of the 1000 total
            // reads 75%, and the wait also checks that the label is active.
            game.Until(() => Ui.Active(Side + "/Panel_HeroRoom/Item_MerInfo2/Lab_ProportionValue") && Ui.Text(Side + "/Panel_HeroRoom/Item_MerInfo2/Lab_ProportionValue") == "75%");
            Assert.Equal("250", Ui.Text(Side + "/Panel_HeroRoom/Item_MerInfo1/Lab_AmountValue"));
            // In the damage view each row shows its amount and hides the hp slider.
            Assert.False(Ui.Active(Side + "/Panel_HeroRoom/Item_MerInfo1/Slider_Hp"));

            // Leaving the room closes it.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"nMapResID\":1,\"nRegionID\":1}");
            // A region entry with no usage field leaves the room, and the side panel closes.
            game.Until(() => !Ui.Active(Side));
        }
    }

    [Fact]
    public void TheMatchHeaderShowsBothFightersCountsDownAndStartsTheFight()
    {
        // The player's rank info (score 1250) and the opponent's info arrive with the opponent's
        // unit, which has 1000 of 4000 HP.
        using (Game game = Scenario.Start("MSGS2C_NEWARENA_RANKINFO {\"score\":1250,\"rank\":12}", "MSGS2C_NEWARENA_SUFFERINFO {\"name\":\"Borin\",\"lvl\":105,\"occ\":2,\"score\":1650,\"rank\":5}",
            "MSGS2C_ADDPLAYER {\"dwID\":501,\"szName\":\"Borin\",\"byLevel\":105,\"byOccupation\":2,\"Hp\":1000,\"MaxHP\":4000,\"fX\":12,\"fZ\":10}"))
        {
            const string Top = "UIRoot/UIArena_Top";
            game.Until(() => Ui.Active(Top));
            Assert.Equal("Aria", Ui.Text(Top + "/Player/LabelName"));
            Assert.Equal("1250", Ui.Text(Top + "/Player/LabScore"));
            // The player's level icon is picked by score from the arena levels, each of which
            // holds from its MinScore on.
            Assert.Equal("arena_lv3", Ui.Sprite(Top + "/Player/IconLvl"));
            Assert.Equal("Borin", Ui.Text(Top + "/Other/LabelName"));
            // Compared with the helper's own output, so the assert holds whatever format that
            // helper gives level 105.
            Assert.Equal(Helper.SupremeLvDaiLv(105u), Ui.Text(Top + "/Other/LabLvl"));
            Assert.Equal("occ_2", Ui.Sprite(Top + "/Other/IconOcc"));
            Assert.Equal("00:05:00", Ui.Text(Top + "/LabelTime"));

            // Five steps a second apart, then the fight begins: the clock runs and the HP bars follow.
            int before = game.Received().Count;
            string[] steps = { "three_font", "two_font", "one_font", "ready_font", "go_font" };
            foreach (string step in steps)
            {
                Assert.Equal(step, Ui.Sprite(Top + "/bg_Countdown"));
                // 50 frames make one countdown step, a second apart.
                Ui.Frames(50);
            }
            Assert.Equal(string.Empty, Ui.Sprite(Top + "/bg_Countdown"));
            // The begin request follows the last step; the snapshot taken before the countdown
            // keeps earlier messages out.
            game.SentAfter<MSGC2S_NEWARENA_BEGIN>(before);
            // 51 frames pass one second, so the five minute clock shows one second less.
            Ui.Frames(51);
            Assert.Equal("00:04:59", Ui.Text(Top + "/LabelTime"));
            Assert.Equal(0.75f, Ui.Get<UISprite>(Top + "/Player/hp").fillAmount);
            // The opponent's bar is 1000 / 4000 = 0.25.
            Assert.Equal(0.25f, Ui.Get<UISprite>(Top + "/Other/hp").fillAmount);
        }
    }

    [Fact]
    public void TheRewardsHaveTwoTabsAndTheRulesOpenForTheRank()
    {
        using (Game game = Scenario.Start())
        {
            const string Reward = "UIRoot/UIPVPActive/UIArena_Reward";
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_PVP");
            Ui.Click("UIRoot/UIPVPActive/Btn_ArenaReward");
            // Each reward row shows its MinRank-MaxRank range; row 2 covers ranks 2 to 10.
            Assert.Equal("2-10", Ui.Text(Reward + "/Reward/Item_Reward2/LabRank"));
            Assert.Equal("20", Ui.Text(Reward + "/Reward/Item_Reward1/Item_Good2/Lab_BR"));
            // The reward tab is open first, with the score tab hidden.
            Assert.False(Ui.Active(Reward + "/Score"));

            Ui.Click(Reward + "/Btn_Score");
            Assert.False(Ui.Active(Reward + "/Reward"));
            Assert.Equal("arena_lv7", Ui.Sprite(Reward + "/Score/Icon1"));
            // The score tab lists the levels from the highest icon down: Icon1 shows level 7 and
            // Icon7 shows level 1.
            Assert.Equal("arena_lv1", Ui.Sprite(Reward + "/Score/Icon7"));
            Ui.Click(Reward + "/Btn_Reward");
            Assert.True(Ui.Active(Reward + "/Reward"));
            Ui.Click(Reward + "/Btn_Close");
            Assert.False(Ui.Active(Reward));

            // The rules panel of the first commit shows nothing yet.
            Ui.Click("UIRoot/UIPVPActive/Btn_ArenaRule");
            Assert.False(Ui.Active("UIRoot/UIPVPActive/UIArena_Rule"));
        }
    }

    [Fact]
    public void TheBattlePanelsDrawEachSyncMessageOnce()
    {
        using (Game game = Scenario.Start("MSGS2C_CRYSTAL_ROUND {\"round\":2,\"lasttime\":90}",
            "MSGS2C_CRYSTAL_SYNC_TEAMSTATUS {\"redCrystalNum\":3,\"blueCrystalNum\":2,\"redResourceNum\":450,\"blueResourceNum\":300}",
            "MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS {\"points\":35,\"dir\":-1}"))
        {
            const string Info = "UIRoot/UIBattle_TInfo";
            // Each panel clears its stored sync message (infoMsg, info) once it has drawn it, so
            // the waits and the null checks show that every message is drawn once.
            game.Until(() => Ui.Active(Info) && Ui.Active("UIRoot/UIBattle_ResP") && UIBattle_TInfo.infoMsg == null);
            // Both labels read red then blue, joined by a colon.
            Assert.Equal("3:2", Ui.Text(Info + "/ObjBattleInfo/Label_FlagNum"));
            Assert.Equal("450:300", Ui.Text(Info + "/ObjBattleInfo/Label_Score"));
            Assert.Equal("Round 2", Ui.Text(Info + "/Times/Label_Round"));
            Assert.Equal("Round 2", Ui.Text(Info + "/ObjBattleInfo/Label_Round"));
            // 35 points set the slider to 0.35.
            Assert.Equal(0.35f, Ui.Get<UISlider>("UIRoot/UIBattle_ResP/MyObject/Slider").value);
            // dir -1 turns the arrow to 180 degrees on z, compared to one decimal place.
            Assert.Equal(180f, Ui.Find("UIRoot/UIBattle_ResP/MyObject/Slider/jiantou").transform.localRotation.eulerAngles.z, 1);
            Assert.Null(UIBattle_ResP.info);

            // The kill ranking comes to the open panel; the team's labels keep what was drawn.
            game.Server.SendLine("MSGS2C_CRYSTAL_KILLRANKLIST {\"selfkillnum\":4,\"selfrank\":0,\"twrInfo\":[{\"rolename\":\"Borin\",\"killnum\":9},{\"rolename\":\"Cade\",\"killnum\":6}]}");
            // Names and ranks are drawn as newline-joined lists in message order.
            game.Until(() => Ui.Text(Info + "/ObjKillRank/Label_Name") == "Borin\nCade");
            Assert.Equal("1\n2", Ui.Text(Info + "/ObjKillRank/Label_Rank"));
            Assert.Equal("4 kills", Ui.Text(Info + "/ObjKillRank/Label_MyKillNum"));
            // selfrank 0 leaves the player's rank label empty.
            Assert.Equal(string.Empty, Ui.Text(Info + "/ObjKillRank/Label_MyRank"));
            // The kill ranking redraws its own labels only; the team counts drawn earlier stay.
            Assert.Equal("3:2", Ui.Text(Info + "/ObjBattleInfo/Label_FlagNum"));

            // The round's clock ticks down a second at a time.
            string left = Ui.Text(Info + "/Times/Label_LastTime");
            // 51 frames cover one second, so the round's remaining time must have changed.
            Ui.Frames(51);
            Assert.NotEqual(left, Ui.Text(Info + "/Times/Label_LastTime"));
        }
    }

    [Fact]
    public void TheLeagueWarKillRankingShowsARowAPlayer()
    {
        using (Game game = Scenario.Start())
        {
            const string Rank = "UIRoot/UITradeBattle/KillRank";
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_TradeBattleCity");
            Ui.Call("UIRoot/UITradeBattle", "ShowKillRank");
            // No rank rows show before any ranking arrives.
            Assert.False(Ui.Active(Rank + "/Item_LkftRank_1"));

            // The open page redraws: ranks 1 to 3 by icon, others by number, 0 as unranked.
            game.Server.SendLine("MSGS2C_LEAGUE_WAR_KILL_RANK {\"data\":[{\"nRank\":1,\"nKillNum\":12,\"cPlayerName\":\"Borin\",\"cFamilyName\":\"Iron\"},{\"nRank\":4,\"nKillNum\":3,\"cPlayerName\":\"Cade\"},{\"nRank\":0,\"cPlayerName\":\"Aria\"}]}");
            // Row 3 appearing means the open page redrew all three entries.
            game.Until(() => Ui.Active(Rank + "/Item_LkftRank_3"));
            Assert.Equal("fst_font", Ui.Sprite(Rank + "/Item_LkftRank_1/IconNum"));
            Assert.Equal("Iron", Ui.Text(Rank + "/Item_LkftRank_1/LabTrade"));
            Assert.Equal("12", Ui.Text(Rank + "/Item_LkftRank_1/LabNum"));
            Assert.Equal("4", Ui.Text(Rank + "/Item_LkftRank_2/LabRank"));
            // Rank 4 is written as a number and its icon is hidden; only ranks 1 to 3 use icons.
            Assert.False(Ui.Active(Rank + "/Item_LkftRank_2/IconNum"));
            Assert.Equal("Unranked", Ui.Text(Rank + "/Item_LkftRank_3/LabRank"));
            // Three entries make three rows; row 4 stays hidden.
            Assert.False(Ui.Active(Rank + "/Item_LkftRank_4"));
        }
    }

    [Fact]
    public void TheBloodyBattleHelpKeepsItsDontShowSetting()
    {
        // Entering the bloody battle's copy opens its help; ticked and closed, it stays shut the next time.
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":10002,\"usage\":2}"))
        {
            game.Until(() => Ui.Active("UIRoot/UIBloodyBattleHelp"));
            Ui.Click("UIRoot/UIBloodyBattleHelp/Check");
            int before = game.Received().Count;
            Ui.Call("UIRoot/UIBloodyBattleHelp", "Hide");
            // Closing the help with the box ticked sends the setting to the server as key 10,
            // value 1.
            MSGC2S_MISC_SETHOTKEY key = game.SentAfter<MSGC2S_MISC_SETHOTKEY>(before);
            Assert.Equal(new uint[] { 10, 1 }, new[] { key.nKey, key.nValue });
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":10002,\"usage\":2}");
            // On the second entry the help no longer opens, so the wait is for the room help
            // button instead.
            game.Until(() => Ui.Active("UIRoot/UITopRight_Btn/RoomBtnList/BtnRoomHelp"));
            // Two more frames let a late opening of the help show before the assert.
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UIBloodyBattleHelp"));
            Ui.Click("UIRoot/UITopRight_Btn/RoomBtnList/BtnRoomHelp");
            // Opening the help by hand shows the box still ticked.
            Assert.True(Ui.Get<UIToggle>("UIRoot/UIBloodyBattleHelp/Check").value);
        }
    }
}
