using Xunit;

/// <summary>The marks window (UIYinji) as the seal activity of the daily targets opens it.</summary>
public class MarksTests
{
    const string Row = "UIRoot/UIGameActive/DayActive/Grid/206";
    const string Marks = "UIRoot/UIYinji";

    /// <summary>The game with a seal in the bag that fits an empty slot, the daily targets open.</summary>
    static Game OpenTargets()
    {
        Game game = Scenario.Start("MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":22,\"nGoodsIndex\":7102,\"nAmount\":1,\"nPos\":2}]}");
        game.Until(() => Ui.Main.Package.Count == 1);
        // The window's page outlives a game (the window's Hide resets it; a game's end skips that).
        UIYinji.curShowUIType = UIYinji.wantOpenUI = UIYinji_Type.NULL;
        UIYinji.SpecialID = 0;
        Ui.Call("UIRoot/UITopRight_Btn", "OnClick", "Btn_DayTarget");
        return game;
    }

    [Fact]
    public void TheSealActivityOpensTheMarksWindowOnTheSealPage()
    {
        using (Game game = OpenTargets())
        {
            Assert.Equal("Seal marks", Ui.Text(Row + "/Lab_Name"));
            Ui.Click(Row + "/btn_GetReward");
            Ui.Frames(2);
            Assert.False(Ui.Active("UIRoot/UIGameActive"));
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem"));
            Assert.Equal("Icon_seal_helm", Ui.Sprite(Marks + "/UIMoyinSystem/UIMyGoodsPanel/Item_MoyinList_1/Item_Goods22/SprIcon"));
            Assert.True(Ui.Active(Marks + "/Toggles/Checkmark"));
            Assert.False(Ui.Active(Marks + "/Toggles/ToggleMoyin/Lock"));
            // The seal page's red dot (a seal fits the empty helm slot) shows on its toggle.
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/ObjEquipList/1/Item_MoyinInfo_2/RedTip"));
            UIYinji.bRefreshRed = true;
            Ui.Frames(2);
            Assert.Equal(UIMoyinSystem.HaveRedTip, Ui.Active(Marks + "/Toggles/ToggleMoyin/sprRedTip"));
            Assert.True(UIYinji.HaveRedTip);

            // Hiding the window forgets the page.
            Ui.Call(Marks, "Hide");
            Ui.Frames(2);
            Assert.False(Ui.Active(Marks));
            Assert.Equal(UIYinji_Type.NULL, UIYinji.curShowUIType);
        }
    }

    [Fact]
    public void AWayToTheEnhancePanelOpensItOnceAndTheSealToggleShowsTheSealScreenAgain()
    {
        using (Game game = OpenTargets())
        {
            new GoWayInfo { UIID = UI_ID_NAME.UIYinji, SpecialType = (int)UIYinji_Type.Moyin, SpecialType2 = 1 }.GoWay(62);
            Ui.Frames(2);
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/UIMoyinJP"));
            Assert.False(Ui.Active(Marks + "/UIMoyinSystem/ObjEquipList"));
            Assert.Equal(0, UIYinji.SpecialID);

            // The toggle of the page already shown does nothing; a way while the window is open
            // switches it on the next physics step, to the seal page when the way names no page.
            Ui.Click(Marks + "/Toggles/ToggleMoyin");
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/UIMoyinJP"));
            new GoWayInfo { UIID = UI_ID_NAME.UIYinji, SpecialType = (int)UIYinji_Type.Holyyin }.GoWay(62);
            Ui.Frames(2);
            Assert.False(Ui.Active(Marks + "/UIMoyinSystem"));
            Ui.Click(Marks + "/Toggles/ToggleMoyin");
            Ui.Frames(2);
            Assert.True(Ui.Active(Marks + "/UIMoyinSystem/ObjEquipList"));
            Assert.False(Ui.Active(Marks + "/UIMoyinSystem/UIMoyinJP"));
        }
    }
}
