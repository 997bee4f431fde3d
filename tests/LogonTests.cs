/*
 * Runs the logon against a Game and checks both directions: the messages the client produced, by
 * type name and field, and server lines reaching handlers the test registers. The second test
 * hands Game a setup callback that registers typed handlers before any traffic, plus a first
 * scenario line; a later line goes out live through game.Server and is awaited with Until.
 */
using System.Linq;
using Xunit;

public class LogonTests
{
    [Fact]
    public void LogsOnInOrderAndEntersTheGame()
    {
        using (Game game = new Game())
        {
            var names = game.Received().Select(m => m.GetType().Name).ToArray();
            // Order matters here: the version check, then the login, then the server selection.
            Assert.Equal(new[] { "UserVerifyVerCmd", "UserLoginnewInLoginCmd", "SelectServerQuestCmd" }, names);
            var login = game.Sent<UserLoginnewInLoginCmd>();
            Assert.Equal("player1", login.pstrName);
            Assert.Equal("127.0.0.1", login.pstrIP);
            var select = game.Sent<SelectServerQuestCmd>();
            Assert.Equal(1000u, select.accid);
            Assert.Equal(1, select.zoneid);
            // Both server entries end up in LoginInfo.Servers once logon is done.
            Assert.Equal(2, LoginInfo.Servers.Length);
        }
    }

    [Fact]
    public void ScenarioAndTypedMessagesReachTheClientDecoded()
    {
        MSGS2C_MELEE_FIRSTPLAYER_DATA stage = null;
        MSGS2C_HEROROOM_PROFIC profic = null;
        using (Game game = new Game(net =>
            {
                net.AddHandler<MSGS2C_MELEE_FIRSTPLAYER_DATA>(m => stage = m);
                net.AddHandler<MSGS2C_HEROROOM_PROFIC>(m => profic = m);
            },
            "MSGS2C_MELEE_FIRSTPLAYER_DATA {\"stage\":3,\"type\":2,\"equipdata\":\"AQID\"}"))
        {
            // Until waits until the handler has stored the message; its string field arrives as
            // the bytes the next assertions list.
            game.Until(() => stage != null);
            Assert.Equal(3, stage.stage);
            Assert.Equal(new byte[] { 1, 2, 3 }, stage.equipdata);
            game.Server.SendLine("MSGS2C_HEROROOM_PROFIC {}");
            game.Until(() => profic != null);
        }
    }
}
