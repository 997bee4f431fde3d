/*
 * Drives the elder enchant panel and the god tree stage view through scripted server messages and
 * clicks. It checks labels, tips and the messages the client sends. Scenario lines come from host
 * scenario files. Elder and Bag build the two messages the tests vary, and the Seals, Green and
 * Gold constants are bag entries they combine. Open starts a game, waits until the player holds
 * the currency, then opens the panel. Sent messages are checked by taking the received count as a
 * mark before a click and looking only at what comes after it.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The elder's enchant panel (UIElderSkillUP) with its rows, material slot and books; the god tree's stage rows.</summary>
public class ElderTests
{
    const string Panel = "UIRoot/UIElderSkillUP";
    /// <summary>
    /// Row paths end in the row's index, so Row + "1" is the second enchant row.
    /// </summary>
    const string Row = Panel + "/EnchantList/ItemElderEnchant_";

    /// <summary>
    /// Only server message lines are kept; any other line in the scenario file is dropped.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "elder.txt"))
        .Where(l => l.StartsWith("MSGS2C_")).ToArray();

    /// <summary>
    /// nLiLian feeds the amount that Open's wait reads, so passing 0 would leave that wait unmet.
    /// </summary>
    static string Elder(uint lilian, string enchants)
    {
        return "MSGS2C_ELDER_INFO {\"nLiLian\":" + lilian + ",\"enchants\":[" + enchants + "]}";
    }

    /// <summary>
    /// Wraps comma-joined goods entries, such as the constants below, in a goods list with bAll set
    /// to 1.
    /// </summary>
    static string Bag(string goods)
    {
        return "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[" + goods + "]}";
    }

    /// <summary>
    /// Each constant is one bag entry with its own id, goods index, amount and bag position, so the
    /// constants can be joined into one list without clashing.
    /// </summary>
    const string Seals = "{\"nID\":61,\"nGoodsIndex\":41760,\"nAmount\":3,\"nPos\":0}";
    const string Green = "{\"nID\":62,\"nGoodsIndex\":41761,\"nAmount\":1,\"nPos\":1}";
    const string Gold = "{\"nID\":63,\"nGoodsIndex\":41762,\"nAmount\":1,\"nPos\":2}";

    static Game Open(params string[] lines)
    {
        Game game = Scenario.Start(lines);
        // The wait ends only after a positive amount is set, so the panel opens on data the
        // messages have filled.
        game.Until(() => GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) > 0);
        Ui.UIManager.Open(UI_ID_NAME.UIElderSkillUP);
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void ThePanelShowsTheEnchantsAndTheRequiredMaterialAndTellsATooLowLevel()
    {
        // Every message line except the first is sent.
        using (Game game = Open(Lines.Skip(1).ToArray()))
        {
            Assert.Equal("Elder Mora", Ui.Text(Panel + "/LabElderName"));
            Assert.Equal("Iron Skin", Ui.Text(Row + "0/LabName"));
            Assert.Equal("(1/2)", Ui.Text(Row + "0/LabLv"));
            Assert.Equal("(0/1)", Ui.Text(Row + "1/LabLv"));
            Assert.True(Ui.Active(Row + "0/tranCheck"));
            Assert.Equal("3/5", Ui.Text(Panel + "/ItemElserSkillG/Lab_N"));
            Assert.Equal("Success rate 100%", Ui.Text(Panel + "/LabRate"));
            Assert.Equal("Experience points 250/300", Ui.Text(Panel + "/LabLiLian"));
            // The count is taken before the click so CountAfter sees only what the click caused.
            int before = game.Received().Count;
            Ui.Click(Panel + "/Btn_Up");
            Assert.Equal("Your level is too low", Ui.UIManager.CurrentTip);
            // The level check refuses the enchant before any message goes out.
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ELDER_ENCHANT>(before));
            Ui.Click(Panel + "/Btn_Close");
            Assert.Null(Ui.TryFind(Panel));
        }
    }

    [Fact]
    public void AChosenBookRaisesTheRateAndIsSentWithTheEnchant()
    {
        using (Game game = Open(Lines.Skip(1).ToArray()))
        {
            // Choosing the second row changes the rate to 50%, from 100% for the first row.
            Ui.Click(Row + "1");
            Assert.Equal("Success rate 50%", Ui.Text(Panel + "/LabRate"));
            Ui.Click(Panel + "/ItemElserSkillG");
            Ui.Frames(1);
            Assert.True(Ui.Active(Panel + "/Books"));
            Assert.Equal("1/1", Ui.Text(Panel + "/Books/ItemElderChoseBook_0/LabNum"));
            Assert.Equal("0/1", Ui.Text(Panel + "/Books/ItemElderChoseBook_1/LabNum"));
            // Book 0 shows 1/1 so it can be chosen. Choosing it lifts the rate from 50% to 60%,
            // and the material slot then counts the book.
            Ui.Click(Panel + "/Books/ItemElderChoseBook_0");
            Assert.Equal("Success rate 60%", Ui.Text(Panel + "/LabRate"));
            Assert.Equal("1/1", Ui.Text(Panel + "/ItemElserSkillG/Lab_N"));
            int before = game.Received().Count;
            Ui.Click(Panel + "/Btn_Up");
            MSGC2S_MISC_ELDER_ENCHANT msg = game.SentAfter<MSGC2S_MISC_ELDER_ENCHANT>(before);
            // The enchant message carries the elder, the chosen enchant and the chosen book's
            // goods index.
            Assert.Equal(new uint[] { 1, 2, 41761 }, new[] { msg.nElderID, msg.nEnchantID, msg.nGoodIndex });
        }
    }

    [Fact]
    public void ABookPutBackOrMissingAndTooFewPointsOrMaterialsAreTold()
    {
        using (Game game = Open(Lines.Skip(1).ToArray()))
        {
            int before = game.Received().Count;
            Ui.Click(Row + "1");
            Ui.Click(Panel + "/ItemElserSkillG");
            Ui.Frames(1);
            // Book 1 shows 0/1 with this scenario, so choosing it is refused with the materials
            // tip.
            Ui.Click(Panel + "/Books/ItemElderChoseBook_1");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);
            // Clicking the chosen book again and reopening the slot puts the book back: the rate
            // returns to 50% and enchanting asks for a book.
            Ui.Click(Panel + "/Books/ItemElderChoseBook_0");
            Ui.Click(Panel + "/ItemElserSkillG");
            Ui.Frames(1);
            Assert.Equal("Success rate 50%", Ui.Text(Panel + "/LabRate"));
            Ui.Click(Panel + "/Btn_Up");
            Assert.Equal("Choose a book first", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ELDER_ENCHANT>(before));
        }
        // With a bag of one material and 50 points, the points check is the one that fails.
        using (Game game = Open(Bag("{\"nID\":61,\"nGoodsIndex\":41760,\"nAmount\":1,\"nPos\":0}"), Elder(50, "")))
        {
            Ui.Click(Panel + "/Btn_Up");
            Assert.Equal("Not enough experience points", Ui.UIManager.CurrentTip);
        }
        // With 250 points and no enchants, the first row needs 2 of the material but the bag holds
        // 1. The second row is refused because the first enchant is still at level 0.
        using (Game game = Open(Bag("{\"nID\":61,\"nGoodsIndex\":41760,\"nAmount\":1,\"nPos\":0}"), Elder(250, "")))
        {
            Assert.Equal("1/2", Ui.Text(Panel + "/ItemElserSkillG/Lab_N"));
            Ui.Click(Panel + "/Btn_Up");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);
            Ui.Click(Row + "1");
            Ui.Click(Panel + "/Btn_Up");
            Assert.Equal("The enchant before it is not high enough", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void TheRedDotNeedsLevelPointsMaterialsAndABookReachingEightyPercent()
    {
        // With 250 points, 3 of the material and the green book, the first row's dot shows.
        using (Game game = Open(Bag(Seals + "," + Green), Elder(250, "")))
        {
            Assert.True(Ui.Active(Row + "0/RedTip"));
        }
        using (Game game = Open(Lines.Skip(1).ToArray()))
        {
            Assert.False(Ui.Active(Row + "0/RedTip"));
            Assert.False(Ui.Active(Row + "1/RedTip"));
            // Adding the Gold entry lights the second row's dot, so the dots follow the bag as it
            // changes.
            game.Server.SendLine(Bag(Seals + "," + Green + "," + Gold));
            game.Until(() => Ui.Active(Row + "1/RedTip"));
            // An enchant at level 2 of 2 shows (MAX) in place of a rate.
            game.Server.SendLine(Elder(250, "{\"nElderID\":1,\"nEnchantID\":1,\"nLevel\":2}"));
            game.Until(() => Ui.Text(Row + "0/LabLv") == "(2/2)");
            Assert.Equal("(MAX)", Ui.Text(Panel + "/LabRate"));
        }
    }

    [Fact]
    public void TheGodTreeStageRowsShowTheAttributesAndTheCostSlots()
    {
        // The main player info line is left out of this scenario.
        string[] tree = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "godtree.txt"))
            .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();
        using (Game game = Scenario.Start(tree))
        {
            game.Until(() => Ui.Main.myGodTreeData != null && Ui.Main.myGodTreeData.nRipeningCount > 0);
            // curShowUIType is static and could keep a value from an earlier test, so it is set to
            // Null before the tree is opened.
            UIGodTree.curShowUIType = UIXianTree_Type.Null;
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
            // The god tree is reached through the daily target list's reward button for entry 218.
            Ui.Click("UIRoot/UIGameActive/DayActive/Grid/218/btn_GetReward");
            Ui.Click("UIRoot/UITest/Toggles/ToggleStage");
            string stage = "UIRoot/UITest/UIGodTreeStage";
            game.Until(() => Ui.Text(stage + "/Attribute/Item0/Label_Add") == "+40");
            Assert.Equal("Attack:", Ui.Text(stage + "/Attribute/Item0/Label_Name"));
            Assert.Equal("30", Ui.Text(stage + "/Attribute/Item0/Label_Cur"));
            Assert.Equal("12", Ui.Text(stage + "/ItemCosts/Cost0/Label_CostNum"));
            Assert.True(Ui.Active(stage + "/ItemCosts/Cost0/ObjSelect"));
            // Cost slot 1 shows a lock, yet clicking it still makes 3001 the cost item.
            Assert.True(Ui.Active(stage + "/ItemCosts/Cost1/Lock"));
            Ui.Click(stage + "/ItemCosts/Cost1");
            Assert.Equal(3001, UIGodTree.m_uiGodTreeStage.CostItemID);
        }
    }
}
