/*
 * Drives the game's UI with scripted server messages and simulated clicks to check two windows:
 * the marks window reached from a daily-targets row, and the creature-equipment window with its
 * item tip. Each test starts a fresh game from a scenario. It waits until the scripted bag or
 * equipment has arrived, resets static window state that survives between games, then opens the
 * window and asserts on UI paths. A button press is checked by taking the count of received
 * messages before the click, then reading the message of the wanted type sent after that count.
 */
using Xunit;

/// <summary>The marks window (UIYinji) as the seal activity of the daily targets opens it.</summary>
public class MarksTests
{
    /// <summary>
    /// The daily-targets row under test; its Lab_Name is checked and its btn_GetReward clicked.
    /// </summary>
    const string Row = "UIRoot/UIGameActive/DayActive/Grid/206";
    const string Marks = "UIRoot/UIYinji";

    /// <summary>The game with a seal in the bag that fits an empty slot, the daily targets open.</summary>
    static Game OpenTargets()
    {
        // One seal (nID 22) at bag position 2; the seal page later shows it as Item_Goods22.
        Game game = Scenario.Start("MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2}]}");
        // Waiting for the one item means the window opens with the seal already in the bag, which
        // its red dots depend on.
        game.Until(() => Ui.Main.Package.Count == 1);
        // The window's page outlives a game (the window's Hide resets it; a game's end skips that).
        UIYinji.curShowUIType = UIYinji.wantOpenUI = UIYinji_Type.NULL;
        // SpecialID is static too and is zeroed with the page so an earlier test's value cannot
        // steer which page opens.
        UIYinji.SpecialID = 0;
        // The targets list opens through the HUD's function-button list, the path a player takes.
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
        return game;
    }

    [Fact]
    public void TheSealActivityOpensTheMarksWindowOnTheSealPage()
    {
        using (Game game = OpenTargets())
        {
            // Checking the row's name first makes a wrong row fail here rather than in the window
            // checks.
            Assert.Equal("Seal marks", Ui.Text(Row + "/Lab_Name"));
            Ui.Click(Row + "/btn_GetReward");
            // Two frames let the targets window close and the marks window build its page before
            // it is inspected.
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UIGameActive"));
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem"));
            Assert.Equal("Icon_seal_helm", Ui.Sprite(Marks + "/UIMoyinSystem/UIMyGoodsPanel/Item_MoyinList_1/Item_Goods22/SprIcon"));
            // An active checkmark and an inactive lock on the seal toggle mean the seal page is
            // both selected and open to use.
            Assert.True(Ui.Active(Marks + "/Toggles/Checkmark"));
            Assert.False(Ui.Active(Marks + "/Toggles/ToggleMoyin/Lock"));
            // The seal page's red dot (a seal fits the empty helm slot) shows on its toggle.
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/ObjEquipList/1/Item_MoyinInfo_2/RedTip"));
            // The toggle's dot is read after more frames and compared with
            // UIMoyinSystem.HaveRedTip, so the check is that the toggle mirrors the page's flag.
            Ui.Frames(2);
            Assert.Equal(UIMoyinSystem.HaveRedTip, Ui.Active(Marks + "/Toggles/ToggleMoyin/sprRedTip"));
            Assert.True(UIYinji.HaveRedTip);

            // Hiding the window forgets the page.
            Ui.Call(Marks, "Hide");
            Ui.Frames(2);
            Assert.False(Ui.Active(Marks));
            // NULL here shows Hide itself reset the static page, which OpenTargets otherwise has
            // to clear by hand.
            Assert.Equal(UIYinji_Type.NULL, UIYinji.curShowUIType);
        }
    }

    [Fact]
    public void TheEnhanceButtonCoversTheSealListAndTheShownPagesToggleKeepsIt()
    {
        using (Game game = OpenTargets())
        {
            Ui.Click(Row + "/btn_GetReward");
            Ui.Frames(2);
            // Btn_JP opens the enhance panel in place of the equipped-seal list.
            Ui.Click(Marks + "/UIMoyinSystem/Btn_JP");
            Ui.Frames(2);
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/UIMoyinJP"));
            Assert.False(Ui.Active(Marks + "/UIMoyinSystem/ObjEquipList"));
            // No frames pass between the click and the check, so the enhance panel is still up
            // straight after pressing the toggle of the page already shown.
            Ui.Click(Marks + "/Toggles/ToggleMoyin");
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/UIMoyinJP"));
        }
    }

    const string SS = "UIRoot/UIShenShou";
    const string Tip = SS + "/UISSGoodTip";
    const string Btns = Tip + "/Buttons";

    /// <summary>The creature window of host/scenarios/shenshou.txt's creatures (1 assisting, wearing piece 61 at position 1; 2 wearing 64 at 2) and bag (62 at 1, 63 at 2).</summary>
    static Game OpenCreatures(string creatures = "{\"nMAID\":1,\"bAssist\":1},{\"nMAID\":2,\"bAssist\":0}")
    {
        // Piece 61 is worn by creature 1 at position 1 with intensify 2, grade 3 and one property.
        // Pieces 62 and 63 have no nMAID, so they are in the bag. Piece 64 is worn by creature 2
        // at position 2. The creatures argument lets a test change the order and the assisting
        // flags.
        Game game = Scenario.Start("MSGS2C_MA_INFO {\"creatures\":[" + creatures + "],\"equips\":["
            + "{\"nID\":61,\"nGoodsIndex\":41750,\"nIntensify\":2,\"nGrade\":3,\"nPos\":1,\"nMAID\":1,\"pros\":[{\"nType\":3,\"nValue\":100}]},"
            + "{\"nID\":62,\"nGoodsIndex\":41751,\"nGrade\":1,\"nPos\":1,\"pros\":[]},"
            + "{\"nID\":63,\"nGoodsIndex\":41752,\"nGrade\":2,\"nPos\":2,\"pros\":[{\"nType\":2,\"nValue\":10}]},"
            + "{\"nID\":64,\"nGoodsIndex\":41752,\"nGrade\":2,\"nPos\":2,\"nMAID\":2,\"pros\":[]}]}");
        // Two bag pieces (62 and 63) mean the equipment message has been applied.
        game.Until(() => Ui.Main.SSEquipBag.Count == 2);
        // The chosen creature and page outlive a game.
        UISSInfo.CurSSid = 0;
        UIShenShou.CurGType = 0;
        UIShenShou.IsOpenSSQHUI = null;
        // The window is opened through the UI manager directly, not through a HUD button.
        Ui.UIManager.Open(UI_ID_NAME.UIShenShou);
        return game;
    }

    [Fact]
    public void TheCreatureEquipmentTipShowsABagPieceBesideTheWornOneAndEquipsIt()
    {
        using (Game game = OpenCreatures())
        {
            // "+2" is piece 61's nIntensify on the first creature's position-1 slot.
            Assert.Equal("+2", Ui.Text(SS + "/Equip/Item_SSGoods_1/Lab_Lv"));
            // Bag slot 0 holds piece 62, at position 1 like the worn piece 61, so the tip shows
            // both.
            Ui.Click(SS + "/Bag/Grid/Item_SSGoods_0");
            // The expected name comes from the same MyColor.GetColor call with colour 3 rather
            // than being written out.
            Assert.Equal(MyColor.GetColor(9175002, (EMyColor)3), Ui.Text(Tip + "/objSSEquip/Lab_Name"));
            Assert.Equal("Score 90  Grade 1", Ui.Text(Tip + "/objSSEquip/Lab_Score"));
            // With a comparison beside it, the bag piece's panel sits at x 170; alone it sits at
            // 0, as the next test checks.
            Assert.Equal(170f, Ui.Find(Tip + "/objSSEquip").transform.localPosition.x);
            // The worn piece beside it: its intensify level adds to its position's property.
            Assert.Equal("Attack +40  (+10)", Ui.Text(Tip + "/objSSEqCompare/Item_GBaseP/LabPro"));
            Assert.Equal("Health +100", Ui.Text(Tip + "/objSSEqCompare/Item_GLegendP/LabPro"));
            Assert.True(Ui.Active(Tip + "/objSSEqCompare/IsEquip"));
            // A bag piece offers equip and sell but not unequip or intensify.
            Assert.True(Ui.Active(Btns + "/Btn_SSEquip") && Ui.Active(Btns + "/Btn_SSSale"));
            Assert.False(Ui.Active(Btns + "/Btn_SSUnEquip") || Ui.Active(Btns + "/Btn_SSQH"));
            Assert.Equal(70f, Ui.Find(Btns + "/Btn_SSEquip").transform.localPosition.y);

            int before = game.Received().Count;
            Ui.Click(Btns + "/Btn_SSEquip");
            // The equip-up goes to creature 1 at position 1, and its nGoodsIndex carries the
            // piece's nID 62, not its goods index 41751.
            MSGC2S_MA_EQUIP_UP up = game.SentAfter<MSGC2S_MA_EQUIP_UP>(before);
            Assert.Equal(1u, up.nMAID);
            Assert.Equal(1, up.nPos);
            Assert.Equal(62u, up.nGoodsIndex);
            // Equipping closes the tip.
            Assert.False(Ui.Active(Tip));
            Ui.Click(SS + "/Btn_CloseUI");
            Assert.False(Ui.Active(SS));
        }
    }

    [Fact]
    public void AWornPieceOfAnAssistingCreatureIsTakenOffAfterAskingAndAPieceAloneIsSoldAfterAsking()
    {
        using (Game game = OpenCreatures())
        {
            // Slot 1 of creature 1, which is shown first and assists; a worn piece has no
            // comparison and no equip or sell.
            Ui.Click(SS + "/Equip/Item_SSGoods_1");
            Assert.False(Ui.Active(Tip + "/objSSEqCompare"));
            Assert.False(Ui.Active(Btns + "/Btn_SSEquip") || Ui.Active(Btns + "/Btn_SSSale"));
            int before = game.Received().Count;
            Ui.Click(Btns + "/Btn_SSUnEquip");
            Assert.Equal("This creature is assisting you. Take the piece off?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            // Nothing is sent until the confirmation is answered.
            Assert.Equal(0, game.CountAfter<MSGC2S_MA_EQUIP_DOWN>(before));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // OK sends the take-off for the slot's position 1.
            Assert.Equal(1, game.SentAfter<MSGC2S_MA_EQUIP_DOWN>(before).nPos);

            // Nothing worn at the hide's position: no comparison; selling asks first, Cancel sends nothing.
            Ui.Click(SS + "/Bag/Grid/Item_SSGoods_1");
            Assert.False(Ui.Active(Tip + "/objSSEqCompare"));
            Assert.Equal(0f, Ui.Find(Tip + "/objSSEquip").transform.localPosition.x);
            Ui.Click(Btns + "/Btn_SSSale");
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");
            Assert.Equal(0, game.CountAfter<MSGC2S_MA_SELL_GOODS>(before));
            Ui.Click(Btns + "/Btn_SSSale");
            Assert.Equal("Sell 1 x " + MyColor.GetColor(9175003, (EMyColor)3) + "?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // The sale names the piece by its nID, 63.
            Assert.Equal(63u, game.SentAfter<MSGC2S_MA_SELL_GOODS>(before).nID);
        }
    }

    [Fact]
    public void IntensifyingIsHandedToTheWindowOnlyForAnAssistingCreature()
    {
        using (Game game = OpenCreatures())
        {
            Ui.Click(SS + "/Equip/Item_SSGoods_1");
            Ui.Click(Btns + "/Btn_SSQH");
            // For an assisting creature, intensify hands piece 61 to the window through the static
            // IsOpenSSQHUI and closes the tip.
            Assert.Equal(61u, UIShenShou.IsOpenSSQHUI.EquipID);
            Assert.False(Ui.Active(Tip));
        }
        // Creature 2, shown first, does not assist: told, and its piece's unequip goes without asking.
        using (Game game = OpenCreatures("{\"nMAID\":2,\"bAssist\":0},{\"nMAID\":1,\"bAssist\":1}"))
        {
            Ui.Click(SS + "/Equip/Item_SSGoods_2");
            Ui.Click(Btns + "/Btn_SSQH");
            Assert.Equal("Only an assisting creature's pieces can be intensified", Ui.UIManager.CurrentTip);
            // Refused intensify leaves the static as OpenCreatures reset it.
            Assert.Null(UIShenShou.IsOpenSSQHUI);
            int before = game.Received().Count;
            Ui.Click(SS + "/Equip/Item_SSGoods_2");
            Ui.Click(Btns + "/Btn_SSUnEquip");
            // Without assisting there is no confirmation: the click alone sends the take-off for
            // creature 2, position 2.
            MSGC2S_MA_EQUIP_DOWN down = game.SentAfter<MSGC2S_MA_EQUIP_DOWN>(before);
            Assert.Equal(2u, down.nMAID);
            Assert.Equal(2, down.nPos);
        }
    }
}
