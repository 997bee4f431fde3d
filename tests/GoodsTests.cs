/*
 * Exercises the bag cells and the goods tip window opened from the shop. Start opens the shop with
 * an empty listing, so only the bag is drawn, and waits until the second cell appears. Clicking a
 * cell opens UIGoodsTips in either the equipment layout or the plain layout. Its buttons then send
 * hot-key, use, recast and decompose requests, each checked after a counted point. The moling test
 * loads its own lines from moling.txt and opens UIMol directly.
 */
using System.IO;
using System.Linq;
using Xunit;

public class GoodsTests
{
    const string Tips = "UIRoot/UIGoodsTips";
    const string Buttons = Tips + "/Bottons";

    const string Bag = "UIRoot/UIShop/Bag/Item_Good";

    /// <summary>The shop, which opens on the server's listings, with its bag: the potion (11) and the sword (12) not worn.</summary>
    static Game Start()
    {
        // Scenario.Goods supplies the bag, and the shop message with no data adds nothing to it.
        Game game = Scenario.Start(Scenario.Goods, "MSGS2C_SHOPOPEN {\"nShopID\":1,\"data\":[]}");
        game.Until(() => Ui.Active(Bag + "1"));
        return game;
    }

    [Fact]
    public void AGoodsCellShowsIconCountAndQuality()
    {
        using (Game game = Start())
        {
            Assert.Equal("Icon_potion", Ui.Sprite(Bag + "0/SprIcon"));
            // The potion stack of 5 shows its count. The sword below shows none.
            Assert.Equal("5", Ui.Text(Bag + "0/Lab_BR"));
            Assert.Equal("quality_2", Ui.Sprite(Bag + "0/sprQuan"));
            Assert.Equal("lanwei_biaoqian01", Ui.Sprite(Bag + "0/SprTL"));

            Assert.Equal("Icon_sword", Ui.Sprite(Bag + "1/SprIcon"));
            Assert.Equal(string.Empty, Ui.Text(Bag + "1/Lab_BR"));
            Assert.Equal("quality_4", Ui.Sprite(Bag + "1/sprQuan"));
            Assert.Equal("Icon_0207", Ui.Sprite(Bag + "1/SprTL"));
            // Better than the worn one (upgraded twice): the up arrow.
            Assert.Equal("arrow_small", Ui.Sprite(Bag + "1/SprBR"));
        }
    }

    [Fact]
    public void ClickingACellOpensTheGoodsTipWithNameTypeLevelAndProperties()
    {
        using (Game game = Start())
        {
            // The sword opens the equipment layout with name, type, level and properties: 132 and
            // 17, against 120 and 15 on the weapon being worn.
            Ui.Click(Bag + "1");
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIGoodsTips));
            Assert.Equal("[d200ff]Sturdy Sword[-]", Ui.Text(Tips + "/objEquip/Lab_Name"));
            Assert.Equal("Weapon", Ui.Text(Tips + "/objEquip/Lab_Type"));
            Assert.Equal("Level 10", Ui.Text(Tips + "/objEquip/Lab_Level"));
            Assert.Equal("Attack +132\nAttack bonus +17", Ui.Text(Tips + "/objEquip/Lab_Pro"));
            Assert.Equal("Icon_sword", Ui.Sprite(Tips + "/objEquip/Item_Good/SprIcon"));
            // The worn weapon beside it for comparison.
            Assert.True(Ui.Active(Tips + "/ObjCompare"));
            Assert.Equal("Attack +120\nAttack bonus +15", Ui.Text(Tips + "/ObjCompare/Lab_Pro"));
            Assert.True(Ui.Active(Buttons + "/Btn_Equip"));
            Assert.True(Ui.Active(Buttons + "/Btn_Sale"));
            Assert.False(Ui.Active(Buttons + "/Btn_Use"));

            Ui.Click(Tips + "/CloseTip");
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIGoodsTips));

            // The potion switches to the plain layout, with both the equipment and moling parts
            // hidden.
            Ui.Click(Bag + "0");
            Assert.False(Ui.Active(Tips + "/objEquip"));
            Assert.False(Ui.Active(Tips + "/ObjCompare") || Ui.Active(Tips + "/objMolling"));
            Assert.Equal("[00ff00]Potion of Health[-]", Ui.Text(Tips + "/objNormal/Lab_Name"));
            Assert.Equal("Consumable", Ui.Text(Tips + "/objNormal/Lab_Type"));
            Assert.Equal("Restores health", Ui.Text(Tips + "/objNormal/Lab_Desc"));
            Assert.Equal("Count: 5", Ui.Text(Tips + "/objNormal/Lab_Count"));
            Assert.True(Ui.Active(Buttons + "/Btn_Use"));
            Assert.True(Ui.Active(Buttons + "/Btn_CF"));
        }
    }

    [Fact]
    public void AGoodsThatCanBeSetQuickIsPutOnTheQuickKey()
    {
        using (Game game = Start())
        {
            Ui.Click(Bag + "1");
            // The sword has no quick button. The potion's quick button sends key 6 with value 2002
            // and then closes the tip.
            Assert.False(Ui.Active(Buttons + "/Btn_Quick"));
            Ui.Click(Bag + "0");
            int before = game.Received().Count;
            Ui.Click(Buttons + "/Btn_Quick");
            MSGC2S_MISC_SETHOTKEY key = game.SentAfter<MSGC2S_MISC_SETHOTKEY>(before);
            Assert.Equal(new uint[] { 6, 2002 }, new[] { key.nKey, key.nValue });
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIGoodsTips));
        }
    }

    [Fact]
    public void UsingAStackAsksHowManyAndSendsTheUseRequest()
    {
        using (Game game = Start())
        {
            Ui.Click(Bag + "0");
            Ui.Click(Buttons + "/Btn_Use");
            // The batch count starts at the full stack of 5. One step down gives 4, which the use
            // request carries along with goods ID 11.
            Assert.Equal("5", Ui.Text("UIRoot/UIBatch/Lab_Num"));
            Ui.Click("UIRoot/UIBatch/Btn_Sub");
            Assert.Equal("4", Ui.Text("UIRoot/UIBatch/Lab_Num"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIBatch/Btn_OK");
            MSGC2S_USEGOODS use = game.SentAfter<MSGC2S_USEGOODS>(before);
            Assert.Equal(11u, use.nGoodID);
            Assert.Equal(4, use.nNum);
        }
    }

    [Fact]
    public void AMolingsTipShowsLevelAndEquipStateRecastsWithItsRecipeAndDecomposes()
    {
        // From moling.txt, main player lines are dropped along with every line that is not
        // server-to-client.
        string[] lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "moling.txt"))
            .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();
        using (Game game = Scenario.Start(lines))
        {
            const string Mol = "UIRoot/UIMol/Grid/Item_Good_";
            // Waits for all four molings before opening the moling window.
            game.Until(() => Ui.Main.Molings.Count == 4);
            Ui.UIManager.Open(UI_ID_NAME.UIMol);
            Ui.Click(Mol + "1");    // the Frost, equipped, at its last level
            Assert.Equal("Lv.5", Ui.Text(Tips + "/objMolling/Lab_Level"));
            Assert.True(Ui.Active(Buttons + "/Btn_MolUnEquip"));
            Assert.False(Ui.Active(Buttons + "/Btn_MolEquip") || Ui.Active(Buttons + "/Btn_MolUp"));
            Ui.Click(Mol + "3");    // the Thunder at level 2: its recast gives its recipe back
            Ui.Click(Buttons + "/Btn_MolCF");
            // The confirm text lists what the recast returns, and GetColor wraps the moling's name
            // in its colour.
            Assert.Equal("Recast " + "Thunder Moling".GetColor(EMyColor.MC_GOLD) + " into Frost Moling and Storm Moling, 20000 gold, 5000 bound gold, 640 experience and 30 coins?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // The split request carries 504, the ID behind cell 3.
            Assert.Equal(504, game.SentAfter<MSGC2S_MOLING_SPLIT>(before).nID);
            Ui.Click(Mol + "2");    // the Storm, quality 4: asks first
            Ui.Click(Buttons + "/Btn_MolFJ");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // The decompose request carries the Storm's ID, 503, in nOtherID.
            Assert.Equal(new[] { 503 }, game.SentAfter<MSGC2S_MOLING_DECOMPOSE>(before).nOtherID);
            // The new list holds one equipped moling, so cell 1 goes away and cell 0 offers the
            // unequip button.
            game.Server.SendLine("MSGS2C_MOLING_INFO {\"data\":[{\"nID\":501,\"nIndex\":10201,\"nLevel\":3,\"bEquip\":1}]}");
            game.Until(() => !Ui.Active(Mol + "1"));
            Ui.Click(Mol + "0");
            Assert.True(Ui.Active(Buttons + "/Btn_MolUnEquip"));
            Ui.Click("UIRoot/UIMol/Btn_Close");
            Assert.False(Ui.Active("UIRoot/UIMol"));
        }
    }
}
