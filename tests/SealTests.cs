/*
 * Tests the seal screens under UIYinji/UIMoyinSystem: the worn slots, the bag, and the QH, FJ, JP
 * and TZ panels opened from them. Open starts every test from one shared player: seven goods, 500
 * seal gold, the weapon slot at level 1 and soul 1 fed 3 times. It adds any extra server lines,
 * waits until they are applied and opens the window through a daily-target activity. Each test
 * then clicks or calls widgets and checks the texts and sprites they show. It reads the requests
 * sent after a Received().Count mark and sends the server's answers to see the screens follow
 * them.
 */
using System.Linq;
using Xunit;

/// <summary>The seal screens (UIYinji's UIMoyinSystem and its panels) with the player of host/scenarios/seals.txt.</summary>
public class SealTests
{
    const string Seal = "UIRoot/UIYinji/UIMoyinSystem";
    /// <summary>
    /// Bag items are named Item_Goods plus the goods' nID, so Item_Goods22 is the seal with nID 22.
    /// </summary>
    const string Bag = Seal + "/UIMyGoodsPanel/Item_MoyinList_1";
    /// <summary>
    /// Slot widgets are named Item_MoyinInfo_ plus the slot position; position 1 is the weapon
    /// slot, 2 the helm.
    /// </summary>
    const string Slots = Seal + "/ObjEquipList";
    /// <summary>
    /// Buttons of the goods tip that opens when a bag or slot item is clicked.
    /// </summary>
    const string TipButtons = "UIRoot/UIGoodsTips/Bottons";
    const string QH = Seal + "/UIMoyinQH";
    const string FJ = Seal + "/UIMoyinFJ";
    const string JP = Seal + "/UIMoyinJP/UIPanel_JP";
    const string TZ = Seal + "/UIMoyinTZ";

    /// <summary>Seal 21 worn in the weapon slot; 22 (helm, quality 4), 23 (core, 5), 24 (5 dust), 25 (frost, 3) in the bag; soul stones and ore.</summary>
    const string Goods = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":7101,\"nAmount\":1,\"nPos\":1,\"bEquip\":1},{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2},{\"nID\":23,\"nGoodsIndex\":7103,\"nAmount\":1,\"nPos\":3},{\"nID\":24,\"nGoodsIndex\":7104,\"nAmount\":5,\"nPos\":4},{\"nID\":25,\"nGoodsIndex\":7105,\"nAmount\":1,\"nPos\":5},{\"nID\":26,\"nGoodsIndex\":3002,\"nAmount\":3,\"nPos\":6},{\"nID\":27,\"nGoodsIndex\":3001,\"nAmount\":2,\"nPos\":7}]}";
    const string Money = "MSGS2C_MOYIN_MONEY {\"money\":500}";
    /// <summary>
    /// Weapon slot (type 1) at level 1, where its next level costs 100.
    /// </summary>
    const string WeaponLv1 = "MSGS2C_MOYIN_QIANGHUA {\"type\":1,\"level\":1}";

    /// <summary>The game with the seal data, its seal screen open.</summary>
    static Game Open(params string[] more)
    {
        // The extra lines come after the shared ones, so a later line overrides an earlier one of
        // the same kind, as the 120 seal gold of one test does.
        Game game = Scenario.Start(new[] { Goods, Money, WeaponLv1, "MSGS2C_MOYIN_FEED_SOULING {\"nSoulID\":1,\"num\":3}" }.Concat(more).ToArray());
        // Package.Count == 7 means the whole goods list is in, and the level and the gold confirm
        // the other shared lines, so the window opens on complete data.
        game.Until(() => Ui.Main.Package.Count == 7 && Ui.Main.GetMoYinPosLvByPos(1) == 1 && GameCurrency.GetCurrency(EMoneyList.ECOIN_MOYIN_GOLD) > 0);
        // The window's page outlives a game (it is reset by the window's Hide, which a game's end skips).
        UIYinji.curShowUIType = UIYinji.wantOpenUI = UIYinji_Type.NULL;
        // The seal activity of the daily targets leads to the window (its way: UIYinji, page Moyin).
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_DayTarget");
        // Activity 206's button opens the window on its seal page; the two frames let it open and
        // fill.
        Ui.Click("UIRoot/UIGameActive/DayActive/Grid/206/btn_GetReward");
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void TheSealScreenShowsTheWornSealsAndTheBagAndEquipsAndUnequipsThroughTheGoodsTip()
    {
        using (Game game = Open())
        {
            // The flame seal, nID 21, is worn in slot 1, so its icon shows in that slot.
            Assert.Equal("Icon_seal_flame", Ui.Sprite(Slots + "/1/Item_MoyinInfo_1/Item_Good/SprIcon"));
            Assert.Equal("500", Ui.Text(Seal + "/Lab_Currency"));
            // Seals before experience goods, the better quality first.
            Assert.Equal("Icon_seal_core", Ui.Sprite(Bag + "/Item_Goods23/SprIcon"));
            Assert.Equal("Icon_seal_helm", Ui.Sprite(Bag + "/Item_Goods22/SprIcon"));
            // The 5 dust show as one bag item with their amount.
            Assert.Equal("5", Ui.Text(Bag + "/Item_Goods24/Lab_BR"));
            // The empty helm slot has a seal for it in the bag; the weapon slot can be strengthened.
            Assert.True(Ui.Active(Slots + "/1/Item_MoyinInfo_2/RedTip"));
            Assert.True(Ui.Active(Slots + "/1/Item_MoyinInfo_1/RedTip"));
            Assert.False(Ui.Active(Slots + "/1/Item_MoyinInfo_3/RedTip"));

            int before = game.Received().Count;
            // Clicking the bag item opens its goods tip; the tip's equip button sends the seal's
            // nID with its bag position from the goods list.
            Ui.Click(Bag + "/Item_Goods22");
            Ui.Click(TipButtons + "/Btn_MoYin_ZB");
            MSGC2S_MOYIN_EQUIP equip = game.SentAfter<MSGC2S_MOYIN_EQUIP>(before);
            Assert.Equal(22u, equip.nGoodID);
            Assert.Equal(2u, equip.nBackPackPosIndex);
            // The server's answer marks 22 as equipped; the slot then shows it and the bag drops
            // it.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2,\"bEquip\":1}]}");
            game.Until(() => Ui.Sprite(Slots + "/1/Item_MoyinInfo_2/Item_Good/SprIcon") == "Icon_seal_helm");
            Assert.False(Ui.Active(Bag + "/Item_Goods22"));

            before = game.Received().Count;
            // A worn seal's tip offers the unequip button, which sends the seal with its slot
            // position.
            Ui.Click(Slots + "/1/Item_MoyinInfo_1/Item_Good");
            Ui.Click(TipButtons + "/Btn_MoYin_XX");
            MSGC2S_MOYIN_UNEQUIP unequip = game.SentAfter<MSGC2S_MOYIN_UNEQUIP>(before);
            Assert.Equal(21u, unequip.nGoodID);
            Assert.Equal(1u, unequip.nPos);
        }
    }

    [Fact]
    public void StrengtheningTheChosenSlotSendsItsRequestAndTheAnswerRaisesItsLevel()
    {
        using (Game game = Open())
        {
            // The goods tip of a worn seal asks the seal screen for its strengthen panel on the next frame.
            Ui.Click(Slots + "/1/Item_MoyinInfo_1/Item_Good");
            Ui.Click(TipButtons + "/Btn_MoYin_QH");
            // Two frames, as the panel opens on a later frame than the click; the slots list is
            // hidden while it shows.
            Ui.Frames(2);
            Assert.True(Ui.Active(QH));
            Assert.False(Ui.Active(Slots));
            // The name is coloured with EMyColor 3 for the flame seal and followed by its slot
            // level.
            Assert.Equal(MyColor.GetColor("Flame Seal", (EMyColor)3) + "\nLv.1", Ui.Text(QH + "/ItemPanel/Item_MoyinQH_1/lab"));
            Assert.True(Ui.Active(QH + "/ItemPanel/Item_MoyinQH_1/Check"));
            // Level over this slot's top level, 10.
            Assert.Equal("Lv.1/10", Ui.Text(QH + "/Lab_Lv"));
            // Lab_Des holds the current bonus and Lab_Next the bonus at the next level: 12 at
            // level 1, 25 at level 2.
            Assert.Equal("Attack +12", Ui.Text(QH + "/Item_MoyinQHAdd_1/Lab_Des"));
            Assert.Equal("25", Ui.Text(QH + "/Item_MoyinQHAdd_1/Lab_Next"));
            Assert.Equal("100", Ui.Text(QH + "/Cost/Lab_Num"));

            int before = game.Received().Count;
            Ui.Click(QH + "/Btn_Up");
            // The request names the chosen slot's type, 1 for the weapon; the level rises only
            // when the server's answer arrives.
            Assert.Equal(1, game.SentAfter<MSGC2S_MOYIN_STRENGTHENING>(before).type);
            game.Server.SendLine("MSGS2C_MOYIN_QIANGHUA {\"type\":1,\"level\":2}");
            // At level 2 the current bonus becomes 25, the former next value, and the next value
            // becomes 40; the list row's level follows.
            game.Until(() => Ui.Text(QH + "/Lab_Lv") == "Lv.2/10");
            Assert.Equal("Attack +25", Ui.Text(QH + "/Item_MoyinQHAdd_1/Lab_Des"));
            Assert.Equal("40", Ui.Text(QH + "/Item_MoyinQHAdd_1/Lab_Next"));
            Assert.Equal(MyColor.GetColor("Flame Seal", (EMyColor)3) + "\nLv.2", Ui.Text(QH + "/ItemPanel/Item_MoyinQH_1/lab"));

            // Closing the panel brings the slots list back after its frames.
            Ui.Click(QH + "/BtnClose");
            Ui.Frames(2);
            Assert.True(Ui.Active(Slots));
        }
    }

    [Fact]
    public void StrengtheningIsRefusedWithoutSealGoldAtTheTopLevelAndWithNoSealWorn()
    {
        // Helm slot (top level 2) at 1, costing 150; the weapon slot costs 100; 120 seal gold.
        using (Game game = Open("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2,\"bEquip\":1}]}",
            "MSGS2C_MOYIN_QIANGHUA {\"type\":2,\"level\":1}", "MSGS2C_MOYIN_MONEY {\"money\":120}"))
        {
            // Waits for both the worn helm and the 120 gold, as the later MONEY line overrides the
            // shared 500.
            game.Until(() => Ui.Main.HaveMoYinEquipByPos(EQUIP_MOYINPOS.MOYIN_POS_HELM) && GameCurrency.GetCurrency(EMoneyList.ECOIN_MOYIN_GOLD) == 120);
            Ui.Click(Seal + "/Btn_QH");
            // Choosing the second row makes slot 2 the chosen one and clears the first row's
            // check.
            Ui.Click(QH + "/ItemPanel/Item_MoyinQH_2");
            Assert.Equal(2, UIMoyinQH.ChoisePos);
            Assert.False(Ui.Active(QH + "/ItemPanel/Item_MoyinQH_1/Check"));
            // The 150 cost is written in red, as the 120 seal gold is less than it.
            Assert.Equal("[" + MyColor.GetColorCode(EMyColor.Red) + "]150[-]", Ui.Text(QH + "/Cost/Lab_Num"));
            int before = game.Received().Count;
            Ui.Click(QH + "/Btn_Up");
            // The refusal is only a tip; the zero count at the end shows that no request went out.
            Assert.Equal("Not enough seal gold", Ui.UIManager.CurrentTip);

            // Level 2 is the helm slot's top level, so the max view replaces the next value and
            // the button refuses with its own tip.
            game.Server.SendLine("MSGS2C_MOYIN_QIANGHUA {\"type\":2,\"level\":2}");
            game.Until(() => Ui.Active(QH + "/ObjMax"));
            Assert.Equal("Defence +25", Ui.Text(QH + "/Item_MoyinQHAdd_1/Lab_Max"));
            Ui.Click(QH + "/Btn_Up");
            Assert.Equal("The limit is reached", Ui.UIManager.CurrentTip);

            // With no seal worn, nothing is chosen.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":21,\"nGoodsIndex\":7101,\"nAmount\":1,\"nPos\":1},{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2}]}");
            // Both seals are now in the bag and none is worn.
            game.Until(() => !Ui.Main.HaveMoYinEquipByPos(EQUIP_MOYINPOS.MOYIN_POS_HELM));
            Ui.Click(Seal + "/Btn_QH");
            // With nothing worn no row is listed, so the first row and the max view are hidden.
            Assert.False(Ui.Active(QH + "/ItemPanel/Item_MoyinQH_1"));
            Assert.False(Ui.Active(QH + "/ObjMax"));
            Ui.Click(QH + "/Btn_Up");
            Assert.Equal("Wear a seal first", Ui.UIManager.CurrentTip);
            // before was taken ahead of the first refusal, so this covers all three: none of them
            // sent a request.
            Assert.Equal(0, game.CountAfter<MSGC2S_MOYIN_STRENGTHENING>(before));
        }
    }

    [Fact]
    public void TheBreakdownPanelMarksByQualitySumsThePreviewAndSendsItsRequests()
    {
        // Automatic breakdown of quality 3 and below, switched on.
        using (Game game = Open("MSGS2C_MOYIN_AUTOCOLOR {\"color\":3}", "MSGS2C_MOYIN_ISAUTODEC {\"isSave\":1}"))
        {
            // Both answers must be applied before the panel opens, as it marks by them.
            game.Until(() => UIMoyinFJ.CurrChoiseQuality == 3 && UIMoyinFJ.IsCheckAutoSell);
            Ui.Click(Seal + "/Btn_FJ");
            Ui.Frames(2);
            const string row = FJ + "/Panel/Item_MoyinFJList_1";
            // The dust (10 each stack) and the frost seal (40) are marked.
            Assert.Equal("500[00ff00]+50[-]", Ui.Text(FJ + "/Item_Currency/Label_Num"));
            Assert.Equal("Blue and below", Ui.Text(FJ + "/ItemChoseStage/LabStage"));
            // The frost seal, quality 3, is marked; the helm, quality 4, is above the chosen
            // quality.
            Assert.True(Ui.Active(row + "/Item_Goods25/Choice"));
            Assert.False(Ui.Active(row + "/Item_Goods22/Choice"));
            Assert.True(Ui.Active(FJ + "/BtnChoise/Gou"));

            // Marking the helm by hand adds its 80: 50 + 80 = +130.
            Ui.Click(row + "/Item_Goods22");
            Ui.Frames(2);
            Assert.True(Ui.Active(row + "/Item_Goods22/Choice"));
            Assert.Equal("500[00ff00]+130[-]", Ui.Text(FJ + "/Item_Currency/Label_Num"));

            int before = game.Received().Count;
            Ui.Click(FJ + "/Btn_Up");
            MSGC2S_MOYIN_AUTO_DECOMPOSITIOND msg = game.SentAfter<MSGC2S_MOYIN_AUTO_DECOMPOSITIOND>(before);
            // The ordering only moves 22 to the end, so the check accepts the helm wherever it
            // stands but keeps 24 before 25; sum counts the three ids.
            Assert.Equal(new uint[] { 24, 25, 22 }, msg.data.OrderBy(i => i == 22 ? 1 : 0).ToArray());
            Assert.Equal(3, msg.sum);

            Ui.Click(FJ + "/ItemChoseStage");
            Ui.Click(FJ + "/ObjStage/Btn_S4");
            // Picking a quality and clicking the switch each send a request; the screen is checked
            // only after the server's answers below.
            Assert.Equal(4, game.SentAfter<MSGC2S_MOYIN_SAVEAUTOCOLOR>(before).color);
            Ui.Click(FJ + "/BtnChoise");
            Assert.Equal(0, game.SentAfter<MSGC2S_MOYIN_SAVEISAUTODEC>(before).isSave);

            // The answers: the new colour re-marks the bag, the switch and the gold follow.
            game.Server.SendLine("MSGS2C_MOYIN_AUTOCOLOR {\"color\":4}");
            game.Server.SendLine("MSGS2C_MOYIN_ISAUTODEC {\"isSave\":0}");
            game.Until(() => !Ui.Active(FJ + "/BtnChoise/Gou") && Ui.Text(FJ + "/ItemChoseStage/LabStage") == "Purple and below");
            // The preview stays +130: at colour 4 the helm is marked by its quality, and the core,
            // quality 5, is still left out.
            Assert.Equal("500[00ff00]+130[-]", Ui.Text(FJ + "/Item_Currency/Label_Num"));
            // The server's result closes the panel and raises the shown currency by its amount:
            // 500 + 130 = 630.
            game.Server.SendLine("MSGS2C_MOYIN_DECOMPOSITION {\"addMoYinExp\":130}");
            game.Until(() => !Ui.Active(FJ));
            Ui.Frames(2);
            Assert.Equal("630", Ui.Text(Seal + "/Lab_Currency"));
            Assert.True(Ui.Active(Slots));
        }
    }

    [Fact]
    public void TheQualityPickerSavesTheQualityPickedAndCloses()
    {
        // Colour 6 sets the starting quality, so picking 3 below is a change.
        using (Game game = Open("MSGS2C_MOYIN_AUTOCOLOR {\"color\":6}"))
        {
            game.Until(() => UIMoyinFJ.CurrChoiseQuality == 6);
            Ui.Click(Seal + "/Btn_FJ");
            Ui.Frames(2);
            Ui.Click(FJ + "/ItemChoseStage");
            int before = game.Received().Count;
            Ui.Click(FJ + "/ObjStage/Btn_S3");
            Assert.Equal(3, game.SentAfter<MSGC2S_MOYIN_SAVEAUTOCOLOR>(before).color);
            // The picker closes without waiting for the server; the answer then updates the label
            // to the new quality.
            Ui.Click(FJ + "/ObjStage/SpriteClose");
            Assert.False(Ui.Active(FJ + "/ObjStage"));
            game.Server.SendLine("MSGS2C_MOYIN_AUTOCOLOR {\"color\":3}");
            game.Until(() => Ui.Text(FJ + "/ItemChoseStage/LabStage") == "Blue and below");
            Ui.Click(FJ + "/BtnClose");
            Assert.False(Ui.Active(FJ));
        }
    }

    [Fact]
    public void BreakingDownWithNothingMarkedIsRefused()
    {
        // Automatic breakdown of quality 0 and below: nothing is marked.
        using (Game game = Open("MSGS2C_MOYIN_AUTOCOLOR {\"color\":0}"))
        {
            // At quality 0 nothing in the bag is marked, so the currency shows 500 with no gain.
            game.Until(() => UIMoyinFJ.CurrChoiseQuality == 0);
            Ui.Click(Seal + "/Btn_FJ");
            Assert.Equal("500", Ui.Text(FJ + "/Item_Currency/Label_Num"));
            int before = game.Received().Count;
            Ui.Click(FJ + "/Btn_Up");
            Assert.Equal("Mark the seals to break down first", Ui.UIManager.CurrentTip);
            // The refusal tip comes without a request.
            Assert.Equal(0, game.CountAfter<MSGC2S_MOYIN_AUTO_DECOMPOSITIOND>(before));
        }
    }

    [Fact]
    public void TheEnhancePanelListsTheSoulsAndFeedingSendsItsRequest()
    {
        using (Game game = Open())
        {
            Ui.Click(Seal + "/Btn_JP");
            Ui.Frames(2);
            // The JP panel replaces the slots list.
            Assert.False(Ui.Active(Slots));
            Assert.True(Ui.Active(Seal + "/Btn_JP/RedTip"));
            // Soul 1, fed 3 times of its limit of 10, shows 3/10 and a 0.3 slider, compared to
            // three decimals.
            Assert.Equal("3/10", Ui.Text(JP + "/Item_MoyinJP_1/LabUseNum"));
            Assert.Equal(0.3f, Ui.Get<UISlider>(JP + "/Item_MoyinJP_1/ProgressNum").value, 3);
            // The bonus grows by 5 per feed: 15 at 3 feeds, 20 at 4; the expected text ends in a
            // space.
            Assert.Equal("Attack +15 ", Ui.Text(JP + "/Item_MoyinJP_1/LabProA"));
            Assert.Equal("Icon_soulstone", Ui.Sprite(JP + "/Item_MoyinJP_1/ItemMyGoods/SprIcon"));
            // Soul 2 has not been fed and its limit is 5; no third row is shown.
            Assert.Equal("0/5", Ui.Text(JP + "/Item_MoyinJP_2/LabUseNum"));
            Assert.False(Ui.Active(JP + "/Item_MoyinJP_3"));

            int before = game.Received().Count;
            // SendUseMSG is called directly on the row; the count rises only with the FEED_SOULING
            // answer.
            Ui.Call(JP + "/Item_MoyinJP_1", "SendUseMSG");
            Assert.Equal(1u, game.SentAfter<MSGC2S_MOYIN_FEED_SOUL>(before).nSoulID);
            game.Server.SendLine("MSGS2C_MOYIN_FEED_SOULING {\"nSoulID\":1,\"num\":4}");
            game.Until(() => Ui.Text(JP + "/Item_MoyinJP_1/LabUseNum") == "4/10");
            Assert.Equal("Attack +20 ", Ui.Text(JP + "/Item_MoyinJP_1/LabProA"));
        }
    }

    [Fact]
    public void FeedingIsRefusedWithTooFewMaterialsAndAtTheLimit()
    {
        // Soul 1 starts at its limit of 10.
        using (Game game = Open("MSGS2C_MOYIN_FEED_SOULING {\"nSoulID\":1,\"num\":10}"))
        {
            game.Until(() => Ui.Main.GetMoYinJinPoLvByID(1) == 10);
            Ui.Click(Seal + "/Btn_JP");
            int before = game.Received().Count;
            // Soul 2 needs 5 ore; the player has 2.
            Ui.Call(JP + "/Item_MoyinJP_2", "SendUseMSG");
            Assert.Equal("Not enough enhance material", Ui.UIManager.CurrentTip);
            // Soul 1 is refused for its limit; neither refusal sends a request.
            Ui.Call(JP + "/Item_MoyinJP_1", "SendUseMSG");
            Assert.Equal("The limit is reached", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MOYIN_FEED_SOUL>(before));
        }
    }

    [Fact]
    public void TheSetsPanelShowsASetsPiecesAndItsTiersByTheWornPieces()
    {
        // The flame seal and the core seal (slot 10) of the seal set are worn.
        using (Game game = Open("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":23,\"nGoodsIndex\":7103,\"nAmount\":1,\"nPos\":3,\"bEquip\":1}]}"))
        {
            // Waits until the core seal counts as worn in the kernel slot, slot 10.
            game.Until(() => Ui.Main.HaveMoYinEquipByPos(EQUIP_MOYINPOS.MOYIN_POS_KERNEL));
            Ui.Click(Seal + "/Btn_TZ");
            // Worn pieces are counted per set: flame and core make 2 of the seal set's 3, and none
            // of the frost set's 1 is worn.
            Assert.Equal("Seal set\nWorn 2/3", Ui.Text(TZ + "/CheckPanel/Item_MoYinTZ_1/Lab_Des"));
            Assert.Equal("Frost set\nWorn 0/1", Ui.Text(TZ + "/CheckPanel/Item_MoYinTZ_2/Lab_Des"));
            Assert.True(Ui.Active(TZ + "/CheckPanel/Item_MoYinTZ_1/Check"));
            Assert.False(Ui.Active(TZ + "/CheckPanel/Item_MoYinTZ_2/Check"));
            Assert.False(Ui.Active(TZ + "/CheckPanel/Item_MoYinTZ_3"));
            // The slots of the checked set show each piece's icon, worn or not; slot 3 holds no
            // piece of this set, so its Null marker shows.
            Assert.Equal("Icon_seal_helm", Ui.Sprite(TZ + "/1/Item_MoyinInfoTZ_2/Item_Good/SprIcon"));
            Assert.Equal("Icon_seal_core", Ui.Sprite(TZ + "/1/Item_MoyinInfoTZ_10/Item_Good/SprIcon"));
            Assert.True(Ui.Active(TZ + "/1/Item_MoyinInfoTZ_3/Null"));
            Assert.False(Ui.Active(TZ + "/1/Item_MoyinInfoTZ_3/Item_Good"));
            string green = MyColor.GetColorCode(EMyColor.Green);
            // A reached tier is wrapped whole in green; the 3-piece tier, one piece short, keeps
            // its own colours with the score in white.
            Assert.Equal("[" + green + "]2-piece set\nSet score 100[-]\n[" + green + "]Attack +40[-]\n\n"
                + "[Ecd6a0]3-piece set[-]\n[Ecd6a0]Set score [ffffff]250[-][-]\nAttack +80\nHealth +300",
                Ui.Text(TZ + "/LabPanel/Lab"));

            // A row's button (wired by the prefab to SetCheck with the row's set).
            Ui.Call(TZ, "SetCheck", 3);
            // Set 3 is the second row, the frost set; its single piece sits in slot 1, so slot 2
            // becomes empty.
            Assert.True(Ui.Active(TZ + "/CheckPanel/Item_MoYinTZ_2/Check"));
            Assert.True(Ui.Active(TZ + "/1/Item_MoyinInfoTZ_2/Null"));
            Assert.Equal("Icon_seal_frost", Ui.Sprite(TZ + "/1/Item_MoyinInfoTZ_1/Item_Good/SprIcon"));
            // An unknown set closes the panel.
            Ui.Call(TZ, "SetCheck", 9);
            Assert.False(Ui.Active(TZ));
        }
    }
}
