/*
 * Checks quest handling from a recorded quest list and talk box. Start sends only the quest list
 * and talk box lines and waits for the talk box's third option. HandIn clicks that option, sends
 * one of the commented quest detail answers and moves the story movie past its first line. Tests
 * then check tracker rows, movie rewards and the messages sent afterwards. Player lines from
 * Scenario.MainPlayer are edited by string replacement to change gems, level or carriage.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The quests of host/scenarios/quests.txt, each carried as Quest.SetData reads it, and the talks they play.</summary>
public class QuestTests
{
    const string Movie = "UIRoot2/UITalkMovie";
    const string Talk = "UIRoot2/UINPCTalk/Right/Grid/NPCTalk";

    /// <summary>
    /// Every line is kept, including lines starting with "# ". Those hold extra server answers that
    /// are sent later without their leading part.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "quests.txt"));

    /// <summary>The scenario's quests and talk box (its main player is Scenario.Start's).</summary>
    static Game Start()
    {
        // Only the quest list and talk box lines are sent here. The commented answers wait for
        // HandIn.
        Game game = Scenario.Start(Lines.Where(l => l.StartsWith("MSGS2C_QUEST_LIST") || l.StartsWith("MSGS2C_OPENNEWTALKBOX")).ToArray());
        // Option 2 is the hand-in option that HandIn clicks.
        game.Until(() => Ui.Active(Talk + "2"));
        return game;
    }

    /// <summary>Waits for the story movie's first line.</summary>
    static void FirstLine(Game game)
    {
        // An active movie is not enough, so the wait also needs a non-empty tip, which means the
        // first line is drawn.
        game.Until(() => Ui.Active(Movie) && Ui.Text(Movie + "/NPC/Label_Tip") != "");
    }

    /// <summary>Hands quest 1/2 in at Elder Mira and sends the quest detail answer (0: quest 1/2 ready, 1: quest 1/5 offered).</summary>
    static int HandIn(Game game, int answer)
    {
        int before = game.Received().Count;
        Ui.Click(Talk + "2");
        // The query's own values are not checked. The call only makes sure the query went out
        // before the answer is sent.
        game.SentAfter<MSGC2S_QUERYQUESTDETAIL>(before);
        // ElementAt(answer) picks the nth commented detail line, and Substring(2) drops its "# ".
        game.Server.SendLine(Lines.Where(l => l.StartsWith("# MSGS2C_QUERYQUESTDETAIL")).ElementAt(answer).Substring(2));
        FirstLine(game);
        Ui.Call(Movie, "_ShowNext");
        // The count after the movie moves on is returned, so a caller's SentAfter sees only the
        // claim or accept that follows.
        return game.Received().Count;
    }

    [Fact]
    public void TheListHandsTheElderQuestInKeepsTheCarriageAndTracksBySortValue()
    {
        using (Game game = Scenario.Start(Lines.First(l => l.StartsWith("MSGS2C_QUEST_LIST"))))
        {
            // The list alone makes the client hand in quest 2/7 at npc 0 without any click.
            MSGC2S_SHELLOUTQUEST elder = game.Sent<MSGC2S_SHELLOUTQUEST>();
            Assert.Equal(new uint[] { 2, 7, 0 }, new[] { elder.groupID, elder.questID, elder.npcID });
            MainPlayer main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
            // Quest 3/8 is recorded as the carriage quest.
            Assert.Equal(new[] { 3, 8 }, new[] { main.CarriageQuestGID, main.CarriageQuestQID });
            Transform rows = Ui.Find("UIRoot/UILeft_new/Quests").transform;
            // The rows start with a placeholder name, so the wait holds until they are renamed.
            game.Until(() => rows.GetChild(0).name != "Item_questLeft0");
            // The tracker sorts by sort value: 2/7 first and 1/1 last.
            Assert.Equal(new[] { "Item_questLeft_2_7", "Item_questLeft_1_2", "Item_questLeft_3_8", "Item_questLeft_1_1" },
                Enumerable.Range(0, 4).Select(i => rows.GetChild(i).name));
        }
    }

    [Fact]
    public void AHeldJobQuestsTrackerRowNamesItsType()
    {
        // The scenario's job quest 1/4 (can be taken), held: its state (the int at byte 48) under way.
        string list = Lines.First(l => l.StartsWith("MSGS2C_QUEST_LIST"));
        // The quest's base64 field is picked by its leading text. Only byte 48 is changed before
        // it is encoded back in place.
        string job = list.Split('"').First(d => d.StartsWith("BAAAAB4A"));
        byte[] data = System.Convert.FromBase64String(job);
        data[48] = (byte)EQuestState.QUEST_STATE_DOING;
        using (Game game = Scenario.Start(list.Replace(job, System.Convert.ToBase64String(data))))
        {
            game.Until(() => Ui.TryFind("UIRoot/UILeft_new/Quests/Item_questLeft_1_4") != null);
            // The row names the quest's type in brackets before its name.
            Assert.Equal("[Job]The elder's trial", Ui.Text("UIRoot/UILeft_new/Quests/Item_questLeft_1_4/Label_TypeLvName"));
        }
    }

    [Fact]
    public void DoingAndFailedTalksShowThePlayerSpeaking()
    {
        using (Game game = Start())
        {
            // Option 0 is the quest under way, and its movie shows the player as speaker.
            Ui.Click(Talk + "0");
            FirstLine(game);
            Assert.Equal("Aria", Ui.Text(Movie + "/NPC/Label_Name"));
            Assert.Equal("The wolves are still out there. I must go on.", Ui.Text(Movie + "/NPC/Label_Tip"));
            Ui.Click("UIRoot2/UITalkMovie_Top/Button");
            // Closing the movie closes the talk box, so its line is sent again to reopen it.
            game.Server.SendLine(Lines.First(l => l.StartsWith("MSGS2C_OPENNEWTALKBOX")));
            game.Until(() => Ui.Active(Talk + "1"));
            Ui.Click(Talk + "1");
            FirstLine(game);
            Assert.Equal("I have not found the pelts yet.", Ui.Text(Movie + "/NPC/Label_Tip"));
        }
    }

    [Fact]
    public void TheHandInAnswerShowsTheRewardsAndTheDoubledClaimCostsGems()
    {
        using (Game game = Start())
        {
            int before = HandIn(game, 0);
            // Three rewards show 5000, 20 and 3, and the fourth cell is empty.
            Assert.Equal(new[] { "5000", "20", "3", "" }, Enumerable.Range(0, 4).Select(i => Ui.Text(Movie + "/Reward/Item_Goods" + i + "/Lab_BR")));
            Assert.True(Ui.Active(Movie + "/BtnGet"));
            Ui.Click(Movie + "/BtnDouGet");
            Assert.Equal("Spend 10 gems?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            MSGC2S_SHELLOUTQUEST claim = game.SentAfter<MSGC2S_SHELLOUTQUEST>(before);
            // After 10 gems are accepted, the claim carries npc 1 and doublereward 1.
            Assert.Equal(new uint[] { 1, 2, 1, 1 }, new uint[] { claim.groupID, claim.questID, claim.npcID, claim.doublereward });
        }
    }

    [Fact]
    public void ADoubledClaimWithTooFewGemsSendsNothing()
    {
        using (Game game = Start())
        {
            // Gems drop from 80 to 9 and coupons from 20 to 9, both below the 10 that the doubled
            // claim costs.
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"Gem\":80", "\"Gem\":9").Replace("\"Coupons\":20", "\"Coupons\":9"));
            game.Until(() => GameCurrency.Gem == 9);
            int before = HandIn(game, 0);
            Ui.Click(Movie + "/BtnDouGet");
            Assert.Equal(0, game.CountAfter<MSGC2S_SHELLOUTQUEST>(before));
            Assert.Equal("[00a2ff]Coupon[-] is not enough", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void AQuestTheNpcOffersIsPreviewedWithItsRewardsAndAccepted()
    {
        using (Game game = Start())
        {
            // Answer 1 offers quest 1/5. Its rewards of 800 and 2 show, with no claim button, and
            // accepting sends 1/5 at npc 1.
            int before = HandIn(game, 1);
            Assert.Equal("800", Ui.Text(Movie + "/Reward/Item_Goods0/Lab_BR"));
            Assert.Equal("2", Ui.Text(Movie + "/Reward/Item_Goods1/Lab_BR"));
            Assert.False(Ui.Active(Movie + "/BtnGet"));
            Ui.Click(Movie + "/Accept/BtnAccGet");
            MSGC2S_ACCEPTQUEST accept = game.SentAfter<MSGC2S_ACCEPTQUEST>(before);
            Assert.Equal(new uint[] { 1, 5, 1 }, new[] { accept.groupID, accept.questID, accept.npcID });
        }
    }

    [Fact]
    public void TheAwakenButtonFindsTheJobQuestThePlayerCanTakeFromItsLevel()
    {
        using (Game game = Start())
        {
            Ui.Click(Talk + "0");
            Ui.Click("UIRoot2/UITalkMovie_Top/Button");
            // At level 29 the awaken button is hidden. Sending the unedited player line restores
            // level 32 and shows it.
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"byLevel\":32", "\"byLevel\":29"));
            game.Until(() => Ui.Main.byLevel == 29);
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_Awake"));
            game.Server.SendLine(Scenario.MainPlayer);
            game.Until(() => Ui.Main.byLevel == 32);
            Ui.Frames(2);
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_Awake");
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAwakeSystem));
        }
    }

    [Fact]
    public void TheMoveButtonAsksToEnterABountysRoomAndTransfersToAnotherMapThroughTheServer()
    {
        const string XuanShang = "UIRoot/UIXuanShang";
        const string Move = "UIRoot/UIEffect/SprFindWay/Move_Btn";
        string[] bounty = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "bounty.txt"));
        // Only lines starting with MSGS2C_Q are sent at start. The commented lines are sent later.
        using (Game game = Scenario.Start(bounty.Where(l => l.StartsWith("MSGS2C_Q")).ToArray()))
        {
            // The Spirit Bear is in the Bear Cave (map 3003, a room): the find-way mark shows, and its move button asks first.
            game.Until(() => Ui.Text(XuanShang + "/g0/lab1") == "Spirit Bear");
            // _FindWay shows the find-way mark and its move button.
            Ui.Call(XuanShang, "_FindWay");
            // With a carriage the move button only says so.
            game.Server.SendLine(Scenario.MainPlayer.Replace("}", ",\"carriageID\":12}"));
            game.Until(() => UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID == 12);
            Ui.Click(Move);
            Ui.Frames(1);
            Assert.Equal("You cannot travel while escorting a carriage", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // The unedited player line clears the carriage back to 0.
            game.Server.SendLine(Scenario.MainPlayer);
            game.Until(() => UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID == 0);
            Ui.Click(Move);
            Ui.Frames(1);
            Assert.Equal("The target is in the room Bear Cave. Enter it?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int asked = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // Accepting the room prompt sends a transfer to map 3003.
            Assert.Equal(3003u, game.SentAfter<MSGC2S_MISC_TRANSFER>(asked).mapid);
            // From map 2, the Grey Wolf King of map 1: the move button asks the server to carry the player there.
            foreach (string typed in bounty.Where(l => l.StartsWith("# - to map 2") || l.StartsWith("# - a bounty")))
                game.Server.SendLine(typed.Substring(typed.IndexOf("MSGS2C_")));
            game.Until(() => SceneManager.CurMapID == 2 && Ui.Text(XuanShang + "/g0/lab1") == "Grey Wolf King");
            Ui.Call(XuanShang, "_FindWay");
            int before = game.Received().Count;
            Ui.Click(Move);
            MSGC2S_MISC_TRANSFER transfer = game.SentAfter<MSGC2S_MISC_TRANSFER>(before);
            // From another map the move button sends the transfer itself, to map 1 at x 4, z 16,
            // with no prompt.
            Assert.Equal(new object[] { 1u, 4f, 16f }, new object[] { transfer.mapid, transfer.x, transfer.z });
            // The server's answer puts the player there: the find-way mark goes and he fights, as a transfer on one map does.
            string answer = bounty.First(l => l.StartsWith("# - the transfer's answer"));
            game.Server.SendLine(answer.Substring(answer.IndexOf("MSGS2C_")));
            game.Until(() => SceneManager.CurMapID == 1);
            // Two frames after the map changes, the find-way mark is gone and auto fight is on.
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UIEffect/SprFindWay"));
            Assert.True(Ui.Active("UIRoot/UIEffect/SprAutoFight"));
        }
    }
}
