/*
 * Drives the client through scripted server lines and checks the room screens: the UIUnchared
 * panel of a hidden area, the UIOutXuwu fall window, the UIRoomMatch window, the room buttons of
 * the top-right bar and the UIGoldIsland panel. Each test starts a Game from Scenario.Start with
 * the lines it needs and waits with Until for the screen to react. It reads widgets by their
 * UIRoot paths and finds the client's requests with SentAfter, counting from a Received().Count
 * taken before the action. Server lines sent during a test change the state that the same screens
 * then show.
 */
using Xunit;

public class RoomScreensTests
{
    /// <summary>
    /// Fed before the region entry, so the panel finds 300 gained against a cap of 1200 when it
    /// opens.
    /// </summary>
    const string ExpLines = "MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"HideRegionGetExp\",\"nValue\":300},{\"szName\":\"HideRegionMaxExp\",\"nValue\":1200}]}";

    [Fact]
    public void EnteringAHiddenAreaShowsItsDropsAndTheExperienceAgainstItsCap()
    {
        using (Game game = Scenario.Start(ExpLines, "MSGS2C_RGNENTER {\"nMapID\":2,\"nRegionID\":1,\"fX\":5,\"fZ\":5,\"usage\":4}"))
        {
            game.Until(() => Ui.Active("UIRoot/UIUnchared"));
            Assert.Equal("Hidden area: Misty Hollow", Ui.Text("UIRoot/UIUnchared/Lab_MapName"));
            Assert.Equal("Experience here: 300/1200", Ui.Text("UIRoot/UIUnchared/Lab_MapExp"));
            // 300 / 1200 gives the slider 0.25.
            Assert.Equal(0.25f, Ui.Get<UISlider>("UIRoot/UIUnchared/ProExp").value);
            Assert.Equal("Icon_soulstone", Ui.Sprite("UIRoot/UIUnchared/Item_Goods1/SprIcon"));
            Assert.Equal("Icon_sword", Ui.Sprite("UIRoot/UIUnchared/Item_Goods2/SprIcon"));
            Assert.Equal("5", Ui.Text("UIRoot/UIUnchared/Item_Goods5/Lab_BR"));
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"HideRegionGetExp\",\"nValue\":600}]}");
            // The test waits for the stored value and then runs frames, so the label is checked
            // only after the data has arrived and the frames have run.
            game.Until(() => Ui.Main.GetIntData("HideRegionGetExp") == 600);
            Ui.Frames(6, 1f);
            Assert.Equal("Experience here: 600/1200", Ui.Text("UIRoot/UIUnchared/Lab_MapExp"));
            // Entering another map with a different usage must close the panel.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"nRegionID\":1,\"fX\":5,\"fZ\":5,\"usage\":1}");
            game.Until(() => !Ui.Active("UIRoot/UIUnchared"));
        }
    }

    [Fact]
    public void AFallWithNoReviveCountsDownToLeavingAndARevivableOneToReviving()
    {
        using (Game game = Scenario.Start("MSGS2C_RELIVE {\"type\":0}"))
        {
            // Taken before the window opens, so both SentAfter checks below search every request
            // since the start; the RELIVE_SELECT one is found even though the leave request came
            // earlier.
            int before = game.Received().Count;
            game.Until(() => Ui.Active("UIRoot/UIOutXuwu"));
            Assert.Equal("OK(9)", Ui.Text("UIRoot/UIOutXuwu/Out/btn_Level/Label"));
            Assert.False(Ui.Active("UIRoot/UIOutXuwu/Revive"));
            // Ten frames with the 1f argument let the count shown at 9 run out; the test then
            // expects a leave request and the window closed.
            Ui.Frames(10, 1f);
            Assert.NotNull(game.SentAfter<MSGC2S_LEAVECOPYROOM>(before));
            Assert.False(Ui.Active("UIRoot/UIOutXuwu"));
            // In the arena (map 904) a revive in place is counted down with the arena's text.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":904,\"usage\":7}");
            game.Until(() => SceneManager.CurMapID == 904);
            // Type 2 shows the Revive part, where type 0 showed only the OK button.
            game.Server.SendLine("MSGS2C_RELIVE {\"type\":2}");
            game.Until(() => Ui.Active("UIRoot/UIOutXuwu/Revive"));
            Assert.Equal("Revive(9)", Ui.Text("UIRoot/UIOutXuwu/Revive/btn_Revive/Label"));
            Assert.Equal("You fell in the arena.", Ui.Text("UIRoot/UIOutXuwu/Revive/_lab4"));
            Ui.Frames(10, 1f);
            // When this countdown runs out, the type the server offered is sent back as the
            // choice.
            Assert.Equal(2, game.SentAfter<MSGC2S_RELIVE_SELECT>(before).type);
        }
    }

    [Fact]
    public void TheGuildHeroRoomAsksForAMatchAndItsWindowShowsUntilTheRoomIsEntered()
    {
        using (Game game = Scenario.Start("MSGS2C_MYTRADEINFO {\"familyid\":3}"))
        {
            // The clicks below are made only once the family id from the start line is stored.
            game.Until(() => UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 3);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIGameActive/DayActive/Grid/103/btn_GetReward");
            // Activity 103's button asks for a match with index 403 and opens UIRoomMatch at once,
            // before any answer.
            Assert.Equal(403, game.SentAfter<MSGC2S_CREATEMATCH>(before).index);
            Assert.True(Ui.Active("UIRoot/UIRoomMatch"));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":2,\"usage\":2}");
            game.Until(() => !Ui.Active("UIRoot/UIRoomMatch"));
        }
    }

    [Fact]
    public void TheTowersFloorsShowTheCheerInPlaceOfTheRoomBeforesButtons()
    {
        const string Room = "UIRoot/UITopRight_Btn/RoomBtnList";
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":10002,\"usage\":2}"))
        {
            game.Until(() => Ui.Active(Room + "/BloodRoomBtn"));
            // Each entry replaces the buttons of the previous map: map 3206 shows Btn_RoomGuWu and
            // hides BloodRoomBtn.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3206,\"usage\":2}");
            game.Until(() => Ui.Active(Room + "/Btn_RoomGuWu"));
            Assert.False(Ui.Active(Room + "/BloodRoomBtn"));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":5401,\"usage\":15}");
            game.Until(() => Ui.Active(Room + "/Btn_RoomYanShi"));
            // Coming from the map that showed Btn_RoomYanShi, the next floor must hide both YanShi
            // buttons.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3207,\"usage\":2}");
            game.Until(() => Ui.Active(Room + "/Btn_RoomGuWu"));
            Assert.False(Ui.Active(Room + "/Btn_RoomYanShi"));
            Assert.False(Ui.Active(Room + "/Btn_HSFBYanShi"));
        }
    }
}

public class GoldIslandTests
{
    [Fact]
    public void TheIslandPanelShowsTheTotalsCountsUpAGainAndOpensTheHelp()
    {
        // The region entry shows the panel; the totals and the room time are sent before it so the
        // panel opens with them.
        using (Game game = Scenario.Start("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"islandexp\",\"nValue\":1200},{\"szName\":\"islandgold\",\"nValue\":300},{\"szName\":\"islandrob\",\"nValue\":5}]}",
            "MSGS2C_ROOMTIME {\"lifetime\":1800}", "MSGS2C_RGNENTER {\"nMapID\":2,\"nRegionID\":1,\"fX\":5,\"fZ\":5,\"usage\":14}"))
        {
            const string Island = "UIRoot/UIGoldIsland";
            game.Until(() => Ui.Active(Island));
            Assert.Equal("1200", Ui.Text(Island + "/Lab_Exp"));
            Assert.Equal("300", Ui.Text(Island + "/Lab_Gold"));
            // islandrob 5 is shown as 5/5 in red.
            Assert.Equal(MyColor.GetColor("5/5", EMyColor.Red), Ui.Text(Island + "/Lab_Count"));
            // 1800 seconds is 00:30:00; the pattern allows up to ten seconds to pass before the
            // read.
            Assert.Matches(@"^00:(30:00|29:5\d)$", Ui.Text(Island + "/Lab_Time"));
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"islandexp\",\"nValue\":1500}]}");
            // The gain label shows the difference, 1500 - 1200 = +300, while the total counts up.
            game.Until(() => Ui.Text(Island + "/Lab_Exp_") == "+300");
            // After sixty frames the total has reached 1500 and the gain label is empty.
            Ui.Frames(60);
            Assert.Equal("1500", Ui.Text(Island + "/Lab_Exp"));
            Assert.Equal("", Ui.Text(Island + "/Lab_Exp_"));
            Ui.Click(Island + "/Btn_Help");
            Assert.True(Ui.Active("UIRoot/UIGoldIslandHelp"));
            Ui.Click("UIRoot/UIGoldIslandHelp/Check");
            int before = game.Received().Count;
            // The count is taken after the check click, so SentAfter looks only at what Hide
            // sends.
            Ui.Call("UIRoot/UIGoldIslandHelp", "Hide");
            MSGC2S_MISC_SETHOTKEY key = game.SentAfter<MSGC2S_MISC_SETHOTKEY>(before);
            Assert.Equal(new uint[] { 9, 1 }, new[] { key.nKey, key.nValue });
        }
    }
}
