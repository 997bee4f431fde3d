using System.IO;
using System.Linq;
using Xunit;

public class RoomResultTests
{
    const string Movie = "UIRoot2/UITalkMovie";

    static readonly string[] TalkLines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "talkmovie.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>Accepts quest 3 at the NPC: the story movie of its talk starts.</summary>
    static Game StartMovie()
    {
        Game game = Scenario.Start(TalkLines);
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
            Assert.False(Ui.Active("UIRoot"));
            Assert.Equal("Elder Mira", Ui.Text(Movie + "/NPC/Label_Name"));
            Assert.Equal("Wolves came down from the hills last night.", Ui.Text(Movie + "/NPC/Label_Tip"));
            int before = game.Received().Count;
            Ui.Call(Movie, "_ShowNext");
            Assert.Equal("Guard Tomas", Ui.Text(Movie + "/NPC/Label_Name"));
            Assert.Equal("We will need every blade we can find.", Ui.Text(Movie + "/NPC/Label_Tip"));
            Assert.Equal(0, game.CountAfter<MSGC2S_ACCEPTQUEST>(before));
            Ui.Call(Movie, "_ShowNext");
            MSGC2S_ACCEPTQUEST accept = game.SentAfter<MSGC2S_ACCEPTQUEST>(before);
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
            Ui.Frames(60, 1f);
            Assert.False(Ui.Active(Movie));
            Assert.Equal(1, game.CountAfter<MSGC2S_ACCEPTQUEST>(before));
        }
        using (Game game = Scenario.Start(TalkLines[0].Replace("1803", "0"), TalkLines[1]))
        {
            game.Until(() => Ui.Active("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0"));
            Ui.Click("UIRoot2/UINPCTalk/Right/Grid/NPCTalk0");
            Assert.Null(Ui.TryFind(Movie));
            Assert.True(Ui.Active("UIRoot"));
        }
    }
}
