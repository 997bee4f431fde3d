/*
 * Drives the foundry window as the mount equipment and seal windows open it. The tests choose
 * recipes, put in equipment and rate materials, and check labels, tips and the forge messages
 * sent. Start begins a scenario and closes any foundry left over, because the window keeps its
 * choice in statics. OpenMount then walks the ride windows to the foundry. ChooseSaddle and
 * ChooseHelms pick recipes by clicking rows with frames stepped between the clicks. Sent messages
 * are found after a received-count mark taken before the click.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The foundry (UIEquFoundry): its lists, materials, success rate, forging and the low-rate prompt.</summary>
public class FoundryTests
{
    const string F = "UIRoot/UIEquFoundry";
    /// <summary>
    /// Saddle is the first recipe under the first sub type row, the one ChooseSaddle picks.
    /// </summary>
    const string Saddle = F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0/Tween/UIEqu_Item_Goods_0";

    /// <summary>
    /// Uses the same scenario as the equipment tests, with the upgrade info left out.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "equipment.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_UPGRADEINFO")).ToArray();

    /// <summary>The foundry as the mount equipment window's Btn_ZZ opens it (mount recipes), with a recipe chosen.</summary>
    static Game Start(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        // The foundry keeps its choice in statics until it is hidden: the last test's window is hidden first.
        UIEquFoundry.SetBigType(1);
        // The close button runs the window's own close, and CloseUIByID then closes it through the
        // UI manager as well.
        Ui.Click(F + "/Btn_CloseUI");
        Ui.UIManager.CloseUIByID(UI_ID_NAME.UIEquFoundry);
        Ui.Frames(1);
        return game;
    }

    static Game OpenMount(params string[] lines)
    {
        // The rides message gives mount level 1, which the wait below needs before the ride button
        // is used.
        Game game = Start(lines.Concat(new[] { "MSGS2C_RIDES_INFO {\"nLevel\":1,\"nUseModelID\":1}" }).ToArray());
        // Both the bag size and the ride level must be set before the first click.
        game.Until(() => Ui.Main.GetIntData("MaxPackegItem_N") > 0 && Ui.Main.myRideLevel > 0);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Ride");
        Ui.Click("UIRoot/UIRideSystem/Btn_RideEquip");
        // Btn_ZZ opens the foundry on the mount recipes.
        Ui.Click("UIRoot/UIRideEquipSystem/UIReEquip/Btn_ZZ");
        // Closed as the player would (its tab is a static the next test's window would keep).
        Ui.Call("UIRoot/UIRideEquipSystem", "Hide");
        Ui.Frames(2);
        return game;
    }

    static void ChooseSaddle()
    {
        // The sub type row is clicked before its recipe row, with two frames stepped after each
        // click.
        Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0");
        Ui.Frames(2);
        Ui.Click(Saddle);
        Ui.Frames(2);
    }

    /// <summary>The equipment recipes: the type row, then the Fine helms recipe.</summary>
    static void ChooseHelms()
    {
        // Type row 0, labelled Weapons, moves the list from mount recipes to the equipment ones.
        Ui.Click(F + "/BtnList/Tabel/UIEqu_Item_Type_0");
        Ui.Frames(2);
        Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0");
        Ui.Frames(2);
        // Goods row 1 under that sub type is the helms recipe.
        Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0/Tween/UIEqu_Item_Goods_1");
        Ui.Frames(2);
    }

    [Fact]
    public void TheFoundryListsItsTypesAndShowsARecipesMaterialsAgainstTheBagAndRate()
    {
        using (Game game = OpenMount(Lines))
        {
            // Both recipe kinds are listed, while the title and rate label stay on mount recipes,
            // as Btn_ZZ opened them.
            Assert.Equal("Weapons", Ui.Text(F + "/BtnList/Tabel/UIEqu_Item_Type_0/Label"));
            Assert.Equal("Mount equipment", Ui.Text(F + "/BtnList/Tabel/UIEqu_Item_Type_1/Label"));
            Assert.Equal("Mount equipment recipes", Ui.Text(F + "/LabList"));
            Assert.Equal("Choose a mount recipe first", Ui.Text(F + "/LabSuccess"));
            ChooseSaddle();
            Assert.Equal("Royal saddle", Ui.Text(Saddle + "/Label"));
            // 3/2 means the bag has 3 of the material and the recipe needs 2, so it is shown
            // uncoloured. With 1 of 2 it turns red, as the answer test shows.
            Assert.Equal("3/2", Ui.Text(F + "/MustNeedGoods/Lab_BR"));
            Assert.Equal("Icon_royalsaddle", Ui.Sprite(F + "/ResultGoods/SprIcon"));
            Assert.Equal("1/1", Ui.Text(F + "/RideGoodsList/RideGoods1/Lab_BR"));
            Assert.Equal("Success rate 50%", Ui.Text(F + "/LabSuccess"));
        }
    }

    [Fact]
    public void ALowRateForgeAsksFirstAndOnlyOkSends()
    {
        using (Game game = OpenMount(Lines))
        {
            ChooseSaddle();
            int before = game.Received().Count;
            // At a 50% rate the forge asks first. Cancel sends nothing; only OK sends equipment id
            // 19 and result 41702.
            Ui.Click(F + "/Btn_DZ");
            Assert.Equal("The success rate is low. Forge anyway?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");
            Ui.Frames(2);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before));
            Ui.Click(F + "/Btn_DZ");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            MSGC2S_MISC_EQUIP_FOUNDRY msg = game.SentAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before);
            Assert.Equal(new uint[] { 19 }, msg.nEquipID);
            Assert.Equal(41702u, msg.resultItemID);
        }
    }

    [Fact]
    public void ClosingTheFoundryBringsBackTheWindowThatOpenedIt()
    {
        using (Game game = OpenMount(Lines))
        {
            Ui.Click(F + "/Btn_CloseUI");
            Assert.False(Ui.Active(F));
            Assert.True(Ui.Active("UIRoot/UIRideEquipSystem/UIReEquip"));
            Ui.Call("UIRoot/UIRideEquipSystem", "Hide");
        }
    }

    [Fact]
    public void TheAnswerRecountsTheMaterialAndTellsAFailureOrPlaysTheEffect()
    {
        using (Game game = OpenMount(Lines))
        {
            ChooseSaddle();
            // This partial list sets stack 17 of goods 3001 to 1, so after the answer the material
            // reads 1 of the 2 needed, in red.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":17,\"nGoodsIndex\":3001,\"nAmount\":1,\"nPos\":2}]}");
            // byResult 0 brings the failure tip and no effect, while byResult 1 activates
            // ef_wingmix.
            game.Server.SendLine("MSGS2C_EQUIP_FOUNDRY {\"byResult\":0}");
            game.Until(() => Ui.UIManager.CurrentTip == "The forge failed");
            Assert.Equal("[ff0000]1/2[-]", Ui.Text(F + "/MustNeedGoods/Lab_BR"));
            Assert.False(Ui.Active(F + "/ef_wingmix"));
            game.Server.SendLine("MSGS2C_EQUIP_FOUNDRY {\"byResult\":1}");
            game.Until(() => Ui.Active(F + "/ef_wingmix"));
        }
    }

    [Fact]
    public void EquipmentPutInByOneKeyOrThePickerAreForged()
    {
        using (Game game = OpenMount(Lines))
        {
            ChooseHelms();
            // Before any equipment is put in, the rate is 0% and slot 3 shows a lock.
            Assert.Equal("Success rate 0%", Ui.Text(F + "/LabSuccess"));
            Assert.True(Ui.Active(F + "/UpGoods/ItemN3/Lock"));
            // Clicking an empty slot opens the picker, and picking a piece closes it.
            Ui.Click(F + "/UpGoods/ItemN1");
            Ui.Frames(2);
            Assert.Equal("Icon_helm", Ui.Sprite(F + "/UIChoseEquip/Grid/Item_Good_1/SprIcon"));
            Ui.Click(F + "/UIChoseEquip/Grid/Item_Good_1");
            Ui.Frames(2);
            Assert.False(Ui.Active(F + "/UIChoseEquip"));
            // One key fills the rest from the bag and brings the rate to 80%, and the forge
            // message then lists pieces 18 and 16.
            Ui.Click(F + "/Btn_OneKeyIn");
            Ui.Frames(2);
            Assert.Equal("Success rate 80%", Ui.Text(F + "/LabSuccess"));
            int before = game.Received().Count;
            Ui.Click(F + "/Btn_DZ");
            MSGC2S_MISC_EQUIP_FOUNDRY msg = game.SentAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before);
            Assert.Equal(new uint[] { 18, 16 }, msg.nEquipID);
            Assert.Equal(41701u, msg.resultItemID);
        }
    }

    [Fact]
    public void NoRecipeTooFewMaterialsOrPiecesAreTold()
    {
        // Cutting the goods 3001 stack from 3 to 1 leaves too little for both recipes tried below.
        using (Game game = OpenMount(Lines.Select(l => l.Replace("\"nGoodsIndex\":3001,\"nAmount\":3", "\"nGoodsIndex\":3001,\"nAmount\":1")).ToArray()))
        {
            int before = game.Received().Count;
            // With no recipe chosen, the forge is refused before any material is counted.
            Ui.Click(F + "/Btn_DZ");
            Assert.Equal("Choose a mount recipe first", Ui.UIManager.CurrentTip);
            ChooseSaddle();
            Ui.Click(F + "/Btn_DZ");
            Assert.Equal("[ffffff]Iron Ore[-] is not enough", Ui.UIManager.CurrentTip);
            ChooseHelms();
            Ui.Click(F + "/Btn_DZ");
            Assert.Equal("[ffffff]Iron Ore[-] is not enough", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before));
        }
        using (Game game = OpenMount(Lines))
        {
            ChooseHelms();
            Ui.Click(F + "/Btn_DZ");
            // With enough material but no pieces put in, the helms recipe asks for its equipment.
            Assert.Equal("Put in all the equipment the recipe takes", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void ARateMaterialPickedSetsTheRateAndIsSent()
    {
        using (Game game = OpenMount(Lines))
        {
            // Unlike ChooseHelms, the type stays on mount recipes and goods row 1 is taken from
            // the first sub type.
            Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0");
            Ui.Frames(2);
            Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0/Tween/UIEqu_Item_Goods_1");
            Ui.Frames(2);
            // objProbability opens the rate material list. Its first entry sets the rate to 90%,
            // and its goods index, 3003, is sent as nMaterialIndex.
            Ui.Click(F + "/objProbability");
            Ui.Click(F + "/UIEqufouProbability/Grid/Item_Good_0");
            Ui.Frames(2);
            Assert.Equal("Success rate 90%", Ui.Text(F + "/LabSuccess"));
            int before = game.Received().Count;
            Ui.Click(F + "/Btn_DZ");
            Assert.Equal(3003u, game.SentAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before).nMaterialIndex);
        }
    }

    [Fact]
    public void ASealRecipeTakesTheBagsSealAndAsksAtItsLowRate()
    {
        // Only the goods list lines of the seals scenario are used.
        string[] seals = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "seals.txt"))
            .Where(l => l.StartsWith("MSGS2C_GOODS_LIST")).ToArray();
        using (Game game = Start(seals))
        {
            // Seven bag entries means the whole list has arrived.
            game.Until(() => Ui.Main.Package.Count == 7);
            // UIYinji keeps what it shows in statics, so both are cleared before the seal window
            // is opened through daily target reward 206.
            UIYinji.curShowUIType = UIYinji.wantOpenUI = UIYinji_Type.NULL;
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            Ui.Click("UIRoot/UIGameActive/DayActive/Grid/206/btn_GetReward");
            Ui.Frames(2);
            // Btn_HC in the seal window opens the foundry on seal recipes.
            Ui.Click("UIRoot/UIYinji/UIMoyinSystem/Btn_HC");
            Ui.Frames(2);
            Assert.Equal("Seal recipes", Ui.Text(F + "/LabList"));
            Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0");
            Ui.Frames(2);
            Ui.Click(F + "/PanelGoods/Tabel/UIEqu_Item_SubType_0/Tween/UIEqu_Item_Goods_0");
            Ui.Frames(2);
            // MoYinGoods counts the seal in the bag against the one the recipe needs.
            Assert.Equal("1/1", Ui.Text(F + "/MoYinGoods/Lab_BR"));
            int before = game.Received().Count;
            Ui.Click(F + "/Btn_DZ");
            // This recipe's rate is low too, so OK must be clicked before the message with seal 25
            // and result 7103 is sent.
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            MSGC2S_MISC_EQUIP_FOUNDRY msg = game.SentAfter<MSGC2S_MISC_EQUIP_FOUNDRY>(before);
            Assert.Equal(new uint[] { 25 }, msg.nEquipID);
            Assert.Equal(7103u, msg.resultItemID);
        }
    }
}
