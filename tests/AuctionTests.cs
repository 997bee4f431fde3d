/*
 * Exercises the auction, red-packet, bounty and adventure windows against one scenario file. Lines
 * feeds the file's server messages in at start-up, and Typed pulls single answers out of the file
 * for tests to send later. Each Open helper starts a scenario, waits with game.Until for the state
 * its window needs and opens the window, so a test starts on a drawn window. Tests then click or
 * call by hierarchy path, mark game.Received().Count, and check with SentAfter and CountAfter what
 * the client sent after that mark.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The auction, the guild red packets, the bounty quests and the adventures (host/scenarios/auction.txt).</summary>
public class AuctionTests
{
    const string Auction = "UIRoot/UIAuction";
    const string Sell = Auction + "/UISell";
    const string Rows = Auction + "/UIBuy/Panel/Grid/Item_Auction";
    const string HongBao = "UIRoot/UIHongBao";
    const string Send = HongBao + "/UISend";
    const string XuanShang = "UIRoot/UIXuanShang";
    const string Adventure = "UIRoot/UIAdventureQuest";

    /// <summary>
    /// Every scenario line that is a server message, except the main-player one. The path climbs
    /// five folders up from App.DataPath, so it depends on where the tests are built.
    /// </summary>
    static readonly string[] Lines = File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "auction.txt"))
        .Where(l => l.StartsWith("MSGS2C_") && !l.StartsWith("MSGS2C_MAINPLAYER_INFO")).ToArray();

    /// <summary>A line the scenario's comments give to type into the server.</summary>
    static string Typed(string name)
    {
        // Finds the first line in file order that holds the name followed by " {", whether that
        // line is a comment or a message, and returns the text from there onward; First throws
        // when no line holds it.
        return File.ReadAllLines(Path.Combine(App.DataPath, "..", "..", "..", "..", "..", "host", "scenarios", "auction.txt"))
            .Select(l => l.IndexOf(name + " {") >= 0 ? l.Substring(l.IndexOf(name + " {")) : null).First(l => l != null);
    }

    /// <summary>
    /// Waits for both listed goods and guild id 3 from the scenario before opening. It then
    /// requires that opening the window asked for the goods and for the count on sale.
    /// </summary>
    static Game OpenAuction()
    {
        Game game = Scenario.Start(Lines);
        game.Until(() => UnitySingleton<DataManager>.Instance.AuctionAllList.Count == 2 && UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 3);
        Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Auction");
        game.Sent<MSGC2S_QUESTAUCTION>();
        game.Sent<MSGC2S_PERSONALAUCTIONCOUNT>();
        return game;
    }

    [Fact]
    public void TheBuyListShowsTheServersGoodsAndBuyingSendsAndRemovesTheRow()
    {
        using (Game game = OpenAuction())
        {
            // Type 2 is the Potions button, the buy type chosen on opening.
            Assert.Equal(2, game.Sent<MSGC2S_QUESTAUCTION>().nType);
            Assert.Equal("Potions", Ui.Text(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween/Item_SecondBtn2/Lab_Name"));
            Assert.Equal("50", Ui.Text(Rows + "0/Label_totalprice"));
            Assert.Equal("5", Ui.Text(Rows + "0/Label_unitprice"));
            // The name comes wrapped in the colour markup that the label renders.
            Assert.Equal("[00ff00]Potion of Health[-]", Ui.Text(Rows + "0/Label_Name"));
            Assert.Equal("10m", Ui.Text(Rows + "1/Label_Time"));
            // Messages are counted from here, and each SentAfter below looks only at what came
            // after.
            int before = game.Received().Count;
            Ui.Click(Rows + "0");
            Assert.Equal("Buy", Ui.Text(Auction + "/UITip/Lab_Title"));
            Ui.Click(Auction + "/UITip/Btn_OK");
            // 101 is the id of the first row's goods, sent once the buy is confirmed.
            Assert.Equal(101u, game.SentAfter<MSGC2S_BUYAUCTION>(before).auctionid);
            game.Server.SendLine(Typed("MSGS2C_BUYAUCTION"));
            // When the buy answer arrives, the second row hides and the first row shows the
            // remaining goods, totalling 200.
            game.Until(() => !Ui.Active(Rows + "1"));
            Assert.Equal("200", Ui.Text(Rows + "0/Label_totalprice"));

            // Another buy type asks for its goods and empties the list until they come.
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween/Item_SecondBtn3");
            Assert.Equal(3, game.SentAfter<MSGC2S_QUESTAUCTION>(before).nType);
            Assert.False(Ui.Active(Rows + "0"));

            // Closed and opened again: the buy types are listed once.
            int types = Ui.Find(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween").transform.childCount;
            Ui.Click(Auction + "/Btn_Close");
            Ui.Click("UIRoot/UITopRight_Btn/FunctionBtnList/Btn_All/Btn_Auction");
            Assert.Equal(types, Ui.Find(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween").transform.childCount);
            // and the buy tab and its potions are marked again.
            Assert.True(Ui.Active(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Checkmark_f"));
            Assert.True(Ui.Active(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween/Item_SecondBtn2/Checkmark_s"));
        }
    }

    [Fact]
    public void SellingPutsABagGoodsUpWithItsCountPriceAndTime()
    {
        using (Game game = OpenAuction())
        {
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Sell");
            // Two frames let the sell tab draw its bag and on-sale count before they are read.
            Ui.Frames(2);
            Assert.Equal("On sale: 1/5", Ui.Text(Sell + "/Lab_Count"));
            // Item_Goods21 is the bag goods with id 21, and Btn_JS in its tips puts it on the sell
            // panel.
            Ui.Click(Sell + "/Panel/Grid/Item_SellSList0/Item_Goods21");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_JS");
            Ui.Frames(2);
            // The panel starts at the 6 held, priced 120, which is 20 each. One less gives 5 for
            // 100, as the sent message shows.
            Assert.Equal("6", Ui.Text(Sell + "/Lab_Num"));
            Assert.Equal("120", Ui.Text(Sell + "/Lab_Price"));
            Ui.Click(Sell + "/Btn_SubNum");
            // One click of the time button moves the sale time to 48 hours.
            Ui.Click(Sell + "/Btn_Time");
            Assert.Equal("48 h", Ui.Text(Sell + "/Btn_Time/Label"));
            int before = game.Received().Count;
            Ui.Click(Sell + "/Btn_SellGoods");
            Assert.Equal("Sell", Ui.Text(Auction + "/UITip/Lab_Title"));
            // Cancelling closes the confirmation without sending, so the message read below comes
            // from the second, confirmed click.
            Ui.Click(Auction + "/UITip/Btn_Cancel");
            Assert.False(Ui.Active(Auction + "/UITip"));
            Ui.Click(Sell + "/Btn_SellGoods");
            Ui.Click(Auction + "/UITip/Btn_OK");
            MSGC2S_SELLAUCTION msg = game.SentAfter<MSGC2S_SELLAUCTION>(before);
            // Goods 21, 5 of them, 100 in all, for 48 hours.
            Assert.Equal(new[] { 21, 5, 100, 48 }, new[] { (int)msg.nGoodsID, msg.nCount, msg.nPrice, msg.nTime });

            // Nothing to sell, or as many on sale as allowed: told, nothing sent.
            Ui.Click(Sell + "/Btn_SellGoods");
            Assert.Equal("Put a goods to sell first", Ui.UIManager.CurrentTip);
            // The server's count now says 5 of 5, the cap.
            game.Server.SendLine("MSGS2C_PERSONALAUCTIONCOUNT {\"nCount\":5,\"nMaxCount\":5}");
            game.Until(() => Ui.Text(Sell + "/Lab_Count") == "On sale: 5/5");
            Ui.Click(Sell + "/Panel/Grid/Item_SellSList0/Item_Goods11");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_JS");
            Ui.Frames(2);
            Ui.Click(Sell + "/Btn_SellGoods");
            Assert.Equal("You have as many goods on sale as you may", Ui.UIManager.CurrentTip);
            // Since the mark only the first sale went out; the capped attempt sent nothing.
            Assert.Equal(1, game.CountAfter<MSGC2S_SELLAUCTION>(before));
        }
    }

    [Fact]
    public void TheBagTipsAuctionButtonOpensTheSellTabWithTheGoods()
    {
        // The shop's bag (the shop opens on the server's listings): the ruby is its second goods.
        using (Game game = Scenario.Start(Lines.Concat(new[] { "MSGS2C_SHOPOPEN {\"nShopID\":1,\"data\":[]}" }).ToArray()))
        {
            // The wait covers the added SHOPOPEN line, which opens the shop after the scenario's
            // lines.
            game.Until(() => Ui.Active("UIRoot/UIShop/Bag/Item_Good1"));
            Ui.Click("UIRoot/UIShop/Bag/Item_Good1");
            // Btn_PM in the ruby's tips opens the auction straight on its sell tab, with the ruby
            // and its held count of 6 already on the panel.
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_PM");
            Ui.Frames(2);
            Assert.True(Ui.Active(Sell));
            Assert.False(Ui.Active(Auction + "/UIBuy"));
            Assert.Equal("[00a2ff]Ruby[-]", Ui.Text(Sell + "/Lab_Name"));
            Assert.Equal("6", Ui.Text(Sell + "/Lab_Num"));
            // The buy tab then builds its type buttons and asks for the potions.
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Buy");
            // The first click on the buy tab asks for the Potions type, as a normal opening does.
            Assert.Equal(2, game.Sent<MSGC2S_QUESTAUCTION>().nType);
            Assert.Equal("Potions", Ui.Text(Auction + "/Panel_FBtn/Tabel/Btn_Buy/Tween/Item_SecondBtn2/Lab_Name"));
            Assert.False(Ui.Active(Sell));
        }
    }

    [Fact]
    public void MyGoodsOnSaleAndTheLogComeFromTheServersAnswers()
    {
        using (Game game = OpenAuction())
        {
            int before = game.Received().Count;
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Selling");
            // The request for the player's own goods on sale must go out at once.
            game.SentAfter<MSGC2S_PERSONALAUCTION>(before);
            // A second request before the answer is refused.
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Record");
            Assert.Equal("Waiting for the server's answer", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_LOGAUCTION>(before));
            // The answer frees the window for new requests and fills the rows with the player's
            // single goods on sale, marked Mine.
            game.Server.SendLine(Typed("MSGS2C_PERSONALAUCTION"));
            game.Until(() => Ui.Text(Rows + "0/Label_totalprice") == "40");
            Assert.Equal("Mine", Ui.Text(Rows + "0/LabMy"));
            Assert.False(Ui.Active(Rows + "1"));
            Ui.Click(Rows + "0");
            Assert.Equal("Take off sale", Ui.Text(Auction + "/UITip/Lab_Title"));
            Ui.Click(Auction + "/UITip/Btn_OK");
            // Taking it off sale sends the goods' id, 201, after the confirmation.
            Assert.Equal(201u, game.SentAfter<MSGC2S_CANCELAUCTION>(before).auctionid);

            // With the first answer in, the log request now goes out.
            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Record");
            game.SentAfter<MSGC2S_LOGAUCTION>(before);
            game.Server.SendLine(Typed("MSGS2C_LOGAUCTION"));
            game.Until(() => Ui.Active(Rows + "1"));
            Assert.Equal("30", Ui.Text(Rows + "0/Label_totalprice"));
            Assert.Equal("2", Ui.Text(Rows + "0/Label_unitprice"));
            // The log rows carry their age, total and unit price as the scenario's log answer
            // gives them; the second row has a negative total and no unit price.
            Assert.Equal("2 h ago", Ui.Text(Rows + "0/Label_Time"));
            Assert.Equal("-25", Ui.Text(Rows + "1/Label_totalprice"));
            Assert.Equal("None", Ui.Text(Rows + "1/Label_unitprice"));
        }
    }

    [Fact]
    public void TooFewGemsToBuyIsToldAndASearchShowsTheSameGoods()
    {
        using (Game game = OpenAuction())
        {
            int before = game.Received().Count;
            // The second row costs more gems than the player has, so confirming shows a tip and
            // sends nothing.
            Ui.Click(Rows + "1");
            Ui.Click(Auction + "/UITip/Btn_OK");
            Assert.Equal("Too few gems to buy it", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_BUYAUCTION>(before));

            Ui.Click(Auction + "/Panel_FBtn/Tabel/Btn_Sell");
            Ui.Click(Sell + "/Panel/Grid/Item_SellSList0/Item_Goods21");
            Ui.Click("UIRoot/UIGoodsTips/Bottons/Btn_JS");
            Ui.Frames(2);
            // The search asks with type -1 for goods like the one on the sell panel. When the
            // answer comes, the buy list shows those goods and the sell panel closes.
            Ui.Click(Sell + "/Btn_Search");
            Assert.Equal(-1, game.SentAfter<MSGC2S_QUESTAUCTION>(before).nType);
            game.Server.SendLine(Typed("MSGS2C_QUESTAUCTION"));
            game.Until(() => Ui.Active(Rows + "0") && Ui.Text(Rows + "0/Label_totalprice") == "90");
            Assert.False(Ui.Active(Sell));
        }
    }

    /// <summary>
    /// used is the gems already sent today, as reported by the scenario or by a SENDCOUNT line
    /// among more. The wait also needs Borin's packet and guild 3, so the window opens with all
    /// three in place, opened straight through UIManager rather than by a button.
    /// </summary>
    static Game OpenHongBao(int used = 30, params string[] more)
    {
        Game game = Scenario.Start(Lines.Concat(more).ToArray());
        game.Until(() => UIHongBao.HasHongBao("Borin") && UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 3 && UIHongBaoSend.usedMoney == used);
        Ui.UIManager.Open(UI_ID_NAME.UIHongBao);
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void ThePacketsAndLogsShowAndOpeningOneListsWhoGotHowMuch()
    {
        using (Game game = OpenHongBao())
        {
            Assert.True(Ui.Active("UIRoot/UIEffect/Btn_WantOneHongBao"));
            Assert.Equal("Borin", Ui.Text(HongBao + "/Panel/Grid/item0/labName"));
            // The first row is Borin's packet, 3 packets worth 30 gems; the second is the guild's
            // system packet, still to send.
            Assert.Equal("3 packets, 30 gems", Ui.Text(HongBao + "/Panel/Grid/item0/labInfo"));
            Assert.Equal("Send it", Ui.Text(HongBao + "/Panel/Grid/item1/labState"));
            Assert.Contains("Borin sent a red packet of 30 gems\nCyra got 8 gems from a red packet\n", Ui.Text(HongBao + "/PanelLog/lab"));
            int before = game.Received().Count;
            Ui.Click(HongBao + "/Panel/Grid/item0");
            Assert.Equal(1u, game.SentAfter<MSGC2S_REDPACKET_GET>(before).Index);
            game.Server.SendLine(Typed("MSGS2C_REDPACKET_RECEIVED"));
            game.Until(() => Ui.Active(HongBao + "/UIInfo/Panel/Grid/in1"));
            Assert.Equal("Borin", Ui.Text(HongBao + "/UIInfo/base/lab"));
            // The player got 12 of the 30 gems, and one of the 3 packets is left.
            Assert.Equal("12", Ui.Text(HongBao + "/UIInfo/labGet"));
            Assert.Equal("3 packets, 30 gems: 1 left", Ui.Text(HongBao + "/UIInfo/labInfo"));
            Assert.Equal("Cyra", Ui.Text(HongBao + "/UIInfo/Panel/Grid/in0/labName"));
            Assert.Equal("12", Ui.Text(HongBao + "/UIInfo/Panel/Grid/in1/labValue"));

            // All taken: the most is marked.
            game.Server.SendLine("MSGS2C_REDPACKET_RECEIVED {\"Index\":1,\"receiveMoney\":0,\"nCount\":2,\"nMoney\":20,\"data\":[{\"szName\":\"Cyra\",\"value\":8},{\"szName\":\"Dane\",\"value\":12}]}");
            game.Until(() => Ui.Text(HongBao + "/UIInfo/labInfo") == "2 packets, 20 gems: all taken");
            // With receiveMoney 0 and every packet taken, the no-get label shows. The row of
            // Dane's 12, more than Cyra's 8, carries the best mark.
            Assert.True(Ui.Active(HongBao + "/UIInfo/labNoGet"));
            Assert.True(Ui.Active(HongBao + "/UIInfo/Panel/Grid/in1/best"));
            Assert.False(Ui.Active(HongBao + "/UIInfo/Panel/Grid/in0/best"));
        }
    }

    [Fact]
    public void TheRedPacketWindowsHelpAndCloseButtons()
    {
        using (Game game = OpenHongBao())
        {
            Ui.Click(HongBao + "/btnHelp");
            Assert.Equal("Send gems to your guild in red packets; each member may open a packet once.", Ui.Text("UIRoot/UIHelp/Lab_Content"));
            Ui.Click(HongBao + "/Panel/Grid/item0");
            game.Server.SendLine(Typed("MSGS2C_REDPACKET_RECEIVED"));
            // The info panel opens on the server's answer, so the test waits for its close button
            // instead of clicking at once.
            game.Until(() => Ui.Active(HongBao + "/UIInfo/btnClose"));
            Ui.Click(HongBao + "/UIInfo/btnClose");
            Assert.False(Ui.Active(HongBao + "/UIInfo"));
            Ui.Click(HongBao + "/btnClose");
            Assert.False(Ui.Active(HongBao));
        }
    }

    [Fact]
    public void SendingKeepsTheCountIn1To30TheValueAtLeastTheCountAndWithinTheVipLimit()
    {
        using (Game game = OpenHongBao())
        {
            Ui.Click(HongBao + "/btnSend");
            Ui.Frames(2);
            // 30 gems sent today against a limit of 100, so 70 is the most one packet may hold.
            Assert.Equal("Sent today: 30/100", Ui.Text(Send + "/labLimit"));
            Ui.Click(Send + "/Item_Num/btnSubNum");
            Assert.Equal("1", Ui.Text(Send + "/Item_Num/InputNum/Label"));
            // More packets raise the value with them; a lower value lowers the count.
            Ui.Click(Send + "/Item_Num/btnAddNum");
            Ui.Click(Send + "/Item_Num/btnAddNum");
            // Two more packets make 3. Since the value may not be lower than the count, the value
            // rises with it to 3.
            Assert.Equal("3", Ui.Text(Send + "/Item_Value/InputValue/Label"));
            Ui.Click(Send + "/Item_Value/btnSubValue");
            // Lowering the value to 2 pulls the count down to 2.
            Assert.Equal("2", Ui.Text(Send + "/Item_Num/InputNum/Label"));
            // Beyond today's limit (100 - 30 used) or 30 packets: refused and told.
            Ui.Get<UIInput>(Send + "/Item_Value/InputValue").value = "71";
            Assert.Equal("Today's red packet limit is used up", Ui.UIManager.CurrentTip);
            Assert.Equal("2", Ui.Text(Send + "/Item_Value/InputValue/Label"));
            Ui.Get<UIInput>(Send + "/Item_Value/InputValue").value = "70";
            // 70 is accepted, but 31 packets is over the cap of 30, so the count returns to 2.
            Ui.Get<UIInput>(Send + "/Item_Num/InputNum").value = "31";
            Assert.Equal("At most 30 packets", Ui.UIManager.CurrentTip);
            Assert.Equal("2", Ui.Text(Send + "/Item_Num/InputNum/Label"));

            // An empty wish or a blocked word is told; with a wish the packet goes out.
            int before = game.Received().Count;
            // The mark comes before the three send clicks, so the message read below is the one
            // the accepted wish sends.
            Ui.Get<UIInput>(Send + "/InputTips").value = "";
            Ui.Click(Send + "/btnSend");
            Assert.Equal("Write a wish first", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Get<UIInput>(Send + "/InputTips").value = "swindle";
            Ui.Click(Send + "/btnSend");
            Assert.Equal("The wish holds a word that is not allowed", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Ui.Get<UIInput>(Send + "/InputTips").value = "Cheers";
            Ui.Click(Send + "/btnSend");
            MSGC2S_REDPACKET_GETINFO msg = game.SentAfter<MSGC2S_REDPACKET_GETINFO>(before);
            // Index 0 marks a packet of the player's own, carrying the 2 packets, 70 gems and the
            // wish.
            Assert.Equal(new object[] { 0u, 2, 70, "Cheers" }, new object[] { msg.Index, msg.nCount, msg.nMoney, msg.congratulations });
            Assert.False(Ui.Active(Send));
        }
    }

    [Fact]
    public void TheLimitUsedUpOrNoGuildStopsSendingAndASystemPacketGoesAsItIs()
    {
        using (Game game = OpenHongBao(100, "MSGS2C_REDPACKET_SENDCOUNT {\"nMoney\":100}"))
        {
            Ui.Click(HongBao + "/btnSend");
            Ui.Frames(2);
            // With all 100 used, the limit line turns red.
            Assert.Equal("[ff0000]Sent today: 100/100[-]", Ui.Text(Send + "/labLimit"));
            // The mark comes before the refused send, so the message found below is the system
            // packet's.
            int before = game.Received().Count;
            Ui.Click(Send + "/btnSend");
            Assert.Equal("Today's red packet limit is used up", Ui.UIManager.CurrentTip);
            Ui.Click(Send + "/btnClose");

            // The system packet: its count, value and wish as set, whatever the limit.
            Ui.Click(HongBao + "/Panel/Grid/item1");
            Ui.Frames(2);
            // The system packet's row opens the send panel already filled in, and its label
            // replaces the daily limit line.
            Assert.Equal("5", Ui.Text(Send + "/Item_Num/InputNum/Label"));
            Assert.Equal("The guild's system packet", Ui.Text(Send + "/labLimit"));
            Ui.Click(Send + "/btnSend");
            MSGC2S_REDPACKET_GETINFO msg = game.SentAfter<MSGC2S_REDPACKET_GETINFO>(before);
            // Index 2 is the system packet, and it goes out with 5 packets and 50 gems although
            // the limit is used up.
            Assert.Equal(new object[] { 2u, 5, 50, "Good luck and great fortune" }, new object[] { msg.Index, msg.nCount, msg.nMoney, msg.congratulations });

            // familyid 0 leaves the player without a guild, so the send button refuses before the
            // panel opens.
            game.Server.SendLine("MSGS2C_MYTRADEINFO {\"familyid\":0}");
            game.Until(() => UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0);
            Ui.Click(HongBao + "/btnSend");
            Assert.Equal("Sending red packets takes a guild and the VIP privilege", Ui.UIManager.CurrentTip);
            Assert.False(Ui.Active(Send));
        }
    }

    [Fact]
    public void ASystemPacketKeepsItsValueWhenLessIsLeftOfTheLimit()
    {
        using (Game game = OpenHongBao(80, "MSGS2C_REDPACKET_SENDCOUNT {\"nMoney\":80}"))
        {
            // With 80 used only 20 is left, yet the system packet still sends its full 50.
            int before = game.Received().Count;
            Ui.Click(HongBao + "/Panel/Grid/item1");
            Ui.Frames(2);
            Ui.Click(Send + "/btnSend");
            MSGC2S_REDPACKET_GETINFO msg = game.SentAfter<MSGC2S_REDPACKET_GETINFO>(before);
            Assert.Equal(new object[] { 2u, 5, 50 }, new object[] { msg.Index, msg.nCount, msg.nMoney });
        }
    }

    /// <summary>
    /// questState 1 swaps the scenario's quest list for the one typed in its comments, which leaves
    /// the bounty ready to claim; any other value keeps the file's list. The bounty detail answer
    /// is added in both cases. The wait ends once the first bounty row has a name.
    /// </summary>
    static Game OpenXuanShang(int questState)
    {
        string[] lines = Lines.Select(l => l.StartsWith("MSGS2C_QUEST_LIST") && questState == 1 ? Typed("MSGS2C_QUEST_LIST") : l)
            .Concat(new[] { Typed("MSGS2C_QUERYREWARDQUESTDETAIL") }).ToArray();
        Game game = Scenario.Start(lines);
        game.Until(() => Ui.Active(XuanShang + "/g0") && Ui.Text(XuanShang + "/g0/lab1") != "");
        return game;
    }

    static float[] Place()
    {
        // Only x and z are compared: the spot on the ground plane where the player stands.
        UnityEngine.Vector3 p = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        return new[] { p.x, p.z };
    }

    [Fact]
    public void FindWayWalksToTheBountysMonsterAndATransferPutsThePlayerThere()
    {
        using (Game game = OpenXuanShang(2))
        {
            // The Grey Wolf King (WolfKing) stands at (4, 16) of map 1; the player at (10, 10).
            Ui.Call(XuanShang, "_FindWay");
            // After one frame the find-way button shows, and the walk has started but not arrived.
            Ui.Frames(1);
            Assert.True(Ui.Active("UIRoot/UIEffect/SprFindWay/Move_Btn"));
            Assert.NotEqual(new[] { 4f, 16f }, Place());
            // Arrival is marked by the auto-fight indicator appearing, at the King's spot.
            game.Until(() => Ui.Active("UIRoot/UIEffect/SprAutoFight"));
            Assert.Equal(new[] { 4f, 16f }, Place());

            // The region entry puts the player back at (10, 10). The detail is sent again, and the
            // wait covers both before the transfer.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"nMapResID\":1,\"nRegionID\":1,\"fX\":10,\"fZ\":10}");
            game.Server.SendLine(Typed("MSGS2C_QUERYREWARDQUESTDETAIL"));
            game.Until(() => Ui.Active(XuanShang + "/g0") && Place()[0] == 10f);
            Ui.Call(XuanShang, "_TransferTo");
            // This is checked right after the call with no frames run: the transfer moves the
            // player at once, unlike the walk.
            Assert.Equal(new[] { 4f, 16f }, Place());
        }
    }

    [Fact]
    public void ClosingTheRewardWalksToTheMonsterNearestThePlayersLevel()
    {
        using (Game game = OpenXuanShang(2))
        {
            // A level 12 player: the Wolf (level 10) at (15, 5) rather than the Wolf King (30).
            game.Server.SendLine(Scenario.MainPlayer.Replace("\"byLevel\":32", "\"byLevel\":12"));
            game.Until(() => Ui.Main.byLevel == 12);
            // The random reward shows its goods window, and the walk waits until GoodsHide closes
            // it.
            Ui.Call(XuanShang, "_GetRandom");
            game.Until(() => Ui.Active(XuanShang + "/UIGoods"));
            Ui.Call(XuanShang, "GoodsHide");
            game.Until(() => Ui.Active("UIRoot/UIEffect/SprAutoFight"));
            // Level 12 is 2 from the Wolf's 10 and 18 from the King's 30, so the Wolf is chosen.
            Assert.Equal(new[] { 15f, 5f }, Place());
        }
    }

    [Fact]
    public void TheBountyDetailOpensItsWindowAndRefreshFinishAndAutoSendTheirRequests()
    {
        using (Game game = OpenXuanShang(2))
        {
            Assert.Equal("Grey Wolf King", Ui.Text(XuanShang + "/g0/lab1"));
            Assert.Equal("Bounty 1/20", Ui.Text(XuanShang + "/g0/lab2"));
            // Exp is shown in units of ten thousand: 24000 reads 2.4w, as 60000 later reads 6w.
            Assert.Equal("2.4w", Ui.Text(XuanShang + "/g0/lab3"));
            Assert.Equal("Free (1)", Ui.Text(XuanShang + "/g0/labRefresh"));
            // The star sprite's width follows the star level, and the refresh below widens it from
            // 70 to 105.
            Assert.Equal(70, Ui.Get<UISprite>(XuanShang + "/g0/spStar").width);
            Assert.True(Ui.Active(XuanShang + "/g0/btnFinish"));
            Assert.False(Ui.Active(XuanShang + "/g0/btnGet"));
            int before = game.Received().Count;
            Ui.Call(XuanShang, "_RefreshFree");
            Assert.Equal(0, game.SentAfter<MSGC2S_REFRESHSTARREWARDQUEST>(before).nType);
            game.Server.SendLine(Typed("MSGS2C_REFRESHSTARREWARDQUEST"));
            game.Until(() => Ui.Text(XuanShang + "/g0/lab3") == "3.6w");
            // The free refresh has been used, so the label shows a figure in place of Free (1).
            Assert.Equal("5", Ui.Text(XuanShang + "/g0/labRefresh"));
            Assert.Equal(105, Ui.Get<UISprite>(XuanShang + "/g0/spStar").width);

            // Finishing at once asks first, and the OK in the message tip sends the request.
            Ui.Call(XuanShang, "_FinishNow");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            game.SentAfter<MSGC2S_QSHELLOUTREWARDQUEST>(before);
            Ui.Call(XuanShang, "_SendAutoStateValue");
            // The auto toggle sends state 1, and its tick is waited for after the server echoes
            // that state.
            Assert.Equal(1, game.SentAfter<MSGC2S_AUTO_UPDATE_STAR>(before).nState);
            game.Server.SendLine("MSGS2C_AUTO_UPDATE_STAR {\"nState\":1}");
            game.Until(() => Ui.Active(XuanShang + "/g0/btnAutoStart/Gou"));

            // Five stars: a refresh is refused and told.
            game.Server.SendLine("MSGS2C_REFRESHSTARREWARDQUEST {\"nStarLv\":5,\"nRewardExp\":60000}");
            game.Until(() => Ui.Text(XuanShang + "/g0/lab3") == "6w");
            // At 5 stars the free refresh is refused; the count of 1 since the mark is the earlier
            // refresh.
            Ui.Call(XuanShang, "_RefreshFree");
            Assert.Equal("The bounty already has 5 stars", Ui.UIManager.CurrentTip);
            Assert.Equal(1, game.CountAfter<MSGC2S_REFRESHSTARREWARDQUEST>(before));
        }
    }

    [Fact]
    public void ADeliverableBountyIsClaimedAndItsWayIsRefused()
    {
        using (Game game = OpenXuanShang(1))
        {
            Assert.True(Ui.Active(XuanShang + "/g0/btnGet"));
            Assert.False(Ui.Active(XuanShang + "/g0/btnFinish"));
            // Finding the way to a finished bounty is refused with a tip, while claiming sends its
            // own request.
            Ui.Call(XuanShang, "_FindWay");
            Assert.Equal("The bounty is done: claim its reward", Ui.UIManager.CurrentTip);
            int before = game.Received().Count;
            Ui.Call(XuanShang, "_Get");
            game.SentAfter<MSGC2S_ACHIEVEREWARDQUEST>(before);
        }
    }

    [Fact]
    public void ClosingTheRewardsTakesThePlayerToTheMonstersToFightByItself()
    {
        using (Game game = OpenXuanShang(2))
        {
            Ui.Call(XuanShang, "_GetRandom");
            // 200 frames with the reward window open pass without auto-fight starting. It starts
            // after GoodsHide, and the find-way indicator is then gone.
            Ui.Frames(200);
            Assert.False(Ui.Active("UIRoot/UIEffect/SprAutoFight"));
            Ui.Call(XuanShang, "GoodsHide");
            game.Until(() => Ui.Active("UIRoot/UIEffect/SprAutoFight"));
            Assert.True(Ui.Main.AutoFight);
            Assert.False(Ui.Active("UIRoot/UIEffect/SprFindWay"));
        }
    }

    /// <summary>
    /// Waits for adventure 1's info, from the scenario or the extra lines. It then opens the window
    /// straight through UIManager and lets it draw for two frames.
    /// </summary>
    static Game OpenAdventure(params string[] more)
    {
        Game game = Scenario.Start(Lines.Concat(more).ToArray());
        game.Until(() => UnitySingleton<QuestManager>.Instance.GetAdventureInfo(1) != null);
        Ui.UIManager.Open(UI_ID_NAME.UIAdventureQuest);
        Ui.Frames(2);
        return game;
    }

    [Fact]
    public void AnAdventureShowsItsStarsAndGoingAndClaimingSendTheirRequests()
    {
        using (Game game = OpenAdventure())
        {
            const string Hermit = Adventure + "/Quests/Item_AdQuest1";
            Assert.Equal("Old Hermit", Ui.Text(Hermit + "/Function/LabName"));
            // Cohesion is 30 of 50, and the slider shows the same ratio, 30/50 = 0.6.
            Assert.Equal("30/50", Ui.Text(Hermit + "/Function/Lab_Num"));
            Assert.Equal(0.6f, Ui.Get<UISlider>(Hermit + "/Slider").value);
            Assert.Equal(35, Ui.Get<UISprite>(Hermit + "/Function/star").width);
            // The first star reward can be claimed; the second is not reached yet.
            Assert.True(Ui.Active(Adventure + "/Rewards/Item_AdventureReward1/btn_Get"));
            Assert.True(Ui.Active(Adventure + "/Rewards/Item_AdventureReward2/btn_No"));
            int before = game.Received().Count;
            Ui.Call(Hermit, "FindNpc");
            Assert.Equal(1, game.SentAfter<MSGC2S_MISC_ADVENTURE_PATHWAYNPC>(before).id);
            Ui.Call(Adventure + "/Rewards/Item_AdventureReward1", "GetReward");
            MSGC2S_MISC_ADVENTURE_GETREWARD msg = game.SentAfter<MSGC2S_MISC_ADVENTURE_GETREWARD>(before);
            Assert.Equal(new[] { 1, 1 }, new[] { msg.id, (int)msg.star });

            // Claimed, and the adventure under way: its row shows it.
            game.Server.SendLine("MSGS2C_ADVENTURE_INFO {\"adventureID\":1,\"data\":[{\"id\":1,\"star\":1,\"cohesion\":30}]}");
            game.Until(() => Ui.Active(Adventure + "/Rewards/Item_AdventureReward1/sprIsGet"));
            // adventureID 1 marks the hermit's adventure as under way, so its row shows doing and
            // hides the go button.
            Assert.True(Ui.Active(Hermit + "/State_doing"));
            Assert.False(Ui.Active(Hermit + "/Btn_Go"));

            // Another adventure's row shows its own star rewards.
            Ui.Click(Adventure + "/Quests/Item_AdQuest2");
            Ui.Frames(2);
            // The reward rows now belong to adventure 2: its first reward's count reads 8, and it
            // has no third star reward.
            Assert.Equal("8", Ui.Text(Adventure + "/Rewards/Item_AdventureReward1/Item_Goods1/Lab_BR"));
            Assert.False(Ui.Active(Adventure + "/Rewards/Item_AdventureReward3"));
            Ui.Click(Adventure + "/Btn_Close");
            Assert.False(Ui.Active(Adventure));
        }
    }

    [Fact]
    public void AnAdventureTooHighOrWhileAnotherIsUnderWayIsRefused()
    {
        using (Game game = OpenAdventure("MSGS2C_ADVENTURE_INFO {\"adventureID\":0,\"data\":[{\"id\":1,\"star\":3,\"cohesion\":100},{\"id\":3,\"star\":0,\"cohesion\":0}]}"))
        {
            // The extra line comes after the scenario's lines, so the wait is for adventure 3,
            // which only that line holds.
            game.Until(() => UnitySingleton<QuestManager>.Instance.GetAdventureInfo(3) != null);
            Ui.Frames(2);
            // Star 3 with cohesion 100 reads as all stars reached, with the slider full.
            Assert.Equal("All stars reached", Ui.Text(Adventure + "/Quests/Item_AdQuest1/Function/Lab_Num"));
            Assert.Equal(1f, Ui.Get<UISlider>(Adventure + "/Quests/Item_AdQuest1/Slider").value);
            // Adventure 3 is locked for the player's level, so going there is refused.
            Assert.True(Ui.Active(Adventure + "/Quests/Item_AdQuest3/objLock"));
            int before = game.Received().Count;
            Ui.Call(Adventure + "/Quests/Item_AdQuest3", "FindNpc");
            Assert.Equal("Your level is too low", Ui.UIManager.CurrentTip);
            // adventureID 2 puts another adventure under way, so going to adventure 1 is refused
            // too.
            game.Server.SendLine("MSGS2C_ADVENTURE_INFO {\"adventureID\":2,\"data\":[{\"id\":1,\"star\":3,\"cohesion\":100}]}");
            game.Until(() => UnitySingleton<QuestManager>.Instance.adventureID == 2);
            Ui.Call(Adventure + "/Quests/Item_AdQuest1", "FindNpc");
            Assert.Equal("An adventure is already under way", Ui.UIManager.CurrentTip);
            Assert.Equal(0, game.CountAfter<MSGC2S_MISC_ADVENTURE_PATHWAYNPC>(before));
        }
    }
}
