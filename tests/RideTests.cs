/*
 * Drives the mount screens end to end. Each test starts a scripted game from server lines and
 * opens the mount window. It then reads labels, sprites and active flags by scene path, and calls
 * or clicks the panel handlers. Goods and Ride build the two server lines the windows draw from;
 * each test changes their parameters to reach a short, locked, top-level or engraved case. A test
 * that checks a request first takes the count of received messages as a mark, so SentAfter and
 * CountAfter see only what the later actions sent. Sending a new server line and waiting with
 * Until moves the windows to their next state.
 */
using Xunit;

/// <summary>The mount window, its skills, fashion, illusion and soul panels, and the mount equipment window.</summary>
public class RideTests
{
    /// <summary>
    /// Scene paths of the mount window, the skill window and the equipment window; the tests join
    /// child paths onto them with a slash.
    /// </summary>
    const string W = "UIRoot/UIRideSystem";
    const string Skill = "UIRoot/UIRideSkill";
    const string Equip = "UIRoot/UIRideEquipSystem";

    /// <summary>Materials: soul stones (mount level), unicorn horns (illusion), spirit jades (souls), skill books, forge stones, engraving ink; then the mount equipment: a Bridle Blade (slot 1, quality 4) and a War Saddle (slot 2) worn, a Golden Saddle and a Silk Rein (slot 3) in the bag.</summary>
    static string Goods(int stones = 3, int horns = 1, int jades = 2, int books = 2, int forge = 2, int ink = 1, int bladeMk = 0)
    {
        // Only the counts and the blade's engraving state are spliced in, while item indices and
        // IDs stay fixed, so the bag always holds the same six materials and four equipment
        // pieces. bAll is 1 here, while the single-piece update in the equip test sends 0. With
        // the defaults there are 3 soul stones, which the mount window shows as 3/1 against its
        // cost.
        return "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":3002,\"nAmount\":" + stones + "},{\"nID\":22,\"nGoodsIndex\":3003,\"nAmount\":" + horns + "},"
            + "{\"nID\":23,\"nGoodsIndex\":3004,\"nAmount\":" + jades + "},{\"nID\":24,\"nGoodsIndex\":3006,\"nAmount\":" + books + "},{\"nID\":25,\"nGoodsIndex\":3007,\"nAmount\":" + forge + "},"
            + "{\"nID\":26,\"nGoodsIndex\":3008,\"nAmount\":" + ink + "},{\"nID\":31,\"nGoodsIndex\":6001,\"nAmount\":1,\"nPos\":1,\"bEquip\":1,\"nQuality\":4,\"nMkState\":" + bladeMk + "},"
            + "{\"nID\":32,\"nGoodsIndex\":6002,\"nAmount\":1,\"nPos\":2,\"bEquip\":1,\"nQuality\":3},{\"nID\":33,\"nGoodsIndex\":6005,\"nAmount\":1,\"nPos\":5,\"nQuality\":5},{\"nID\":34,\"nGoodsIndex\":6003,\"nAmount\":1,\"nPos\":6,\"nQuality\":4}]}";
    }

    /// <summary>
    /// Spliced in raw, the illusions argument must be JSON object text or empty. The default empty
    /// string gives an empty array, so no illusion is unlocked. pos1Lv is the forge level of
    /// equipment slot 1, and skill401 the level of the one skill listed.
    /// </summary>
    static string Ride(int level = 1, int exp = 30, int use = 1, string illusions = "", int soul1 = 2, int pos1Lv = 0, int skill401 = 1)
    {
        return "MSGS2C_RIDES_INFO {\"nLevel\":" + level + ",\"nExp\":" + exp + ",\"nUseModelID\":" + use + ",\"skills\":[{\"nSkillID\":401,\"nLevel\":" + skill401 + "}],"
            + "\"illusions\":[" + illusions + "],\"souls\":[{\"nSoulID\":1,\"nNum\":" + soul1 + "}],\"equipPos\":[{\"nPos\":1,\"nLevel\":" + pos1Lv + "}]}";
    }

    static Game Open(params string[] lines)
    {
        // Every caller passes a Ride line, and the wait below holds until the main UI has a mount
        // level above zero. Only then is the ride button clicked, so the window opens on the mount
        // data.
        Game game = Scenario.Start(lines);
        game.Until(() => Ui.Main.myRideLevel > 0);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Ride");
        return game;
    }

    [Fact]
    public void TheMountWindowShowsTheMountAndSendsLevelUpAndAutomaticLevelUp()
    {
        using (Game game = Open(Goods(), Ride()))
        {
            Assert.Equal("Pony", Ui.Text(W + "/Label_Name"));
            Assert.Equal("LV.1", Ui.Text(W + "/Label_LV"));
            Assert.Equal("Rank 1", Ui.Text(W + "/Label_Stage"));
            Assert.Equal("30/100", Ui.Text(W + "/LabUpExp"));
            // The bar is experience over the level's need: 30 of 100 gives 0.3, compared to three
            // decimals.
            Assert.Equal(0.3f, Ui.Get<UIProgressBar>(W + "/sliExp").value, 3);
            // Held over needed: 3 soul stones from Goods against a cost of 1.
            Assert.Equal("3/1", Ui.Text(W + "/RideUp/Label_CostNum"));
            Assert.Equal("Icon_soulstone", Ui.Sprite(W + "/RideUp/ItemCost/SprIcon"));
            Assert.Equal("Attack", Ui.Text(W + "/RideUp/Pro/Item_RideUp1/Label_Name"));
            Assert.Equal("10", Ui.Text(W + "/RideUp/Pro/Item_RideUp1/Label_Cur"));
            Assert.Equal("+10", Ui.Text(W + "/RideUp/Pro/Item_RideUp1/Label_Add"));
            Assert.Equal("+30", Ui.Text(W + "/RideUp/Pro/Item_RideUp2/Label_Add"));
            Assert.Equal("1.5%", Ui.Text(W + "/RideUp/Pro/Item_RideUp3/Label_Cur"));
            Assert.Equal("+0.75%", Ui.Text(W + "/RideUp/Pro/Item_RideUp3/Label_Add"));
            Assert.False(Ui.Active(W + "/RideUp/Pro/Item_RideUp4"));
            // One child under the model anchor means the mount model was placed exactly once.
            Assert.Equal(1, Ui.Find(W + "/ModelPos/MPos").transform.childCount);

            // The mark makes the two sends below be looked up after it, not among start-up
            // messages.
            int before = game.Received().Count;
            Ui.Call(W, "TryToUp");
            game.SentAfter<MSGC2S_RIDES_LEVELUP>(before);
            Ui.Call(W, "TryAutoUp");
            // With enough material, automatic level-up goes with ucType 1; the gem-bought case in
            // the top-level test sends 0.
            Assert.Equal(1, game.SentAfter<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(before).ucType);

            game.Server.SendLine(Ride(level: 3, exp: 120));
            // The window draws ranks and levels within a rank, not the raw level: the server's
            // level 3 shows as Rank 2, LV.1, with that rank's name and its need of 500 against the
            // 120 sent.
            game.Until(() => Ui.Text(W + "/Label_LV") == "LV.1" && Ui.Text(W + "/Label_Stage") == "Rank 2");
            Assert.Equal("Steed", Ui.Text(W + "/Label_Name"));
            Assert.Equal("120/500", Ui.Text(W + "/LabUpExp"));
        }
    }

    [Fact]
    public void AGoodsTipsWayOpensTheMountsSoulPanelOrThePetsSoulPage()
    {
        using (Game game = Open(Goods(), Ride()))
        {
            const string Way = "UIRoot/UIGoodsTips/objNormal/Ways/Item_Way_0";
            // Clicking the cost icon opens the soul stone's goods tips, whose first way leads to
            // the mounts.
            Ui.Click(W + "/RideUp/ItemCost");
            Assert.Equal("Mounts", Ui.Text(Way + "/Lab_Name"));
            Ui.Click(Way);
            Assert.False(Ui.Active("UIRoot/UIGoodsTips"));
            Assert.True(Ui.Active(W + "/UIRideJP"));
            Assert.False(Ui.Active(W + "/ModelPos/MPos"));
            Assert.Equal(0, UIRideSystem.sub_type_id);
            // The spirit jade's way: the pet's window on its soul page.
            Ui.Click(W + "/UIRideJP/Grid/Item_RideJP_1/ItemMyGoods");
            Assert.Equal("Feed the pet's souls", Ui.Text(Way + "/Lab_Desc"));
            Ui.Click(Way);
            Assert.True(Ui.Active("UIRoot/UIGenie/UIGenieUp/UIGenieJP"));
            Assert.Equal(0, UIGenie.SpecialID2);
            // With the mount's soul panel open under it, the pet's page still redraws on the pet's answer.
            game.Server.SendLine("MSGS2C_PET_INFO {\"nLevel\":1,\"evos\":[],\"souls\":[{\"nSoulID\":1,\"nNum\":2}]}");
            // 2 is nNum from the pet's line; 3 is that soul's cap on the pet page, not the mount's
            // 5.
            game.Until(() => Ui.Text("UIRoot/UIGenie/UIGenieUp/UIGenieJP/Grid/Item_RideJP_1/LabUseNum") == "2/3");
        }
    }

    [Fact]
    public void ATopLevelIsToldAndShortMaterialIsBoughtWithGemsOnceConfirmed()
    {
        // One soul stone at level 4, the top level: the experience label reads MAX and level-up
        // only raises a tip.
        using (Game game = Open(Goods(stones: 1), Ride(level: 4)))
        {
            Assert.Equal("MAX", Ui.Text(W + "/LabUpExp"));
            Ui.Call(W, "TryToUp");
            Assert.Equal("The mount is at its top level", Ui.UIManager.CurrentTip);

            game.Server.SendLine(Ride(level: 2));
            // At level 2 the cost becomes 2 stones, so the single stone shows 1/2.
            game.Until(() => Ui.Text(W + "/RideUp/Label_CostNum") == "1/2");
            int before = game.Received().Count;
            Ui.Call(W, "TryToUp");
            Assert.Equal("[ff9600]Soul Stone[-] is not enough", Ui.UIManager.CurrentTip);
            // Automatic level-up with short material asks for gems first; nothing is sent until
            // OK.
            Ui.Call(W, "TryAutoUp");
            Assert.Equal("Level up for 10 gems?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(before));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            // The confirmed request carries ucType 0. Plain level-up sent nothing, since it
            // stopped at the shortage tip.
            Assert.Equal(0, game.SentAfter<MSGC2S_RIDES_AUTOMATIC_LEVELUP>(before).ucType);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_LEVELUP>(before));
        }
    }

    [Fact]
    public void TheSkillWindowListsTheSkillsAndUpgradesThePickedOne()
    {
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Click(W + "/Btn_RideSkill");
            Assert.Equal("Charge", Ui.Text(Skill + "/Left/Skill_Name"));
            // Skill 401 is at level 1 of 2; 2/2 is the skill books held over the books this level
            // needs.
            Assert.Equal("1/2", Ui.Text(Skill + "/Left/lable_level"));
            Assert.Equal("2/2", Ui.Text(Skill + "/Frame/NeedGood/Lab_Count"));
            Assert.Equal("Speed +5%", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Cureff/LabPro"));
            Assert.Equal("Speed +8%", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Nexteff/LabPro"));
            Assert.Equal("3/9", Ui.Text(Skill + "/Left/lable_num"));
            Assert.Equal("Trample", Ui.Text(Skill + "/Right/Item_RideSkillList_1/Item_SKill_2/LabEName"));
            Assert.Equal("[ff0000]Rank 2:Steed\nNot reached[-]", Ui.Text(Skill + "/Right/Item_RideSkillList_2/Item_SKill_1/LabSName"));
            Assert.True(Ui.Active(Skill + "/Right/Item_RideSkillList_1/Item_SKill_1/Check"));

            int before = game.Received().Count;
            // The row is clicked before study so that the request carries its ID, 401.
            Ui.Click(Skill + "/Right/Item_RideSkillList_1/Item_SKill_1");
            Ui.Click(Skill + "/btn_study");
            Assert.Equal(401u, game.SentAfter<MSGC2S_RIDES_UPGRADE_SKILL>(before).nSkillID);
        }
    }

    [Fact]
    public void ALockedShortOrTopSkillIsToldAndNotSent()
    {
        // One skill book is short of the two that skill 401 needs at level 1, which lets the
        // material refusal below be reached.
        using (Game game = Open(Goods(books: 1), Ride()))
        {
            Ui.Click(W + "/Btn_RideSkill");
            int before = game.Received().Count;
            // Before any row is clicked, study stops at the unlock check.
            Ui.Click(Skill + "/btn_study");
            Assert.Equal("This skill is not unlocked yet", Ui.UIManager.CurrentTip);
            // The second list's skill is not learned and is refused at the same check.
            Ui.Click(Skill + "/Right/Item_RideSkillList_2/Item_SKill_1");
            Assert.Equal("Iron Hide", Ui.Text(Skill + "/Left/Skill_Name"));
            Assert.Equal("Not learned", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Cureff/LabPro"));
            Ui.Click(Skill + "/btn_study");
            Assert.Equal("This skill is not unlocked yet", Ui.UIManager.CurrentTip);
            // Back on skill 401, the unlock check passes and the material check fails.
            Ui.Click(Skill + "/Right/Item_RideSkillList_1/Item_SKill_1");
            Ui.Click(Skill + "/btn_study");
            Assert.Equal("Not enough materials", Ui.UIManager.CurrentTip);

            // At level 2 of 2 the next-effect row reads Top level. The top check refuses before
            // materials are counted, although the book is still short.
            game.Server.SendLine(Ride(skill401: 2));
            game.Until(() => Ui.Text(Skill + "/Left/lable_level") == "2/2");
            Assert.Equal("Top level", Ui.Text(Skill + "/Left/Scroll View/Panel/Tabel/Item_Nexteff/LabPro"));
            Ui.Click(Skill + "/btn_study");
            Assert.Equal("This skill is at its top level", Ui.UIManager.CurrentTip);
            // None of the four refusals sent an upgrade.
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_UPGRADE_SKILL>(before));
        }
    }

    [Fact]
    public void FashionShowsTheUnlockedLooksComparesThemAndChangesTheLook()
    {
        const string F = W + "/UIRideFashion";
        // At level 3, look 1 is in use, look 2 is unlocked and look 3 stays locked.
        using (Game game = Open(Goods(), Ride(level: 3)))
        {
            Ui.Call(W, "ShowRideIllsuion");
            Assert.Equal("In use", Ui.Text(F + "/Panel_Illusion/Item_RI_1/Lab_State"));
            Assert.Equal("Unlocked", Ui.Text(F + "/Panel_Illusion/Item_RI_2/Lab_State"));
            Assert.Equal("Locked", Ui.Text(F + "/Panel_Illusion/Item_RI_3/Lab_State"));
            Assert.Equal("Brown horse", Ui.Text(F + "/Label_Name"));

            Ui.Click(F + "/Panel_Illusion/Item_RI_3");
            // Two frames let the panel redraw for the picked look before its labels are read.
            Ui.Frames(2);
            Assert.Equal("Dragon steed", Ui.Text(F + "/Label_Name"));
            Assert.Equal("Comes at rank 3 level 4", Ui.Text(F + "/Label_GetTip"));
            Assert.Equal("30", Ui.Text(F + "/Pro/Item_RideIllusion1/Label_Cur"));
            Assert.Equal("+30", Ui.Text(F + "/Pro/Item_RideIllusion1/Label_Add"));
            Assert.Equal("+10", Ui.Text(F + "/Pro/Item_RideIllusion2/Label_Add"));
            // A locked look still shows its bonuses, its source and the check mark on its row, but
            // no change button.
            Assert.False(Ui.Active(F + "/Btn_ChangeModel"));
            Assert.True(Ui.Active(F + "/Panel_Illusion/Item_RI_3/check"));

            Ui.Click(F + "/Panel_Illusion/Item_RI_2");
            Ui.Frames(2);
            // Look 2 is unlocked, so the change button shows, and changing sends model ID 2.
            Assert.True(Ui.Active(F + "/Btn_ChangeModel"));
            int before = game.Received().Count;
            Ui.Call(F, "ChangeModelMsg");
            Assert.Equal(2, game.SentAfter<MSGC2S_RIDES_CHANGE_MODEL>(before).nModelID);

            game.Server.SendLine(Ride(level: 3, use: 2));
            // Once the server reports look 2 in use, asking for it again is refused with a tip.
            game.Until(() => Ui.Text(F + "/Panel_Illusion/Item_RI_2/Lab_State") == "In use");
            Ui.Call(F, "ChangeModelMsg");
            Assert.Equal("The mount already looks like this", Ui.UIManager.CurrentTip);
        }
    }

    [Fact]
    public void AnIllusionIsUnlockedLevelledAndShown()
    {
        const string I = W + "/UIRideIllusion";
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Call(W, "ShowIllsuion");
            // With no illusions in the ride line, illusion 1001 is at level 0 and locked.
            Assert.Equal("Unicorn", Ui.Text(I + "/Label_Name"));
            Assert.Equal("LV.0", Ui.Text(I + "/Label_LV"));
            Assert.Equal("1/1", Ui.Text(I + "/Label_CostNum"));
            Assert.Equal("Icon_horn", Ui.Sprite(I + "/ItemCost/SprIcon"));
            Assert.Equal("15", Ui.Text(I + "/Pro/Item_RideIllusion1/Label_Cur"));
            Assert.Equal("Locked", Ui.Text(I + "/Panel_Illusion/Item_RI_1/Lab_State"));
            Assert.True(Ui.Active(I + "/Panel_Illusion/Item_RI_1/sprRed"));
            int before = game.Received().Count;
            // At level 0 TryToUp sends an unlock, not a level-up.
            Ui.Call(I, "TryToUp");
            Assert.Equal(1001u, game.SentAfter<MSGC2S_RIDES_ILLUSION_UNLOCK>(before).nIllusionID);

            // The goods line goes first so the horn count is current when the ride line redraws
            // the panel.
            game.Server.SendLine(Goods(horns: 2));
            game.Server.SendLine(Ride(illusions: "{\"nIllusionID\":1001,\"nLevel\":1,\"nExp\":20}"));
            game.Until(() => Ui.Text(I + "/Label_LV") == "LV.1");
            Assert.Equal("Unlocked", Ui.Text(I + "/Panel_Illusion/Item_RI_1/Lab_State"));
            // Unlocked at level 1 with 20 of 50 experience; the cost now reads 2 horns held over 2
            // needed.
            Assert.Equal("20/50", Ui.Text(I + "/LabUpExp"));
            Assert.Equal("2/2", Ui.Text(I + "/Label_CostNum"));
            Assert.Equal("5", Ui.Text(I + "/Pro/Item_RideIllusion1/Label_Cur"));
            Assert.Equal("+7", Ui.Text(I + "/Pro/Item_RideIllusion1/Label_Add"));
            // Once unlocked, the same button sends a level-up, and TryToUse sends a model change
            // with 1001 as the model ID.
            Ui.Call(I, "TryToUp");
            Assert.Equal(1001u, game.SentAfter<MSGC2S_RIDES_ILLUSION_LEVELUP>(before).nIllusionID);
            Ui.Call(I, "TryToUse");
            Assert.Equal(1001, game.SentAfter<MSGC2S_RIDES_CHANGE_MODEL>(before).nModelID);
        }
    }

    [Fact]
    public void BelowItsLevelTheIllusionIsLockedAndSaysWhenItOpens()
    {
        // The main player's level is rewritten from 32 to 25, under the level 30 named in the tip,
        // so the illusion button shows a lock and opening the panel only raises that tip.
        using (Game game = Open(Scenario.MainPlayer.Replace("\"byLevel\":32", "\"byLevel\":25"), Goods(), Ride()))
        {
            Assert.True(Ui.Active(W + "/Btn_RidePF/sprLock"));
            Ui.Call(W, "ShowIllsuion");
            Assert.Equal("Opens at level 30: Mount illusion", Ui.UIManager.CurrentTip);
            Assert.False(Ui.Active(W + "/UIRideIllusion"));
        }
    }

    [Fact]
    public void AnIllusionShortOfMaterialOrItsEarlierIllusionIsTold()
    {
        const string I = W + "/UIRideIllusion";
        // No horns, and no illusions in the ride line, so 1001 is still locked.
        using (Game game = Open(Goods(horns: 0), Ride()))
        {
            Ui.Call(W, "ShowIllsuion");
            int before = game.Received().Count;
            Ui.Call(I, "TryToUp");
            Assert.Equal("[d200ff]Unicorn Horn[-] is not enough", Ui.UIManager.CurrentTip);
            Ui.Call(I, "TryToUse");
            Assert.Equal("Locked", Ui.UIManager.CurrentTip);
            // Illusion 2 depends on illusion 1's level, so the cost label shows that need in place
            // of a count, and TryToUp repeats it as a tip.
            Ui.Click(I + "/Panel_Illusion/Item_RI_2");
            Ui.Frames(2);
            Assert.Equal("Nightmare", Ui.Text(I + "/Label_Name"));
            Assert.Equal("Needs Unicorn at level 2", Ui.Text(I + "/Label_CostNum"));
            Ui.Call(I, "TryToUp");
            Assert.Equal("Needs Unicorn at level 2", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES>(before));
        }
    }

    [Fact]
    public void TheSoulPanelShowsEachSoulAndFeedsOne()
    {
        // Row prefix; the soul's number is appended.
        const string J = W + "/UIRideJP/Grid/Item_RideJP_";
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Call(W, "ShowRideJP");
            Assert.Equal("2/5", Ui.Text(J + "1/LabUseNum"));
            // Soul 1 has been fed 2 of 5 times; the slider is that fraction, 0.4.
            Assert.Equal(0.4f, Ui.Get<UISlider>(J + "1/ProgressNum").value, 3);
            Assert.Equal("Attack +16 ", Ui.Text(J + "1/LabProA"));
            // 2 spirit jades held over 1 used per feed.
            Assert.Equal("2/1", Ui.Text(J + "1/ItemMyGoods/Lab_BR"));
            Assert.Equal("Needs mount rank 2", Ui.Text(J + "2/LabProA"));
            int before = game.Received().Count;
            Ui.Call(J + "1", "TryToUse");
            Assert.Equal(1u, game.SentAfter<MSGC2S_RIDES_FEED_SOUL>(before).nSoulID);

            // The mark is reset so the final count covers only the three refused feeds.
            before = game.Received().Count;
            // Soul 2 needs rank 2 and the mount is at rank 1.
            Ui.Call(J + "2", "TryToUse");
            Assert.Equal("The mount must reach rank 2", Ui.UIManager.CurrentTip);
            // At 5 of 5 the uses check refuses while jades are still held.
            game.Server.SendLine(Ride(soul1: 5));
            game.Until(() => Ui.Text(J + "1/LabUseNum") == "5/5");
            Ui.Call(J + "1", "TryToUse");
            Assert.Equal("No uses left", Ui.UIManager.CurrentTip);
            // With no jades and soul 1 back at one feed, only the material check can fail. The
            // wait includes the red 0/1 so the goods line is known to have landed.
            game.Server.SendLine(Goods(jades: 0));
            game.Server.SendLine(Ride(soul1: 1));
            game.Until(() => Ui.Text(J + "1/LabUseNum") == "1/5" && Ui.Text(J + "1/ItemMyGoods/Lab_BR") == "[ff0000]0/1[-]");
            Ui.Call(J + "1", "TryToUse");
            Assert.Equal("Not enough soul material", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_FEED_SOUL>(before));
        }
    }

    [Fact]
    public void TheEquipTabShowsTheSlotsAndTheBagAndSendsEquipAndUnequip()
    {
        const string E = Equip + "/UIReEquip";
        using (Game game = Open(Goods(), Ride()))
        {
            // Goods has the blade and the saddle worn in slots 1 and 2 and the Golden Saddle and
            // the Silk Rein in the bag. Slots 2 and 3 carry red tips and slot 4 does not.
            Ui.Click(W + "/Btn_RideEquip");
            Assert.Equal("Icon_rblade", Ui.Sprite(E + "/ObjEquip/Item_ReEquipInfo_1/Item_Good/SprIcon"));
            Assert.Equal("Icon_rsaddle", Ui.Sprite(E + "/ObjEquip/Item_ReEquipInfo_2/Item_Good/SprIcon"));
            Assert.True(Ui.Active(E + "/ObjEquip/Item_ReEquipInfo_2/RedTip"));
            Assert.True(Ui.Active(E + "/ObjEquip/Item_ReEquipInfo_3/RedTip"));
            Assert.False(Ui.Active(E + "/ObjEquip/Item_ReEquipInfo_4/RedTip"));
            Assert.Equal("Icon_rsaddle2", Ui.Sprite(E + "/UIMyGoodsPanel/Item_ReEquipList_1/Item_Goods33/SprIcon"));
            Assert.Equal("Icon_rrein", Ui.Sprite(E + "/UIMyGoodsPanel/Item_ReEquipList_1/Item_Goods34/SprIcon"));
            Assert.Equal("arrow_small", Ui.Sprite(E + "/UIMyGoodsPanel/Item_ReEquipList_1/Item_Goods34/SprBR"));
            Assert.True(Ui.Active(Equip + "/Toggles/ToggleEquip/sprRedTip"));
            Ui.Click(E + "/ObjHelp");
            Assert.Equal("Wear mount equipment to raise your mount's stats. Forge and engrave it in the other tabs.", Ui.Text("UIRoot/UIHelp/Lab_Content"));

            int before = game.Received().Count;
            // Clicking a bag piece opens its goods tips. The equip handler there sends the piece's
            // ID, 34, and its bag position from Goods, 6.
            Ui.Click(E + "/UIMyGoodsPanel/Item_ReEquipList_1/Item_Goods34");
            Ui.Call("UIRoot/UIGoodsTips", "SendBtn_RideE_ZB");
            MSGC2S_RIDE_EQUIP equip = game.SentAfter<MSGC2S_RIDE_EQUIP>(before);
            Assert.Equal(34u, equip.nGoodID);
            Assert.Equal(6u, equip.nBackPackPosIndex);
            // Clicking a worn piece does the same for unequip: the blade, ID 31, from slot 1.
            Ui.Click(E + "/ObjEquip/Item_ReEquipInfo_1/Item_Good");
            Ui.Call("UIRoot/UIGoodsTips", "SendBtn_RideE_XX");
            MSGC2S_RIDE_UNEQUIP unequip = game.SentAfter<MSGC2S_RIDE_UNEQUIP>(before);
            Assert.Equal(31u, unequip.nGoodID);
            Assert.Equal(1u, unequip.nPos);

            // A partial list (bAll 0) carries only the rein, now at position 3 and worn, which
            // fills slot 3 and clears its red tip.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":0,\"data\":[{\"nID\":34,\"nGoodsIndex\":6003,\"nAmount\":1,\"nAmount\":1,\"nPos\":3,\"bEquip\":1,\"nQuality\":4}]}");
            game.Until(() => Ui.Sprite(E + "/ObjEquip/Item_ReEquipInfo_3/Item_Good/SprIcon") == "Icon_rrein");
            Assert.False(Ui.Active(E + "/ObjEquip/Item_ReEquipInfo_3/RedTip"));
        }
    }

    [Fact]
    public void APieceAboveTheMountsLevelIsNotEquipped()
    {
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Click(W + "/Btn_RideEquip");
            int before = game.Received().Count;
            // The Golden Saddle is refused for a level 1 mount before any request is sent.
            Ui.Click(Equip + "/UIReEquip/UIMyGoodsPanel/Item_ReEquipList_1/Item_Goods33");
            Ui.Call("UIRoot/UIGoodsTips", "SendBtn_RideE_ZB");
            Assert.Equal("The mount's level is too low", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDE_EQUIP>(before));
        }
    }

    [Fact]
    public void TheForgeTabShowsTheSlotsLevelPropertiesMaterialAndSuccessAndForges()
    {
        const string F = Equip + "/UIReForge";
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Click(W + "/Btn_RideEquip");
            // The forge tab lists the worn pieces; the blade is picked first and carries a red
            // tip.
            Ui.Click(Equip + "/Toggles/ToggleForge");
            Assert.Equal("[d200ff]Bridle Blade[-]", Ui.Text(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_1/Labe_Name"));
            Assert.True(Ui.Active(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_1/check"));
            Assert.True(Ui.Active(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_1/RedTip"));
            // Slot 1 is at forge level 0 in the ride line, so the panel goes from 0 to 1, with the
            // blade's two properties at +0 and a third row hidden.
            Assert.Equal("0", Ui.Text(F + "/Lab_Curr"));
            Assert.Equal("1", Ui.Text(F + "/Lab_Next"));
            Assert.Equal("Attack +0", Ui.Text(F + "/Panel/Item_ReForgeAdd1/Lab_Des"));
            Assert.Equal("15", Ui.Text(F + "/Panel/Item_ReForgeAdd1/Lab_Next"));
            Assert.Equal("Health +0", Ui.Text(F + "/Panel/Item_ReForgeAdd2/Lab_Des"));
            Assert.False(Ui.Active(F + "/Panel/Item_ReForgeAdd3"));
            // Two forge stones held over two needed at level 0, at an 80% rate.
            Assert.Equal("2/2", Ui.Text(F + "/Item_NeedGood/Lab_BR"));
            Assert.Equal("Success rate 80%", Ui.Text(F + "/Lab_Probability"));
            int before = game.Received().Count;
            // Forging sends the picked piece's goods ID, 31, as nEquipID.
            Ui.Click(F + "/Btn_QH");
            Assert.Equal(31u, game.SentAfter<MSGC2S_RIDES_UPGRADE_EQUIP>(before).nEquipID);
        }
    }

    [Fact]
    public void ARowOfTheListPicksThePieceToForge()
    {
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Click(W + "/Btn_RideEquip");
            Ui.Click(Equip + "/Toggles/ToggleForge");
            Ui.Click(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_2");
            // Two frames let the pick redraw: the check mark moves, the property rows switch to
            // the saddle, and forging then sends its ID, 32.
            Ui.Frames(2);
            Assert.True(Ui.Active(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_2/check"));
            Assert.False(Ui.Active(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_1/check"));
            Assert.Equal("Defence +0", Ui.Text(Equip + "/UIReForge/Panel/Item_ReForgeAdd1/Lab_Des"));
            int before = game.Received().Count;
            Ui.Click(Equip + "/UIReForge/Btn_QH");
            Assert.Equal(32u, game.SentAfter<MSGC2S_RIDES_UPGRADE_EQUIP>(before).nEquipID);
        }
    }

    [Fact]
    public void ALowRateIsConfirmedShortMaterialAndTheTopLevelAreTold()
    {
        const string F = Equip + "/UIReForge";
        // Slot 1 at forge level 1 with three stones: that level costs three stones and shows a 40%
        // rate.
        using (Game game = Open(Goods(forge: 3), Ride(pos1Lv: 1)))
        {
            Ui.Click(W + "/Btn_RideEquip");
            Ui.Click(Equip + "/Toggles/ToggleForge");
            Assert.Equal("Success rate 40%", Ui.Text(F + "/Lab_Probability"));
            int before = game.Received().Count;
            // A low rate asks first; the request waits for OK.
            Ui.Click(F + "/Btn_QH");
            Assert.Equal("The success rate is low. Forge anyway?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_UPGRADE_EQUIP>(before));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            game.SentAfter<MSGC2S_RIDES_UPGRADE_EQUIP>(before);

            // With two stones against three the count turns red, the rate reads 0%, and forging is
            // refused with a tip.
            game.Server.SendLine(Goods(forge: 2));
            game.Until(() => Ui.Text(F + "/Item_NeedGood/Lab_BR") == "[ff0000]2/3[-]");
            Assert.Equal("Success rate [ff0000]0%[-]", Ui.Text(F + "/Lab_Probability"));
            // The mark is reset so the final count covers only the two refused attempts.
            before = game.Received().Count;
            Ui.Click(F + "/Btn_QH");
            Assert.Equal("Not enough forging stones", Ui.UIManager.CurrentTip);

            game.Server.SendLine(Ride(pos1Lv: 2));
            // Level 2 is the top: the rate label and the tip both say so, and the row shows the
            // top value.
            game.Until(() => Ui.Text(F + "/Lab_Probability") == "Top level reached");
            Assert.Equal("Attack +30", Ui.Text(F + "/Panel/Item_ReForgeAdd1/Lab_Max"));
            Ui.Click(F + "/Btn_QH");
            Assert.Equal("Top level reached", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_UPGRADE_EQUIP>(before));
        }
    }

    [Fact]
    public void TheEngraveTabShowsItsFourStatesAndEngraves()
    {
        const string G = Equip + "/UIReEngrave";
        using (Game game = Open(Goods(), Ride()))
        {
            Ui.Click(W + "/Btn_RideEquip");
            Ui.Click(Equip + "/Toggles/ToggleEngrave");
            // Short of ink: told, not sent.
            Assert.Equal("[ff0000]1/2[-]", Ui.Text(G + "/Item_NeedGood/Lab_BR"));
            Assert.Equal("[Ecd6a0]Engraving:[-]Engraved power +25\nEngrave to bring it out", Ui.Text(G + "/Lab_Probability"));
            // Only the blade is listed for engraving; the saddle's row is hidden.
            Assert.False(Ui.Active(Equip + "/UIReAddEquip/Panel/Item_ReAddEquip_2"));
            int before = game.Received().Count;
            Ui.Click(G + "/Btn_DZ");
            Assert.Equal("Not enough engraving ink", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_EQUIP_MINGKE>(before));

            // Enough ink: engraves.
            game.Server.SendLine(Goods(ink: 2));
            // The button's red tip appears once two inks are held, which shows the goods line has
            // landed.
            game.Until(() => Ui.Active(G + "/Btn_DZ/RedTip"));
            Ui.Click(G + "/Btn_DZ");
            Assert.Equal(31u, game.SentAfter<MSGC2S_RIDES_EQUIP_MINGKE>(before).nEquipID);

            // Engraved: told so.
            game.Server.SendLine(Goods(ink: 0, bladeMk: 1));
            // bladeMk 1 marks the blade engraved: the label ends with Engraved and the red tip
            // goes.
            game.Until(() => Ui.Text(G + "/Lab_Probability").EndsWith("Engraved"));
            Assert.False(Ui.Active(G + "/Btn_DZ/RedTip"));
            Ui.Click(G + "/Btn_DZ");
            Assert.Equal("Already engraved", Ui.UIManager.CurrentTip);

            // No piece to engrave: the list says so and the button does nothing.
            Ui.Click(Equip + "/Toggles/ToggleForge");
            Ui.Click(Equip + "/Toggles/ToggleEngrave");
            Assert.Equal("No piece to engrave", Ui.Text(Equip + "/UIReAddEquip/Lab_Tip"));
            Assert.Equal(string.Empty, Ui.Text(G + "/Lab_Probability"));
            before = game.Received().Count;
            // The wait lets the earlier "Already engraved" tip lapse, so the empty tip read after
            // the click reflects this click alone.
            Ui.Frames(130);
            Ui.Click(G + "/Btn_DZ");
            Assert.Equal(string.Empty, Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_RIDES_EQUIP_MINGKE>(before));
        }
    }
}
