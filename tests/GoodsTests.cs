using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GoodsTests
{
    const string Tips = "UIRoot/UIGoodsTips";
    const string Buttons = Tips + "/Bottons";

    /// <summary>A goods cell of the bag (the bag window is not in the build yet), showing one of the player's goods.</summary>
    static Item_Good Cell(uint goodsID, GoodsPosType pos)
    {
        GameObject go = new GameObject("Cell");
        Item_Good cell = go.AddComponent<Item_Good>();
        cell.Init(pos);
        Goods goods = Ui.Main.GetGoods(goodsID);
        cell.SetData(goods, goods.Amount);
        return cell;
    }

    static Game Start(Game game = null)
    {
        game = Scenario.Start(Scenario.Goods);
        game.Until(() => Ui.Main.GetGoods(13) != null);
        return game;
    }

    [Fact]
    public void AGoodsCellShowsIconCountAndQuality()
    {
        using (Game game = Start())
        {
            Cell(11, GoodsPosType.Packet);
            Assert.Equal("Icon_potion", Ui.Sprite("Cell/SprIcon"));
            Assert.Equal("5", Ui.Text("Cell/Lab_BR"));
            Assert.Equal("quality_2", Ui.Sprite("Cell/sprQuan"));
            Assert.Equal("lanwei_biaoqian01", Ui.Sprite("Cell/SprTL"));

            Cell(12, GoodsPosType.Packet).name = "Sword";
            Assert.Equal("Icon_sword", Ui.Sprite("Sword/SprIcon"));
            Assert.Equal(string.Empty, Ui.Text("Sword/Lab_BR"));
            Assert.Equal("quality_4", Ui.Sprite("Sword/sprQuan"));
            Assert.Equal("Icon_0207", Ui.Sprite("Sword/SprTL"));
            // Better than the worn one (upgraded twice): the up arrow.
            Assert.Equal("arrow_small", Ui.Sprite("Sword/SprBR"));

            Item_Good empty = new GameObject("Empty").AddComponent<Item_Good>();
            empty.ShowEmpty();
            Assert.False(Ui.Get<UISprite>("Empty/SprIcon").enabled);
            Assert.Equal(0, empty.GetGoodsID());
        }
    }

    [Fact]
    public void ClickingACellOpensTheGoodsTipWithNameTypeLevelAndProperties()
    {
        using (Game game = Start())
        {
            Cell(12, GoodsPosType.Packet);
            Ui.Click("Cell");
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

            Cell(11, GoodsPosType.Packet).name = "Potion";
            Ui.Click("Potion");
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
    public void ATemplateCellShowsItsTipWithoutButtons()
    {
        using (Game game = Start())
        {
            Item_Good cell = new GameObject("Reward").AddComponent<Item_Good>();
            cell.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(34305), 3);
            Assert.Equal("3", Ui.Text("Reward/Lab_BR"));
            Ui.Click("Reward");
            Assert.Equal("[ff9600]Achievement Medal[-]", Ui.Text(Tips + "/objNormal/Lab_Name"));
            Assert.False(Ui.Active(Buttons + "/Btn_Use"));
            Assert.False(Ui.Active(Buttons + "/Btn_Sale"));
        }
    }

    [Fact]
    public void EquipSendsTheEquipRequest()
    {
        using (Game game = Start())
        {
            Cell(12, GoodsPosType.Packet);
            Ui.Click("Cell");
            int before = game.Received().Count;
            Ui.Click(Buttons + "/Btn_Equip");
            MSGC2S_EQUIP equip = game.SentAfter<MSGC2S_EQUIP>(before);
            Assert.Equal(12u, equip.nGoodID);
            Assert.Equal(1, equip.nBackPackPosIndex);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIGoodsTips));
        }
    }

    [Fact]
    public void UsingAStackAsksHowManyAndSendsTheUseRequest()
    {
        using (Game game = Start())
        {
            Cell(11, GoodsPosType.Packet);
            Ui.Click("Cell");
            Ui.Click(Buttons + "/Btn_Use");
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
    public void SellingAsksForConfirmationAndSellsTheStackOnOk()
    {
        using (Game game = Start())
        {
            Cell(11, GoodsPosType.Packet);
            Ui.Click("Cell");
            Ui.Click(Buttons + "/Btn_Sale");
            Assert.Equal("Sell 5 x [00ff00]Potion of Health[-]?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            MSGC2S_SHOPSELL sell = game.SentAfter<MSGC2S_SHOPSELL>(before);
            Assert.Equal(11u, sell.nGoodsID);
            Assert.Equal(5u, sell.nGoodsNum);
        }
    }

    [Fact]
    public void DecomposingAPreciousGoodsAsksFirstAndACommonOneGoesAtOnce()
    {
        using (Game game = Start())
        {
            Cell(12, GoodsPosType.Packet_Decompose);
            Ui.Click("Cell");
            Assert.True(Ui.Active(Buttons + "/Btn_Decompose"));
            Assert.True(Ui.Active(Buttons + "/Btn_Put"));
            Ui.Click(Buttons + "/Btn_Decompose");
            Assert.Equal("This goods is precious. Decompose it?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");
            Assert.Equal(0, game.CountAfter<MSGC2S_DECOMPOSE>(before));

            Ui.Click(Buttons + "/Btn_Decompose");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(new uint[] { 12 }, game.SentAfter<MSGC2S_DECOMPOSE>(before).nGoodID);

            Cell(11, GoodsPosType.Packet_Decompose).name = "Potion";
            Ui.Click("Potion");
            before = game.Received().Count;
            Ui.Click(Buttons + "/Btn_Decompose");
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMessageTip));
            Assert.Equal(new uint[] { 11 }, game.SentAfter<MSGC2S_DECOMPOSE>(before).nGoodID);
        }
    }

    [Fact]
    public void ALockedGoodsOpensTheUnlockWindowInsteadOfSelling()
    {
        using (Game game = Start())
        {
            game.Server.SendLine("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"SafeFlag\",\"nValue\":1}]}");
            game.Until(() => Ui.Main.GetIntData("SafeFlag") == 1);
            UnitySingleton<GoodsManager>.Instance.GetGoods(2002).isSafeLcok = 1;
            Cell(11, GoodsPosType.Packet);
            Ui.Click("Cell");
            Ui.Click(Buttons + "/Btn_Sale");
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIUnLock));
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMessageTip));
        }
    }

    [Fact]
    public void AShortCurrencyNamesItsGoods()
    {
        using (Game game = Start())
        {
            Ui.UIManager.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gem), 0, null);
            Assert.Equal("[d200ff]Gem[-] is not enough", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void AMolingsTipShowsLevelAndEquipStateRecastsWithItsRecipeAndDecomposes()
    {
        string[] lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "moling.txt"))
            .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();
        using (Game game = Scenario.Start(lines))
        {
            const string Mol = "UIRoot/UIMol/Grid/Item_Good_";
            game.Until(() => Ui.Main.Molings.Count == 4);
            Ui.UIManager.Open(UI_ID_NAME.UIMol);
            Ui.Click(Mol + "1");    // the Frost, equipped, at its last level
            Assert.Equal("Lv.5", Ui.Text(Tips + "/objMolling/Lab_Level"));
            Assert.True(Ui.Active(Buttons + "/Btn_MolUnEquip"));
            Assert.False(Ui.Active(Buttons + "/Btn_MolEquip") || Ui.Active(Buttons + "/Btn_MolUp"));
            Ui.Click(Mol + "3");    // the Thunder at level 2: its recast gives its recipe back
            Ui.Click(Buttons + "/Btn_MolCF");
            Assert.Equal("Recast " + "Thunder Moling".GetColor(EMyColor.MC_GOLD) + " into Frost Moling and Storm Moling, 20000 gold, 5000 bound gold, 640 experience and 30 coins?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(504, game.SentAfter<MSGC2S_MOLING_SPLIT>(before).nID);
            Ui.Click(Mol + "2");    // the Storm, quality 4: asks first
            Ui.Click(Buttons + "/Btn_MolFJ");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(new[] { 503 }, game.SentAfter<MSGC2S_MOLING_DECOMPOSE>(before).nOtherID);
            game.Server.SendLine("MSGS2C_MOLING_INFO {\"data\":[{\"nID\":501,\"nIndex\":10201,\"nLevel\":3,\"bEquip\":1}]}");
            game.Until(() => !Ui.Active(Mol + "1"));
            Ui.Click(Mol + "0");
            Assert.True(Ui.Active(Buttons + "/Btn_MolUnEquip"));
        }
    }
}
