/*
 * Tests three result screens driven by scripted server lines: the story movie played when a quest
 * is taken at an NPC, the room result panel with its countdown, and the card-picking result.
 * Scenario files come from the host's scenarios folder, and only lines starting with MSGS2C_ are
 * fed to Scenario.Start; later states come from lines the test server sends. A received-count mark
 * before each action lets SentAfter and CountAfter check just the requests that action caused.
 * Ui.Frames advances time to drive the countdowns.
 */
using System.IO;
using System.Linq;
using Xunit;

public class RoomResultTests
{
    const string Movie = "UIRoot2/UITalkMovie";

    /// <summary>
    /// Read once, on the class's first use; the path climbs five folders from the data path to the
    /// host's scenario files, and the filter drops every line not starting with MSGS2C_.
    /// </summary>
    static readonly string[] TalkLines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "talkmovie.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>Accepts quest 3 at the NPC: the story movie of its talk starts.</summary>
    static Game StartMovie()
    {
        Game game = Scenario.Start(TalkLines);
        // The NPC's first talk option accepts the quest; one frame is then given for the movie to
        // open.
        game.Until(() => Ui.Active("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0"));
        Ui.Click("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0");
        Ui.Frames(1);
        return game;
    }

    [Fact]
    public void TheStoryMovieShowsItsLinesInOrderAndAcceptsTheQuestAtTheEnd()
    {
        using (Game game = StartMovie())
        {
            Assert.True(Ui.Active(Movie));
            // While the movie plays, the main UI root is hidden.
            Assert.False(Ui.Active("UIRoot"));
            Assert.Equal("Elder Mira", Ui.Text(Movie + "/NPC/Label_Name"));
            Assert.Equal("Wolves came down from the hills last night.", Ui.Text(Movie + "/NPC/Label_Tip"));
            int before = game.Received().Count;
            Ui.Call(Movie, "_ShowNext");
            Assert.Equal("Guard Tomas", Ui.Text(Movie + "/NPC/Label_Name"));
            Assert.Equal("We will need every blade we can find.", Ui.Text(Movie + "/NPC/Label_Tip"));
            // No accept after the first line; it goes only once the last line has shown.
            Assert.Equal(0, game.CountAfter<MSGC2S_ACCEPTQUEST>(before));
            Ui.Call(Movie, "_ShowNext");
            MSGC2S_ACCEPTQUEST accept = game.SentAfter<MSGC2S_ACCEPTQUEST>(before);
            // The accept carries group 1, quest 3 and NPC 1, compared as one array.
            Assert.Equal(new uint[] { 1, 3, 1 }, new[] { accept.groupID, accept.questID, accept.npcID });
            Assert.False(Ui.Active(Movie));
            Assert.True(Ui.Active("UIRoot"));
        }
    }

    [Fact]
    public void SkippingTheMovieEndsItAtOnceAndStillAcceptsTheQuest()
    {
        using (Game game = StartMovie())
        {
            int before = game.Received().Count;
            // The skip button ends the movie at once: the accept is sent, both movie windows close
            // and the movie list is emptied.
            Ui.Click("UIRoot2/UITalkMovie_Top/Button");
            Assert.Equal(3u, game.SentAfter<MSGC2S_ACCEPTQUEST>(before).questID);
            Assert.False(Ui.Active(Movie));
            Assert.False(Ui.Active("UIRoot2/UITalkMovie_Top"));
            Assert.Empty(Global.talkMovieList);
        }
    }

    [Fact]
    public void AMovieLeftAfterItsTimeClosesAndAQuestOfNoTalkPlaysNothing()
    {
        using (Game game = StartMovie())
        {
            int before = game.Received().Count;
            // Sixty frames of one second each outlast the movie, which closes on its own and sends
            // the accept exactly once.
            Ui.Frames(60, 1f);
            Assert.False(Ui.Active(Movie));
            Assert.Equal(1, game.CountAfter<MSGC2S_ACCEPTQUEST>(before));
        }
        // A second game starts with the quest list and the talk line with one field rewritten;
        // accepting then opens no movie and the main UI stays shown.
        using (Game game = Scenario.Start(Scenario.Quests, TalkLines[1].Replace("\"_param_5\":3", "\"_param_5\":1")))
        {
            game.Until(() => Ui.Active("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0"));
            Ui.Click("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0");
            Assert.Null(Ui.TryFind(Movie));
            Assert.True(Ui.Active("UIRoot"));
        }
    }

    const string Result = "UIRoot/UINoCardResult";
    const string Reward = Result + "/ObjFuben/reward";

    static string ResultLine()
    {
        // Single throws unless the file holds exactly one MSGS2C_ line.
        return File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "roomresult.txt"))
            .Single(l => l.StartsWith("MSGS2C_"));
    }

    [Fact]
    public void TheRoomResultShowsWhatTheRoomGaveAndLeavesTheRoomWhenItsTimeIsUp()
    {
        using (Game game = Scenario.Start(ResultLine()))
        {
            game.Until(() => Ui.Active(Result));
            Assert.Equal("Treasure run", Ui.Text(Result + "/Lab_Name"));
            Assert.True(Ui.Active(Result + "/win"));
            Assert.False(Ui.Active(Result + "/lose"));
            // The reward rows come from the scenario line; the time shows as hours, minutes and
            // seconds.
            Assert.Equal("00:02:05", Ui.Text(Reward + "/Time/LabDes"));
            Assert.Equal("42", Ui.Text(Reward + "/Monster/LabDes"));
            Assert.Equal("5000", Ui.Text(Reward + "/Exp/LabDes"));
            Assert.Equal("1200", Ui.Text(Reward + "/Gold/LabDes"));
            Assert.Equal("Stone Plateau", Ui.Text(Reward + "/Map/LabDes"));
            Assert.False(Ui.Active(Reward + "/Moling"));
            Assert.Equal("3", Ui.Text(Reward + "/Daoju/Item_Goods1/Lab_BR"));
            Assert.False(Ui.Active(Reward + "/Daoju/Item_Goods2"));
            Assert.Equal("jiesuan_s", Ui.Sprite(Result + "/ObjFuben/score/spr_Score"));
            Assert.True(Ui.Active(Result + "/ObjFuben/Newrecord"));
            Assert.True(Ui.Active(Result + "/ObjFuben/Elder"));
            Assert.Equal("OK(14)", Ui.Text(Result + "/btn_Level/Label"));
            int before = game.Received().Count;
            // The button counts down from 14: after 13 seconds no leave has been sent, and after
            // 15 it has and the panel is closed.
            Ui.Frames(13, 1f);
            Assert.Equal(0, game.CountAfter<MSGC2S_LEAVECOPYROOM>(before));
            Ui.Frames(2, 1f);
            Assert.Equal(1, game.CountAfter<MSGC2S_LEAVECOPYROOM>(before));
            Assert.False(Ui.Active(Result));
        }
    }

    [Fact]
    public void ALostRoomShowsOnlyTheLossUnlessItGaveRatingExperience()
    {
        // A lost room (ucRet 0) with plain experience shows only the loss, with the reward block
        // hidden.
        using (Game game = Scenario.Start("MSGS2C_ROOMSTATISINFO {\"nRoomIndex\":3,\"ucRet\":0,\"nRewardPlayerExp\":900}"))
        {
            game.Until(() => Ui.Active(Result));
            Assert.True(Ui.Active(Result + "/lose"));
            Assert.False(Ui.Active(Result + "/ObjFuben"));
            // Rating experience brings the block back with only that row and no new-record mark.
            game.Server.SendLine("MSGS2C_ROOMSTATISINFO {\"nRoomIndex\":3,\"ucRet\":0,\"nRewardPlayerPJExp\":300}");
            game.Until(() => Ui.Active(Result + "/ObjFuben"));
            Assert.Equal("300", Ui.Text(Reward + "/PingJiExp/LabDes"));
            Assert.False(Ui.Active(Reward + "/Exp"));
            Assert.False(Ui.Active(Result + "/ObjFuben/Newrecord"));
        }
    }

    [Fact]
    public void TheHeroRoomsWinShowsItsGoodsAndItsLossTheReasons()
    {
        Left_Arena_Mercenary.MerBoss_Index = 0; // a static the hero room tests leave set: no boss fought here
        using (Game game = Scenario.Start("MSGS2C_HEROROOM_FIGHTWIN {\"data\":[{\"goodsindex\":2002,\"goodscount\":5}]}"))
        {
            game.Until(() => Ui.Active(Result));
            Assert.True(Ui.Active(Result + "/win"));
            Assert.False(Ui.Active(Result + "/Lab_Name"));
            // The win lists the sent goods, 5 of them, shows no room name and counts down from 9.
            Assert.Equal("5", Ui.Text(Reward + "/Daoju/Item_Goods1/Lab_BR"));
            Assert.Equal("OK(9)", Ui.Text(Result + "/btn_Level/Label"));
            // Each loss entry sets its reason row: result 1 gives the Ok mark and result 0 the No
            // mark.
            game.Server.SendLine("MSGS2C_HEROROOM_FIGHTLOSE {\"data\":[{\"type\":1,\"result\":1},{\"type\":2,\"result\":0},{\"type\":3,\"result\":0}]}");
            game.Until(() => Ui.Active(Result + "/lose"));
            Assert.False(Ui.Active(Result + "/win"));
            Assert.False(Ui.Active(Result + "/ObjFuben"));
            Assert.Equal("Defeat the boss", Ui.Text(Result + "/lose/Reasons/Reason1"));
            Assert.True(Ui.Active(Result + "/lose/Reasons/Reason1/Ok"));
            Assert.Equal("Lose no mercenary", Ui.Text(Result + "/lose/Reasons/Reason2"));
            Assert.True(Ui.Active(Result + "/lose/Reasons/Reason2/No"));
            // The boss-kill reason needs the boss fought (none was entered): its row stays hidden.
            Assert.False(Ui.Active(Result + "/lose/Reasons/Reason3"));
            // Once it is closed, a room's result shows its name and rows again.
            Ui.Call(Result, "SendLevelRoom");
            game.Server.SendLine(ResultLine());
            game.Until(() => Ui.Active(Result + "/Lab_Name"));
            Assert.Equal("00:02:05", Ui.Text(Reward + "/Time/LabDes"));
        }
        // The result set the side panel's close flag, which only that panel (not open here) clears.
        Left_Arena_Mercenary.bClose = false;
    }

    const string Cards = "UIRoot/UIRoomResult/UI";

    static Game OpenCards()
    {
        string[] lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "roomcards.txt"))
            .Where(l => l.StartsWith("MSGS2C_")).ToArray();
        Game game = Scenario.Start(lines);
        // The game is ready once the third face-down card shows.
        game.Until(() => Ui.Active(Cards + "/Unknown/goods3"));
        return game;
    }

    [Fact]
    public void TheFirstPickIsFreeAndItsCardShowsWithThePriceOfTheNext()
    {
        using (Game game = OpenCards())
        {
            Assert.False(Ui.Active("UIRoot/UINoCardResult"));
            // The first pick is free, so no cost shows and the timer reads 10.
            Assert.Equal("Pick a card (10)", Ui.Text(Cards + "/Lab_shengyushijian"));
            Assert.False(Ui.Active(Cards + "/ObjCost"));
            int before = game.Received().Count;
            // Card goods1 sends position 2, and goods2 later sends 3: the sent nPos is one above
            // the card's number.
            Ui.Click(Cards + "/Unknown/goods1");
            Assert.Equal(2, game.SentAfter<MSGC2S_ROOMSTATISSELECT>(before).nPos);
            // The answer for position 2 with count 1 brings the cost, 20, and a 15 timer for paid
            // picks.
            game.Server.SendLine("MSGS2C_ROOMSTATISSELECT {\"ucPos\":2,\"nGoodsIndex\":2002,\"nGoodsNumber\":3,\"count\":1}");
            game.Until(() => Ui.Active(Cards + "/ObjCost"));
            Assert.Equal("20", Ui.Text(Cards + "/ObjCost/LabCost"));
            Assert.Equal("Pick more for a price (15)", Ui.Text(Cards + "/Lab_shengyushijian"));
            // Sixty frames let the picked card turn: its reward row shows the amount and a check
            // mark, and its face-down card hides.
            Ui.Frames(60);
            Assert.True(Ui.Active(Cards + "/Reward/Item_Goods1/check"));
            Assert.Equal("3", Ui.Text(Cards + "/Reward/Item_Goods1/Lab_BR"));
            Assert.False(Ui.Active(Cards + "/Unknown/goods1"));
            before = game.Received().Count;
            Ui.Click(Cards + "/Unknown/goods2");
            Assert.Equal(3, game.SentAfter<MSGC2S_ROOMSTATISSELECT>(before).nPos);
        }
    }

    [Fact]
    public void ThePaidPicksTimeAsksForTheRevealWhichShowsTheOtherCardsAndCloses()
    {
        using (Game game = OpenCards())
        {
            int before = game.Received().Count;
            Ui.Frames(510); // FixedUpdate counts fixed steps of 0.02 s
            // Left alone, the free pick's time runs out and a random card from 1 to 3 is sent.
            int pos = game.SentAfter<MSGC2S_ROOMSTATISSELECT>(before).nPos;
            Assert.InRange(pos, 1, 3);
            game.Server.SendLine("MSGS2C_ROOMSTATISSELECT {\"ucPos\":" + pos + ",\"nGoodsIndex\":2002,\"nGoodsNumber\":3,\"count\":1}");
            game.Until(() => Ui.Active(Cards + "/ObjCost"));
            Ui.Frames(760);
            // When the paid time also runs out, one query for the remaining cards is sent.
            Assert.Equal(1, game.CountAfter<MSGC2S_ROOMSTATISQUERY>(before));
            game.Server.SendLine("MSGS2C_ROOMSTATISS_ALLGOODS {\"rewards\":[{\"nPos\":4,\"nGoodsIndex\":3001,\"nNumber\":5}]}");
            game.Until(() => !Ui.Active(Cards + "/ObjCost"));
            // The reveal hides the cost and starts a count of 5. A revealed card shows without the
            // check mark a picked one has, and the window closes on its own.
            Assert.Equal("All cards shown (5)", Ui.Text(Cards + "/Lab_shengyushijian"));
            Ui.Frames(60);
            Assert.Equal("5", Ui.Text(Cards + "/Reward/Item_Goods3/Lab_BR"));
            Assert.False(Ui.Active(Cards + "/Reward/Item_Goods3/check"));
            Ui.Frames(260);
            Assert.False(Ui.Active("UIRoot/UIRoomResult"));
        }
    }

    [Fact]
    public void AFreeNextCardHidesThePriceAndTheFourthCardEndsThePicking()
    {
        using (Game game = OpenCards())
        {
            game.Server.SendLine("MSGS2C_ROOMSTATISSELECT {\"ucPos\":2,\"nGoodsIndex\":2002,\"nGoodsNumber\":1,\"count\":1}");
            game.Until(() => Ui.Active(Cards + "/ObjCost"));
            game.Server.SendLine("MSGS2C_ROOMSTATISSELECT {\"ucPos\":1,\"nGoodsIndex\":2002,\"nGoodsNumber\":1,\"count\":0}");
            // Count 1 after a pick shows the price; count 0 after the next makes the next draw
            // free and hides the price.
            game.Until(() => Ui.Text(Cards + "/Lab_shengyushijian") == "Free draw now");
            Assert.False(Ui.Active(Cards + "/ObjCost"));
            game.Server.SendLine("MSGS2C_ROOMSTATISSELECT {\"ucPos\":4,\"nGoodsIndex\":2002,\"nGoodsNumber\":1,\"count\":4}");
            // A third answer with count 4 fills the third reward row and ends picking; the window
            // closes after 260 frames.
            game.Until(() => Ui.Active(Cards + "/Reward/Item_Goods3"));
            Assert.False(Ui.Active(Cards + "/ObjCost"));
            Ui.Frames(260);
            Assert.False(Ui.Active("UIRoot/UIRoomResult"));
        }
    }

    [Fact]
    public void SkippingTheFirstPickAsksFirstThenPicksAtRandomAndCloses()
    {
        using (Game game = OpenCards())
        {
            int before = game.Received().Count;
            // Skipping asks first and leaves the window open; OK sends a random pick from 1 to 3
            // and closes the window at once.
            Ui.Call("UIRoot/UIRoomResult", "JumpStageAll");
            Assert.Equal("Skip? A random card will be picked.", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.True(Ui.Active("UIRoot/UIRoomResult"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.InRange(game.SentAfter<MSGC2S_ROOMSTATISSELECT>(before).nPos, 1, 3);
            Assert.False(Ui.Active("UIRoot/UIRoomResult"));
        }
    }
}
