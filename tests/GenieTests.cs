/*
 * Drives the pet window through its level tab and its evolution tab. Each test starts a scenario
 * either from genie.txt's server lines or from hand-built pet info, and opens the window from the
 * HUD. It then reads labels, calls screen methods by name and checks the client messages sent
 * after a counted point. Open waits until the pet's level has arrived before it clicks, and
 * OpenEvo adds the evolution tab click on top of Open. Server answers are injected with
 * game.Server.SendLine and awaited with game.Until before the redraw is checked.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The pet's window: its level tab (UIGenieUp) and evolution tab (UIGenieEvolution).</summary>
public class GenieTests
{
    const string Up = "UIRoot/UIGenie/UIGenieUp";
    const string Evo = "UIRoot/UIGenie/UIGenieEvolution";

    /// <summary>
    /// The file is read once when the class loads. The path climbs from App.DataPath to
    /// host/scenarios, and only MSGS2C_ lines are kept, so Lines[0] and Lines[1] are the first two
    /// of those.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "genie.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>
    /// Builds a pet at level 2 with 120 experience. evos is spliced raw into the JSON array, so it
    /// must be comma-separated objects. The defaults give form 1 in use with 60 evolution
    /// experience.
    /// </summary>
    static string Pet(string evos, uint evoExp = 60, uint useEvo = 1)
    {
        return "MSGS2C_PET_INFO {\"nLevel\":2,\"nExp\":120,\"nUseEvoID\":" + useEvo + ",\"nEvoExp\":" + evoExp + ",\"evos\":[" + evos + "],\"pros\":[]}";
    }

    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        // Waits for the pet info to reach Ui.Main, so the window opens on the scenario's pet.
        game.Until(() => Ui.Main.GenieLevel > 0);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Pet");
        Ui.Frames(2);
        return game;
    }

    static Game OpenEvo(params string[] lines)
    {
        Game game = Open(lines);
        Ui.Click("UIRoot/UIGenie/Btn_TabEvo");
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void TheLevelTabShowsLevelExperienceStatsAndSkills()
    {
        using (Game game = Open(Lines))
        {
            Assert.Equal("Fox Cub", Ui.Text(Up + "/Label_Name"));
            Assert.Equal("Lv.2", Ui.Text(Up + "/Label_LV"));
            // 120 of 200 experience gives the 0.6 that the bar must show, compared to three
            // decimals.
            Assert.Equal("120/200", Ui.Text(Up + "/LabUpExp"));
            Assert.Equal(0.6f, Ui.Get<UIProgressBar>(Up + "/sliExp").value, 3);
            Assert.Equal("30-45", Ui.Text(Up + "/Pro/Item_Genie_Pro1/LabValue"));
            Assert.Equal("5.5", Ui.Text(Up + "/Pro/Item_Genie_Pro3/LabValue"));
            Assert.False(Ui.Active(Up + "/Skills/ItemGenieSkill1/Lock"));
            Assert.Equal("Opens at level 3", Ui.Text(Up + "/Skills/ItemGenieSkill2/Lock/LabNeed"));
            Assert.True(Ui.Active(Up + "/Btn_Up/Red"));
        }
    }

    [Fact]
    public void TheSoulPanelShowsThePetsSoulsFeedsAndRedrawsOnTheAnswer()
    {
        const string JP = Up + "/UIGenieJP/Grid/Item_RideJP_";
        using (Game game = Open(Lines))
        {
            // ShowRideJP is called by name rather than through a button.
            Ui.Call(Up, "ShowRideJP");
            Assert.Equal("2/3", Ui.Text(JP + "1/LabUseNum"));
            Assert.Equal("Attack +24 ", Ui.Text(JP + "1/LabProA"));
            Assert.Equal("Needs the Ice Fox", Ui.Text(JP + "2/LabProA"));
            // The received messages are counted first, so SentAfter looks only at what this call
            // sends.
            int before = game.Received().Count;
            Ui.Call(JP + "1", "TryToUse");
            Assert.Equal(1u, game.SentAfter<MSGC2S_PET_FEED_SOUL>(before).nSoulID);
            Ui.Call(JP + "2", "TryToUse");
            Assert.Equal("Unlock the Ice Fox first", UnitySingleton<UIManager>.Instance.CurrentTip);
            // The last scenario line carries the soul's use count. Resending it with nNum 3 fills
            // the first soul to 3/3, and after that another use is refused with a tip.
            game.Server.SendLine(Lines.Last().Replace("\"nNum\":2", "\"nNum\":3"));
            game.Until(() => Ui.Text(JP + "1/LabUseNum") == "3/3");
            Ui.Call(JP + "1", "TryToUse");
            Assert.Equal("No uses left", UnitySingleton<UIManager>.Instance.CurrentTip);
        }
    }

    [Fact]
    public void FeedingSendsOnlyWithExperienceGoodsAndANewLevelShowsThePopup()
    {
        using (Game game = Open(Lines))
        {
            int before = game.Received().Count;
            Ui.Click(Up + "/Btn_Up");
            game.SentAfter<MSGC2S_PET_LEVELUP>(before);
            // Level 3 with 0 experience: the popup shows the old level 2 and the new level 3, and
            // the experience label reads 0/0.
            game.Server.SendLine("MSGS2C_PET_INFO {\"nLevel\":3,\"nExp\":0,\"nUseEvoID\":1,\"nEvoExp\":60,\"evos\":[{\"nEvoID\":1,\"nLevel\":2}],\"pros\":[]}");
            game.Until(() => Ui.Main.GenieLevel == 3);
            Ui.Frames(2);
            Assert.Equal("Lv.3", Ui.Text(Up + "/Label_LV"));
            Assert.True(Ui.Active(Up + "/UIPetUpInfo"));
            Assert.Equal("2", Ui.Text(Up + "/UIPetUpInfo/LabLv"));
            Assert.Equal("3", Ui.Text(Up + "/UIPetUpInfo/LabNextLv"));
            Assert.Equal("0/0", Ui.Text(Up + "/LabUpExp"));
        }
        // Swapping goods index 41711 for 3001 in every line leaves the bag without pet experience
        // goods, so the click only shows a tip and sends nothing.
        using (Game game = Open(Lines.Select(l => l.Replace("\"nGoodsIndex\":41711", "\"nGoodsIndex\":3001")).ToArray()))
        {
            int before = game.Received().Count;
            Ui.Click(Up + "/Btn_Up");
            Assert.Equal("No pet experience goods in the bag", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_PET_LEVELUP>(before));
        }
    }

    [Fact]
    public void TheEvolutionTabShowsTheFormsAndTheShownFormsLevelsExperienceAndSkills()
    {
        using (Game game = OpenEvo(Lines))
        {
            Assert.Equal("Lv.2", Ui.Text(Evo + "/Panels/Item_Genie_1/LabLv"));
            Assert.True(Ui.Active(Evo + "/Panels/Item_Genie_1/Use"));
            Assert.Equal("Locked", Ui.Text(Evo + "/Panels/Item_Genie_2/LabLv"));
            Assert.Equal("[Common] Fox Cub", Ui.Text(Evo + "/Label_Name"));
            Assert.Equal("2", Ui.Text(Evo + "/ObjUnLock/Lab_CurStage"));
            Assert.Equal("3", Ui.Text(Evo + "/ObjUnLock/Lab_NextStage"));
            Assert.Equal("Pet attack +35", Ui.Text(Evo + "/ObjUnLock/Lab_CurFight"));
            // 60 evolution experience against the 80 needed is drawn in red.
            Assert.Equal("[ff0000]60[-]/80", Ui.Text(Evo + "/ObjEvoExpInfo/LabUpExp"));
            Assert.Equal("Score 200", Ui.Text(Evo + "/LabPetSocre"));
            Assert.Equal("Opens at level 3", Ui.Text(Evo + "/Skills/ItemGenieSkill2/Lock/LabNeed"));
            Assert.False(Ui.Active(Evo + "/Skills/ItemGenieSkill3"));
        }
    }

    [Fact]
    public void EvolvingUnlockingAndChangingFormSendTheirRequests()
    {
        // Form 1 is at level 2 and form 2 at level 1. The 100 evolution experience covers the 80
        // that form 1 needs, so evolving sends form 1's ID.
        using (Game game = OpenEvo(Lines[0], Lines[1], Pet("{\"nEvoID\":1,\"nLevel\":2},{\"nEvoID\":2,\"nLevel\":1}", 100)))
        {
            int before = game.Received().Count;
            Ui.Call(Evo, "TryUpEvo");
            Assert.Equal(1u, game.SentAfter<MSGC2S_PET_EVOLUTION>(before).nEvoID);
            // Changing to the form already in use is refused. Picking form 2 first makes the same
            // call send form 2's ID as the model.
            Ui.Call(Evo, "SendChangeMsg");
            Assert.Equal("The mount already looks like this", Ui.UIManager.CurrentTip);
            Ui.Click(Evo + "/Panels/Item_Genie_2");
            Ui.Frames(2);
            Assert.True(Ui.Active(Evo + "/Panels/Item_Genie_2/Check"));
            Ui.Call(Evo, "SendChangeMsg");
            Assert.Equal(2u, game.SentAfter<MSGC2S_PET_CHANGE_EVO>(before).nModelID);
        }
        using (Game game = OpenEvo(Lines))
        {
            int before = game.Received().Count;
            // In genie.txt's data form 2 is still locked. Its unlock button carries the red dot,
            // and the unlock call sends its ID.
            Ui.Click(Evo + "/Panels/Item_Genie_2");
            Ui.Frames(2);
            Assert.Equal("Unlocked by the Fox Cub at level 2", Ui.Text(Evo + "/ObjLock/LabLockTIp"));
            Assert.True(Ui.Active(Evo + "/Btn_JS/sprRed"));
            Ui.Call(Evo, "TryUnlockEvo");
            Assert.Equal(2u, game.SentAfter<MSGC2S_PET_EVOUNLOCK>(before).nEvoID);
        }
    }

    [Fact]
    public void TooLittleExperienceOrGoodsAndTheHighestLevelAreTold()
    {
        using (Game game = OpenEvo(Lines))
        {
            int before = game.Received().Count;
            // With the default 60 of 80 experience, evolving only shows a tip.
            Ui.Call(Evo, "TryUpEvo");
            Assert.Equal("Not enough evolution experience", Ui.UIManager.CurrentTip);
            Ui.Click(Evo + "/Panels/Item_Genie_3");
            Ui.Frames(2);
            // One of the two feathers needed is held, so the count is red and unlocking shows a
            // tip instead of sending.
            Assert.Equal("[ff0000]1/2[-]", Ui.Text(Evo + "/ObjLock/ItemMyGoods/Lab_BR"));
            Ui.Call(Evo, "TryUnlockEvo");
            Assert.Equal("[d200ff]Phoenix Feather[-] is not enough", Ui.UIManager.CurrentTip);
            // Adding the two counts checks that neither request went out.
            Assert.Equal(0, game.CountAfter<MSGC2S_PET_EVOLUTION>(before) + game.CountAfter<MSGC2S_PET_EVOUNLOCK>(before));
        }
        // Form 1 at level 3 is the top. The experience block hides, and evolving only shows a tip.
        using (Game game = OpenEvo(Lines[0], Lines[1], Pet("{\"nEvoID\":1,\"nLevel\":3}")))
        {
            Assert.Equal("Highest level", Ui.Text(Evo + "/ObjUnLock/Lab_CurStage"));
            Assert.False(Ui.Active(Evo + "/ObjEvoExpInfo"));
            Ui.Call(Evo, "TryUpEvo");
            Assert.Equal("This form is at its highest level", Ui.UIManager.CurrentTip);
        }
    }
}
