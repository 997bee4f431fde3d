/*
 * Drives the achievement window and the reach popup through a scripted game session. Open starts
 * the Achieve scenario with any extra server lines, waits until one reward is known to be waiting,
 * and clicks the top-right button, so every test begins with the window drawn. The tests read
 * labels, sprites and active states by hierarchy path and push server lines through game.Server.
 * They check the client's outgoing messages from a recorded point with SentAfter and CountAfter.
 */
using System.Linq;
using Xunit;

public class AchievementTests
{
    const string Ach = "UIRoot/UIAchievement";
    const string List = Ach + "/Panel_Achieve";

    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(new[] { Scenario.Achieve }.Concat(lines).ToArray());
        // Opening before this wait would draw the window without the waiting reward that the tests
        // look for.
        game.Until(() => Ui.Main.achieveReward.Count == 1);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Achieve");
        return game;
    }

    [Fact]
    public void TheWindowShowsTheCategoryTabsTheSortedListAndThePointBars()
    {
        using (Game game = Open())
        {
            Assert.Equal("Growth", Ui.Text(Ach + "/Panel_btn/Tabel/Item_FirstBtn_1/Lab_Name"));
            Assert.Equal("Combat", Ui.Text(Ach + "/Panel_btn/Tabel/Item_FirstBtn_2/Lab_Name"));
            Assert.Equal("Levels", Ui.Text(Ach + "/Panel_btn/Tabel/Item_FirstBtn_1/Tween/Item_SecondBtn_1_1/Lab_Name"));
            // The first tab's red dot: a reward waits in it.
            Assert.True(Ui.Active(Ach + "/Panel_btn/Tabel/Item_FirstBtn_1/Icon_red"));
            Assert.False(Ui.Active(Ach + "/Panel_btn/Tabel/Item_FirstBtn_2/Icon_red"));

            // The first sub-list: the one with its reward waiting first, then the finished one.
            Assert.Equal("Veteran", Ui.Text(List + "/Item_Achievement1/Lab_Name"));
            Assert.Equal("Reach level 30", Ui.Text(List + "/Item_Achievement1/Lab_Dist"));
            Assert.True(Ui.Active(List + "/Item_Achievement1/BtnReward"));
            Assert.Equal("Novice", Ui.Text(List + "/Item_Achievement2/Lab_Name"));
            Assert.Equal("get_icon", Ui.Sprite(List + "/Item_Achievement2/SprReward"));
            Assert.False(Ui.Active(List + "/Item_Achievement2/BtnReward"));
            Assert.False(Ui.Active(List + "/Item_Achievement3"));
            Assert.Equal("Icon_potion", Ui.Sprite(List + "/Item_Achievement2/Panel_Reward/Item_Goods1/SprIcon"));
            Assert.Equal("5", Ui.Text(List + "/Item_Achievement2/Panel_Reward/Item_Goods1/Lab_BR"));
            Assert.True(Ui.Active(Ach + "/Btn_FlashReceive/Icon_red"));

            // The category point bars: category 2 has 0 of its 25 points.
            Assert.True(Ui.Active(Ach + "/ObjTotalBase"));
            Assert.Equal("0/25", Ui.Text(Ach + "/ObjTotalBase/ItemAhceiveBar1/LabPoint"));

            // The power sub-list: unfinished, with its progress.
            Ui.Click(Ach + "/Panel_btn/Tabel/Item_FirstBtn_1/Tween/Item_SecondBtn_1_2");
            Assert.Equal("Strong", Ui.Text(List + "/Item_Achievement1/Lab_Name"));
            Assert.Equal("Reach power 1000(400/1000)", Ui.Text(List + "/Item_Achievement1/Lab_Dist"));
            Assert.False(Ui.Active(List + "/Item_Achievement2"));

            // The second category's tab.
            Ui.Click(Ach + "/Panel_btn/Tabel/Item_FirstBtn_2/Tween/Item_SecondBtn_2_1");
            Assert.Equal("Hunter", Ui.Text(List + "/Item_Achievement1/Lab_Name"));
            // The point bars show on the first category's tabs and are hidden once a tab of the
            // second category is chosen.
            Assert.False(Ui.Active(Ach + "/ObjTotalBase"));
        }
    }

    [Fact]
    public void ClaimingOneSendsItsRequestAndClaimingAllSendsOnceUntilTheCooldownEnds()
    {
        using (Game game = Open())
        {
            // Messages are counted from here, so SentAfter and CountAfter see only what this claim
            // sends.
            int before = game.Received().Count;
            Ui.Call(List + "/Item_Achievement1", "GetReward");
            MSGC2S_MISC_ACHIEVEREWARD one = game.SentAfter<MSGC2S_MISC_ACHIEVEREWARD>(before);
            // The first row, Veteran, is queue entry 2 of script 1, and these are the indices the
            // claim carries.
            Assert.Equal(1, one.nScriptIdx);
            Assert.Equal(2, one.nQueneIdx);
            // A row with nothing waiting sends nothing.
            before = game.Received().Count;
            Ui.Call(List + "/Item_Achievement2", "GetReward");
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ACHIEVEREWARD>(before));

            Ui.Click(Ach + "/Btn_FlashReceive");
            // The claim-all request must be among the messages sent since the mark; its fields are
            // not checked.
            game.SentAfter<MSGC2S_MISC_ALLACHIEVEREWARD>(before);
            // The mark moves past the first claim-all, so the second click, made inside the
            // cooldown, is measured alone.
            before = game.Received().Count;
            Ui.Click(Ach + "/Btn_FlashReceive");
            Assert.Equal("Too fast, try again later", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ALLACHIEVEREWARD>(before));

            // Once the rewards are given, nothing is left to claim.
            game.Server.SendLine("MSGS2C_ACHIEVE_INFO {\"values\":[{\"nScriptIdx\":1,\"nValue\":32}],\"finished\":[{\"nScriptIdx\":1,\"nQueueIdx\":1},{\"nScriptIdx\":1,\"nQueueIdx\":2}],\"rewards\":[]}");
            // The line above finishes both queue entries of script 1 and empties the rewards list,
            // so the waiting-reward count falls to zero.
            game.Until(() => Ui.Main.achieveReward.Count == 0);
            // These frames let the claim-all cooldown run out, so the click below reaches the
            // nothing-to-claim check and not the too-fast one.
            Ui.Frames(120);
            Assert.False(Ui.Active(Ach + "/Btn_FlashReceive/Icon_red"));
            Assert.False(Ui.Active(List + "/Item_Achievement1/BtnReward"));
            Ui.Click(Ach + "/Btn_FlashReceive");
            Assert.Equal("No reward to claim", Ui.UIManager.CurrentTip);
            // The mark still dates from before the refused click, so this zero covers both that
            // click and this one.
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ALLACHIEVEREWARD>(before));
            Ui.Click(Ach + "/Btn_CloseUI");
            Assert.False(Ui.Active(Ach));
        }
    }

    [Fact]
    public void AReachedAchievementPopsUpAndJoinsTheList()
    {
        using (Game game = Open())
        {
            // Hunter sits in the second category, and its row starts without a waiting reward.
            Ui.Click(Ach + "/Panel_btn/Tabel/Item_FirstBtn_2/Tween/Item_SecondBtn_2_1");
            Assert.False(Ui.Active(List + "/Item_Achievement1/BtnReward"));
            // Script 3, queue 1 is Hunter, reached while its tab is showing.
            game.Server.SendLine("MSGS2C_ACHIEVE_REACH {\"nScriptIdx\":3,\"nQueueIdx\":1,\"nValue\":100}");
            game.Until(() => Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchieveReach));
            Assert.Equal("Hunter", Ui.Text("UIRoot/UIAchieveReach/Lab_Name"));
            Assert.Equal("25", Ui.Text("UIRoot/UIAchieveReach/Lab_Point"));
            Assert.Equal("ach_kill1", Ui.Sprite("UIRoot/UIAchieveReach/Icon"));
            // The open window redraws: the reward waits, its tab's dot is on, and the bar counts it.
            Assert.True(Ui.Active(List + "/Item_Achievement1/BtnReward"));
            Assert.True(Ui.Active(Ach + "/Panel_btn/Tabel/Item_FirstBtn_2/Icon_red"));
            Assert.Equal("25/25", Ui.Text(Ach + "/ObjTotalBase/ItemAhceiveBar1/LabPoint"));
            // Shown five seconds, then gone.
            Ui.Frames(260);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchieveReach));
        }
    }

    [Fact]
    public void AnUnknownAchievementDoesNotPopUp()
    {
        using (Game game = Open())
        {
            game.Server.SendLine("MSGS2C_ACHIEVE_REACH {\"nScriptIdx\":99,\"nQueueIdx\":1,\"nValue\":1}");
            // HaveAchieveFinish shows that the message was handled even though no popup follows.
            // The extra frames give a popup time to appear before its absence is checked.
            game.Until(() => Ui.Main.HaveAchieveFinish(99, 1));
            Ui.Frames(3);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchieveReach));
        }
    }
}
