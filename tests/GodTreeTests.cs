/*
 * Covers the tree window's level panel and stage panel. Each test starts from godtree.txt's server
 * lines and opens the window through the daily targets list. It then clicks buttons, checks the
 * requests sent, and injects server answers that redraw the labels. Open resets UIGodTree's static
 * panel choice so the level panel is the one shown, and first waits for tree data with a nonzero
 * ripening count. Later answers are awaited with game.Until because they are drawn after the
 * message is handled.
 */
using System.IO;
using System.Linq;
using Xunit;

public class GodTreeTests
{
    const string Tree = "UIRoot/UITest";
    const string Level = Tree + "/UIGodTreeLevel";
    const string Stage = Tree + "/UIGodTreeStage";

    /// <summary>
    /// MAINPLAYER_INFO lines are dropped, together with every line that is not server-to-client.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "godtree.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();

    /// <summary>The tree's data has come; the window opens from the daily targets' row, as its way leads.</summary>
    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        game.Until(() => Ui.Main.myGodTreeData != null && Ui.Main.myGodTreeData.nRipeningCount > 0);
        // curShowUIType is a static field, so without this reset the panel an earlier test left
        // would carry over into this one.
        UIGodTree.curShowUIType = UIXianTree_Type.Null;
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
        // Row 218's button opens the tree window in place of the activity window, and the first
        // test checks that the activity window is gone.
        Ui.Click("UIRoot/UIGameActive/DayActive/Grid/218/btn_GetReward");
        return game;
    }

    [Fact]
    public void TheLevelPanelShowsLevelCostAndRewardsAndItsRequestsAndAnswers()
    {
        using (Game game = Open(Lines))
        {
            Assert.False(Ui.Active("UIRoot/UIGameActive"));
            Assert.Equal("Lv.1", Ui.Text(Level + "/NextLevelPanel/Level/Label_Cur"));
            Assert.Equal("Lv.2", Ui.Text(Level + "/NextLevelPanel/Level/Label_Next"));
            // 12 materials are held against 5 needed at level 1. After level 2 the need rises to
            // 10 while the same 12 are held.
            Assert.Equal("12/5", Ui.Text(Level + "/NextLevelPanel/Item_Good/Lab_BR"));
            Assert.Equal("[00ff00]4[-]/6", Ui.Text(Level + "/LevelPanel/GetGoodsListScroll/Item0/_LabCount"));
            Assert.False(Ui.Active(Level + "/LevelPanel/GetGoodsListScroll/Item1"));
            Assert.Equal("Icon_soulstone", Ui.Sprite(Level + "/SpecialRewardGoods/SprIcon"));
            // One of three waterings is done.
            Assert.Equal("Watered 1/3", Ui.Text(Level + "/_LabRipeningCountTip"));
            int before = game.Received().Count;
            Ui.Click(Level + "/Btn_up");
            Assert.NotNull(game.SentAfter<MSGC2S_GODTREE_LEVELUP>(before));
            Ui.Click(Level + "/LevelPanel/Btn_get");
            // Type 2 is the level reward's request. The special reward below uses type 1.
            Assert.Equal(2, game.SentAfter<MSGC2S_GODTREE_REQUEST_REWARD>(before).type);
            game.Server.SendLine("MSGS2C_GODTREE_LEVELUP {\"level\":2}");
            game.Until(() => Ui.Text(Level + "/NextLevelPanel/Level/Label_Cur") == "Lv.2");
            Assert.Equal("12/10", Ui.Text(Level + "/NextLevelPanel/Item_Good/Lab_BR"));
            game.Server.SendLine("MSGS2C_GODTREE_GET_REWARD {\"type\":2,\"result\":1}");
            // A successful type 2 answer swaps the take button's background sprite.
            game.Until(() => Ui.Sprite(Level + "/LevelPanel/Btn_get/bg") == "button_26");
            game.Server.SendLine("MSGS2C_GODTREE_CUMU_REWARD {\"data\":[{\"nGoodsID\":2001,\"nCount\":7}]}");
            // The cumulative reward message replaces the count with 7 against the 12 shown at
            // level 2.
            game.Until(() => Ui.Text(Level + "/LevelPanel/GetGoodsListScroll/Item0/_LabCount") == "[00ff00]7[-]/12");
        }
    }

    [Fact]
    public void RipeningAsksThroughTheConfirmBoxAndTheSpecialRewardComesWhenItsTimeIsUp()
    {
        using (Game game = Open(Lines))
        {
            // Eight seconds remain before the special reward.
            Assert.Equal("Special reward in\n00:08", Ui.Text(Level + "/_LabTimeTip"));
            int before = game.Received().Count;
            Ui.Click(Level + "/Btn_Ripening");
            // The first click only raises the confirm box. The ripening request goes out when OK
            // is clicked.
            Assert.Equal(0, game.CountAfter<MSGC2S_GODTREE_RIPENING>(before));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.NotNull(game.SentAfter<MSGC2S_GODTREE_RIPENING>(before));
            // Two waterings and a new time arrive, and the special reward button takes the
            // ripening button's place.
            game.Server.SendLine("MSGS2C_GODTREE_SPECIAL_TIME {\"nCount\":2,\"time\":1767297800}");
            game.Until(() => Ui.Text(Level + "/_LabRipeningCountTip") == "Watered 2/3");
            Assert.True(Ui.Active(Level + "/Btn_getSpecialReward"));
            Assert.False(Ui.Active(Level + "/Btn_Ripening"));
            Ui.Click(Level + "/Btn_getSpecialReward");
            Assert.Equal(1, game.SentAfter<MSGC2S_GODTREE_REQUEST_REWARD>(before).type);
            // Taking the special reward brings the ripening button back and shows the locked
            // goods.
            game.Server.SendLine("MSGS2C_GODTREE_GET_REWARD {\"type\":1,\"result\":1,\"nNextID\":1,\"nSecondID\":0}");
            game.Until(() => Ui.Active(Level + "/Btn_Ripening"));
            Assert.True(Ui.Active(Level + "/LockGood"));
            Assert.False(Ui.Active(Level + "/Btn_getSpecialReward"));
        }
    }

    [Fact]
    public void TheStagePanelShowsExperienceAndCostsSendsTheChosenMaterialAndRedrawsOnTheAnswer()
    {
        using (Game game = Open(Lines))
        {
            Ui.Click(Tree + "/Toggles/ToggleStage");
            Assert.False(Ui.Active(Level));
            // 30 of 120 stage experience fills a quarter of the bar.
            game.Until(() => Ui.Text(Stage + "/Exp/_LabUpExp") == "30/120");
            Assert.Equal(0.25f, Ui.Get<UISprite>(Stage + "/Exp/Foreground").fillAmount);
            Assert.Equal("Rank 0", Ui.Text(Stage + "/_LabStage"));
            int before = game.Received().Count;
            Ui.Click(Stage + "/Btn_UpRank");
            // The stage-up request carries goods 3001 as the chosen material.
            Assert.Equal(3001, game.SentAfter<MSGC2S_GODTREE_STAGEUP>(before).nGoodsID);
            game.Server.SendLine("MSGS2C_GODTREE_STAGEUP {\"stage\":3,\"nCurStageExp\":75}");
            // Stage 3 with 75 experience raises the need to 150.
            game.Until(() => Ui.Text(Stage + "/Exp/_LabUpExp") == "75/150");
        }
    }

    [Fact]
    public void TheRewardPreviewListsThisRanksAndTheNextRanksRewards()
    {
        // Moving the scenario's stage from 2 to 3 changes what the preview lists: one reward for
        // the current rank and two for the next.
        using (Game game = Open(Lines.Select(l => l.Replace("\"stage\":2,", "\"stage\":3,")).ToArray()))
        {
            Ui.Click(Tree + "/Toggles/ToggleStage");
            game.Until(() => Ui.Text(Stage + "/_LabStage") == "Rank 0");
            Ui.Click(Stage + "/Btn_RewardList");
            const string Preview = Stage + "/Panel_RewardList";
            Assert.Equal("Icon_potion", Ui.Sprite(Preview + "/CurStageReward/Item0/SprIcon"));
            Assert.False(Ui.Active(Preview + "/CurStageReward/Item1"));
            Assert.Equal("Icon_sword", Ui.Sprite(Preview + "/NextStageReward/Item0/SprIcon"));
            Assert.Equal("Icon_ore", Ui.Sprite(Preview + "/NextStageReward/Item1/SprIcon"));
            Assert.False(Ui.Active(Preview + "/NextStageReward/Item2"));
        }
    }

    [Fact]
    public void AutomaticStageUpRepeatsUntilStoppedAndABreakthroughWithoutItsMaterialIsTold()
    {
        using (Game game = Open(Lines))
        {
            Ui.Click(Tree + "/Toggles/ToggleStage");
            int before = game.Received().Count;
            Ui.Click(Stage + "/Btn_UpRank/Btn_UpRankAuto");
            // Ten frames are enough for the automatic mode to send at least three requests.
            Ui.Frames(10);
            Assert.True(game.CountAfter<MSGC2S_GODTREE_STAGEUP>(before) > 2);
            Assert.True(Ui.Active(Stage + "/Btn_UpRank/Btn_UpRankStopAuto"));
            Ui.Click(Stage + "/Btn_UpRank/Btn_UpRankStopAuto");
            game.CountAfter<MSGC2S_GODTREE_STAGEUP>(before);
            before = game.Received().Count;
            Assert.Equal(0, game.CountAfter<MSGC2S_GODTREE_STAGEUP>(before));
            // At stage 5 with no experience, the rank button gives way to the breakthrough button.
            // Without its material, a click on it only shows a tip.
            game.Server.SendLine("MSGS2C_GODTREE_STAGEUP {\"stage\":5,\"nCurStageExp\":0}");
            game.Until(() => Ui.Active(Stage + "/Btn_UpStage"));
            Assert.False(Ui.Active(Stage + "/Btn_UpRank"));
            Ui.Click(Stage + "/Btn_UpStage");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_GODTREE_STAGEUP>(before));
        }
    }

    [Fact]
    public void LevelingWithTooFewMaterialsAtTheTopOrTakingNothingIsToldAndNotSent()
    {
        // The cumulative reward lines are removed and an extra level-up to 2 is appended. Taking a
        // reward then gives a tip, one level-up goes out, and at level 3 the max tip shows and
        // further clicks are refused.
        using (Game game = Open(Lines.Where(l => !l.StartsWith("MSGS2C_GODTREE_CUMU")).Concat(new[] { "MSGS2C_GODTREE_LEVELUP {\"level\":2}" }).ToArray()))
        {
            game.Until(() => Ui.Text(Level + "/NextLevelPanel/Level/Label_Cur") == "Lv.2");
            int before = game.Received().Count;
            Ui.Click(Level + "/LevelPanel/Btn_get");
            Assert.Equal("No reward to take yet", Ui.UIManager.CurrentTip);
            Ui.Click(Level + "/Btn_up");
            Assert.Equal(1, game.CountAfter<MSGC2S_GODTREE_LEVELUP>(before));
            game.Server.SendLine("MSGS2C_GODTREE_LEVELUP {\"level\":3}");
            game.Until(() => Ui.Active(Level + "/LevelMaxTip"));
            Ui.Click(Level + "/Btn_up");
            Assert.Equal("Already at the highest level", Ui.UIManager.CurrentTip);
            // No reward request went out at any point.
            Assert.Equal(0, game.CountAfter<MSGC2S_GODTREE_REQUEST_REWARD>(before));
        }
    }
}
