/*
 * Tests the psychic screens of the devil seal window. Open feeds the bag, seal levels, equipped
 * slots and shard money into a scenario and waits until the currency and the equipped dictionary
 * are filled. It then opens the window and runs two frames so that it draws. Tests read slots,
 * glows and labels by path, call UI methods by name, and check the client messages sent after a
 * recorded received count. Answer plays the server's reply, waits for the player state it changes,
 * and runs three frames so the screens redraw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The devil seal window's psychic screens with the player of host/scenarios/psychic.txt.</summary>
public class PsychicTests
{
    const string Win = "UIRoot/UIDevilSealed";
    const string LM = Win + "/UILingMei";
    /// <summary>
    /// Slot ends in an underscore because a slot number and a child path are appended to it, as in
    /// Slot + "1/LabLv".
    /// </summary>
    const string Slot = LM + "/LM/Item_LM_";
    const string Pack = LM + "/UILMPackage";
    const string Up = LM + "/UIPsychicUpgrade";
    const string Skill = LM + "/UIPsychicSkill";
    const string FJ = LM + "/UIPsychicDecompose";
    const string Tips = "UIRoot/UIGoodsTips";

    // Bag: 101 Blaze Eye (seal 1, slot 1, quality 5), 102 Ember Heart (seal 1, slot 3), 103 Ember Eye
    // (seal 1, slot 1), 104 Frost Eye (seal 2, slot 1).
    const string Bag = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":101,\"nGoodsIndex\":8103,\"nAmount\":1,\"nPos\":0,\"nQuality\":5},{\"nID\":102,\"nGoodsIndex\":8104,\"nAmount\":1,\"nPos\":1,\"nQuality\":3},{\"nID\":103,\"nGoodsIndex\":8101,\"nAmount\":1,\"nPos\":2,\"nQuality\":3},{\"nID\":104,\"nGoodsIndex\":8201,\"nAmount\":1,\"nPos\":3,\"nQuality\":3}]}";
    /// <summary>
    /// Seal 1 is in use at level 3, which the title shows as "Devil Seal Lv.3". Seal 2 is at level
    /// 1.
    /// </summary>
    const string Seals = "MSGS2C_SEAL_INFO {\"nUseSealID\":1,\"data\":[{\"nSealID\":1,\"level\":3},{\"nSealID\":2,\"level\":1}]}";
    // Seal 1: slot 1 an Ember Eye at level 2, slot 2 an Ember Fang at level 1.
    const string Slots = "MSGS2C_SEAL_PSYCHIC_INFO {\"data\":[{\"nSealID\":1,\"nPos\":1,\"nPsychicIndex\":8101,\"nLevel\":2},{\"nSealID\":1,\"nPos\":2,\"nPsychicIndex\":8102,\"nLevel\":1}]}";
    /// <summary>
    /// Type 28 holds 25 and is the currency that seal 1's items are costed in, so the upgrade
    /// screen shows 25 against a cost of 20. Type 29 holds 5.
    /// </summary>
    const string Money = "MSGS2C_SEAL_PSYCHIC_MONEY {\"data\":[{\"nType\":28,\"nValue\":25},{\"nType\":29,\"nValue\":5}]}";

    /// <summary>The player's seals, psychic items and shards; the window opened as `call UIManager Open UIDevilSealed` does.</summary>
    static Game Open(string slots = Slots, string money = Money)
    {
        // Tests pass their own slots or money to set item levels or the number of shards.
        Game game = Scenario.Start(Bag, Seals, slots, money);
        // The wait needs a nonzero currency 28 and at least one equipped entry, so any slots and
        // money a test passes must meet both.
        game.Until(() => Ui.Main.GetCurrency(28) != 0 && Player.m_dictEquipPsychic.Count > 0);
        Ui.UIManager.Open(UI_ID_NAME.UIDevilSealed);
        // Two frames let the opened window draw its slots and package before anything is read.
        Ui.Frames(2);
        return game;
    }

    static MainPlayer Player
    {
        get { return UnitySingleton<PlayerManager>.Instance.MainPlayer; }
    }

    static string[] Icons(string list)
    {
        // Reads cells 1 to 8 of Row0 only. It keeps sprites that are enabled and named, so empty
        // cells drop out and the order stays the row's order.
        return Enumerable.Range(1, 8).Select(i => Ui.Get<UISprite>(list + "/Row0/Item_" + i + "/Item_goods/SprIcon")).Where(s => s.enabled && !string.IsNullOrEmpty(s.spriteName)).Select(s => s.spriteName).ToArray();
    }

    /// <summary>The server's line, once the client has taken it (cond), and the frames by which the screens redraw.</summary>
    static void Answer(Game game, string line, System.Func<bool> cond)
    {
        // The line is sent first, then the wait holds until cond sees its effect on the player,
        // then three frames run so the screens that listen redraw.
        game.Server.SendLine(line);
        game.Until(cond);
        Ui.Frames(3);
    }

    [Fact]
    public void TheScreenShowsEachSealsItemsTheirSummedPropertiesAndRedTips()
    {
        using (Game game = Open())
        {
            Assert.Equal("Devil Seal Lv.3", Ui.Text(Win + "/LabSeal"));
            Assert.Equal("Icon_psy_eye", Ui.Sprite(Slot + "1/Item_Goods/SprIcon"));
            Assert.Equal("Lv.2", Ui.Text(Slot + "1/LabLv"));
            Assert.Equal("Icon_psy_fang", Ui.Sprite(Slot + "2/Item_Goods/SprIcon"));
            Assert.Equal("Lv.1", Ui.Text(Slot + "2/LabLv"));
            Assert.True(Ui.Active(Slot + "3/Pos"));
            Assert.False(Ui.Active(Slot + "3/LabLv"));
            // The glow of the item's quality: 3 blue, 4 purple.
            Assert.True(Ui.Active(Slot + "1/Fire_lan"));
            Assert.True(Ui.Active(Slot + "2/Fire_zi"));
            Assert.False(Ui.Active(Slot + "2/Fire_lan"));
            // Slot 1 at level 2 + slot 2 at level 1 of seal 1.
            Assert.Equal("Attack +64\nDefence +32\nHealth +640", Ui.Text(Win + "/LabAddition"));
            // 25 shards: slot 2's next level costs 20, slot 1's 30.
            Assert.True(Ui.Active(Slot + "2/RedTip"));
            Assert.False(Ui.Active(Slot + "1/RedTip"));
            // The static flag is true here because slot 2 shows a red tip.
            Assert.True(UIPsychicSystem.HaveRedTip);

            // Seal 2 has no equipped slots, so its slot 1 shows the empty marker, no red tip
            // appears and the summed properties are empty.
            Ui.Click(Win + "/Seal_2");
            Assert.Equal("Frost Seal Lv.1", Ui.Text(Win + "/LabSeal"));
            Assert.True(Ui.Active(Slot + "1/Pos"));
            Assert.False(Ui.Active(Slot + "2/RedTip"));
            Assert.Equal("", Ui.Text(Win + "/LabAddition"));
        }
    }

    [Fact]
    public void ThePackageShowsAllItemsOrOneSealsAndEquippingAndUnequippingGoOutAndTheAnswersRedraw()
    {
        using (Game game = Open())
        {
            // Beside the slots: all psychic items, those better than what is worn first (with the arrow).
            Assert.Equal(new[] { "Icon_psy_eye2", "Icon_psy_frost", "Icon_psy_heart", "Icon_psy_eye" }, Icons(Pack + "/Panel"));
            Assert.Equal("All seals", Ui.Text(Pack + "/ItemChoseStage/LabStage"));
            // SprBR marks an item better than the one worn. It is on the quality 5 Blaze Eye and
            // off on the Ember Eye, which is the same as the one in slot 1.
            Assert.True(Ui.Get<UISprite>(Pack + "/Panel/Row0/Item_1/Item_goods/SprBR").enabled);
            Assert.False(Ui.Get<UISprite>(Pack + "/Panel/Row0/Item_4/Item_goods/SprBR").enabled);

            // An empty slot shows its seal's items.
            Ui.Click(Slot + "3/Pos");
            Assert.Equal("Devil Seal", Ui.Text(Pack + "/ItemChoseStage/LabStage"));
            // An empty slot of seal 1 filters the package to seal 1's items, so the seal 2 Frost
            // Eye drops out.
            Assert.Equal(new[] { "Icon_psy_eye2", "Icon_psy_heart", "Icon_psy_eye" }, Icons(Pack + "/Panel"));
            // The filter: a row for all seals, then one a seal by its name.
            Ui.Click(Pack + "/ItemChoseStage");
            Ui.Frames(1);
            Assert.Equal("All seals", Ui.Text(Pack + "/ObjStage/Panel/0/_Lab"));
            Assert.Equal("Frost Seal", Ui.Text(Pack + "/ObjStage/Panel/2/_Lab"));
            // Row 2 of the filter is seal 2, which leaves only the Frost Eye.
            Ui.Click(Pack + "/ObjStage/Panel/2");
            Assert.False(Ui.Active(Pack + "/ObjStage"));
            Assert.Equal(new[] { "Icon_psy_frost" }, Icons(Pack + "/Panel"));
            // Reopening the package goes back to all seals, so all four items show again.
            Ui.Click(LM + "/BtnLMPackage");
            Assert.Equal(4, Icons(Pack + "/Panel").Length);

            // Equipping the Blaze Eye from its tip; the package closes.
            int before = game.Received().Count;
            // Calling OnClick on the item opens its tip. The name is coloured ff9600 for quality
            // 5.
            Ui.Call(Pack + "/Panel/Row0/Item_1/Item_goods", "OnClick");
            Assert.Equal("[ff9600]Blaze Eye[-]", Ui.Text(Tips + "/objNormal/Lab_Name"));
            Ui.Call(Tips, "SendPsychicEquip");
            // Equipping sends the bag id 101, not the goods index 8103.
            Assert.Equal(101u, game.SentAfter<MSGC2S_SEAL_PSYCHIC_EQUIP>(before).nID);
            Ui.Frames(2);
            Assert.False(Ui.Active(Pack));
            // A partial goods list with amount 0 takes item 101 out of the bag. The wait holds
            // until GetGoods no longer finds it.
            Answer(game, "MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":101,\"nGoodsIndex\":8103,\"nAmount\":0}]}", () => Player.GetGoods(101) == null);
            // The equip answer puts 8103 into slot 1 (index 1 of the seal's list). The slot keeps
            // its level 2 and takes the orange Fire_cheng glow of quality 5.
            Answer(game, "MSGS2C_SEAL_PSYCHIC_EQUIP {\"nPsychicIndex\":8103,\"nResult\":1}", () => Player.GetEquipPsychicBySealID(1)[1].nPsychicGoodsID == 8103);
            Assert.Equal("Icon_psy_eye2", Ui.Sprite(Slot + "1/Item_Goods/SprIcon"));
            Assert.True(Ui.Active(Slot + "1/Fire_cheng"));
            Assert.Equal("Lv.2", Ui.Text(Slot + "1/LabLv"));

            // Unequipping slot 2 from its tip.
            Ui.Click(Slot + "2/Item_Goods");
            Ui.Call(Tips, "SendPsychicUnEquip");
            // before is still the count taken before equipping, so SentAfter searches from there
            // and finds the one unequip message.
            MSGC2S_SEAL_PSYCHIC_UNEQUIP un = game.SentAfter<MSGC2S_SEAL_PSYCHIC_UNEQUIP>(before);
            Assert.Equal(1u, un.nSealID);
            Assert.Equal(2, un.nPos);
            // The unequip answer clears slot 2's goods id to 0, so the slot shows its empty marker
            // with no level.
            Answer(game, "MSGS2C_SEAL_PSYCHIC_UNEQUIP {\"nPsychicIndex\":8102,\"nResult\":1}", () => Player.GetEquipPsychicBySealID(1)[2].nPsychicGoodsID == 0);
            Assert.True(Ui.Active(Slot + "2/Pos"));
            Assert.False(Ui.Active(Slot + "2/LabLv"));
        }
    }

    [Fact]
    public void AnAnswerThatFailedChangesNoSlot()
    {
        using (Game game = Open())
        {
            // The seal activate line is sent after both failed answers and is waited on. By the
            // time seal 2 reads level 4, the failed answers have been handled, and both slots
            // still show their items.
            game.Server.SendLine("MSGS2C_SEAL_PSYCHIC_UNEQUIP {\"nPsychicIndex\":8102,\"nResult\":0}");
            game.Server.SendLine("MSGS2C_SEAL_PSYCHIC_EQUIP {\"nPsychicIndex\":8103,\"nResult\":0}");
            Answer(game, "MSGS2C_SEAL_ACTIVATE {\"nSealID\":2,\"nLevel\":4}", () => UIDevilSealed.SealLevelDic[2] == 4);
            Assert.Equal("Icon_psy_fang", Ui.Sprite(Slot + "2/Item_Goods/SprIcon"));
            Assert.Equal("Icon_psy_eye", Ui.Sprite(Slot + "1/Item_Goods/SprIcon"));
        }
    }

    [Fact]
    public void TheUpgradeShowsLevelStatsAndCostInTheSealsCurrencyAndSendsItsRequest()
    {
        using (Game game = Open())
        {
            Ui.Click(Slot + "2/Item_Goods");
            Ui.Call(Tips, "OpenPsychicUpgrade");
            // The name holds the seal's name in brackets and is coloured d200ff for the quality 4
            // Ember Fang.
            Assert.Equal("[d200ff]【Devil Seal】Ember Fang[-]", Ui.Text(Up + "/Lab_name"));
            Assert.Equal("Lv.1", Ui.Text(Up + "/Lab_Lv"));
            Assert.Equal("25/20", Ui.Text(Up + "/LabUpCost"));
            Assert.Equal("Icon_embershard", Ui.Sprite(Up + "/sprCurrencyIcon"));
            Assert.Equal("Attack", Ui.Text(Up + "/AttributeList/AttributeAtk/_LabAttributeName"));
            // Slot 2's level 1 attack is 28, which is 28 of the 64 summed on the main screen, and
            // its next level gives 42.
            Assert.Equal("28", Ui.Text(Up + "/AttributeList/AttributeAtk/LabValue"));
            Assert.Equal("42", Ui.Text(Up + "/AttributeList/AttributeAtk/LabNextValue"));
            Assert.Equal("14", Ui.Text(Up + "/AttributeList/AttributeArmor/LabValue"));
            Assert.Equal("420", Ui.Text(Up + "/AttributeList/AttributeHP/LabNextValue"));

            int before = game.Received().Count;
            Ui.Call(Up, "Upgrade");
            MSGC2S_SEAL_PSYCHIC_UPGRADE msg = game.SentAfter<MSGC2S_SEAL_PSYCHIC_UPGRADE>(before);
            // The request names the seal and the slot, not the item.
            Assert.Equal(1u, msg.nSealID);
            Assert.Equal(2, msg.nPos);

            // The answer (sub-id 6) and the shards left: the panel and the slot redraw.
            game.Server.SendLine("MSGS2C_SEAL_PSYCHIC_MONEY {\"data\":[{\"nType\":28,\"nValue\":5}]}");
            // The money line goes first, so shards are already 5 when the upgrade answer redraws.
            // Level 2 then costs 30, and 5 of 30 shows red.
            Answer(game, "MSGS2C_SEAL_PSYCHIC_UPGRADE {\"nSealID\":1,\"nPos\":2,\"nLevel\":2}", () => Player.GetEquipPsychicBySealID(1)[2].nLevel == 2);
            Assert.Equal("Lv.2", Ui.Text(Up + "/Lab_Lv"));
            Assert.Equal("[ff0000]5[-]/30", Ui.Text(Up + "/LabUpCost"));
            Assert.Equal("Lv.2", Ui.Text(Slot + "2/LabLv"));
            Assert.True(Ui.Get<ParticleSystem>(Up + "/qianghua_effect").isPlaying);
            // With 5 shards, neither slot's next cost (30 each) is met, so slot 2's red tip goes.
            Assert.False(Ui.Active(Slot + "2/RedTip"));
        }
    }

    [Fact]
    public void TooFewShardsOrTheHighestLevelIsToldAndNothingIsSent()
    {
        // Slot 1 at level 2 needs 30 shards (25 owned); slot 2 at level 3 is at its highest.
        string slots = "MSGS2C_SEAL_PSYCHIC_INFO {\"data\":[{\"nSealID\":1,\"nPos\":1,\"nPsychicIndex\":8101,\"nLevel\":2},{\"nSealID\":1,\"nPos\":2,\"nPsychicIndex\":8102,\"nLevel\":3}]}";
        using (Game game = Open(slots))
        {
            int before = game.Received().Count;
            Ui.Click(Slot + "1/Item_Goods");
            Ui.Call(Tips, "OpenPsychicUpgrade");
            // 25 is below slot 1's cost of 30, so the owned count is red and Upgrade only sets a
            // tip.
            Assert.Equal("[ff0000]25[-]/30", Ui.Text(Up + "/LabUpCost"));
            Ui.Call(Up, "Upgrade");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);

            Ui.Click(Slot + "2/Item_Goods");
            Ui.Call(Tips, "OpenPsychicUpgrade");
            Assert.Equal("Lv.3", Ui.Text(Up + "/Lab_Lv"));
            // At its highest level the value carries "(MAX)", and Upgrade gives a tip instead of a
            // request.
            Assert.Equal("56(MAX)", Ui.Text(Up + "/AttributeList/AttributeAtk/LabValue"));
            Ui.Call(Up, "Upgrade");
            Assert.Equal("Already at the highest level", Ui.UIManager.CurrentTip);
            // Neither refused attempt sent an upgrade request.
            Assert.Equal(0, game.CountAfter<MSGC2S_SEAL_PSYCHIC_UPGRADE>(before));
        }
    }

    [Fact]
    public void ExactlyTheCostIsShort()
    {
        // 20 of type 28 is exactly slot 2's level 1 cost of 20.
        using (Game game = Open(Slots, "MSGS2C_SEAL_PSYCHIC_MONEY {\"data\":[{\"nType\":28,\"nValue\":20}]}"))
        {
            Ui.Click(Slot + "2/Item_Goods");
            Ui.Call(Tips, "OpenPsychicUpgrade");
            Assert.Equal("[ff0000]20[-]/20", Ui.Text(Up + "/LabUpCost"));
            // The red tip, though, counts what is owned as enough.
            Assert.True(Ui.Active(Slot + "2/RedTip"));
        }
    }

    [Fact]
    public void TheSkillsShowTheirUnlockLevelAgainstTheSumOfTheSlotsLevels()
    {
        using (Game game = Open())
        {
            Ui.Click(LM + "/BtnLMSkill");
            string row = Skill + "/Right/Row0/Item_SKill_";
            // The slots' levels sum to 3 (2 + 1). Skill 1 needs 3, so it shows green, unlocked and
            // checked. Skill 2 needs 6, so it shows red and locked.
            Assert.Equal("[00ff00]3[-]/3", Ui.Text(row + "1/LabLevel"));
            Assert.False(Ui.Active(row + "1/sprLock"));
            Assert.True(Ui.Active(row + "1/Check"));
            Assert.Equal("[ff0000]3[-]/6", Ui.Text(row + "2/LabLevel"));
            Assert.True(Ui.Active(row + "2/sprLock"));
            // The second row holds a single skill, and no third row shows.
            Assert.Equal("psy_skill4", Ui.Sprite(Skill + "/Right/Row1/Item_SKill_1/sprIcon"));
            Assert.False(Ui.Active(Skill + "/Right/Row1/Item_SKill_2"));
            Assert.False(Ui.Active(Skill + "/Right/Row2"));
            Assert.Equal("Psychic Blast", Ui.Text(Skill + "/Left/Skill_Name"));
            Assert.Equal("Psychic level: [00ff00]3[-]/3", Ui.Text(Skill + "/Left/_Lab_bottom"));
            Assert.Equal("Deals 10 damage", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Cureff/LabPro"));

            // Selecting skill 502 by id fills the left side with it and moves the check mark to
            // the second item.
            Ui.Call(Skill, "OnClickSkillItem", 502);
            Assert.Equal("Soul Ward", Ui.Text(Skill + "/Left/Skill_Name"));
            Assert.Equal("Psychic level: [ff0000]3[-]/6", Ui.Text(Skill + "/Left/_Lab_bottom"));
            Assert.Equal("Blocks 5 damage for 3 s", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Cureff/LabPro"));
            Assert.True(Ui.Active(row + "2/Check"));
        }
    }

    [Fact]
    public void ALevelAboveTheItemsHighestCountsAsItsHighest()
    {
        // The Ember Eye's highest level is 3.
        string slots = "MSGS2C_SEAL_PSYCHIC_INFO {\"data\":[{\"nSealID\":1,\"nPos\":1,\"nPsychicIndex\":8101,\"nLevel\":9}]}";
        using (Game game = Open(slots))
        {
            // The Ember Eye's level 9 is clamped to 3, both on the slot label and in the skill
            // sum.
            Assert.Equal("Lv.3", Ui.Text(Slot + "1/LabLv"));
            Ui.Click(LM + "/BtnLMSkill");
            Assert.Equal("[00ff00]3[-]/3", Ui.Text(Skill + "/Right/Row0/Item_SKill_1/LabLevel"));
        }
    }

    [Fact]
    public void NewGoodsShowInTheBagAndAFullBagIsDecomposedWhenSoSet()
    {
        using (Game game = Open())
        {
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":105,\"nGoodsIndex\":8104,\"nAmount\":1,\"nPos\":4,\"nQuality\":3}]}");
            // Item 105 is added by a partial list, and the package shows it as a fifth icon.
            game.Until(() => Icons(Pack + "/Panel").Length == 5);
            Ui.Call(LM, "OpenLingMeiFJ");
            Ui.Call(FJ, "SelectAutoDecomposeWhenFull");
            int before = game.Received().Count;
            // The sixth item fills the bag (Max 6): what the chosen quality takes is decomposed.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":106,\"nGoodsIndex\":8201,\"nAmount\":1,\"nPos\":5,\"nQuality\":3}]}");
            // With the default choice of quality 3 and below, the quality 5 Blaze Eye is kept.
            // What is decomposed is counted per goods id: 8104 covers items 102 and 105, and 8201
            // covers items 104 and 106. The entries are sorted because their order is not
            // compared.
            Assert.Equal(new[] { "8101:1", "8104:2", "8201:2" }, game.SentAfter<MSGC2S_SEAL_PSYCHIC_DECOMPOSE>(before).data.Select(d => d.nGoodsID + ":" + d.nCount).OrderBy(s => s).ToArray());
        }
    }

    [Fact]
    public void ChoosingItemsFillsTheSelectionAndThePreviewAndDecomposingSendsIt()
    {
        using (Game game = Open())
        {
            Ui.Call(LM, "OpenLingMeiFJ");
            // Opening decompose closes the package.
            Assert.False(Ui.Active(Pack));
            // The default choice: quality 3 and below (Frost Eye, Ember Heart, Ember Eye).
            Assert.Equal("Blue and below", Ui.Text(FJ + "/ItemChoseStage/LabStage"));
            Assert.False(Ui.Active(FJ + "/Panel/Row0/Item_1/Choice"));
            Assert.True(Ui.Active(FJ + "/Panel/Row0/Item_2/Choice"));
            Ui.Call(FJ, "OpenDecomposePreview");
            // 25 shards are owned, and the three default items add 10. The frost shards of Item1
            // gain 6.
            Assert.Equal("25", Ui.Text(FJ + "/DecomposePreview/Panel/Item0/Lab_Cur"));
            Assert.Equal("+10", Ui.Text(FJ + "/DecomposePreview/Panel/Item0/Lab_Add"));
            Assert.Equal("Icon_frostshard", Ui.Sprite(FJ + "/DecomposePreview/Panel/Item1/SprIcon"));
            Assert.Equal("+6", Ui.Text(FJ + "/DecomposePreview/Panel/Item1/Lab_Add"));

            // No quality: nothing chosen; then the Blaze Eye by hand, and the Frost Eye chosen and let go.
            Ui.Click(FJ + "/ItemChoseStage");
            // Btn_S0 chooses no quality, which clears every choice.
            Ui.Click(FJ + "/ObjStage/Btn_S0");
            Assert.False(Ui.Active(FJ + "/ObjStage"));
            Assert.Equal("No quality chosen", Ui.Text(FJ + "/ItemChoseStage/LabStage"));
            Ui.Call(FJ + "/Panel/Row0/Item_1/Item_goods", "OnClick");
            Ui.Call(FJ + "/Panel/Row0/Item_2/Item_goods", "OnClick");
            Ui.Call(FJ + "/Panel/Row0/Item_2/Item_goods", "OnClick");
            Assert.True(Ui.Active(FJ + "/Panel/Row0/Item_1/Choice"));
            Assert.False(Ui.Active(FJ + "/Panel/Row0/Item_2/Choice"));
            Ui.Call(FJ, "OpenDecomposePreview");
            // The Blaze Eye alone adds 12 shards, and Item1 shows nothing to add.
            Assert.Equal("+12", Ui.Text(FJ + "/DecomposePreview/Panel/Item0/Lab_Add"));
            Assert.Equal("", Ui.Text(FJ + "/DecomposePreview/Panel/Item1/Lab_Add"));

            int before = game.Received().Count;
            Ui.Call(FJ, "OnClickDecompse");
            MSGC2S_SEAL_PSYCHIC_DECOMPOSE msg = game.SentAfter<MSGC2S_SEAL_PSYCHIC_DECOMPOSE>(before);
            // The Frost Eye let go keeps its entry, with no item in it.
            Assert.Equal(2, msg.num);
            Assert.Equal(8103u, msg.data[0].nGoodsID);
            Assert.Equal(1, msg.data[0].nCount);
            Assert.Equal(8201u, msg.data[1].nGoodsID);
            Assert.Equal(0, msg.data[1].nCount);

            // The wait holds until the decompose flag reads false after the success answer.
            Answer(game, "MSGS2C_SEAL_PSYCHIC_DECOMPOSE {\"nResult\":1}", () => UIPsychicDecompose.bDecomposeSuccessful == false);
        }
    }

    [Fact]
    public void DecomposingNothingIsToldAndNothingIsSent()
    {
        using (Game game = Open())
        {
            Ui.Call(LM, "OpenLingMeiFJ");
            Ui.Click(FJ + "/ItemChoseStage");
            Ui.Click(FJ + "/ObjStage/Btn_S0");
            int before = game.Received().Count;
            Ui.Call(FJ, "OnClickDecompse");
            // With no quality and no item chosen, only a tip is shown and no request is sent.
            Assert.Equal("Choose the psychic items to decompose", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_SEAL_PSYCHIC_DECOMPOSE>(before));
        }
    }

    [Fact]
    public void ASealNotActiveIsSaidAndItsSlotsTakeNoClicks()
    {
        using (Game game = Open())
        {
            // A seal list without seal 2 takes it out of SealLevelDic. Its title then says it is
            // not active, its slot opens the package on all seals, and the skill screen does not
            // open.
            Answer(game, "MSGS2C_SEAL_INFO {\"nUseSealID\":1,\"data\":[{\"nSealID\":1,\"level\":3}]}", () => !UIDevilSealed.SealLevelDic.ContainsKey(2));
            Ui.Click(Win + "/Seal_2");
            Assert.Equal("Frost Seal (not active)", Ui.Text(Win + "/LabSeal"));
            Ui.Click(Slot + "1/Pos");
            Assert.Equal("All seals", Ui.Text(Pack + "/ItemChoseStage/LabStage"));
            Ui.Click(LM + "/BtnLMSkill");
            Assert.False(Ui.Active(Skill));
        }
    }
}
