using System.Linq;

/// <summary>Scenario lines the server stand-in sends once the client has entered (the player of host/scenarios/main_screen.txt).</summary>
public static class Scenario
{
    /// <summary>2026-01-01 20:05:00 UTC.</summary>
    public const ulong ServerTime = 1767297900000;

    public const string MainPlayer = "MSGS2C_MAINPLAYER_INFO {\"dwID\":7,\"szName\":\"Aria\",\"byLevel\":32,\"byOccupation\":1,\"OccStage\":0,\"Hp\":750,\"MaxHP\":1000,\"Mp\":200,\"MaxMP\":400,\"PowerValue\":12345,\"vipLevel\":2,\"vipRealLevel\":2,\"vipTime\":1767400000,\"Gold\":30000,\"Gem\":80,\"Coupons\":20,\"serverTime\":1767297900000}";

    public const string Goods = "MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":11,\"nGoodsIndex\":2002,\"nAmount\":5,\"nPos\":0,\"nQuality\":2},{\"nID\":12,\"nGoodsIndex\":1003,\"nAmount\":1,\"nPos\":1,\"nQuality\":4,\"nUpgradeLevel\":2},{\"nID\":13,\"nGoodsIndex\":1003,\"nAmount\":1,\"nPos\":1,\"bEquip\":1,\"nQuality\":3}]}";

    public const string Quests = "MSGS2C_QUEST_LIST {\"bAll\":1,\"data\":[{\"nGroupID\":1,\"nCur\":3,\"nMax\":10,\"data\":\"AQAAAB4AAAAAAAAAAAAAAAAAAADhkwQA4pMEAAAAAAAAAAAAAAAAAAAAAAABAAAAAgAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA\"},{\"nGroupID\":1,\"nCur\":0,\"nMax\":0,\"data\":\"AgAAAB4AAAAAAAAAAAAAAAAAAADjkwQA5JMEAAAAAAAAAAAAAAAAAAAAAAACAAAAAQAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAABYAgAAAAAAAAAAAAAAAAAAAAAA\"}]}";

    public const string Buffs = "MSGS2C_BUFFSHOW {\"buffdatas\":[{\"id\":1,\"Level\":1,\"begintime\":1767297000,\"lastTime\":1767300600,\"OverLayIndex\":-1},{\"id\":9,\"Level\":1,\"begintime\":1767297000,\"lastTime\":1767300600}],\"activebuffs\":[{\"buffID\":2,\"endTime\":1767384300,\"value1\":2,\"value2\":24,\"value3\":0}]}";

    public const string Achieve = "MSGS2C_ACHIEVE_INFO {\"values\":[{\"nScriptIdx\":1,\"nValue\":32},{\"nScriptIdx\":2,\"nValue\":400}],\"finished\":[{\"nScriptIdx\":1,\"nQueueIdx\":1},{\"nScriptIdx\":1,\"nQueueIdx\":2}],\"rewards\":[{\"nScriptIdx\":1,\"nQueueIdx\":2}]}";

    /// <summary>The game entered with these lines, once its main screen is up and the player's data has arrived.</summary>
    public static Game Start(params string[] lines)
    {
        Game game = new Game(new[] { MainPlayer }.Concat(lines).ToArray());
        game.Until(() => Ui.UIManager.MainUIShown && Ui.Main != null && Ui.Main.dwID == 7);
        Ui.Frames(3);
        return game;
    }

    /// <summary>Waits for a server message of type T that comes after the `before` messages received so far.</summary>
    public static T SentAfter<T>(this Game game, int before) where T : class
    {
        T msg = null;
        game.Until(() => (msg = game.Received().Skip(before).OfType<T>().LastOrDefault()) != null);
        return msg;
    }

    /// <summary>Runs a few frames and tells how many messages of type T the server got after `before`.</summary>
    public static int CountAfter<T>(this Game game, int before)
    {
        System.Threading.Thread.Sleep(50);
        Ui.Frames(3);
        return game.Received().Skip(before).OfType<T>().Count();
    }
}
