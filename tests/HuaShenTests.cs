/*
 * Drives the transformation screens through scripted server lines and UI clicks. Each test starts
 * a game with goods, awaken-state, talent and int-data messages, waits until the client has
 * applied them, opens a screen, and compares labels, colours, sprites and active flags with the
 * expected text. Requests are checked from a marker: the count of received messages is taken
 * before a click, and the request type is looked for only after it, so earlier traffic never
 * matches. Answers are then played back as server lines, and the test waits on a visible change.
 * Start must finish its wait before OpenGod or OpenHuaShen click, so the screens build from loaded
 * data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The transformation (huashen) screens: the awaken screen, the talents and the dungeon.</summary>
public class HuaShenTests
{
    const string God = "UIRoot/UIEquipment/UIToGod";
    /// <summary>
    /// Every path below is composed from this root, so moving the window means changing only this
    /// constant.
    /// </summary>
    const string HS = "UIRoot/UIHuaShen";
    const string TF = HS + "/UIHuaShenTF";
    /// <summary>
    /// Every talent tree item path is built from the left-side view under the talents panel.
    /// </summary>
    const string Tree = TF + "/HSTF_Left/HSTFView";
    const string FB = HS + "/UIHuaShenFB";

    // Worn: 21 Dragon Blade and 22 Dragon Helm (step 6, 2 stars, set 601; the helm awakened), 23 Cloth Boots (step 3).
    const string Worn = "{\"nID\":21,\"nGoodsIndex\":1101,\"nAmount\":1,\"nPos\":1,\"bEquip\":1,\"nQuality\":5},{\"nID\":22,\"nGoodsIndex\":1102,\"nAmount\":1,\"nPos\":2,\"bEquip\":1,\"nQuality\":5},{\"nID\":23,\"nGoodsIndex\":1103,\"nAmount\":1,\"nPos\":5,\"bEquip\":1,\"nQuality\":2}";
    /// <summary>
    /// The list has bAll 1: the three worn pieces plus loose stacks of 3 of index 3903, 2 of 3002
    /// and 1 of 3904. The awaken and skill tests read their held counts from these amounts; for
    /// example, the blade's cost label 3/2 is the 3 held of index 3903 over the 2 needed.
    /// </summary>
    const string Goods = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[" + Worn + ",{\"nID\":31,\"nGoodsIndex\":3903,\"nAmount\":3,\"nPos\":0},{\"nID\":32,\"nGoodsIndex\":3002,\"nAmount\":2,\"nPos\":1},{\"nID\":33,\"nGoodsIndex\":3904,\"nAmount\":1,\"nPos\":2}]}";
    /// <summary>
    /// Only goods 22 gets nState 1, with nSkillID 0. The blade 21 and the boots 23 stay unawakened,
    /// which is why the skill and dismantle tabs list the helm alone.
    /// </summary>
    const string HelmAwake = "MSGS2C_HUASHEN_GOODS {\"data\":[{\"nGoodsID\":22,\"nState\":1,\"nSkillID\":0}]}";
    /// <summary>
    /// Gives three free points and talent 1 at level 1; the tree's 1/3 and "Talent points: 3" come
    /// from here.
    /// </summary>
    const string Talents = "MSGS2C_HUASHEN_TIANFU_INFO {\"nPoint\":3,\"data\":[{\"nTianfuID\":1,\"nLevel\":1}]}";
    /// <summary>
    /// Gives 1800 of huashentime and one purchase already made; the no-time test replaces this line
    /// with one holding 0.
    /// </summary>
    const string Time = "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashentime\",\"nValue\":1800},{\"szName\":\"huashengroombuycount\",\"nValue\":1}]}";

    static Game Start(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        // Talent data and the awaken state must both be applied before the screens open. A
        // non-empty talent dictionary proves the Talents line landed; huashen state 1 on goods 22
        // proves HelmAwake did. GetGoods is checked for null first because the goods may not be
        // loaded when the condition first runs.
        game.Until(() => UnitySingleton<PlayerManager>.Instance.MainPlayer.myHuaShenTianFuData.dictPlayerHuaShenTianFuData.Count > 0 && Ui.Main.GetGoods(22) != null
            && Ui.Main.GetGoods(22).GetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE) == 1);
        return game;
    }

    /// <summary>The equipment window and its awaken tab (Btn_HS).</summary>
    static Game OpenGod(string goods = Goods, string player = Scenario.MainPlayer)
    {
        // The goods and player parameters let the poor-player test pass fewer crystals and less
        // gold while keeping the awaken state and talents.
        Game game = Start(player, goods, HelmAwake, Talents);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Forging");
        Ui.Click("UIRoot/UIEquipment/BtnList/Btn_HS");
        // Three frames let the awaken tab build its item rows before a test reads them.
        Ui.Frames(3);
        return game;
    }

    static Game OpenHuaShen(string time = Time, string points = Talents)
    {
        Game game = Start(Goods, HelmAwake, points, time);
        // Waits for the buy count of 1 from the time line, so the dungeon's purchase label reads
        // 1/3 when the tab opens.
        game.Until(() => Ui.Main.GetIntData("huashengroombuycount") == 1);
        // The trial opens the window on its talents tab, so the dungeon toggle is clicked
        // afterwards to land on the dungeon tab.
        OpenByTrial();
        Ui.Click(HS + "/Toggles/ToggleHSFB");
        Ui.Frames(3);
        return game;
    }

    /// <summary>The window as the daily targets' transformation trial opens it: on its talents.</summary>
    static void OpenByTrial()
    {
        // The daily-targets button opens the list whose item 205 holds the trial's button.
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
        Ui.Click("UIRoot/UIGameActive/DayActive/Grid/205/btn_GetReward");
    }

    [Fact]
    public void TheAwakenTabListsTheWornPiecesWithTheirCostsSuitAndEffects()
    {
        using (Game game = OpenGod())
        {
            // Row 1 is the blade. With 3 and 2 held against 2 and 1 needed, it can awaken, so its
            // red dot and selection mark show.
            Assert.Equal("[ff9600]Dragon Blade[-]", Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_Name"));
            Assert.Equal("Can awaken", Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_lv"));
            Assert.True(Ui.Active(God + "/Panel_HS/Item_ZB_1/spr_Red"));
            Assert.True(Ui.Active(God + "/Panel_HS/Item_ZB_1/Select"));
            Assert.Equal("Awakened", Ui.Text(God + "/Panel_HS/Item_ZB_2/Lab_lv"));
            // The boots are only step 3, so they show the step and star requirement instead of a
            // cost.
            Assert.Equal("Step 6 and 2 stars needed", Ui.Text(God + "/Panel_HS/Item_ZB_3/Lab_lv"));
            // Three worn pieces fill three rows, and a fourth row stays hidden.
            Assert.False(Ui.Active(God + "/Panel_HS/Item_ZB_4"));
            // The tab's red dot is on while the blade can awaken; the awakening test sees it go
            // off afterwards.
            Assert.True(Ui.Active(God + "/Tog/Btn_HS_1/Icon_red"));
            // The blade's materials: 3 crystals of 2, 2 soul stones of 1.
            Assert.Equal("3/2", Ui.Text(God + "/Item_Cost1/Lab_BR"));
            Assert.Equal("2/1", Ui.Text(God + "/Item_Cost2/Lab_BR"));
            Assert.True(Ui.Active(God + "/Btn_Make"));
            // Its properties raised by the step's rate (500 per mille), its set's bonus by 150 per mille, grey while unawakened.
            Assert.Equal("Life +300", Ui.Text(God + "/ProInfo/Panel/Tabel/Item_Pro1/HSEffect2/Label_Pro"));
            // Worked: 300 raised by 500 per mille is 300 + 150 = 450.
            Assert.Equal("450", Ui.Text(God + "/ProInfo/Panel/Tabel/Item_Pro1/HSEffect2/Label_upvalue"));
            // Grey marks an effect the piece does not yet give; the awakened helm's matching label
            // is green.
            Assert.Equal(Color.grey, Ui.Get<UILabel>(God + "/ProInfo/Panel/Tabel/Item_Pro1/HSEffect2/Label_Pro").color);
            Assert.Equal("2-piece set", Ui.Text(God + "/ProInfo/Panel/Tabel/Item_Suit/HSSuit1/Label_Pro"));
            Assert.Equal("Set attack +200", Ui.Text(God + "/ProInfo/Panel/Tabel/Item_Suit/HSSuit1/HSEffect1/Label_Pro"));
            // Worked: the set bonus 200 raised by 150 per mille is 200 + 30 = 230.
            Assert.Equal("230", Ui.Text(God + "/ProInfo/Panel/Tabel/Item_Suit/HSSuit1/HSEffect1/Label_upvalue"));

            // The helm: awakened, so no cost and no button.
            Ui.Click(God + "/Panel_HS/Item_ZB_2");
            Ui.Frames(2);
            Assert.Equal("[ff9600]Dragon Helm[-]", Ui.Text(God + "/Item_GoodHS/Lab_GoodsName"));
            Assert.False(Ui.Active(God + "/Btn_Make"));
            Assert.Equal(Color.green, Ui.Get<UILabel>(God + "/ProInfo/Panel/Tabel/Item_Pro1/HSEffect1/Label_Pro").color);
        }
    }

    [Fact]
    public void AwakeningSendsThePieceAndTheAnswerMarksItAwakened()
    {
        using (Game game = OpenGod())
        {
            // The received count before the click is the marker that SentAfter and CountAfter
            // search from, so requests sent while loading can't be matched.
            int before = game.Received().Count;
            Ui.Click(God + "/Btn_Make");
            // The selected row's piece, the blade 21, is the one sent.
            Assert.Equal(21, game.SentAfter<MSGC2S_HUASHEN_EQUIP>(before).nGoodsID);

            // An empty answer body is enough. The client then marks the selected blade awakened:
            // its row label changes, the awaken effect plays and the tab's red dot goes off.
            game.Server.SendLine("MSGS2C_HUASHEN_EQUIP {}");
            game.Until(() => Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_lv") == "Awakened");
            Assert.Equal("[ff9600]Dragon Blade[-]", Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_Name"));
            Assert.False(Ui.Active(God + "/Btn_Make"));
            Assert.True(Ui.Get<ParticleSystem>(God + "/Item_GoodHS/effect_hs").isPlaying);
            Assert.False(Ui.Active(God + "/Tog/Btn_HS_1/Icon_red"));
        }
    }

    [Fact]
    public void TheSkillTabPicksASkillAndSendsItAndTheAnswerShowsItLearned()
    {
        using (Game game = OpenGod())
        {
            Ui.Click(God + "/Tog/Btn_HS_2");
            Ui.Frames(2);
            // Only awakened pieces: the helm, whose one skill wants 2 scrolls (1 held).
            Assert.Equal("[ff9600]Dragon Helm[-]", Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_Name"));
            // Stack 33 holds 1 of index 3904 while the helm's skill wants 2, hence this label
            // before any skill is chosen.
            Assert.Equal("Too few skill materials", Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_lv"));
            Assert.False(Ui.Active(God + "/Panel_HS/Item_ZB_2"));
            Assert.Equal("No skill chosen", Ui.Text(God + "/ProInfo/HSNoEffect"));

            // The skill picker lists the helm's single skill, and a second entry stays hidden;
            // picking it closes the picker.
            Ui.Click(God + "/CurHsSKill");
            Assert.Equal("Guard Lv1", Ui.Text(God + "/HsSKill_pro/Panel_Skill/Item_SKill1/Lab_skill"));
            Assert.False(Ui.Active(God + "/HsSKill_pro/Panel_Skill/Item_SKill2"));
            Ui.Click(God + "/HsSKill_pro/Panel_Skill/Item_SKill1");
            Ui.Frames(2);
            Assert.False(Ui.Active(God + "/HsSKill_pro"));
            Assert.Equal("Guard Lv1", Ui.Text(God + "/ProInfo/Skillpro/Lab_skill"));
            Assert.Equal("Defence +8%", Ui.Text(God + "/ProInfo/Skillpro/Lab_skillEffect"));
            // Shown as held over needed, red while the held count is short.
            Assert.Equal("[ff0000]1/2[-]", Ui.Text(God + "/Item_Cost1/Lab_BR"));

            // Too few scrolls is told; with enough the request goes.
            int before = game.Received().Count;
            Ui.Click(God + "/Btn_Make");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HUASHEN_SKILL>(before));
            // A partial list (bAll 0) raises stack 33 to 2. The wait on GetSameGoodsNum makes sure
            // the second click sees the new count.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":33,\"nGoodsIndex\":3904,\"nAmount\":2,\"nPos\":2}]}");
            game.Until(() => Ui.Main.GetSameGoodsNum(3904) == 2);
            Ui.Click(God + "/Btn_Make");
            // The marker from before the refused click still works, because the only skill request
            // after it is this one, carrying helm 22 and skill 602.
            MSGC2S_HUASHEN_SKILL skill = game.SentAfter<MSGC2S_HUASHEN_SKILL>(before);
            Assert.Equal(22, skill.nGoodsID);
            Assert.Equal(602, skill.nSkillID);

            // The answer names skill 602. The row then reads "Skill learned", the skill name turns
            // green, its icon shows and the button hides.
            game.Server.SendLine("MSGS2C_HUASHEN_SKILL {\"HSSkillID\":602}");
            game.Until(() => Ui.Text(God + "/Panel_HS/Item_ZB_1/Lab_lv") == "Skill learned");
            Assert.Equal(Color.green, Ui.Get<UILabel>(God + "/ProInfo/Skillpro/Lab_skill").color);
            Assert.Equal("hs_guard", Ui.Sprite(God + "/CurHsSKill/sprIcon"));
            Assert.False(Ui.Active(God + "/Btn_Make"));
        }
    }

    [Fact]
    public void DismantlingSendsThePieceAndTheAnswerTakesItOffTheList()
    {
        using (Game game = OpenGod())
        {
            // The dismantle tab lists awakened pieces only, so the helm is the selected piece.
            Ui.Click(God + "/Tog/Btn_HS_3");
            Assert.Equal("Dismantling costs", Ui.Text(God + "/Lab_HSCJ/Lab_CJ"));
            // The helm's price is 4000; the poor-player test sets gold to 1000 to fall short of
            // it.
            Assert.Equal("4000", Ui.Text(God + "/Lab_HSCJ/Sprite/Lab_Coust"));
            int before = game.Received().Count;
            Ui.Click(God + "/Btn_Make");
            Assert.Equal(22, game.SentAfter<MSGC2S_HUASHEN_DISMANTLE>(before).nGoodsID);

            game.Server.SendLine("MSGS2C_HUASHEN_DISMANTLE {}");
            // After the answer the list is empty, so the test waits on the no-equipment label.
            game.Until(() => Ui.Active(God + "/Frame/_LabNoEquip"));
            Assert.Equal("No awakened equipment", Ui.Text(God + "/Frame/_LabNoEquip"));
            Assert.False(Ui.Active(God + "/Panel_HS/Item_ZB_1"));
        }
    }

    [Fact]
    public void TooFewMaterialsGoldOrNoSkillChosenIsToldAndNothingIsSent()
    {
        // One crystal of the two the blade needs; 1000 gold of the helm's 4000.
        string poor = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[" + Worn + ",{\"nID\":31,\"nGoodsIndex\":3903,\"nAmount\":1,\"nPos\":0}]}";
        // String.Replace lowers gold only if the player line holds exactly "Gold":30000; otherwise
        // the line passes unchanged.
        using (Game game = OpenGod(poor, Scenario.MainPlayer.Replace("\"Gold\":30000", "\"Gold\":1000")))
        {
            // With 1 crystal of the 2 needed, the blade shows no red dot and the click below is
            // refused with a tip.
            Assert.False(Ui.Active(God + "/Panel_HS/Item_ZB_1/spr_Red"));
            int before = game.Received().Count;
            Ui.Click(God + "/Btn_Make");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);

            Ui.Click(God + "/Tog/Btn_HS_2");
            Ui.Click(God + "/Btn_Make");
            // With no skill chosen, the refusal names the missing choice, even though this list
            // holds no scrolls either.
            Assert.Equal("Choose a skill first", Ui.UIManager.CurrentTip);

            Ui.Click(God + "/Tog/Btn_HS_3");
            // Gold 1000 is below the 4000 price, so the price turns red.
            Assert.Equal(Color.red, Ui.Get<UILabel>(God + "/Lab_HSCJ/Sprite/Lab_Coust").color);
            Ui.Click(God + "/Btn_Make");
            Assert.Equal("Not enough gold", Ui.UIManager.CurrentTip);
            // One count from the marker taken before the first refused click covers all three
            // tabs.
            Assert.Equal(0, game.CountAfter<MSGC2S_HUASHEN>(before));
        }
    }

    [Fact]
    public void TheTalentTreeShowsLevelsAndLevellingSendsAndTheAnswerApplies()
    {
        using (Game game = OpenHuaShen())
        {
            Ui.Click(HS + "/Toggles/ToggleHSTF");
            Ui.Frames(2);
            // Switching to the talents hides the dungeon panel.
            Assert.False(Ui.Active(FB));
            // Talent 1 is at level 1 of 3 and unlocked. Talent 2 has no entry in the data, so it
            // reads 0/3 and shows its lock, and a third item is hidden.
            Assert.Equal("1/3", Ui.Text(Tree + "/ItemHSTF_Grid1/Item_HSTF1/Lab_LvName"));
            Assert.False(Ui.Active(Tree + "/ItemHSTF_Grid1/Item_HSTF1/Spr_Lock"));
            Assert.Equal("0/3", Ui.Text(Tree + "/ItemHSTF_Grid1/Item_HSTF2/Lab_LvName"));
            Assert.True(Ui.Active(Tree + "/ItemHSTF_Grid1/Item_HSTF2/Spr_Lock"));
            Assert.False(Ui.Active(Tree + "/ItemHSTF_Grid1/Item_HSTF3"));
            Assert.Equal("Talent points: 3", Ui.Text(TF + "/Lab_LaveSp"));
            // The first talent selected: level 1 of 3.
            Assert.Equal("Iron Will", Ui.Text(TF + "/HSTF_right/Lab_HSTF_Name"));
            Assert.Equal("Level: 1/3", Ui.Text(TF + "/HSTF_right/Lab_Level"));
            Assert.Equal("Attack +10%", Ui.Text(TF + "/HSTF_right/HSTF_Detail/Scroll View/Tabel/Item_NextIntroduction/Lab_NextIntroduction"));
            Assert.Equal("Level up", Ui.Text(TF + "/Btn_JD/Lab_JD"));

            int before = game.Received().Count;
            // The level-up request carries talent ID 1. The answer's nLevel 2 moves both the side
            // panel and the tree item to 2/3.
            Ui.Click(TF + "/Btn_JD");
            Assert.Equal(1, game.SentAfter<MSGC2S_HUASHEN_TIANFU_LVUP>(before).nTianFuID);
            game.Server.SendLine("MSGS2C_HUASHEN_TIANFU_LVUP {\"nTianfuID\":1,\"nLevel\":2}");
            game.Until(() => Ui.Text(TF + "/HSTF_right/Lab_Level") == "Level: 2/3");
            Assert.Equal("2/3", Ui.Text(Tree + "/ItemHSTF_Grid1/Item_HSTF1/Lab_LvName"));
        }
    }

    [Fact]
    public void AnotherOccupationsTalentsShow()
    {
        // Swaps byOccupation 1 for 3. The wait below confirms the swap took, since Replace leaves
        // the line unchanged when the text is absent.
        using (Game game = Scenario.Start(Scenario.MainPlayer.Replace("\"byOccupation\":1", "\"byOccupation\":3")))
        {
            game.Until(() => Ui.Main.byOccupation == 3);
            // The trial opens straight on the talents, so the first talent of occupation 3's tree
            // is the one shown.
            OpenByTrial();
            Ui.Frames(2);
            Assert.Equal("Mana Surge", Ui.Text(TF + "/HSTF_right/Lab_HSTF_Name"));
            Assert.Equal("Attack +6%", Ui.Text(TF + "/HSTF_right/HSTF_Detail/Scroll View/Tabel/Item_NextIntroduction/Lab_NextIntroduction"));
        }
    }

    [Fact]
    public void ALockedTalentIsActivatedAndTheTreeIsReset()
    {
        using (Game game = OpenHuaShen())
        {
            Ui.Click(HS + "/Toggles/ToggleHSTF");
            Ui.Frames(2);
            Ui.Click(Tree + "/ItemHSTF_Grid1/Item_HSTF2");
            Ui.Frames(2);
            Assert.Equal("Blade Storm", Ui.Text(TF + "/HSTF_right/Lab_HSTF_Name"));
            // Both needs are green because they are met: Iron Will is at its required level 1, and
            // the 2 soul stones of stack 32 are held.
            Assert.Equal("Needs [00ff00]Iron Will:1/1[-]", Ui.Text(TF + "/HSTF_right/Lab_NeedBefore"));
            Assert.Equal("[00ff00]Needs 2 Soul Stone[-]", Ui.Text(TF + "/HSTF_right/Lab_NeedGoods"));
            Assert.Equal("Unlock", Ui.Text(TF + "/Btn_JD/Lab_JD"));
            int before = game.Received().Count;
            Ui.Click(TF + "/Btn_JD");
            Assert.Equal(2, game.SentAfter<MSGC2S_HUASHEN_TIANFU_ACTIVITE>(before).nTianFuID);
            // The answer for talent 2 removes its lock, which the wait watches for.
            game.Server.SendLine("MSGS2C_HUASHEN_TIANFU_ACTIVITE {\"nTianfuID\":2}");
            game.Until(() => !Ui.Active(Tree + "/ItemHSTF_Grid1/Item_HSTF2/Spr_Lock"));

            // Reset asks first. OK sends the request and closes the prompt, but only the answer
            // wipes the tree, leaving talent 1 locked at 0/3 with Unlock.
            Ui.Click(TF + "/Btn_Reset");
            Assert.Equal("Reset all talents for 1 Soul Stone?", Ui.Text(TF + "/Tips_Reset/Lab_Tip"));
            Ui.Click(TF + "/Tips_Reset/Btn_OK");
            // Looks for the reset request after the same marker, taken before the activation.
            game.SentAfter<MSGC2S_HUASHEN_TIANFU_RESET>(before);
            Assert.False(Ui.Active(TF + "/Tips_Reset"));
            game.Server.SendLine("MSGS2C_HUASHEN_TIANFU_RESET {}");
            game.Until(() => Ui.Active(Tree + "/ItemHSTF_Grid1/Item_HSTF1/Spr_Lock"));
            Assert.Equal("0/3", Ui.Text(Tree + "/ItemHSTF_Grid1/Item_HSTF1/Lab_LvName"));
            Assert.Equal("Unlock", Ui.Text(TF + "/Btn_JD/Lab_JD"));
        }
    }

    [Fact]
    public void EachTalentShowsAndChecksItsOwnPointCost()
    {
        // Iron Will's level 2 costs 2 points.
        using (Game game = OpenHuaShen(Time, "MSGS2C_HUASHEN_TIANFU_INFO {\"nPoint\":1,\"data\":[{\"nTianfuID\":1,\"nLevel\":1}]}"))
        {
            Ui.Click(HS + "/Toggles/ToggleHSTF");
            Ui.Frames(2);
            // One point against Iron Will's level-2 cost of 2 makes the label red 1/2 and refuses
            // the level-up.
            Assert.Equal("[ff0000]Points: 1/2[-]", Ui.Text(TF + "/HSTF_right/Lab_NeedSP"));
            int before = game.Received().Count;
            Ui.Click(TF + "/Btn_JD");
            Assert.Equal("Not enough talent points", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HUASHEN_TIANFU_LVUP>(before));

            // The next talent's unlock costs 1 point: it is told so and sent.
            Ui.Click(Tree + "/ItemHSTF_Grid1/Item_HSTF2");
            Ui.Frames(2);
            // Talent 2's unlock costs 1, so the same single point turns its label green and lets
            // the request go out.
            Assert.Equal("[00ff00]Points: 1/1[-]", Ui.Text(TF + "/HSTF_right/Lab_NeedSP"));
            Ui.Click(TF + "/Btn_JD");
            Assert.Equal(2, game.SentAfter<MSGC2S_HUASHEN_TIANFU_ACTIVITE>(before).nTianFuID);
        }
    }

    [Fact]
    public void TooFewPointsIsToldAndWithNoTalentsResetSendsNothing()
    {
        using (Game game = OpenHuaShen(Time, "MSGS2C_HUASHEN_TIANFU_INFO {\"nPoint\":0,\"data\":[{\"nTianfuID\":1,\"nLevel\":1}]}"))
        {
            Ui.Click(HS + "/Toggles/ToggleHSTF");
            int before = game.Received().Count;
            Ui.Click(TF + "/Btn_JD");
            // With 0 points the level-up is refused with a tip.
            Assert.Equal("Not enough talent points", Ui.UIManager.CurrentTip);

            game.Server.SendLine("MSGS2C_HUASHEN_TIANFU_RESET {}");
            // The reset answer alone empties the talent dictionary. The wait on Count 0 makes the
            // next prompt see no talents.
            game.Until(() => UnitySingleton<PlayerManager>.Instance.MainPlayer.myHuaShenTianFuData.dictPlayerHuaShenTianFuData.Count == 0);
            Ui.Click(TF + "/Btn_Reset");
            Assert.Equal("No talents to reset", Ui.Text(TF + "/Tips_Reset/Lab_Tip"));
            // OK with nothing to reset sends no request; the count runs from the marker taken
            // before the refused level-up.
            Ui.Click(TF + "/Tips_Reset/Btn_OK");
            Assert.Equal(0, game.CountAfter<MSGC2S_HUASHEN>(before));
            Ui.Click(TF + "/Btn_Reset");
            // The close button also hides the prompt.
            Ui.Click(TF + "/Tips_Reset/Btn_TipsClose");
            Assert.False(Ui.Active(TF + "/Tips_Reset"));
        }
    }

    [Fact]
    public void TheDungeonShowsItsStagesMonstersAndOutputAndEnters()
    {
        using (Game game = OpenHuaShen())
        {
            // The first stage is chosen when the dungeon tab opens, with one monster and one
            // output item.
            Assert.Equal("The wolf den", Ui.Text(FB + "/ItemChoseGQ/LabDes"));
            Assert.Equal("Grey Wolf", Ui.Text(FB + "/Panel/Item_FB_1/Monster_Info/Lab_Info"));
            Assert.Equal("m_wolf", Ui.Sprite(FB + "/Panel/Item_FB_1/SprFlag"));
            Assert.Equal("tex_wolf", Ui.Get<UITexture>(FB + "/Panel/Item_FB_1/Texture").mainTexture.name);
            Assert.False(Ui.Active(FB + "/Panel/Item_FB_2"));
            Assert.Equal("Icon_ore", Ui.Sprite(FB + "/GoodsList/Item_Goods1/SprIcon"));
            Assert.False(Ui.Active(FB + "/GoodsList/Item_Goods2"));
            // One purchase made of the three allowed.
            Assert.Equal("Purchases: 1/3", Ui.Text(FB + "/Lab_LaveCount"));
            // The grey overlay is off for the first stage; after the second stage is chosen it
            // turns on.
            Assert.False(Ui.Active(FB + "/Btn_GO/bg_gray"));
            Ui.Click(FB + "/Btn_Help");
            Assert.Equal("Fight the transformation dungeon's monsters for awaken materials.", Ui.Text(FB + "/Tips_Help/Helps/Lab_Helps"));
            Ui.Click(FB + "/Tips_Help/Btn_OK");
            Assert.False(Ui.Active(FB + "/Tips_Help"));

            // The stage list: the second stage wants level 40 (red); choosing it shows its two monsters.
            Ui.Click(FB + "/ItemChoseGQ");
            // The colour tags mark the stages: white for the first, red for the second, whose
            // level 40 is not met.
            Assert.Equal("[FFFFFFFF]The wolf den[-]", Ui.Text(FB + "/ObjOperaQ/Panel_SelectGQ/Btn_Q1/Lab"));
            Assert.Equal("[FF0000FF]The tiger cave[-]", Ui.Text(FB + "/ObjOperaQ/Panel_SelectGQ/Btn_Q2/Lab"));
            Ui.Click(FB + "/ObjOperaQ/Panel_SelectGQ/Btn_Q2");
            Ui.Frames(2);
            Assert.False(Ui.Active(FB + "/ObjOperaQ"));
            Assert.Equal("Spirit Bear", Ui.Text(FB + "/Panel/Item_FB_1/Monster_Info/Lab_Info"));
            Assert.Equal("Grey Wolf", Ui.Text(FB + "/Panel/Item_FB_2/Monster_Info/Lab_Info"));
            Assert.True(Ui.Active(FB + "/Btn_GO/bg_gray"));
            // Clicking a monster moves the check mark to it alone.
            Ui.Click(FB + "/Panel/Item_FB_2");
            Ui.Frames(2);
            Assert.True(Ui.Active(FB + "/Panel/Item_FB_2/ObjCheck"));
            Assert.False(Ui.Active(FB + "/Panel/Item_FB_1/ObjCheck"));

            int before = game.Received().Count;
            Ui.Click(FB + "/Btn_GO");
            // The teleport request carries type 2, and two frames later the window is closed.
            Assert.Equal(2, game.SentAfter<MSGC2S_MISC_CHUANSONG>(before).type);
            Ui.Frames(2);
            Assert.False(Ui.Active(HS));
        }
    }

    [Fact]
    public void WithNoTimeLeftEnteringOffersTimeAndBuyingSendsItsRequest()
    {
        string noTime = "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashentime\",\"nValue\":0},{\"szName\":\"huashengroombuycount\",\"nValue\":1}]}";
        using (Game game = OpenHuaShen(noTime))
        {
            // With no time left, GO opens the buy prompt instead of sending. Closing and reopening
            // it shows it can be dismissed and opened again.
            Ui.Click(FB + "/Btn_GO");
            Assert.True(Ui.Active(FB + "/Tips_NoLave"));
            Assert.Equal("Buy 10 minutes of dungeon time?", Ui.Text(FB + "/Tips_NoLave/Lab_Tip1"));
            // Worked: one purchase made, so the next costs 2 stones, and 2 are held, giving 2/2.
            Assert.Equal("2/2", Ui.Text(FB + "/Tips_NoLave/Lab_GoodsNumber"));
            Ui.Click(FB + "/Tips_NoLave/Btn_TipsClose");
            Assert.False(Ui.Active(FB + "/Tips_NoLave"));
            Ui.Click(FB + "/Btn_GO");
            int before = game.Received().Count;
            Ui.Click(FB + "/Tips_NoLave/Btn_Buy");
            game.SentAfter<MSGC2S_HUASHEN_BUY_ROOM_TIME>(before);
            Assert.False(Ui.Active(FB + "/Tips_NoLave"));

            // Time 600 and count 2 arrive first, then the buy answer; the label is awaited at 2/3.
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashentime\",\"nValue\":600},{\"szName\":\"huashengroombuycount\",\"nValue\":2}]}");
            game.Server.SendLine("MSGS2C_HUASHEN_BUY_ROOM_TIME {}");
            game.Until(() => Ui.Text(FB + "/Lab_LaveCount") == "Purchases: 2/3");
        }
    }

    [Fact]
    public void TheRoomsBuyTimeWindowTellsTheGemsForMissingStonesAndTheLastPurchase()
    {
        // This int-data line has no huashentime entry; only the buy count is given.
        using (Game game = Start(Goods, HelmAwake, Talents, "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashengroombuycount\",\"nValue\":1}]}"))
        {
            // Drops stack 32 to 1 stone, so the next purchase at 2 stones is one short.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":32,\"nGoodsIndex\":3002,\"nAmount\":1,\"nPos\":1}]}");
            game.Until(() => Ui.Main.GetSameGoodsNum(3002) == 1 && Ui.Main.GetIntData("huashengroombuycount") == 1);
            // The button shows in the dungeon's room.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":5401,\"usage\":15}");
            game.Until(() => Ui.Active("UIRoot/UITopRight_Btn/RoomBtnList/Btn_HSFBYanShi"));
            Ui.Click("UIRoot/UITopRight_Btn/RoomBtnList/Btn_HSFBYanShi");
            const string Buy = "UIRoot/UIHSFBBuyTime";
            Assert.Equal("Buy 10 minutes of dungeon time?", Ui.Text(Buy + "/Lab_Info"));
            Assert.Equal("1/2", Ui.Text(Buy + "/Lab_num"));
            // One stone short; the window prices the rest at 50 gems.
            Assert.Equal("Not enough Soul Stone:\nthe rest costs 50 gems", Ui.Text(Buy + "/Lab_UseGem"));
            int before = game.Received().Count;
            // _SendMsg is called by name rather than through a button. With stones short the
            // request is still sent, and the window closes.
            Ui.Call(Buy, "_SendMsg");
            game.SentAfter<MSGC2S_HUASHEN_BUY_ROOM_TIME>(before);
            Assert.False(Ui.Active(Buy));

            // The third purchase costs three.
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashengroombuycount\",\"nValue\":2}]}");
            game.Until(() => Ui.Main.GetIntData("huashengroombuycount") == 2);
            Ui.Click("UIRoot/UITopRight_Btn/RoomBtnList/Btn_HSFBYanShi");
            // Worked: two purchases made, so the third costs 3 with 1 held, giving 1/3.
            Assert.Equal("1/3", Ui.Text(Buy + "/Lab_num"));

            // Every purchase made: told, and nothing sent.
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"huashengroombuycount\",\"nValue\":3}]}");
            game.Until(() => Ui.Main.GetIntData("huashengroombuycount") == 3);
            Ui.Click("UIRoot/UITopRight_Btn/RoomBtnList/Btn_HSFBYanShi");
            Assert.Equal("No purchases left today", Ui.Text(Buy + "/Lab_Info"));
            before = game.Received().Count;
            // At count 3 the send is refused with a tip, checked from a fresh marker.
            Ui.Call(Buy, "_SendMsg");
            Assert.Equal("No purchases left today", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HUASHEN_BUY_ROOM_TIME>(before));
        }
    }
}
