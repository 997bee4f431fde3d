/*
 * Drives the hero window through its widgets against a scripted server. Each test calls Open to
 * get a fresh game. Open clears the two statics, starts the scenario with the goods, hero house
 * and achievement messages, waits until the client holds them, then opens the window. Tests read
 * widget text, sprites and active state by path. A received count is taken before an action, and
 * the client's messages are then looked for only after that count. Server answers go through
 * Answer, which waits and pumps frames so the assertions see the redraw.
 */
using System.Linq;
using Xunit;

/// <summary>The hero house (YB): the hero window and its tabs, the hero show, as host/scenarios/heroes.txt sets them up.</summary>
public class HeroTests
{
    /// <summary>
    /// Paths are matched exactly against the UI hierarchy. Every tab's panel hangs under this root,
    /// while the show at the end of the list is a window of its own under UIRoot.
    /// </summary>
    const string YB = "UIRoot/UIYBSystem";
    const string Cards = YB + "/Left/PanelYBCards";
    const string Camp = YB + "/Right/Camp";
    const string CampTable = Camp + "/CmapPanel/Tabel";
    const string Ex = YB + "/Right/YBExercise";
    const string Pro = Ex + "/ExercisePanel/ShowPro";
    const string Up = Ex + "/ExercisePanel/ShowUpgrade";
    const string SD = YB + "/Right/YBShengDian";
    const string Act = YB + "/UIAchievement/activePanel";
    const string Show = "UIRoot/UIYBShow";

    /// <summary>Souls 8601 (2) and 8602 (6), hero pills 8611 (4), iron ore 3001 (3), the knight's book 3002 (1).</summary>
    const string Goods = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":8601,\"nAmount\":2},{\"nID\":22,\"nGoodsIndex\":8602,\"nAmount\":6,\"nPos\":1},{\"nID\":23,\"nGoodsIndex\":8611,\"nAmount\":4,\"nPos\":2},{\"nID\":24,\"nGoodsIndex\":3001,\"nAmount\":3,\"nPos\":3},{\"nID\":25,\"nGoodsIndex\":3002,\"nAmount\":1,\"nPos\":4}]}";

    /// <summary>The knight (hero 1) owned at a level, the camp at a level with 40 experience.</summary>
    static string House(int knightLevel, int campLevel = 1)
    {
        // The knight always has 60 experience and the camp 40, so the bars read "60/250" at knight
        // level 2 and "40 /100" at camp level 1. Level 10 for the knight and level 3 for the camp
        // are the highest the tests use; at those levels the bars read "Max".
        return "MSGS2C_HEROHOUSE_INFO {\"roomLevel\":" + campLevel + ",\"roomExp\":40,\"heros\":[{\"heroID\":1,\"level\":" + knightLevel + ",\"lvExp\":60,\"bookState\":0}]}";
    }

    /// <summary>
    /// Status 1 is a reward ready to claim: it shows Btn_Get and lights the achievement tab's red
    /// dot. Status 2 is already claimed and shows YesGet, as the second tab's first row does.
    /// </summary>
    const string Achievements = "MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT {\"data\":[{\"index\":1,\"status\":1},{\"index\":11,\"status\":2}]}";

    /// <summary>The game with the hero data, the hero window opened from the main screen's entry.</summary>
    static Game Open(string goods = Goods, int knightLevel = 2, int campLevel = 1)
    {
        // A new program starts with no tab and no shown hero (what the windows' Hide leaves).
        UIYBSystem.curYBtype = UIYB_Type.NULL;
        // The window's Hide also leaves these values, so a test that ended with the window open
        // cannot change what the next one draws on opening.
        UIYBShow.curHeroID = 0;
        // The three server lines are sent at start; the wait below is for them to be applied, not
        // just received.
        Game game = Scenario.Start(goods, House(knightLevel, campLevel), Achievements);
        // One hero, both achievement states and a non-empty bag must all be in place. A window
        // opened earlier would draw empty lists and show no red dots.
        game.Until(() => Ui.Main.myPlayerYBSystem.dicYBHeros.Count == 1 && Ui.Main.myPlayerYBSystem.achieveStates.Count == 2 && Ui.Main.Package.Count > 0);
        Ui.UIManager.OpenYBSystem();
        // Two frames let the window build its card lists and the camp tab before anything is read.
        Ui.Frames(2);
        return game;
    }

    static void Answer(Game game, string line)
    {
        // The order matters: send, give the client's network side time to take the line, then run
        // frames so the handler applies it and the panels redraw.
        game.Server.SendLine(line);
        System.Threading.Thread.Sleep(50);
        Ui.Frames(4);
    }

    [Fact]
    public void TheHeroWindowListsTheHeroesOwnedFirstWithTheSoulsTheOthersNeed()
    {
        // With the defaults, only the knight (hero 1) is owned, at level 2.
        using (Game game = Open())
        {
            // Opening asks for the camp's score and the achievements.
            game.Sent<MSGC2S_HEROHOUSE_UPPOINT>();
            game.Sent<MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT>();
            // Owned heroes come first and show neither the activation overlay nor a soul count.
            // The first card is the one checked.
            Assert.Equal("Knight", Ui.Text(Cards + "/Item_YBList_1/Item_YB_1/lab_Name"));
            Assert.False(Ui.Active(Cards + "/Item_YBList_1/Item_YB_1/Active"));
            Assert.False(Ui.Active(Cards + "/Item_YBList_1/Item_YB_1/lab_count"));
            Assert.Equal("YBType_1", Ui.Sprite(Cards + "/Item_YBList_1/Item_YB_1/BtnYB/YBType"));
            Assert.Equal("quality_4", Ui.Sprite(Cards + "/Item_YBList_1/Item_YB_1/sprPingZhi"));
            Assert.True(Ui.Active(Cards + "/Item_YBList_1/Item_YB_1/ObjCheck"));
            // Not owned: by quality, each with its souls against those the first level needs.
            Assert.Equal("Warlock", Ui.Text(Cards + "/Item_YBList_1/Item_YB_2/lab_Name"));
            Assert.True(Ui.Active(Cards + "/Item_YBList_1/Item_YB_2/Active"));
            // Each row holds two cards. The warlock has none of its souls against 4 needed.
            Assert.Equal("0/4", Ui.Text(Cards + "/Item_YBList_1/Item_YB_2/lab_count"));
            Assert.Equal("Archer", Ui.Text(Cards + "/Item_YBList_2/Item_YB_2/lab_Name"));
            // The archer's 6 souls are from the 8602 stack and exceed the 5 its first level needs,
            // so it can be activated.
            Assert.Equal("6/5", Ui.Text(Cards + "/Item_YBList_2/Item_YB_2/lab_count"));
            // The archer can be activated: the camp tab's red dots.
            Assert.True(Ui.Active(Cards + "/Item_YBList_2/Item_YB_2/Icon_red"));
            Assert.True(Ui.Active(YB + "/TopMenu/Btn_YB_1/Icon_red"));

            // A hero type's list.
            Ui.Click(YB + "/Left/Bottom/BtnLists/BtnYB_2");
            Assert.Equal("Archer", Ui.Text(Cards + "/Item_YBList_1/Item_YB_1/lab_Name"));
            Assert.False(Ui.Active(Cards + "/Item_YBList_1/Item_YB_2"));
            Assert.False(Ui.Active(Cards + "/Item_YBList_2"));
        }
    }

    [Fact]
    public void ActivatingAHeroSendsItsSoulsAndTheAnswerMakesItOwned()
    {
        using (Game game = Open())
        {
            // Clicking a card opens the show for that hero, here the archer.
            Ui.Click(Cards + "/Item_YBList_2/Item_YB_2");
            Assert.Equal("Archer", Ui.Text(Show + "/Left/labName"));
            Assert.Equal("Rare", Ui.Text(Show + "/Left/YBstyle/labQuality"));
            Assert.Equal("Ranger", Ui.Text(Show + "/Left/YBstyle/labType"));
            Assert.Equal("Middle", Ui.Text(Show + "/Left/YBstyle/labPos"));
            Assert.Equal("6/5", Ui.Text(Show + "/Goods/Lab_BR"));
            Assert.Equal("Health:", Ui.Text(Show + "/Right/Panel/Table/Item_pro1/_Lab"));
            Assert.Equal("180", Ui.Text(Show + "/Right/Panel/Table/Item_pro1/labelvalue"));
            Assert.True(Ui.Active(Show + "/btnComplate/Checkmark"));

            // The count is taken before the click, so SentAfter finds only what the click sent.
            int before = game.Received().Count;
            Ui.Click(Show + "/btnComplate");
            MSGC2S_HEROHOUSE_ACTIVATION_HERO msg = game.SentAfter<MSGC2S_HEROHOUSE_ACTIVATION_HERO>(before);
            Assert.Equal(2, msg.heroID);
            // 22 is the nID of the 8602 soul stack, not its goods index: the request names the
            // stack held in the bag.
            Assert.Equal(22, msg.goodsID);

            // The answer is empty. The client itself marks the hero owned at level 1, hides the
            // activation controls and asks again for achievements.
            Answer(game, "MSGS2C_HEROHOUSE_ACTIVATION_HERO {}");
            Assert.Equal(1, Ui.Main.GetPlayerYBLevelByHeroID(2));
            Assert.False(Ui.Active(Show + "/btnComplate"));
            Assert.False(Ui.Active(Show + "/Goods"));
            game.SentAfter<MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT>(before);
            // Closing the show brings the hero window back, redrawn: the archer owned, first.
            Ui.Click(Show + "/Btn_CloseUI");
            // Closing the show redraws the hero window. The archer is now owned and sorts before
            // the warlock into the first card.
            Assert.Equal("Archer", Ui.Text(Cards + "/Item_YBList_1/Item_YB_1/lab_Name"));
            Assert.False(Ui.Active(YB + "/UIAchievement"));
        }
    }

    [Fact]
    public void TooFewSoulsIsToldAndNothingSent()
    {
        using (Game game = Open())
        {
            Ui.Click(Cards + "/Item_YBList_1/Item_YB_2");
            // The count is wrapped in red colour markup when the souls fall short: 0 against 4.
            Assert.Equal("[ff0000]0/4[-]", Ui.Text(Show + "/Goods/Lab_BR"));
            Assert.True(Ui.Active(Show + "/btnComplate/Background"));
            int before = game.Received().Count;
            Ui.Click(Show + "/btnComplate");
            Assert.Equal("Not enough materials.", Ui.UIManager.CurrentTip);
            // The refusal is only a tip; no activation request reaches the server.
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROHOUSE_ACTIVATION_HERO>(before));
        }
    }

    [Fact]
    public void TheHeroShowHasTheStoryAndTheModels()
    {
        using (Game game = Open())
        {
            Ui.Click(Cards + "/Item_YBList_1/Item_YB_1");
            // An owned hero: nothing to activate.
            Assert.False(Ui.Active(Show + "/btnComplate"));
            // Its two models: the monster's model and the pooled second one.
            Assert.True(Ui.Active(Show + "/Left/ModelPos/Model1/ModelPos2/model_310"));
            Assert.True(Ui.Active(Show + "/Left/ModelPos/Model1/model_3102"));
            Ui.Click(Show + "/btnstory");
            Assert.Equal("A brave knight", Ui.Text(Show + "/UIHeroStory/StoryPanel/Label"));
            // The story hides the model node, and Back shows it again.
            Assert.False(Ui.Active(Show + "/Left/ModelPos/Model1"));
            Ui.Click(Show + "/UIHeroStory/Btn_Back");
            Assert.True(Ui.Active(Show + "/Left/ModelPos/Model1"));
            Ui.Click(Show + "/Btn_CloseUI");
            Assert.False(Ui.Active(Show));
            // Closing the show resets the shown hero to 0, the same state Open sets.
            Assert.Equal(0, UIYBShow.curHeroID);
        }
    }

    [Fact]
    public void TrainingShowsTheHeroAndUsingGoodsSendsTheLevelUpWhoseAnswerRedraws()
    {
        using (Game game = Open())
        {
            // The training tab opens on the checked hero, the knight, whose level 2 is in the
            // Item_pro2 Name label.
            Ui.Click(YB + "/TopMenu/Btn_YB_2");
            Assert.Equal("Knight", Ui.Text(Pro + "/Item_Pro1/Item_pro1/Name"));
            Assert.Equal("Fine", Ui.Text(Pro + "/Item_Pro1/Item_pro1/Qualiy"));
            Assert.Equal("2", Ui.Text(Pro + "/Item_Pro1/Item_pro2/Name"));
            Assert.Equal("Front", Ui.Text(Pro + "/Item_Pro1/Item_pro2/Qualiy"));
            Assert.Equal("Attack:", Ui.Text(Pro + "/Item_Pro2/Qualtypanel/Grid/Item_pro2/_Lab"));
            Assert.Equal("40", Ui.Text(Pro + "/Item_Pro2/Qualtypanel/Grid/Item_pro2/labelvalue"));
            // Skills of every level; those above the hero's level are locked.
            Assert.Equal("skill_shieldbash", Ui.Sprite(Pro + "/Item_Pro3/YBSkill_1/sprIcon"));
            Assert.False(Ui.Active(Pro + "/Item_Pro3/YBSkill_1/sprLock"));
            // At level 2, the first skill is unlocked and the second, unlocked at level 3, is
            // locked. The knight has only three skills, so the fourth slot is hidden.
            Assert.True(Ui.Active(Pro + "/Item_Pro3/YBSkill_2/sprLock"));
            Assert.False(Ui.Active(Pro + "/Item_Pro3/YBSkill_4"));
            // A locked skill can still be clicked; its panel shows the level that unlocks it.
            Ui.Click(Pro + "/Item_Pro3/YBSkill_2");
            Ui.Frames(2);
            Assert.Equal("Charge", Ui.Text(YB + "/YBSkillPanel/Skill_Name"));
            Assert.Equal("Unlocked at level 3", Ui.Text(YB + "/YBSkillPanel/labCondition"));

            Ui.Click(Ex + "/btn_ExerUpgrade");
            Assert.Equal("2", Ui.Text(Up + "/Item_Pro1/UpgradePanel/Grid/Item_upgrade0/Label_Cur"));
            // The upgrade view shows level 2 going to 3, with the property gain at the next level
            // and the experience toward it.
            Assert.Equal("3", Ui.Text(Up + "/Item_Pro1/UpgradePanel/Grid/Item_upgrade0/Label_Cur/Spr/Label_Next"));
            Assert.Equal("+50", Ui.Text(Up + "/Item_Pro1/UpgradePanel/Grid/Item_upgrade2/Label_Cur/Spr/Label_Next"));
            Assert.Equal("60/250", Ui.Text(Up + "/Item_Pro2/UpgradExp/siexp/labExp"));
            Assert.Equal("4", Ui.Text(Up + "/Item_Pro2/UpgradExp/UseGood1/Goods1/Lab_BR"));
            // The first goods, the 4 hero pills from 8611, is checked by default.
            Assert.True(Ui.Active(Up + "/Item_Pro2/UpgradExp/UseGood1/Check"));

            int before = game.Received().Count;
            Ui.Click(Ex + "/btn_YBUpgrade");
            MSGC2S_HEROHOUSE_UPHERO msg = game.SentAfter<MSGC2S_HEROHOUSE_UPHERO>(before);
            Assert.Equal(1, msg.heroID);
            // 23 is the nID of the hero pill stack.
            Assert.Equal(23, msg.goodsID);

            // The answer carries the new level and experience. 3 and 20 are redrawn as "3" and
            // "20/400", the next level's requirement.
            Answer(game, "MSGS2C_HEROHOUSE_UPHERO {\"activite\":1,\"Level\":3,\"LvExp\":20}");
            Assert.Equal(3, Ui.Main.GetPlayerYBLevelByHeroID(1));
            Assert.Equal("3", Ui.Text(Up + "/Item_Pro1/UpgradePanel/Grid/Item_upgrade0/Label_Cur"));
            Assert.Equal("20/400", Ui.Text(Up + "/Item_Pro2/UpgradExp/siexp/labExp"));
            // A level-up, like activation, asks for the achievements again.
            game.SentAfter<MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT>(before);
        }
    }

    [Fact]
    public void TrainingTellsTooFewGoodsALockedHeroAndTheHighestLevel()
    {
        using (Game game = Open())
        {
            Ui.Click(YB + "/TopMenu/Btn_YB_2");
            Ui.Click(Ex + "/btn_ExerUpgrade");
            // The second goods, of which the player has none.
            Ui.Call(Up + "/Item_Pro2/UpgradExp/UseGood2", "ToCheck");
            Ui.Frames(2);
            Assert.True(Ui.Active(Up + "/Item_Pro2/UpgradExp/UseGood2/Check"));
            int before = game.Received().Count;
            Ui.Click(Ex + "/btn_YBUpgrade");
            Assert.Equal("Not enough materials.", Ui.UIManager.CurrentTip);
            // Having no goods of the checked kind stops the request before it is sent.
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROHOUSE_UPHERO>(before));

            // A hero not owned has no upgrade tab.
            Ui.Click(Cards + "/Item_YBList_1/Item_YB_2");
            Ui.Frames(2);
            // With a hero not owned selected, the upgrade tab refuses with a tip instead of
            // opening.
            Ui.Click(Ex + "/btn_ExerUpgrade");
            Assert.Equal("Activate this hero first.", Ui.UIManager.CurrentTip);
        }
        // At level 10, the knight is at the highest level the tests use.
        using (Game game = Open(knightLevel: 10))
        {
            Ui.Click(YB + "/TopMenu/Btn_YB_2");
            Ui.Click(Ex + "/btn_ExerUpgrade");
            Assert.Equal("Max", Ui.Text(Up + "/Item_Pro2/UpgradExp/siexp/labExp"));
            int before = game.Received().Count;
            // At the highest level, the upgrade is refused before any goods are checked.
            Ui.Click(Ex + "/btn_YBUpgrade");
            Assert.Equal("The hero is at the highest level.", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROHOUSE_UPHERO>(before));
        }
    }

    [Fact]
    public void TheCampShowsItsLevelAndUpgradingSendsItsRequestWhoseAnswerRedraws()
    {
        using (Game game = Open())
        {
            // The camp tab is the one drawn on opening, so its table is read without a click.
            Assert.Equal("1", Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad1/Label_Cur"));
            Assert.Equal("2", Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad1/Label_Cur/Spr/Label_Next"));
            Assert.Equal("Health:", Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad2/Name"));
            Assert.Equal("+200", Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad2/Label_Cur/Spr/Label_Next"));
            // The space before the slash is part of the label's format.
            Assert.Equal("40 /100", Ui.Text(CampTable + "/Item_Pro2/Grid/UpgradExp/siexp/Count"));
            // 3 matches the iron ore held (goods 3001).
            Assert.Equal("3", Ui.Text(CampTable + "/Item_Pro3/NeedGoods/Lab_BR"));

            // The score comes only from the server's answer to the request sent on opening.
            Answer(game, "MSGS2C_HEROHOUSE_UPPOINT {\"point\":120}");
            Assert.Equal("120", Ui.Text(CampTable + "/Item_Pro1/score"));

            int before = game.Received().Count;
            // The upgrade is started by calling the handler directly rather than by clicking the
            // button.
            Ui.Call(Camp, "SendMsg");
            game.SentAfter<MSGC2S_HEROHOUSE_UPROOM>(before);
            // Level 2 with 10 experience redraws as "10 /200", the next level's requirement.
            Answer(game, "MSGS2C_HEROHOUSE_UPROOM {\"activite\":1,\"level\":2,\"lvExp\":10}");
            Assert.Equal(2, Ui.Main.GetPlayerYBCmapLv());
            Assert.Equal("2", Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad1/Label_Cur"));
            Assert.Equal("10 /200", Ui.Text(CampTable + "/Item_Pro2/Grid/UpgradExp/siexp/Count"));
        }
    }

    [Fact]
    public void TheCampTellsTooFewGoodsAndShowsItsHighestLevel()
    {
        // The stack keeps its amount, but a goods index of 2001 means it is no longer iron ore, so
        // the camp finds none.
        string noOre = Goods.Replace("\"nGoodsIndex\":3001", "\"nGoodsIndex\":2001");
        using (Game game = Open(noOre))
        {
            int before = game.Received().Count;
            Ui.Call(Camp, "SendMsg");
            Assert.Equal("Not enough materials.", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROHOUSE_UPROOM>(before));
        }
        // At camp level 3, the highest level, there is no next value, the upgrade button and the
        // goods it needs are hidden, and the bar reads "Max".
        using (Game game = Open(campLevel: 3))
        {
            Assert.Equal("Max", Ui.Text(CampTable + "/Item_Pro2/Grid/UpgradExp/siexp/Count"));
            Assert.Equal(string.Empty, Ui.Text(CampTable + "/Item_Pro2/Grid/Upgrad1/Label_Cur/Spr/Label_Next"));
            Assert.False(Ui.Active(Camp + "/btn_CmapUpgrade"));
            Assert.False(Ui.Active(CampTable + "/Item_Pro3/NeedGoods"));
        }
    }

    [Fact]
    public void ThePackageListsTheHeroSoulsAndAllPropertiesSumTheHeroesOwned()
    {
        using (Game game = Open())
        {
            Ui.Click(YB + "/Left/Bottom/btn_YBPackage");
            Assert.Equal("Icon_knightsoul", Ui.Sprite(YB + "/UIYBPackage/Panel/Item1/goods1/SprIcon"));
            // The bag lists the souls: 2 knight souls in the first slot and the archer's souls in
            // the second.
            Assert.Equal("2", Ui.Text(YB + "/UIYBPackage/Panel/Item1/goods1/Lab_BR"));
            Assert.Equal("Icon_archersoul", Ui.Sprite(YB + "/UIYBPackage/Panel/Item1/goods2/SprIcon"));
            // The third slot's count label is empty.
            Assert.Equal(string.Empty, Ui.Text(YB + "/UIYBPackage/Panel/Item1/goods3/Lab_BR"));
            Ui.Click(YB + "/UIYBPackage/BtnClose");
            Assert.False(Ui.Active(YB + "/UIYBPackage"));

            Ui.Click(YB + "/Left/Bottom/BtnLists/BtnShow");
            string grid = YB + "/UIYBShowAllPro/Panel/Grid";
            Assert.Equal("Health:", Ui.Text(grid + "/Item_pro1/_Lab"));
            // Only the knight is owned, so its properties are the sum: health 200, attack 40 and
            // defence 20.
            Assert.Equal("200", Ui.Text(grid + "/Item_pro1/labelvalue"));
            // Attack: the larger of the two attacks; defence likewise.
            Assert.Equal("40", Ui.Text(grid + "/Item_pro2/labelvalue"));
            Assert.Equal("20", Ui.Text(grid + "/Item_pro3/labelvalue"));
            Assert.Equal("The sum of the main properties of all your heroes.", Ui.Text(grid + "/labExpl"));
        }
    }

    [Fact]
    public void TheSortButtonOrdersThePackageByTheGoodsIndex()
    {
        // The archer's souls come first in the bag.
        using (Game game = Open(Goods.Replace("{\"nID\":21,\"nGoodsIndex\":8601,\"nAmount\":2},", "").Replace("]}", ",{\"nID\":21,\"nGoodsIndex\":8601,\"nAmount\":2}]}")))
        {
            Ui.Click(YB + "/Left/Bottom/btn_YBPackage");
            Assert.Equal("Icon_archersoul", Ui.Sprite(YB + "/UIYBPackage/Panel/Item1/goods1/SprIcon"));
            // Sorting by goods index puts 8601 before 8602. The knight's souls move to the first
            // slot and the archer's 6 to the second.
            Ui.Click(YB + "/UIYBPackage/Btn_Rest");
            Assert.Equal("Icon_knightsoul", Ui.Sprite(YB + "/UIYBPackage/Panel/Item1/goods1/SprIcon"));
            Assert.Equal("6", Ui.Text(YB + "/UIYBPackage/Panel/Item1/goods2/Lab_BR"));
        }
    }

    [Fact]
    public void TheSanctuaryActivatesAHerosBookOnceItsLevelIsReached()
    {
        using (Game game = Open())
        {
            // The sanctuary tab shows the checked knight's book, its requirement and the book held
            // (3002, 1 of 1).
            Ui.Click(YB + "/TopMenu/Btn_YB_3");
            Assert.Equal("Book of heroes", Ui.Text(SD + "/CmapPanel/Tabel/Item_Pro1/Name"));
            Assert.Equal("Needs hero level 10 and [ff9600]Soul Stone[-]", Ui.Text(SD + "/CmapPanel/Tabel/Item_Pro1/Show"));
            Assert.Equal("1/1", Ui.Text(SD + "/NeedGood/Lab_BR"));
            Assert.Equal("500", Ui.Text(SD + "/CmapPanel/Tabel/Item_Pro2/Grid/Upgrad1/labelvalue"));
            int before = game.Received().Count;
            // At knight level 2 the level check fails before anything is sent.
            Ui.Call(SD, "SentMsg");
            Assert.Equal("The hero's level is too low.", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_HEROHOUSE_ACTIVATION_BOOK>(before));
        }
        using (Game game = Open(knightLevel: 10))
        {
            Ui.Click(YB + "/TopMenu/Btn_YB_3");
            int before = game.Received().Count;
            Ui.Call(SD, "SentMsg");
            // At level 10 the request names the knight by heroID 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_HEROHOUSE_ACTIVATION_BOOK>(before).heroID);
            Answer(game, "MSGS2C_HEROHOUSE_ACTIVATION_BOOK {}");
            // The empty answer marks the book state 1 on the client, hides the button and shows a
            // tip.
            Assert.Equal(1, Ui.Main.GetPlayerYBShengDianState(1));
            Assert.False(Ui.Active(SD + "/btn_CmapUpgrade"));
            Assert.Equal("The sanctuary book is active.", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void AchievementsShowTheirProgressAndClaimingSendsTheRequestWhoseAnswerMarksIt()
    {
        using (Game game = Open())
        {
            // The red dot comes from the status-1 achievement given on opening.
            Assert.True(Ui.Active(YB + "/TopMenu/Btn_YB_4/Icon_red"));
            Ui.Click(YB + "/TopMenu/Btn_YB_4");
            Assert.Equal("First steps", Ui.Text(Act + "/Item1/LabTitle"));
            Assert.Equal("Icon_heropill", Ui.Sprite(Act + "/Item1/Reward1/SprIcon"));
            Assert.Equal("5", Ui.Text(Act + "/Item1/Reward1/Lab_BR"));
            Assert.True(Ui.Active(Act + "/Item1/Btn_Get"));
            Assert.True(Ui.Active(Act + "/Item2/NoGet"));

            int before = game.Received().Count;
            Ui.Click(Act + "/Item1/Btn_Get");
            MSGC2S_HEROHOUSE_GETREWARD msg = game.SentAfter<MSGC2S_HEROHOUSE_GETREWARD>(before);
            // The first achievement of tab 1 is sent as taskType 1, taskID 1.
            Assert.Equal(1, msg.taskType);
            Assert.Equal(1, msg.taskID);
            // An answer with state 2 marks the row claimed, and with nothing left to claim the
            // tab's red dot goes out.
            Answer(game, "MSGS2C_HEROHOUSE_GETREWARD {\"state\":2,\"Typeid\":1}");
            Assert.True(Ui.Active(Act + "/Item1/YesGet"));
            Assert.False(Ui.Active(Act + "/Item1/Btn_Get"));
            Assert.False(Ui.Active(YB + "/TopMenu/Btn_YB_4/Icon_red"));

            // The second tab counts the heroes owned; its claimed one is marked.
            Ui.Click(YB + "/UIAchievement/Btn_2");
            // The second tab has one row. It counts the one owned hero and is marked claimed by
            // the status-2 achievement.
            Assert.Equal("Heroes owned: 1", Ui.Text(Act + "/Item1/LabText"));
            Assert.True(Ui.Active(Act + "/Item1/YesGet"));
            Assert.False(Ui.Active(Act + "/Item2"));
            Ui.Click(YB + "/UIAchievement/Btn_3");
            // The third tab reports the player's level against the level the achievement needs.
            Assert.Equal("Your level: 32/40", Ui.Text(Act + "/Item1/LabText"));
            // Back on the first tab, the rows a shorter tab hid show again.
            Ui.Click(YB + "/UIAchievement/Btn_1");
            // Tabs reuse the same rows, hiding the extra ones. Going back to the first tab must
            // show again the rows a shorter tab hid, up to the fifth.
            Assert.True(Ui.Active(Act + "/Item5"));
        }
    }
}
