/// <summary>
/// The server's answers of the auction, the guild red packets, the bounty quests and the
/// adventures, into the lists, statics and handlers their screens read (added in App.Awake).
/// </summary>
public partial class PlayerManager
{
    /// <summary>
    /// Each handler copies its message into shared lists or screen statics and raises the flags
    /// those screens check. data is looked up once here and captured by the handlers.
    /// </summary>
    public static void AddAuctionHandlers(NetManager net)
    {
        DataManager data = UnitySingleton<DataManager>.Instance;
        net.AddHandler<MSGS2C_PERSONALAUCTIONCOUNT>(msg =>
        {
            UIAuctionSell.sellingCount = msg.nCount;
            UIAuctionSell.sellingMax = msg.nMaxCount;
            UIAuctionSell.bRefreshCount = true;
        });
        net.AddHandler<MSGS2C_QUESTAUCTION>(msg =>
        {
            data.AuctionAllList.Clear();
            // Each list message replaces its list whole; null data empties the list.
            data.AuctionAllList.AddRange(msg.data ?? new AuctionInfo[0]);
            // A search (from the sell panel) shows the goods being sold; otherwise the buy list.
            if (UIAuction.startSelect)
                UIAuction.refreshSelect = true;
            else
                UIAuction.refreshAuc = true;
        });
        net.AddHandler<MSGS2C_PERSONALAUCTION>(msg =>
        {
            data.AuctionSellingList.Clear();
            data.AuctionSellingList.AddRange(msg.data ?? new AuctionInfo[0]);
            UIAuction.refreshSelling = true;
        });
        net.AddHandler<MSGS2C_LOGAUCTION>(msg =>
        {
            data.AuctionLogList.Clear();
            data.AuctionLogList.AddRange(msg.data ?? new AuctionLogInfo[0]);
            UIAuction.refreshLog = true;
        });
        net.AddHandler<MSGS2C_BUYAUCTION>(msg =>
        {
            UIAuction auction = UnitySingleton<UIManager>.Instance.GetUI<UIAuction>(UI_ID_NAME.UIAuction);
            // The auction screen is updated first, while the bought item is still in both lists;
            // the item is then removed from the buy and selling lists by auctionid.
            if (auction != null)
                auction.UpdateGoods(msg.auctionid);
            data.AuctionAllList.RemoveAll(a => a.auctionid == msg.auctionid);
            data.AuctionSellingList.RemoveAll(a => a.auctionid == msg.auctionid);
        });

        net.AddHandler<MSGS2C_REDPACKET_STATE>(msg =>
        {
            // UIHongBao receives every state. Only state 1 sets bHaveOneHongBao, and no other
            // state clears it here.
            UIHongBao.OnHongBaoState(msg);
            // A packet to open: the effect overlay's button shows.
            if (msg.state == 1)
            {
                data.bHaveOneHongBao = true;
                UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
                if (effect != null)
                    effect.ShowBtnHongBao(true);
            }
        });
        // Only familyid of the trade info is taken from this message.
        net.AddHandler<MSGS2C_MYTRADEINFO>(msg => UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid = msg.familyid);
        net.AddHandler<MSGS2C_REDPACKET_RECEIVED>(UIHongBao.OnHongBaoInfo);
        net.AddHandler<MSGS2C_REDPACKET_NOTICE>(UIHongBao.OnLogs);
        net.AddHandler<MSGS2C_REDPACKET_SENDCOUNT>(UIHongBao.OnLimitMoney);

        // Two handlers are added for the same message: QuestManager's first, then the window's.
        net.AddHandler<MSGS2C_QUERYREWARDQUESTDETAIL>(QuestManager.SetBountyMonster);
        net.AddHandler<MSGS2C_QUERYREWARDQUESTDETAIL>(UIXuanShang.Open);
        net.AddHandler<MSGS2C_REFRESHSTARREWARDQUEST>(UIXuanShang.SetData);
        // The value is stored before the flag that tells UIXuanShang to read it.
        net.AddHandler<MSGS2C_AUTO_UPDATE_STAR>(msg =>
        {
            UIXuanShang.AutoStateValue = msg.nState;
            UIXuanShang.bAutoStateValue = true;
        });

        net.AddHandler<MSGS2C_ADVENTURE_INFO>(msg =>
        {
            QuestManager quests = UnitySingleton<QuestManager>.Instance;
            quests.adventureID = msg.adventureID;
            quests.adventures.Clear();
            // Rebuilt keyed by id: a repeated id keeps the last entry, and null data leaves no
            // adventures.
            foreach (AdventureInfo info in msg.data ?? new AdventureInfo[0])
                quests.adventures[info.id] = info;
            UIAdventureQuest.SetUpdate();
        });
    }
}
