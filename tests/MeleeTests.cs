/*
 * Tests the melee event's windows from start to finish against a scripted game server. Each test
 * starts a Game with server lines, waits for some UI state, then clicks buttons or calls window
 * methods. It checks labels, sprites and the messages the client sent. Champion and Section build
 * a packed player record, and FirstPlayer wraps it in a first-player message. OpenEventWindow
 * brings the event window up in phase 2, and three tests build on it. The client messages received
 * are counted before each action, so SentAfter and CountAfter only see what that action caused.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeleeTests
{
    /// <summary>
    /// Scene paths looked up through Ui; Phases, Page2 and Role are built from Melee, so all of
    /// them follow the window's root.
    /// </summary>
    const string Hud = "UIRoot/UITopRight_Btn";
    const string Melee = "UIRoot/UIMelee";
    const string Phases = Melee + "/PhaseInfo";
    const string Page2 = Phases + "/PagePhase2";
    const string Role = Melee + "/Panel/UIRoleEquip";
    const string Rank = "UIRoot/UIMeleeRankInfo";
    const string Top = "UIRoot/UIMelee_Top";
    const string Tip = "UIRoot/UIMessageTip";

    /// <summary>
    /// Puts the event in phase 2; the phase-3 button stays locked and the Phase 3 click shows a tip
    /// until a stage-3 line arrives.
    /// </summary>
    const string Stage2 = "MSGS2C_MELEE_STAGE {\"stage\":2,\"round\":1}";
    /// <summary>
    /// Bracket for occupation type 1 of phase 2. In column 1, group 1 has Brutus winning (result 1)
    /// over Cato (result 2), and group 2 has Dido over Ennius. Column 2 holds Brutus alone with
    /// result 0, which the bracket shows without the winner's mark.
    /// </summary>
    const string Schedule1 = "MSGS2C_MELEE_SCHEDULE {\"stage\":2,\"type\":1,\"data\":[" +
        "{\"strName\":\"Brutus\",\"groupid\":1,\"column\":1,\"result\":1},{\"strName\":\"Cato\",\"groupid\":1,\"column\":1,\"result\":2}," +
        "{\"strName\":\"Dido\",\"groupid\":2,\"column\":1,\"result\":1},{\"strName\":\"Ennius\",\"groupid\":2,\"column\":1,\"result\":2}," +
        "{\"strName\":\"Brutus\",\"groupid\":1,\"column\":2,\"result\":0}]}";
    /// <summary>
    /// Type 2 of phase 2; once it is stored, the type-1 bracket offers a Next page that shows this
    /// one.
    /// </summary>
    const string Schedule2 = "MSGS2C_MELEE_SCHEDULE {\"stage\":2,\"type\":2,\"data\":[{\"strName\":\"Marcus\",\"groupid\":1,\"column\":1,\"result\":1}]}";
    /// <summary>
    /// A region entry of usage 23 on map 6002, which the tests use as the duel room: the top bar
    /// shows there and the ranking panel hides.
    /// </summary>
    const string Duel = "MSGS2C_RGNENTER {\"nMapID\":6002,\"nMapResID\":1,\"nRegionID\":6002,\"fX\":10,\"fZ\":10,\"usage\":23}";
    /// <summary>
    /// Opponent 501 at full HP 5000; the duel test resends it with Hp 2000 to get a fill of 2000 /
    /// 5000 = 0.4.
    /// </summary>
    const string Opponent = "MSGS2C_ADDPLAYER {\"dwID\":501,\"szName\":\"Brutus\",\"byLevel\":45,\"byOccupation\":1,\"Hp\":5000,\"MaxHP\":5000,\"fX\":12,\"fZ\":10}";
    /// <summary>
    /// Names the opponent's level and occupation for the duel bar; direction 0 keeps the main
    /// player on the left, and the test's direction 1 swaps the sides.
    /// </summary>
    const string Suffer = "MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO {\"rolename\":\"Brutus\",\"level\":150,\"occ\":2,\"direction\":0}";

    /// <summary>A section of packed player data: id, length, bytes.</summary>
    static void Section(BinaryWriter w, ECBINARYDATAWITHCLIENT id, BinarySerializer data)
    {
        byte[] bytes = data.ToArray();
        // Each section is a uint id, a uint byte count, then the bytes. A reader can therefore
        // skip a section it does not know by its count.
        w.Write((uint)id);
        w.Write((uint)bytes.Length);
        w.Write(bytes);
    }

    /// <summary>The champion Brutus (level 45, occupation 1, VIP 5) with a sword and a helm, as the server keeps a player.</summary>
    static byte[] Champion()
    {
        MemoryStream body = new MemoryStream();
        BinaryWriter w = new BinaryWriter(body);
        // Base section: id 501, name, level 45, occupation byte 1, an int 0 and VIP 5, which the
        // role panel shows as sprite V05.
        Section(w, ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY, new BinarySerializer().WriteUInt(501).WriteString("Brutus").WriteInt(45).WriteByte(1).WriteInt(0).WriteInt(5));
        // A count of 2 followed by two items of five fields each. The weapon slot item shows as
        // Icon_sword in Item_Eq1 and the slot-2 item as Icon_helm in Item_Eq2.
        Section(w, ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT, new BinarySerializer().WriteInt(2)
            .WriteUInt(9001).WriteInt(1001).WriteInt((int)EQUIP_POS.EPOS_WEAPON).WriteInt(4).WriteInt(3)
            .WriteUInt(9002).WriteInt(1002).WriteInt(2).WriteInt(2).WriteInt(0));
        // The first value becomes the model's MaxHP of 5000 that the role test reads.
        Section(w, ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY, new BinarySerializer().WriteInt(5000).WriteInt(5000).WriteInt(54321));
        // An ECB_END id with length 0 closes the list of sections.
        w.Write((uint)ECBINARYDATAWITHCLIENT.ECB_END);
        w.Write(0u);
        // An 8-byte header is put in front of the sections: id 501, then the total length
        // including the header. A 100-byte body therefore gives a length field of 108.
        byte[] all = new byte[8 + body.Length];
        BitConverter.GetBytes(501u).CopyTo(all, 0);
        // BitConverter writes in the host's byte order, which on little-endian hosts matches the
        // BinaryWriter's sections.
        BitConverter.GetBytes((uint)all.Length).CopyTo(all, 4);
        body.ToArray().CopyTo(all, 8);
        return all;
    }

    static string FirstPlayer(int stage, int type, byte[] data)
    {
        // The bytes go base64 into the equipdata's lzw field. Parsing the line yields equipdata
        // that LZW decodes back to these bytes, as the packing test checks.
        return "MSGS2C_MELEE_FIRSTPLAYER_DATA {\"stage\":" + stage + ",\"type\":" + type + ",\"equipdata\":{\"lzw\":\"" + Convert.ToBase64String(data) + "\"}}";
    }

    /// <summary>The event in phase 2 with its champion; the HUD asks for the schedule and the first part of it opens the window.</summary>
    static Game OpenEventWindow()
    {
        // The window's statics outlive the program of the test before (the window's Hide drops them).
        UIMelee.s_nCurShowPhaseInfo = 0;
        // Clears the stored schedules and champions, so the waits below cannot be met by data left
        // from an earlier test.
        UIMelee.ClearData();
        Game game = Scenario.Start(Stage2, FirstPlayer(2, 1, Champion()));
        // The champion of stage 2, type 1 is stored under "21"; waiting for it means the role
        // panel has its data when the window opens.
        game.Until(() => UIMelee.s_dictFirstPlayerData.ContainsKey("21"));
        // The count is taken before the click, so SentAfter only matches the request the click
        // caused.
        int before = game.Received().Count;
        Ui.Click(Hud + "/FunctionBtnList/Btn_All/Btn_MeleeSchedule");
        game.SentAfter<MSGC2S_MELEE_SCHEDULE_REQUEST>(before);
        // The HUD button only asks for the schedule; the window stays closed until the answer
        // arrives.
        Assert.False(Ui.Active(Melee));
        game.Server.SendLine(Schedule1);
        game.Until(() => Ui.Active(Melee));
        // Two more frames run before returning, so the checks read the window after it has drawn
        // its first data.
        Ui.Frames(2);
        return game;
    }

    static string Slot(string round, int i)
    {
        // For example, Slot("Round1", 4) gives PhaseInfo/PagePhase2/RoundInfo/Round1/Lab4/Label
        // under the event window.
        return Page2 + "/RoundInfo/" + round + "/Lab" + i + "/Label";
    }

    [Fact]
    public void TheEventWindowOpensOnTheScheduleAndEnteringSendsTheTransferRequest()
    {
        using (Game game = OpenEventWindow())
        {
            // Sprite Button_02 marks the current phase; phase 3 keeps its lock because the stage
            // is 2.
            Assert.Equal("Button_02", Ui.Sprite(Melee + "/Btn/Btn_Phase2/bg"));
            Assert.False(Ui.Active(Melee + "/Btn/Btn_Phase2/lock"));
            Assert.True(Ui.Active(Melee + "/Btn/Btn_Phase3/lock"));
            Assert.True(Ui.Active(Page2));
            Assert.Equal("Brutus", Ui.Text(Role + "/LabName"));
            Assert.Equal("V05", Ui.Sprite(Role + "/sprVip"));

            int before = game.Received().Count;
            Ui.Call(Melee, "EnterBattle");
            // Entering from the event window sends a transfer request with msgtype 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_MELEE_TRANSFER>(before).msgtype);
        }
    }

    [Fact]
    public void TheScheduleShowsTheBracketOfTheOccupationGroupAndPagesAndTheFinal()
    {
        using (Game game = OpenEventWindow())
        {
            // Winners plain with their mark, losers struck; round 1's slots 4 and 5 hold match 2.
            Assert.Equal("Brutus", Ui.Text(Slot("Round1", 0)));
            Assert.True(Ui.Active(Page2 + "/RoundInfo/Round1/Lab0/jingji"));
            Assert.Equal("[s]Cato[-]", Ui.Text(Slot("Round1", 1)));
            Assert.Equal("Dido", Ui.Text(Slot("Round1", 4)));
            // Slot 2 of round 1 has no entry in Schedule1, so it reads Bye; slots 4 and 5 are
            // group 2's.
            Assert.Equal("Bye", Ui.Text(Slot("Round1", 2)));
            Assert.Equal("Brutus", Ui.Text(Slot("Round2", 0)));
            Assert.False(Ui.Active(Page2 + "/RoundInfo/Round2/Lab0/jingji"));
            // No data for round 3 or the champion, so both read To be decided.
            Assert.Equal("To be decided", Ui.Text(Slot("Round3", 0)));
            Assert.Equal("To be decided", Ui.Text(Page2 + "/RoundInfo/Champion/Label"));
            // Sprite button_24 marks the selected occupation button, and there is no Next page
            // while only type 1 is known.
            Assert.Equal("button_24", Ui.Sprite(Page2 + "/Btn/Btn_1/bg"));
            Assert.False(Ui.Active(Page2 + "/Btn/Btn_Next"));

            // The group's partner arrives later: the open window redraws and offers the page.
            game.Server.SendLine(Schedule2);
            game.Until(() => Ui.Active(Page2 + "/Btn/Btn_Next"));
            Ui.Call(Phases, "NextGroup");
            Assert.Equal("Marcus", Ui.Text(Slot("Round1", 0)));
            Assert.True(Ui.Active(Page2 + "/Btn/Btn_Pre"));
            Assert.False(Ui.Active(Page2 + "/Btn/Btn_Next"));

            // An occupation with no schedule hides the bracket.
            Ui.Click(Page2 + "/Btn/Btn_3");
            // The empty occupation is still selected; only its bracket is hidden.
            Assert.Equal("button_24", Ui.Sprite(Page2 + "/Btn/Btn_3/bg"));
            Assert.False(Ui.Active(Page2 + "/RoundInfo"));

            // A phase not reached yet only tells so; the final seats three a match.
            Ui.Click(Melee + "/Btn/Btn_Phase3");
            Assert.Equal("This phase has not begun", Ui.UIManager.CurrentTip);
            game.Server.SendLine("MSGS2C_MELEE_STAGE {\"stage\":3,\"round\":4}");
            game.Server.SendLine("MSGS2C_MELEE_SCHEDULE {\"stage\":3,\"type\":0,\"data\":[{\"strName\":\"Otho\",\"groupid\":1,\"column\":1,\"result\":1},{\"strName\":\"Pia\",\"groupid\":1,\"column\":1,\"result\":2},{\"strName\":\"Quintus\",\"groupid\":2,\"column\":1,\"result\":1},{\"strName\":\"Otho\",\"groupid\":1,\"column\":3,\"result\":1}]}");
            // Both the stage and its schedule must be in before the second click, or the tip would
            // show again.
            game.Until(() => UIMelee.nCurPhase == 3 && UIMelee.s_dictAllScheduleInfo.ContainsKey(3));
            Ui.Click(Melee + "/Btn/Btn_Phase3");
            const string final = Phases + "/PagePhase3/RoundInfo/";
            Assert.False(Ui.Active(Page2));
            // In the final, group 1 fills Lab0 to Lab2 (Otho, Pia, then Bye for the empty seat)
            // and group 2 starts at Lab3. Otho's entry in column 3 with result 1 becomes the
            // champion.
            Assert.Equal("Otho", Ui.Text(final + "Round1/Lab0/Label"));
            Assert.Equal("[s]Pia[-]", Ui.Text(final + "Round1/Lab1/Label"));
            Assert.Equal("Bye", Ui.Text(final + "Round1/Lab2/Label"));
            Assert.Equal("Quintus", Ui.Text(final + "Round1/Lab3/Label"));
            Assert.Equal("To be decided", Ui.Text(final + "Round2/Lab0/Label"));
            Assert.Equal("Otho", Ui.Text(final + "Champion/Label"));
        }
    }

    [Fact]
    public void TheRolePanelUnpacksTheChampionsDataWithItsModelAndEquipment()
    {
        using (Game game = OpenEventWindow())
        {
            Assert.False(Ui.Active(Role + "/NoChampion"));
            Assert.Equal("Brutus", Ui.Text(Role + "/LabName"));
            // Occupation 1 shows as Templar after the level.
            Assert.Equal("Lv.45  Templar", Ui.Text(Role + "/LabLvOcc"));
            Assert.Equal("Icon_sword", Ui.Sprite(Role + "/Items/Item_Eq1/SprIcon"));
            Assert.Equal("Icon_helm", Ui.Sprite(Role + "/Items/Item_Eq2/SprIcon"));
            // The champion has two items, so the third slot has no icon.
            Assert.True(string.IsNullOrEmpty(Ui.Sprite(Role + "/Items/Item_Eq3/SprIcon")));
            Player model = Ui.Get<Player>(Role + "/ModelPos/MPos/U_7778");
            Assert.Equal(5000, model.MaxHP);
            Assert.NotNull(Ui.TryFind(Role + "/ModelPos/MPos/U_7778/Model"));

            // A group without a champion says so, and the model goes.
            Ui.Click(Page2 + "/Btn/Btn_2");
            Assert.True(Ui.Active(Role + "/NoChampion"));
            Assert.Equal("No champion of the qualifiers yet", Ui.Text(Role + "/NoChampion/title"));
            Assert.False(Ui.Active(Role + "/Items"));
            // The model object is gone only after a frame has run, so the lookup waits one frame.
            Ui.Frames(1);
            Assert.Null(Ui.TryFind(Role + "/ModelPos/MPos/U_7778"));

            // Phase 1 has no champion: the panel hides.
            Ui.Click(Melee + "/Btn/Btn_Phase1");
            Assert.False(Ui.Active(Role));
            Assert.True(Ui.Active(Phases + "/PagePhase1"));
        }
    }

    [Fact]
    public void PackedPlayerDataSurvivesTheServersPackingAndTheRolesUnpacking()
    {
        // Repetitive data packs smaller; noise fills the code table, which is cleared and refilled.
        System.Random random = new System.Random(11);
        byte[] noise = new byte[40000];
        random.NextBytes(noise);
        // Mostly byte 65; every seventh byte is i / 7 cast to byte, so i = 14 gives 2.
        byte[] repeated = Enumerable.Range(0, 20000).Select(i => (byte)(i % 7 == 0 ? i / 7 : 65)).ToArray();
        foreach (byte[] data in new[] { Champion(), repeated, noise })
        {
            MSGS2C_MELEE_FIRSTPLAYER_DATA msg = (MSGS2C_MELEE_FIRSTPLAYER_DATA)GameServer.Server.Parse(FirstPlayer(2, 1, data));
            // The 20000 repetitive bytes must pack to under 10000.
            if (data == repeated)
                Assert.True(msg.equipdata.Length < data.Length / 2);
            // 512 KiB is more than the largest input of 40000 bytes, so the full decode is never
            // cut short.
            byte[] output = new byte[512 * 1024];
            int length;
            // The table is reset before the first decode, and then the packed data is loaded.
            LZW.Instance.Init();
            LZW.Instance.SetEncoderData(msg.equipdata, (uint)msg.equipdata.Length);
            LZW.Instance.lzw_decode(output, (uint)output.Length, out length);
            Assert.Equal(data, output.Take(length).ToArray());

            // A short buffer takes what fits.
            LZW.Instance.SetEncoderData(msg.equipdata, (uint)msg.equipdata.Length);
            // Each input is longer than 100 bytes, so a limit of 100 returns exactly 100.
            LZW.Instance.lzw_decode(output, 100, out length);
            Assert.Equal(100, length);
        }
    }

    [Fact]
    public void TheTransferBoxSendsTheDuelsIdsOnOkAndClosesWhenItsTimeRunsOut()
    {
        using (Game game = Scenario.Start())
        {
            // A box offering entry to region 6002 for role 501 and team 3, with 10 seconds to
            // answer.
            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_TRANSFER {\"roleid\":501,\"regionid\":6002,\"teamid\":3,\"remaintime\":10}");
            game.Until(() => Ui.Active(Tip));
            Assert.Equal("Your duel is ready. Enter within 10 s?", Ui.Text(Tip + "/Lab_Content"));
            Assert.Equal("10", Ui.Text(Tip + "/Lab_Time"));
            // Fifty frames make a second here, so 51 frames take the count from 10 to 9.
            Ui.Frames(51);
            Assert.Equal("9", Ui.Text(Tip + "/Lab_Time"));
            int before = game.Received().Count;
            Ui.Click(Tip + "/Btn_OK");
            MSGC2S_MELEE_ROUNDBATTLE_TRANSFER msg = game.SentAfter<MSGC2S_MELEE_ROUNDBATTLE_TRANSFER>(before);
            // The OK button echoes the box's role, region and team ids.
            Assert.Equal(new object[] { 501u, 6002u, 3 }, new object[] { msg.roleid, msg.regionid, msg.teamid });
            Assert.False(Ui.Active(Tip));

            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_TRANSFER {\"roleid\":502,\"regionid\":6002,\"teamid\":4,\"remaintime\":2}");
            game.Until(() => Ui.Active(Tip));
            before = game.Received().Count;
            // With 2 seconds left, 101 frames pass the deadline; the box closes and no transfer is
            // sent.
            Ui.Frames(101);
            Assert.False(Ui.Active(Tip));
            Assert.Equal(0, game.CountAfter<MSGC2S_MELEE_ROUNDBATTLE_TRANSFER>(before));
        }
    }

    [Fact]
    public void TheRankingPanelShowsTheRanksInTheFieldAndThePhaseAndBoxTimerInTheWaitingArea()
    {
        // Phase 1, an empty ranking and a region of usage 22, where the panel shows Ranking.
        using (Game game = Scenario.Start("MSGS2C_MELEE_STAGE {\"stage\":1,\"round\":0}", "MSGS2C_OCCUPATION_MELEE_RANK {\"data\":[]}",
            "MSGS2C_RGNENTER {\"nMapID\":6001,\"nMapResID\":1,\"nRegionID\":6001,\"usage\":22}"))
        {
            game.Until(() => Ui.Active(Rank) && Ui.Text(Rank + "/Lab_name") == "Ranking");
            Assert.Equal("No ranking yet", Ui.Text(Rank + "/Lab_Top"));
            game.Server.SendLine("MSGS2C_OCCUPATION_MELEE_RANK {\"data\":[{\"strRoleName\":\"Brutus\",\"nPlayerID\":501,\"nRank\":1,\"nScore\":90}," +
                "{\"strRoleName\":\"Aria\",\"nPlayerID\":7,\"nRank\":2,\"nScore\":75},{\"strRoleName\":\"Cato\",\"nPlayerID\":502,\"nRank\":3,\"nScore\":60}," +
                "{\"strRoleName\":\"Dido\",\"nPlayerID\":503,\"nRank\":4,\"nScore\":50}]}");
            game.Until(() => Ui.Text(Rank + "/Lab_Top") != "No ranking yet");
            // Only the top three are listed; Dido at rank 4 is left out.
            Assert.Equal("1. Brutus  90 points\n2. Aria  75 points\n3. Cato  60 points", Ui.Text(Rank + "/Lab_Top"));
            // The main player's id 7 matches Aria, rank 2 with 75 points.
            Assert.Equal("My rank: 2\nMy points: 75", Ui.Text(Rank + "/Lab_Center"));
            Assert.Equal("The best 8 of each occupation go on to the qualifiers", Ui.Text(Rank + "/Lab_Bottom"));
            Ui.Call(Rank, "CheckState");
            // CheckState sets the panel's tween target to (-145, 130, 0).
            Assert.Equal(new Vector3(-145f, 130f, 0f), Ui.Get<TweenPosition>(Rank).to);

            // The box timer starts while the panel is away (the duel room); shown 15 s later it goes on from there.
            game.Server.SendLine(Duel);
            game.Until(() => !Ui.Active(Rank));
            // Boxes come 60 seconds after this line.
            game.Server.SendLine("MSGS2C_MELEE_FLUSHBOX_TIME {\"time\":60}");
            game.Server.SendLine(Stage2);
            game.Until(() => UIMelee.nCurPhase == 2);
            // At 50 frames a second, 750 frames are 15 s, so 60 - 15 = 45 s remain; the pattern
            // also takes 44 for frame timing.
            Ui.Frames(750);
            // A region of usage 24 brings the panel back, now as the schedule view.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":6003,\"nMapResID\":1,\"nRegionID\":6003,\"usage\":24}");
            game.Until(() => Ui.Active(Rank));
            Ui.Frames(1);
            Assert.Equal("Schedule", Ui.Text(Rank + "/Lab_name"));
            Assert.Equal("Phase 2\n8 players, 4 go on", Ui.Text(Rank + "/Lab_Top"));
            Assert.Equal("Treasure boxes", Ui.Text(Rank + "/Lab_Center"));
            Assert.Matches("^Next boxes in 4[45] s$", Ui.Text(Rank + "/Lab_Bottom"));
            // The largest uint time is shown as No more boxes.
            game.Server.SendLine("MSGS2C_MELEE_FLUSHBOX_TIME {\"time\":4294967295}");
            game.Until(() => Ui.Text(Rank + "/Lab_Bottom") == "No more boxes");
        }
    }

    [Fact]
    public void TheDuelBarShowsBothFightersTheCountdownTheClockAndTheHpBars()
    {
        using (Game game = Scenario.Start(Duel, Opponent, Suffer))
        {
            game.Until(() => Ui.Active(Top) && Ui.Text(Top + "/Other/LabelName") != "");
            MainPlayer main = (MainPlayer)Ui.Main;
            // The main player's name and level are green and the opponent's red; the icon follows
            // Suffer's occ 2.
            Assert.Equal("[00ff00]Aria[-]", Ui.Text(Top + "/Player/LabelName"));
            Assert.Equal("[00ff00]Lv.32[-]", Ui.Text(Top + "/Player/LabLvl"));
            Assert.Equal("[ff0000]Brutus[-]", Ui.Text(Top + "/Other/LabelName"));
            Assert.Equal("[ff0000]Lv.150[-]", Ui.Text(Top + "/Other/LabLvl"));
            Assert.Equal("occ_2", Ui.Sprite(Top + "/Other/IconOcc"));
            // Before the round, moving and skills are blocked.
            Assert.False(main.CanMove || main.CanUseSkill);
            Assert.True(Ui.Active("effect_pingzhang"));
            Ui.Frames(51);
            Assert.Equal("Waiting for your opponent: 1 s", Ui.Text(Top + "/ObjWait/labWait"));

            // A remaining time above 0 shows the start countdown in place of the waiting text.
            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL {\"round\":1,\"remaintime\":3}");
            game.Until(() => Ui.Active(Top + "/ObjWaitEnemy"));
            Assert.False(Ui.Active(Top + "/ObjWait"));
            Assert.Equal("The round starts in\n3", Ui.Text(Top + "/ObjWaitEnemy/_lab"));
            // 160 frames are 3.2 s, past the 3-second countdown.
            Ui.Frames(160);
            Assert.False(Ui.Active(Top + "/ObjWaitEnemy"));

            // Remaining time 0 starts the round; movement returns and the clock starts at three
            // minutes.
            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL {\"round\":1,\"remaintime\":0}");
            game.Until(() => main.CanMove);
            Assert.Equal("Round 1", Ui.Text(Top + "/LabelRound"));
            Assert.Equal("00:03:00", Ui.Text(Top + "/LabelTime"));
            Assert.False(Ui.Active("effect_pingzhang"));
            // 52 frames are just over a second, so the clock ticks to 00:02:59.
            Ui.Frames(52);
            Assert.Equal("one_font", Ui.Sprite(Top + "/bg_Time"));
            Assert.Equal("00:02:59", Ui.Text(Top + "/LabelTime"));

            game.Server.SendLine(Opponent.Replace("\"Hp\":5000", "\"Hp\":2000"));
            game.Until(() => Math.Abs(Ui.Get<UISprite>(Top + "/Other/hp").fillAmount - 0.4f) < 0.001f);
            // The main player's bar reads 750 / 1000 = 0.75 from the MAINPLAYER_INFO line.
            Assert.Equal(0.75f, Ui.Get<UISprite>(Top + "/Player/hp").fillAmount, 3);

            // Direction 1 puts the opponent on the left.
            game.Server.SendLine(Suffer.Replace("\"direction\":0", "\"direction\":1"));
            game.Until(() => Ui.Text(Top + "/Player/LabelName") == "[ff0000]Brutus[-]");
            Assert.Equal("[00ff00]Aria[-]", Ui.Text(Top + "/Other/LabelName"));
        }
    }

    [Fact]
    public void TheRoundAndTheTotalResultShowAndCountDownThenTheDuelIsLeft()
    {
        // The FIGHTCTRL line with remaining time 0 starts round 2, so the player can move before
        // the result arrives.
        using (Game game = Scenario.Start(Stage2, Duel, Opponent, Suffer, "MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL {\"round\":2,\"remaintime\":0}"))
        {
            MainPlayer main = (MainPlayer)Ui.Main;
            game.Until(() => Ui.Active(Top) && main.CanMove);
            // Round 1's result 1 reads Won in green and round 2's 2 reads Lost in gray; Round3
            // hides because only two rounds are known.
            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT {\"round\":2,\"roundresult1\":1,\"roundresult2\":2,\"remaintime\":2}");
            const string round = "UIRoot/UIMeleeRound";
            game.Until(() => Ui.Active(round));
            Assert.Equal("Round 2", Ui.Text(round + "/labNum"));
            Assert.Equal("Lost", Ui.Text(round + "/labResult"));
            Assert.Equal("[00ff00]Won[-]", Ui.Text(round + "/Round1/lab"));
            Assert.Equal(MyColor.GetColor("Lost", EMyColor.GRAY), Ui.Text(round + "/Round2/lab"));
            Assert.False(Ui.Active(round + "/Round3"));
            Assert.Equal("Back to the waiting area in 2 s", Ui.Text(round + "/labTime"));
            Assert.False(main.CanMove);
            // 101 frames pass the 2-second countdown, and the round window closes.
            Ui.Frames(101);
            Assert.False(Ui.Active(round));

            // Result 1 shows the win art; the OK label counts the 2 seconds down.
            game.Server.SendLine("MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT {\"result\":1,\"remaintime\":2}");
            const string result = "UIRoot/UIMeleeResult";
            game.Until(() => Ui.Active(result));
            Assert.True(Ui.Active(result + "/win"));
            Assert.False(Ui.Active(result + "/lose"));
            Assert.Equal("OK (2)", Ui.Text(result + "/Btn_OK/Lab"));
            int before = game.Received().Count;
            // When that countdown ends, the client sends the leave message, closes both windows
            // and restores moving and skills.
            Ui.Frames(101);
            game.SentAfter<MSGC2S_MELEE_ROUNDBATTLE_LEAVE>(before);
            Assert.False(Ui.Active(result));
            Assert.False(Ui.Active(Top));
            Assert.True(main.CanMove && main.CanUseSkill);
        }
    }

    [Fact]
    public void TheRewardWindowListsTheTiersOfTheConfigAndPreviewsOne()
    {
        using (Game game = Scenario.Start())
        {
            // The reward window lists the tiers of its configuration with no server line needed.
            Ui.Click(Hud + "/FunctionBtnList/Btn_All/Btn_MeleeReward");
            const string rows = "UIRoot/UIMeleeReward/RewardsInfo/";
            Assert.Equal("1", Ui.Text(rows + "Item_Level0/Lab_Level"));
            Assert.Equal("Champion", Ui.Text(rows + "Item_Level0/Lab_Condition"));
            Assert.Equal("Icon_sword", Ui.Sprite(rows + "Item_Level0/RewardList/Item0/SprIcon"));
            Assert.Equal("5", Ui.Text(rows + "Item_Level0/RewardList/Item1/Lab_BR"));
            // The first tier has two rewards, so a third item slot stays hidden.
            Assert.False(Ui.Active(rows + "Item_Level0/RewardList/Item2"));
            Assert.Equal("Best eight", Ui.Text(rows + "Item_Level2/Lab_Condition"));
            // The configuration has no fourth tier, so Item_Level3 stays hidden.
            Assert.False(Ui.Active(rows + "Item_Level3"));

            const string preview = "UIRoot/UIMeleeReward/UIPreview/";
            Assert.False(Ui.Active("UIRoot/UIMeleeReward/UIPreview"));
            // Opens the preview, which was hidden until now, for tier 2.
            Ui.Call("UIRoot/UIMeleeReward", "ShowRewardPreview", 2);
            Assert.Equal("Finalist", Ui.Text(preview + "LabTitle"));
            Assert.Equal("Icon_ore", Ui.Sprite(preview + "RewardList/Item0/SprIcon"));
            Assert.Equal("10", Ui.Text(preview + "RewardList/Item0/Lab_BR"));
            Assert.False(Ui.Active(preview + "RewardList/Item1"));
        }
    }
}
