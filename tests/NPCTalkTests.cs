/*
 * Tests the NPC talk box against a scripted server. Each test starts a scenario from server lines
 * and waits for the bottom talk panel. It then reads labels and sprites by UI path, clicks options
 * and checks the client messages sent afterwards. The main UIRoot is hidden while the box is open
 * and shows again once it closes.
 */
using System.IO;
using System.Linq;
using Xunit;

public class NPCTalkTests
{
    const string Talk = "UIRoot2/UINPCTalk";
    const string Bottom = "UIRoot2/UINpcTalk_Bottom";

    /// <summary>
    /// Only lines starting with MSGS2C_ are kept, so any other line in the scenario file is never
    /// sent. The path climbs five folders from App.DataPath to reach host/scenarios. The second
    /// kept line, Lines[1], is used later to reopen a box.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "npctalk.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>
    /// Returns only after the bottom panel is active, so the assertions that follow read a drawn
    /// box.
    /// </summary>
    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        game.Until(() => Ui.Active(Bottom));
        return game;
    }

    [Fact]
    public void TheTalkBoxShowsTheLineAndOptionsAndAChoiceSendsTheSelection()
    {
        using (Game game = Open(Lines))
        {
            Assert.False(Ui.Active("UIRoot"));
            Assert.Equal("Elder Mira", Ui.Text(Bottom + "/Label_Name"));
            Assert.Equal("The roads are dangerous, Aria. Will you help us?", Ui.Text(Bottom + "/Label_Tip"));
            Assert.Equal("Tell me about the village", Ui.Text(Talk + "/Right/Grid/NPCTalk0/Label"));
            Assert.Equal("Icon_0012", Ui.Sprite(Talk + "/Right/Grid/NPCTalk1/Icon"));
            Assert.Equal("Icon_0010", Ui.Sprite(Talk + "/Right/Grid/NPCTalk2/Icon"));
            Assert.False(Ui.Active(Talk + "/Right/Grid/BtnTalk3"));
            Assert.False(Ui.Active(Bottom + "/Collider"));
            Assert.Equal(340, Ui.Get<UISprite>(Talk + "/Right/bg").height);
            // The received count is taken before the click so that SentAfter looks only at traffic
            // after this point.
            int before = game.Received().Count;
            Ui.Click(Talk + "/Right/Grid/NPCTalk0");
            MSGC2S_TALKBOXSELECT sel = game.SentAfter<MSGC2S_TALKBOXSELECT>(before);
            // Four values are packed into one array so one comparison checks them all: option 0 of
            // script 5 sends selection 1, cmd 1 and 1 in para[2].
            Assert.Equal(new[] { 5, 1, 1, 1 }, new[] { sel.nScriptID, sel.nSelectRet, (int)sel.cmd, sel.para[2] });
            Assert.False(Ui.Active(Talk));
            Assert.True(Ui.Active("UIRoot"));
        }
    }

    [Fact]
    public void HandingInAQuestAsksTheServerToCheckItAndAcceptingSendsTheChoice()
    {
        using (Game game = Open(Lines))
        {
            int before = game.Received().Count;
            Ui.Click(Talk + "/Right/Grid/NPCTalk1");
            MSGC2S_QUERYQUESTDETAIL query = game.SentAfter<MSGC2S_QUERYQUESTDETAIL>(before);
            // Option 1 hands in a quest: a detail query for group 1, quest 2, npc 0, type 1 goes
            // out, together with a select whose cmd is 4.
            Assert.Equal(new uint[] { 1, 2, 0 }, new[] { query.groupID, query.questID, query.npcID });
            Assert.Equal(1, query.nType);
            Assert.Equal(4, game.SentAfter<MSGC2S_TALKBOXSELECT>(before).cmd);
            Assert.Equal(2, UnitySingleton<NetManager>.Instance.n_qid);
            // The main screen comes back two seconds after the hand-in.
            Ui.Frames(1, 1f);
            Assert.False(Ui.Active("UIRoot"));
            Ui.Frames(1, 1f);
            Assert.True(Ui.Active("UIRoot/UITopLeft_New/Fuction/LabelLV"));
            game.Server.SendLine(Lines[1]);
            game.Until(() => Ui.Active(Talk));
            before = game.Received().Count;
            Ui.Click(Talk + "/Right/Grid/NPCTalk2");
            // Option 2 of the reopened box sends only the select with cmd 4 and no detail query.
            Assert.Equal(0, game.CountAfter<MSGC2S_QUERYQUESTDETAIL>(before));
            Assert.Equal(4, game.SentAfter<MSGC2S_TALKBOXSELECT>(before).cmd);
        }
    }

    [Fact]
    public void TheBoxWithRewardsShowsThemAndANewBoxCancelsTheOpenOne()
    {
        using (Game game = Open(Lines))
        {
            int before = game.Received().Count;
            // A second box arrives while script 5's box is open: the client first cancels the open
            // one with nSelectRet -1, then draws the new one with its reward.
            game.Server.SendLine("MSGS2C_OPENNEWTALKBOXEX {\"nNpcID\":1,\"nScriptID\":6,\"_talk\":1802,\"data\":[{\"_type\":1,\"_text\":9180003,\"_value\":2}],\"goods\":[{\"nGoodsIndex\":2002,\"nGoodsNum\":3}]}");
            game.Until(() => Ui.Active(Bottom + "/ItemReward"));
            MSGC2S_TALKBOXSELECT cancel = game.SentAfter<MSGC2S_TALKBOXSELECT>(before);
            Assert.Equal(new[] { 5, -1 }, new[] { cancel.nScriptID, cancel.nSelectRet });
            Assert.Equal("Take this, it will serve you well.", Ui.Text(Bottom + "/Label_Tip"));
            Assert.True(Ui.Active(Bottom + "/Finger"));
            Assert.Equal("Icon_potion", Ui.Sprite(Bottom + "/ItemReward/Item_Goods1/SprIcon"));
            Assert.False(Ui.Active(Talk + "/Right/Grid/NPCTalk1"));
            // With one option the background is 180 high, against 340 for the three options of the
            // first box.
            Assert.Equal(180, Ui.Get<UISprite>(Talk + "/Right/bg").height);
        }
    }

    [Fact]
    public void ABoxWithoutOptionsClosesByItsColliderWhichCancels()
    {
        // With no options, the right panel stays hidden and the collider is enabled. A click on
        // the collider cancels with -1 and closes the box.
        using (Game game = Open("MSGS2C_OPENNEWTALKBOX {\"nNpcID\":1,\"nScriptID\":7,\"_talk\":1801,\"_talkParams\":\"Aria\"}"))
        {
            Assert.False(Ui.Active(Talk + "/Right"));
            Assert.True(Ui.Active(Bottom + "/Collider"));
            int before = game.Received().Count;
            Ui.Click(Bottom + "/Collider");
            Assert.Equal(-1, game.SentAfter<MSGC2S_TALKBOXSELECT>(before).nSelectRet);
            Assert.False(Ui.Active(Bottom));
            Assert.True(Ui.Active("UIRoot"));
        }
    }
}
