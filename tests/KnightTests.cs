using Xunit;

/// <summary>The knight ranks' list of the hero boss challenge screen.</summary>
public class KnightTests
{
    const string List = "UIRoot/UIGameActive/UIArena_Mercenary/ObjChallenge/Knight/UIKnight";

    [Fact]
    public void TheKnightListShowsEachRankItsBonusesAndStateAgainstThePlayersRank()
    {
        using (Game game = Scenario.Start("MSGS2C_KNIGHT_INFO {\"knightid\":2}"))
        {
            game.Until(() => UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID == 2);
            Ui.Call("UIRoot/UITopRight_Btn", "OnClick", "Btn_DayTarget");
            Ui.Call("UIRoot/UIGameActive", "ShowHeroRoom");
            Ui.Click("UIRoot/UIGameActive/UIArena_Mercenary/ObjChallenge/Knight/Btn_Knight");

            Assert.True(Ui.Active(List));
            Assert.Equal("Squire", Ui.Text(List + "/Grid/Item_Knight_1/LabName"));
            Assert.Equal("Knight", Ui.Text(List + "/Grid/Item_Knight_2/LabName"));
            Assert.Equal("Attack\nHealth", Ui.Text(List + "/Grid/Item_Knight_2/LabProName"));
            Assert.Equal("+120\n+800", Ui.Text(List + "/Grid/Item_Knight_2/LabProValue"));
            Assert.Equal("Reached", Ui.Text(List + "/Grid/Item_Knight_1/LabState"));
            Assert.Equal("In use", Ui.Text(List + "/Grid/Item_Knight_2/LabState"));
            Assert.Equal("Not reached", Ui.Text(List + "/Grid/Item_Knight_3/LabState"));

            // A new rank redraws the open list's states.
            game.Server.SendLine("MSGS2C_KNIGHT_INFO {\"knightid\":3}");
            game.Until(() => Ui.Text(List + "/Grid/Item_Knight_3/LabState") == "In use");
            Assert.Equal("Reached", Ui.Text(List + "/Grid/Item_Knight_2/LabState"));
        }
    }
}
