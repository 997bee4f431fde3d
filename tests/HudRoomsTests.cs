/*
 * Checks the heads-up buttons in rooms and maps against scenario files read from the host's
 * scenarios folder. Lines starting with MSGS2C_ are played at start. Lines commented with a
 * leading "# " are held back and sent by a test when it needs them, such as entering a given map.
 * Enter loads the rooms scenario, waits for its guardian level and drop data, then optionally
 * enters a map and waits for the room list before returning. Tests then send region values, player
 * data or map entries and wait on the visible change.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The HUD's answers from the maps, rooms, awakening, guardian and league war data (host/scenarios/rooms.txt, leaguewar.txt).</summary>
public class HudRoomsTests
{
    const string TopRight = "UIRoot/UITopRight_Btn";
    const string Room = TopRight + "/RoomBtnList";

    static string[] File_(string name)
    {
        // Walks five levels up from App.DataPath, then into host/scenarios. If the file is missing
        // there, reading throws while the class's static fields are set up.
        return File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", name));
    }

    /// <summary>
    /// Read once and shared by every test that enters a room.
    /// </summary>
    static readonly string[] Rooms = File_("rooms.txt");

    /// <summary>The rooms scenario's player, then the entering of the map its comments name.</summary>
    static Game Enter(int mapID)
    {
        // Only the live lines are played; the commented entries stay in Rooms for Enter to pick
        // from.
        Game game = Scenario.Start(Rooms.Where(l => l.StartsWith("MSGS2C_")).ToArray());
        // SHLevel 2 and blooddrop1003 = 1 come from the scenario, so waiting on both proves it has
        // been applied.
        game.Until(() => Ui.Main.SHLevel == 2 && Ui.Main.GetIntData("blooddrop1003") == 1);
        // Map 0 skips entering, for tests that need only the scenario's player.
        if (mapID != 0)
        {
            // Single throws unless exactly one commented entry names the map ID followed by a
            // comma; the comma keeps 300 from matching 3001.
            string enter = Rooms.Single(l => l.StartsWith("# MSGS2C_RGNENTER {\"nMapID\":" + mapID + ","));
            // Worked: for "# MSGS2C_RGNENTER {...} note", Substring(2, IndexOf('}') - 1) starts
            // after "# " and ends at the first '}' inclusive, dropping any trailing text. The
            // entry must therefore hold no other '}' before its end.
            game.Server.SendLine(enter.Substring(2, enter.IndexOf('}') - 1));
            game.Until(() => SceneManager.CurMapID == mapID && Ui.Active(Room));
        }
        Ui.Frames(3);
        return game;
    }

    [Fact]
    public void ARoomWithItsOwnLeavePromptAsksWithItAndOthersWithTheCommonOne()
    {
        using (Game game = Enter(3001))
        {
            Ui.Click(TopRight + "/RoomBtnList/Btn_leave");
            Assert.Equal("Leave the Wolf Den? The pack will be back at full strength.", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");
            // Map 3002 has no prompt of its own, so the common text shows.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3002,\"usage\":2}");
            game.Until(() => SceneManager.CurMapID == 3002);
            Ui.Click(TopRight + "/RoomBtnList/Btn_leave");
            Assert.Equal("Leave the room?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");

            // A melee room has its own buttons; the next room has the leave button again.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":6001,\"nMapResID\":1,\"usage\":22}");
            game.Until(() => Ui.Active(Room + "/MeleeBtn"));
            Assert.False(Ui.Active(Room + "/Btn_leave"));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3002,\"usage\":2}");
            game.Until(() => SceneManager.CurMapID == 3002);
            Ui.Frames(3);
            Ui.Click(TopRight + "/RoomBtnList/Btn_leave");
            Assert.Equal("Leave the room?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
        }
    }

    [Fact]
    public void ActivityRoomsShowTheButtonsTheirMapsOffer()
    {
        // Map 4502 offers power and blessing but no time extension. Map 3201 swaps in the cheer
        // button, and 5401 with usage 15 adds both time buttons.
        using (Game game = Enter(4502))
        {
            Assert.True(Ui.Active(Room + "/Btn_RoomPower"));
            Assert.True(Ui.Active(Room + "/Btn_RoomBlessing"));
            Assert.False(Ui.Active(Room + "/Btn_RoomYanShi"));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3201,\"usage\":2}");
            game.Until(() => Ui.Active(Room + "/Btn_RoomGuWu"));
            Assert.False(Ui.Active(Room + "/Btn_RoomPower"));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":5401,\"usage\":15}");
            game.Until(() => Ui.Active(Room + "/Btn_RoomYanShi"));
            Assert.True(Ui.Active(Room + "/Btn_HSFBYanShi"));
            Assert.False(Ui.Active(Room + "/Btn_RoomGuWu"));
        }
    }

    [Fact]
    public void TheBloodWarShowsItsButtonsAndTheDropsSoFar()
    {
        using (Game game = Enter(10002))
        {
            Assert.True(Ui.Active(Room + "/BloodRoomBtn/Btn_StartBlood"));
            Assert.True(Ui.Active(Room + "/BloodRoomBtn/Btn_CallBoss"));
            Assert.False(Ui.Active(Room + "/BloodRoomBtn/Btn_GoldGun"));
            // Calling the boss before the war starts is refused with a tip.
            Ui.Click(TopRight + "/RoomBtnList/BloodRoomBtn/Btn_CallBoss");
            Assert.Equal("Start the blood war before calling the boss", Ui.UIManager.CurrentTip);
            // Worked: 3 potions and 1 sword make x4. Setting blooddrop1003 to 0 removes the sword
            // line, leaving x3.
            Assert.Equal("x4", Ui.Text(Room + "/BloodRoomBtn/Btn_BloodRecord/Lab"));
            Ui.Click(TopRight + "/RoomBtnList/BloodRoomBtn/Btn_BloodRecord");
            Assert.Equal("Potion of Health x3\nSturdy Sword x1", Ui.Text(Room + "/ObjBloodRecord/Panel/LabPro"));
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"blooddrop1003\",\"nValue\":0}]}");
            game.Until(() => Ui.Text(Room + "/BloodRoomBtn/Btn_BloodRecord/Lab") == "x3");
            Assert.Equal("Potion of Health x3", Ui.Text(Room + "/ObjBloodRecord/Panel/LabPro"));
        }
    }

    [Fact]
    public void TheBloodWarsRegionValuesShowItsGunsAndLetItStartAndCallTheBoss()
    {
        const string Blood = Room + "/BloodRoomBtn";
        using (Game game = Enter(10002))
        {
            // Region value bloodgoldgun 3 shows the gold gun with 3 left; OK on its prompt sends
            // the script request with type 1.
            game.Server.SendLine("MSGS2C_REGIONVALUE {\"szName\":\"bloodgoldgun\",\"nValue\":3}");
            game.Until(() => Ui.Active(Blood + "/Btn_GoldGun"));
            Assert.Equal("Left: 3", Ui.Text(Blood + "/Btn_GoldGun/Label"));
            int before = game.Received().Count;
            Ui.Click(Blood + "/Btn_GoldGun");
            Assert.Equal("Fire the gold gun for 20 coupons (or 20 gems)?\nCoupons are spent first", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(1, game.SentAfter<MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT>(before).type);

            game.Server.SendLine("MSGS2C_REGIONVALUE {\"szName\":\"bloodsurplusgun\",\"nValue\":2}");
            game.Until(() => Ui.Active(Blood + "/Btn_SurplusGun"));
            // With 2 surplus guns unused, starting asks to confirm, and Cancel sends nothing.
            Ui.Click(Blood + "/Btn_StartBlood");
            Assert.Equal("2 surplus guns are still unused. Start the blood war anyway?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");

            // bloodstart 1 hides the start button, and calling the boss then sends type 4.
            // bloodboss 1 shows the button's second label and disables its collider so it can't be
            // pressed again.
            game.Server.SendLine("MSGS2C_REGIONVALUE {\"szName\":\"bloodstart\",\"nValue\":1}");
            game.Until(() => !Ui.Active(Blood + "/Btn_StartBlood"));
            before = game.Received().Count;
            Ui.Click(Blood + "/Btn_CallBoss");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(4, game.SentAfter<MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT>(before).type);
            game.Server.SendLine("MSGS2C_REGIONVALUE {\"szName\":\"bloodboss\",\"nValue\":1}");
            game.Until(() => Ui.Active(Blood + "/Btn_CallBoss/_Label2"));
            Assert.False(Ui.Get<UnityEngine.BoxCollider>(Blood + "/Btn_CallBoss").enabled);

            // Too few coupons and gems: the shortfall, and nothing sent.
            game.Server.SendLine(Rooms.First(l => l.StartsWith("MSGS2C_MAINPLAYER_INFO")).Replace("\"Gem\":80", "\"Gem\":5").Replace("\"Coupons\":20", "\"Coupons\":5"));
            game.Until(() => GameCurrency.Gem == 5);
            before = game.Received().Count;
            Ui.Click(Blood + "/Btn_GoldGun");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal("[d200ff]Gem[-] is not enough", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT>(before));
        }
    }

    [Fact]
    public void TheDevilBrothersButtonsShowTheirHP()
    {
        const string Brothers = Room + "/SCSWRoomBtn";
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":403,\"usage\":8}"))
        {
            game.Until(() => SceneManager.CurMapID == 403);
            // Worked: brother 1 at 600 of 1000 fills 0.6, and brother 2 at 0 HP shows its die
            // mark. With no third entry, button 3 is hidden, which the wait uses as proof the list
            // was applied.
            game.Server.SendLine("MSGS2C_DEVILLACEY_NPCS {\"data\":[{\"index\":1,\"ulHP\":600,\"ulMaxHP\":1000},{\"index\":2,\"ulHP\":0,\"ulMaxHP\":800}]}");
            game.Until(() => !Ui.Active(Brothers + "/Btn_SC_Sz_3"));
            Assert.Equal(0.6f, Ui.Get<UISlider>(Brothers + "/Btn_SC_Sz_1/Slider").value, 3);
            Assert.False(Ui.Active(Brothers + "/Btn_SC_Sz_1/die"));
            Assert.True(Ui.Active(Brothers + "/Btn_SC_Sz_2/die"));
            Assert.False(Ui.Active(Brothers + "/Btn_SC_Sz_2/_Label2"));
            // A single HP update for index 1 at 0 marks it dead and empties its slider.
            game.Server.SendLine("MSGS2C_DEVILLACEY_NPCHP {\"npc\":{\"index\":1,\"ulHP\":0,\"ulMaxHP\":1000}}");
            game.Until(() => Ui.Active(Brothers + "/Btn_SC_Sz_1/die"));
            Assert.Equal(0f, Ui.Get<UISlider>(Brothers + "/Btn_SC_Sz_1/Slider").value);
        }
    }

    [Fact]
    public void TheAnswerEventsRoomCountsDownToTheEventsEnd()
    {
        using (Game game = Enter(6101))
        {
            Assert.True(Ui.Active(Room + "/KFQYRoomBtn"));
            // The pattern accepts 00:24:00 through 00:25:59, so the check holds whatever seconds
            // pass before it runs.
            Assert.Matches("^00:2[45]:[0-9][0-9]$", Ui.Text(Room + "/KFQYRoomBtn/UIKFQY_Time/lab"));
        }
    }

    [Fact]
    public void TheAwakenButtonShowsFromTheNextStagesLevelUntilTheLastStage()
    {
        const string Awake = TopRight + "/FunctionBtnList/Btn_Base/Btn_Awake";
        using (Game game = Enter(0))
        {
            // Worked: stage 0 at level 32 shows the button; stage 1 at 32 hides it; stage 2 at
            // level 80 shows it again; stage 3 hides it. The Replace calls need the exact
            // "OccStage":0 and "byLevel":32 text in the player line.
            Assert.True(Ui.Active(Awake));
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"OccStage\":0", "\"OccStage\":1"));
            game.Until(() => !Ui.Active(Awake)); // stage 2 needs level 50
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"OccStage\":0", "\"OccStage\":2").Replace("\"byLevel\":32", "\"byLevel\":80"));
            game.Until(() => Ui.Active(Awake));
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"OccStage\":0", "\"OccStage\":3").Replace("\"byLevel\":32", "\"byLevel\":80"));
            game.Until(() => !Ui.Active(Awake));
        }
    }

    [Fact]
    public void TheGuardianBarFillsToItsHpOfTheLevelsHpRaisedByTheStar()
    {
        using (Game game = Enter(0))
        {
            // Level 2: 1500 HP, star 1 of stairs 1: +5%, so 1200 of 1575; the bar shows from level 200.
            Assert.True(Ui.Active("UIRoot/UITopLeft_New/SliderSH"));
            // Worked: 1500 raised by 5% is 1575, and 1200 of it fills 0.7619, compared to 4
            // places.
            Assert.Equal(1200f / 1575f, Ui.Get<UISprite>("UIRoot/UITopLeft_New/SliderSH/Spr_Bar").fillAmount, 4);
        }
    }

    [Fact]
    public void TheLeagueWarButtonGlowsWhileThePlayersLeagueOrItsUnionFights()
    {
        const string Effect = TopRight + "/FunctionBtnList/Btn_All/Btn_KFActive/effect_xuanzhuan";
        string[] lines = File_("leaguewar.txt");
        // The league war file is played directly, not through Scenario.Start. Its plain lines make
        // the effect glow, and its "# " lines, sent with the prefix cut off, make it stop.
        using (Game game = new Game(lines.Where(l => l.StartsWith("MSGS2C_")).ToArray()))
        {
            game.Until(() => SceneManager.CurRegionID == 0 && Ui.Active(Effect));
            foreach (string typed in lines.Where(l => l.StartsWith("# MSGS2C_")))
                game.Server.SendLine(typed.Substring(2));
            game.Until(() => !Ui.Active(Effect));
        }
    }

    [Fact]
    public void InARoomTheFunctionButtonsHideWithTheirListAndACallNamingOneIsRefused()
    {
        using (Game game = Enter(3001))
        {
            UnityEngine.GameObject hud = Ui.Find(TopRight);
            Assert.False(Ui.Active(TopRight + "/FunctionBtnList/Btn_All/Btn_Forging"));
            // NamedButtonRefused returns why a named call is refused: a hidden button and a
            // missing object give different texts, and null means the call went through.
            Assert.Equal("Btn_Forging is not active: no call", Host.NamedButtonRefused(hud, "OnClick", "Btn_Forging"));
            Assert.Equal("no object Btn_Smithy", Host.NamedButtonRefused(hud, "OnClick", "Btn_Smithy"));
            // Map 1 with usage 0 brings the function list back, after which the named call to
            // Btn_KFActive is accepted.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":0}");
            game.Until(() => Ui.Active(TopRight + "/FunctionBtnList"));
            // Of the two league war buttons the room list's is hidden, the function list's shows.
            Assert.Null(Host.NamedButtonRefused(hud, "OnClick", "Btn_KFActive"));
        }
    }

    [Fact]
    public void InTheArenaTheLeaveButtonShowsAndItsOkLeaves()
    {
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":7,\"usage\":11}"))
        {
            // Usage 11 shows the arena's own leave button and hides the function list; OK on its
            // prompt sends the leave request.
            game.Until(() => Ui.Active(Room + "/Btn_LeaveArena"));
            Assert.False(Ui.Active(TopRight + "/FunctionBtnList"));
            Ui.Click(Room + "/Btn_LeaveArena");
            Assert.Equal("Leave the arena?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            game.SentAfter<MSGC2S_LEAVECOPYROOM>(before);
        }
    }
}
