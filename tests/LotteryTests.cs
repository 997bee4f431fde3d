/*
 * Exercises the lottery window and the draw shop it opens, end to end, against a scripted server.
 * Every test starts from the shared scenario lines plus any extra ones, waits for the lottery
 * value and the essences to arrive, and clicks the lottery button; shop tests then go through
 * OpenShop, which answers the shop request with the fixed listings. A test notes how many messages
 * were received before a click and reads SentAfter or CountAfter from that index, so only messages
 * caused by that click are counted. Dispose resets the static red-dot flag after each test.
 */
using System.IO;
using System.Linq;
using Xunit;

public class LotteryTests : System.IDisposable
{
    const string Lottery = "UIRoot/UILottery";
    const string Normal = Lottery + "/ObjNormal";
    const string Shop = "UIRoot/UIShop";

    /// <summary>host/scenarios/lottery.txt: 5 essences, 12 totem shards, a potion; lottery values; the totem pool free in 10 minutes, the spirit pool free now.</summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "lottery.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();

    /// <summary>
    /// Three listings, two to a row: listing 1 (price type 15, 100) and listing 2 (price type 13,
    /// 5000 for a bundle of 5, stock 3) fill Item_ShopB0, and listing 3 (stock 0, arena rank 100)
    /// sits alone in Item_ShopB1, so that row's second cell stays hidden.
    /// </summary>
    const string Listings = "MSGS2C_SHOPOPEN {\"nShopID\":1,\"data\":[{\"lIdx\":1,\"dwGoodsIndex\":41500,\"buyNum\":1,\"lPriceType\":15,\"dwPrice\":100,\"nNum\":-1},{\"lIdx\":2,\"dwGoodsIndex\":41501,\"buyNum\":5,\"lPriceType\":13,\"dwPrice\":5000,\"nNum\":3},{\"lIdx\":3,\"dwGoodsIndex\":1101,\"buyNum\":1,\"lPriceType\":15,\"dwPrice\":500,\"nNum\":0,\"nArenaRank\":100}]}";

    /// <summary>The draw's red dot is a static the HUD reads; other tests expect it off.</summary>
    public void Dispose()
    {
        UILottery.RedTip = false;
    }

    /// <summary>
    /// Resolves a goods index to its display name through GoodsManager, so expectations follow the
    /// goods table instead of fixed text.
    /// </summary>
    static string Name(int goodsIndex)
    {
        return UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex).GetName(true);
    }

    static Game Open(params string[] lines)
    {
        // The extra lines come after the shared ones, so a test's own goods list arrives after the
        // scenario's.
        Game game = Scenario.Start(Lines.Concat(lines).ToArray());
        // Waiting for the lottery value of 30 and at least one essence means the window opens with
        // the values the tests assert.
        game.Until(() => Ui.Main.GetIntData("Lottery_Value") == 30 && Ui.Main.GetSameGoodsNum(41500) > 0);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Lottery");
        return game;
    }

    static Game OpenShop()
    {
        Game game = Open();
        // The count before the tab click lets SentAfter find the shop request from this click
        // only.
        int before = game.Received().Count;
        Ui.Click(Lottery + "/BtnList/Btn_shop");
        // The draw shop is shop 1, and the lottery window hides as soon as the request is sent,
        // before any listing arrives.
        Assert.Equal(1, game.SentAfter<MSGC2S_SHOPOPEN>(before).nShopID);
        Assert.False(Ui.Active(Lottery));
        game.Server.SendLine(Listings);
        // The shop only shows once the listings reply has been handled.
        game.Until(() => Ui.Active(Shop));
        return game;
    }

    [Fact]
    public void TheFourPoolsShowTheirBoardsCostsLevelsAndFreeDraws()
    {
        using (Game game = Open())
        {
            Assert.Equal("5", Ui.Text(Normal + "/Item_Lottery/Item_Lottery0/Item_Goods/Lab_BR"));
            Assert.Equal("Icon_sword", Ui.Sprite(Normal + "/Item_Lottery/Item_Lottery4/Item_Goods/SprIcon"));
            // One equipment draw costs 1 and ten cost 9; with 5 essences held a ten-draw lacks 4,
            // which the shortage test relies on.
            Assert.Equal("1", Ui.Text(Normal + "/Frame/Center/Lottery_Equip_1/cost"));
            Assert.Equal("9", Ui.Text(Normal + "/Frame/Center/Lottery_Equip_10/cost_02"));
            Assert.Equal("30", Ui.Text(Normal + "/Frame/Center/LotteryValue/Value"));
            // The boards' levels the player (32) has reached.
            Assert.Equal("30", Ui.Text(Normal + "/Select_Level/BtnLottey_1"));
            Assert.False(Ui.Active(Normal + "/Select_Level/BtnLottey_2"));
            // Clicking the one reached level swaps the board's contents, seen in cell 2's icon.
            Ui.Click(Normal + "/Select_Level/BtnLottey_1");
            Assert.Equal("Icon_dblade", Ui.Sprite(Normal + "/Item_Lottery/Item_Lottery2/Item_Goods/SprIcon"));

            Ui.Click(Lottery + "/BtnList/BtnTotemLoterry");
            Assert.False(Ui.Active(Normal));
            // The totem pool's free draw is ten minutes away, so its button counts down and
            // carries no red dot.
            Assert.StartsWith("Free in 00:", Ui.Text(Lottery + "/ObjTotem/Frame/Center/Lottery_Totem_1/Btn_Label_Time"));
            Assert.False(Ui.Active(Lottery + "/ObjTotem/Frame/Center/Lottery_Totem_1/RedT"));
            Assert.Equal("12", Ui.Text(Lottery + "/ObjTotem/Frame/Center/LotteryValue/Value"));
            Ui.Click(Lottery + "/BtnList/BtnRelEquip");
            Assert.Equal("Icon_rblade", Ui.Sprite(Lottery + "/ObjRelEquip/Item_Lottery/Item_Lottery0/Item_Goods/SprIcon"));
            Ui.Click(Lottery + "/BtnList/BtnMoLing");
            // The spirit pool is free now: its button says so, its tab has a red dot, and its
            // ten-draw costs 10 rather than 9.
            Assert.Equal("Free draw now", Ui.Text(Lottery + "/ObjMoLing/Frame/Center/Lottery_MoLing_1/Btn_Label_Time"));
            Assert.True(Ui.Active(Lottery + "/BtnList/BtnMoLing/Icon_red"));
            Assert.Equal("10", Ui.Text(Lottery + "/ObjMoLing/Frame/Center/Lottery_MoLing_10/cost_02"));
        }
    }

    [Fact]
    public void ADrawIsSentAndItsReplyMovesTheMarkerToThePrizeAndShowsIt()
    {
        using (Game game = Open())
        {
            int before = game.Received().Count;
            Ui.Click(Normal + "/Frame/Center/Lottery_Equip_1");
            MSGC2S_MISC_LOTTERY msg = game.SentAfter<MSGC2S_MISC_LOTTERY>(before);
            // A single equipment draw sends type 101, consflag 0 and level 1, as no level button
            // was clicked.
            Assert.Equal(new[] { 101, 0, 1 }, new[] { msg.type, msg.consflag, msg.level });
            game.Server.SendLine("MSGS2C_MISC_LOTTERY {\"ntype\":101,\"nCredit\":10,\"nLotteryValue\":31,\"data\":[{\"nPosition\":5,\"nGoodsIndex\":1003}]}");
            // The reply's nLotteryValue replaces the shown value, 30 becoming 31.
            game.Until(() => Ui.Text(Normal + "/Frame/Center/LotteryValue/Value") == "31");
            // While the result shows, the draw button wears button_26; closing the result puts
            // button_52 back.
            Assert.Equal("button_26", Ui.Sprite(Normal + "/Frame/Center/Lottery_Equip_1"));
            // Sixty frames let the marker's run finish; nPosition is 1-based, so position 5 lands
            // on cell Item_Lottery4.
            Ui.Frames(60);
            Assert.Equal(Ui.Find(Normal + "/Item_Lottery/Item_Lottery4").transform.position, Ui.Find(Normal + "/Frame/Item_Lottery_Mark").transform.position);
            // A single draw's prize goes to slot 10, and the reply's nCredit of 10 is shown beside
            // it.
            Assert.True(Ui.Active(Lottery + "/UIGoods/GoodsList/Item_Goods10"));
            Assert.Equal(Name(1003), Ui.Text(Lottery + "/UIGoods/GoodsList/Item_Goods10/Lab_Name"));
            Assert.Equal("10", Ui.Text(Lottery + "/UIGoods/Lab_EquipJF"));
            Assert.Equal("Icon_lessence", Ui.Sprite(Lottery + "/UIGoods/End/Icon"));
            Ui.Click(Lottery + "/UIGoods/Btn_CloseUI");
            Assert.Equal("button_52", Ui.Sprite(Normal + "/Frame/Center/Lottery_Equip_1"));
        }
    }

    /// <summary>As under NGUI, a button turned off (its UIButton, or its collider) takes no click until Btn_CloseUI turns it on.</summary>
    [Fact]
    public void WhileADrawsResultShowsTheTabsShopAndDrawButtonsTakeNoClick()
    {
        using (Game game = Open())
        {
            Ui.Click(Normal + "/Frame/Center/Lottery_Equip_1");
            game.Server.SendLine("MSGS2C_MISC_LOTTERY {\"ntype\":101,\"nCredit\":10,\"nLotteryValue\":31,\"data\":[{\"nPosition\":5,\"nGoodsIndex\":1003}]}");
            game.Until(() => Ui.Active(Lottery + "/UIGoods"));
            int before = game.Received().Count;
            // ClickRefused gives the reason each button would refuse a click; Host.Click then
            // clicks it anyway to show that nothing happens.
            foreach (string button in new[] { "/BtnList/BtnTotemLoterry", "/BtnList/Btn_shop", "/ObjNormal/Frame/Center/Lottery_Equip_10" })
            {
                Assert.Equal(button.Split('/').Last() + " is turned off: no click", Host.ClickRefused(Ui.Find(Lottery + button)));
                Host.Click(Ui.Find(Lottery + button));
            }
            // After a few frames the equipment pool is still the one shown and no message was
            // sent, so neither the tab, the shop nor the ten-draw acted.
            Ui.Frames(5);
            Assert.True(Ui.Active(Normal));
            Assert.Equal(before, game.Received().Count);

            // Closing the result turns the buttons back on, and the totem tab works again.
            Ui.Click(Lottery + "/UIGoods/Btn_CloseUI");
            Ui.Click(Lottery + "/BtnList/BtnTotemLoterry");
            Assert.True(Ui.Active(Lottery + "/ObjTotem"));
        }
    }

    [Fact]
    public void TenDrawsAtTheChosenLevelFillTheRewardSlotsInDrawOrder()
    {
        // The extra goods list raises the essences to 20, enough for a ten-draw without a shortage
        // tip.
        using (Game game = Open("MSGS2C_GOODS_LIST {\"data\":[{\"nID\":41,\"nGoodsIndex\":41500,\"nAmount\":20,\"nPos\":0}]}"))
        {
            game.Until(() => Ui.Main.GetSameGoodsNum(41500) == 20);
            Ui.Click(Normal + "/Select_Level/BtnLottey_1");
            int before = game.Received().Count;
            Ui.Click(Normal + "/Frame/Center/Lottery_Equip_10");
            MSGC2S_MISC_LOTTERY msg = game.SentAfter<MSGC2S_MISC_LOTTERY>(before);
            // A ten-draw sends consflag 1, against 0 for a single draw, and level 30 from the
            // level button just clicked.
            Assert.Equal(new[] { 1, 30 }, new[] { msg.consflag, msg.level });
            game.Server.SendLine("MSGS2C_MISC_LOTTERY {\"ntype\":101,\"nLotteryValue\":40,\"data\":[{\"nPosition\":3,\"nGoodsIndex\":1101},{\"nPosition\":1,\"nGoodsIndex\":2002}]}");
            // The reply lists only two prizes; slots fill in reply order, so the prize at position
            // 3 comes first in Item_Goods0 and slot 2 stays hidden.
            game.Until(() => Ui.Active(Normal + "/Reward_Container/Item_lotteryReward1"));
            Assert.Equal("10", Ui.Text(Normal + "/Reward_Container/Item_lotteryReward1/Item_Goods/Lab_BR"));
            Ui.Frames(60);
            Assert.Equal(Name(1101), Ui.Text(Lottery + "/UIGoods/GoodsList/Item_Goods0/Lab_Name"));
            Assert.Equal("18", Ui.Text(Lottery + "/UIGoods/End/Lab_Price"));
            Assert.False(Ui.Active(Lottery + "/UIGoods/GoodsList/Item_Goods2"));
        }
    }

    [Fact]
    public void TooFewTicketsIsToldWithTheGemsTheyCostAndOkDrawsAnyway()
    {
        using (Game game = Open())
        {
            int before = game.Received().Count;
            // Ten draws cost 9 and 5 essences are held, so 4 are missing; the tip prices them at
            // 80 gems, 20 each, and nothing is sent until OK.
            Ui.Click(Normal + "/Frame/Center/Lottery_Equip_10");
            Assert.Equal("Not enough Equipment Essence: draw with 80 gems for the 4 missing?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_LOTTERY>(before));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.Equal(1, game.SentAfter<MSGC2S_MISC_LOTTERY>(before).consflag);

            // A single draw with none held always lacks one; a free draw needs none.
            Ui.Click(Lottery + "/BtnList/BtnRelEquip");
            // The rune-stone pool's single draw lacks its 1 stone, priced at 25 gems; Cancel
            // closes the tip without sending.
            Ui.Click(Lottery + "/ObjRelEquip/Frame/Center/Lottery_RelEquip_1");
            Assert.Equal("Not enough Rune Stone: draw with 25 gems for the 1 missing?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_Cancel");
            // The spirit pool's free draw sends type 104 at once, with no tip.
            before = game.Received().Count;
            Ui.Click(Lottery + "/BtnList/BtnMoLing");
            Ui.Click(Lottery + "/ObjMoLing/Frame/Center/Lottery_MoLing_1");
            Assert.Equal(104, game.SentAfter<MSGC2S_MISC_LOTTERY>(before).type);
        }
    }

    [Fact]
    public void TheRecordAsksForTheDrawsAndListsThoseTheServerSends()
    {
        using (Game game = Open())
        {
            int before = game.Received().Count;
            Ui.Click(Lottery + "/BtnList/Btn_Record");
            // The record request must be among the messages sent after the click.
            game.SentAfter<MSGC2S_MISC_LOTTERY_RECORD>(before);
            game.Server.SendLine("MSGS2C_MISC_LOTTERY_RECORD {\"data\":[{\"szName\":\"Borin\",\"nGoodsIndex\":1003,\"nNum\":1},{\"szName\":\"Cyra\",\"nGoodsIndex\":2002,\"nNum\":5}]}");
            // Waiting for the second row means both entries were listed; each row reads the name,
            // drew, the goods name and the count.
            game.Until(() => Ui.Active(Lottery + "/UIRecord/Grid/Item_Record1"));
            Assert.Equal("Cyra drew " + Name(2002) + " x5", Ui.Text(Lottery + "/UIRecord/Grid/Item_Record1"));
            Ui.Click(Lottery + "/UIRecord/Btn_CloseRecord");
            Assert.False(Ui.Active(Lottery + "/UIRecord"));
        }
    }

    [Fact]
    public void TheDrawShopListsItsTagsAndGoodsWithPricesInTheirCurrencyAndStock()
    {
        using (Game game = OpenShop())
        {
            // ItemShop2 of the first row is listing 2.
            const string Row = Shop + "/Panel/Item_ShopB0/ItemShop2";
            Assert.Equal("Draw shop", Ui.Text(Shop + "/Tags/Tag_1/Lab_Tag"));
            Assert.Equal("Materials", Ui.Text(Shop + "/Tags/Tag_2/ToggleSmall/TS_2_22/Lab_TagS"));
            Assert.True(Ui.Active(Shop + "/Tags/Tag_1/CheckBig"));
            Assert.Equal("5000", Ui.Text(Row + "/LabPrice"));
            // Price type 13 shows the gold icon and type 15 the gem icon.
            Assert.Equal("Icon_gold", Ui.Sprite(Row + "/SprCurrency"));
            Assert.Equal("Icon_gem", Ui.Sprite(Shop + "/Panel/Item_ShopB0/ItemShop1/SprCurrency"));
            // Stock 3 goes into the stock label and the bundle of 5 onto the name.
            Assert.Equal("3 left", Ui.Text(Row + "/LabLastNum"));
            Assert.EndsWith("*5", Ui.Text(Row + "/LabName"));
            // Listing 3 has stock 0, so it shows as bought out, with its arena-rank condition in
            // green.
            Assert.True(Ui.Active(Shop + "/Panel/Item_ShopB1/ItemShop1/BuyEnd"));
            Assert.Equal("[00ff00]Arena rank 100[-]", Ui.Text(Shop + "/Panel/Item_ShopB1/ItemShop1/LabTips"));
            Assert.False(Ui.Active(Shop + "/Panel/Item_ShopB1/ItemShop2"));

            int before = game.Received().Count;
            // A sub-tag opens another shop, here shop 22.
            Ui.Click(Shop + "/Tags/Tag_2/ToggleSmall/TS_2_22");
            Assert.Equal(22, game.SentAfter<MSGC2S_SHOPOPEN>(before).nShopID);
            // Closing the shop brings the lottery window back.
            Ui.Click(Shop + "/Btn_Close");
            Assert.True(Ui.Active(Lottery));
        }
    }

    [Fact]
    public void TheDrawComesBackFromItsShopAsItWasWithTheAnswersValue()
    {
        using (Game game = Open())
        {
            Ui.Click(Normal + "/Frame/Center/Lottery_Equip_1");
            game.Server.SendLine("MSGS2C_MISC_LOTTERY {\"ntype\":101,\"nLotteryValue\":56,\"data\":[{\"nPosition\":5,\"nGoodsIndex\":1003}]}");
            game.Until(() => Ui.Active(Lottery + "/UIGoods"));
            Ui.Click(Lottery + "/UIGoods/Btn_CloseUI");
            Ui.Click(Lottery + "/BtnList/Btn_shop");
            game.Server.SendLine(Listings);
            game.Until(() => Ui.Active(Shop));
            Ui.Click(Shop + "/Btn_Close");
            // After the round trip through the shop the value is the draw reply's 56, not the
            // scenario's 30.
            Assert.Equal("56", Ui.Text(Normal + "/Frame/Center/LotteryValue/Value"));
        }
    }

    [Fact]
    public void BuyingSendsTheCountAndTheStockFollowsTheServer()
    {
        using (Game game = OpenShop())
        {
            Ui.Click(Shop + "/Panel/Item_ShopB0/ItemShop2");
            Ui.Frames(1);
            Assert.True(Ui.Active(Shop + "/Panel/Item_ShopB0/ItemShop2/sprCheckItem"));
            // Selecting listing 2 fills the buy panel with its stock of 3.
            Assert.Equal("Stock 3", Ui.Text(Shop + "/Buy/Item_Shop/LabLastNum"));
            // The count stops at the stock.
            for (int i = 0; i < 3; i++)
                Ui.Click(Shop + "/Buy/Btn_Add");
            // From a count of 1, three Add clicks stop at the stock of 3: 3 × 5000 = 15000.
            Assert.Equal("15000", Ui.Text(Shop + "/Buy/Lab_Total"));
            int before = game.Received().Count;
            Ui.Click(Shop + "/Buy/Btn_Buy");
            MSGC2S_SHOPBUY buy = game.SentAfter<MSGC2S_SHOPBUY>(before);
            // The buy carries shop 1, listing 2, goods 41501 and the count 3.
            Assert.Equal(new[] { 1, 2, 41501, 3 }, new[] { buy.nShopID, buy.lIdx, (int)buy.dwGoodsIndex, buy.nNum });
            game.Server.SendLine("MSGS2C_SHOPBUY {\"lIdx\":2,\"dwGoodsIndex\":41501,\"nNum\":0}");
            game.Until(() => Ui.Active(Shop + "/Panel/Item_ShopB0/ItemShop2/BuyEnd"));
            // The server's stock of 0 marks the listing bought out and empties the panel's stock
            // label.
            Assert.Equal("", Ui.Text(Shop + "/Buy/Item_Shop/LabLastNum"));
        }
    }

    [Fact]
    public void TheShopsCountStepsDownButNotBelowOne()
    {
        using (Game game = OpenShop())
        {
            Ui.Click(Shop + "/Panel/Item_ShopB0/ItemShop2");
            Ui.Frames(1);
            Ui.Click(Shop + "/Buy/Btn_Add");
            Ui.Click(Shop + "/Buy/Btn_Add");
            Ui.Click(Shop + "/Buy/Btn_Sub");
            // Count 1, two Adds to 3, one Sub to 2: 2 × 5000 = 10000.
            Assert.Equal("10000", Ui.Text(Shop + "/Buy/Lab_Total"));
            Ui.Click(Shop + "/Buy/Btn_Sub");
            Ui.Click(Shop + "/Buy/Btn_Sub");
            // Two more Subs go from 2 to 1 and then stay at 1.
            Assert.Equal("1", Ui.Text(Shop + "/Buy/Lab_Count"));
        }
    }

    [Fact]
    public void TooLittleMoneyOrASoldOutListingIsToldAndNothingIsSent()
    {
        using (Game game = OpenShop())
        {
            int before = game.Received().Count;
            Ui.Click(Shop + "/Panel/Item_ShopB0/ItemShop1");
            Ui.Frames(1);
            // Listing 1 costs 100 gems, more than the player holds, so the buy is refused with a
            // tip.
            Ui.Click(Shop + "/Buy/Btn_Buy");
            Assert.Equal("Not enough Gem", Ui.UIManager.CurrentTip);
            Ui.Click(Shop + "/Panel/Item_ShopB1/ItemShop1");
            Ui.Frames(1);
            // Listing 3 has stock 0, so its buy is refused as sold out.
            Ui.Click(Shop + "/Buy/Btn_Buy");
            Assert.Equal("Sold out", Ui.UIManager.CurrentTip);
            // Neither refused buy sent anything.
            Assert.Equal(0, game.CountAfter<MSGC2S_SHOPBUY>(before));
        }
    }

    [Fact]
    public void TheShopsBagSellsAGoodsThroughItsTip()
    {
        using (Game game = OpenShop())
        {
            // The 12 shown here is the scenario's totem shard count.
            Assert.Equal("12", Ui.Text(Shop + "/Bag/Item_Good1/Lab_BR"));
            Ui.Click(Shop + "/Bag/Item_Good2");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_Sale");
            // Only OK on the confirmation sends the sell, so the count is taken after the Sale
            // click.
            int before = game.Received().Count;
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            MSGC2S_SHOPSELL sell = game.SentAfter<MSGC2S_SHOPSELL>(before);
            Assert.Equal(43u, sell.nGoodsID);
            Assert.Equal(5u, sell.nGoodsNum);
        }
    }

    [Fact]
    public void AGoodsThatCannotBeSoldHidesSaleAndAClickOnTheHiddenButtonSendsNothing()
    {
        using (Game game = OpenShop())
        {
            Ui.Click(Shop + "/Bag/Item_Good0");
            // This goods cannot be sold, so its tip hides Sale.
            Assert.False(Ui.Active("UIRoot/UIGoodsTips/Bottons/Btn_Sale"));
            int before = game.Received().Count;
            // Host.Click reaches the hidden button directly; neither a confirmation tip nor a sell
            // message follows.
            Host.Click(Ui.Find("UIRoot/UIGoodsTips/Bottons/Btn_Sale"));
            Ui.Frames(5);
            Assert.False(Ui.Active("UIRoot/UIMessageTip"));
            Assert.Equal(0, game.CountAfter<MSGC2S_SHOPSELL>(before));
        }
    }

    [Fact]
    public void TheSpiritBoardsMolingsShowIconQualityAndATipOfNameAtLevelOne()
    {
        using (Game game = Open())
        {
            const string Cell = Lottery + "/ObjMoLing/Item_Lottery/Item_Lottery1/Item_Goods";
            Ui.Click(Lottery + "/BtnList/BtnMoLing");
            // Cell 1 of the spirit board holds a moling, shown with its icon and quality frame.
            Assert.Equal("Icon_mol_thunder", Ui.Sprite(Cell + "/SprIcon"));
            Assert.Equal("quality_5", Ui.Sprite(Cell + "/sprQuan"));
            Ui.Click(Cell);
            // Its tip shows the name in gold at level one, with no equip button.
            Assert.Equal("Thunder Moling".GetColor(EMyColor.MC_GOLD), Ui.Text("UIRoot/UIGoodsTips/objMolling/Lab_Name"));
            Assert.Equal("Lv.1", Ui.Text("UIRoot/UIGoodsTips/objMolling/Lab_Level"));
            Assert.False(Ui.Active("UIRoot/UIGoodsTips/Bottons/Btn_MolEquip"));
        }
    }
}
