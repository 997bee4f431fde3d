/*
 * Checks the shared pieces every screen relies on: UIManager opening, replacing and closing
 * windows, the Helper and MyColor text formatters, config loading from App.DataPath, and the
 * server clock that Ui.Frames advances. The window and clock tests run inside a Scenario.Start
 * game that using disposes at the end. The config test points App.DataPath at a temporary folder
 * and puts it back in finally.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The rules the screens rest on: UIManager's windows, the helpers' text, config loading.</summary>
public class FrameTests
{
    [Fact]
    public void UIManagerOpensAFreshCopyOfAWindowEachTimeAndRunsItsOpenEventsOnce()
    {
        using (Game game = Scenario.Start())
        {
            // UI_ID_NAME.None opens nothing, so Open returns null before any open event is
            // registered.
            Assert.Null(Ui.UIManager.Open(UI_ID_NAME.None));
            int opened = 0;
            // The handler only counts calls, and after the two Opens below the count must still be
            // 1.
            Ui.UIManager.AddOpenEvent((int)UI_ID_NAME.UIAchievement, id => opened++);
            UnityEngine.GameObject first = Ui.UIManager.Open(UI_ID_NAME.UIAchievement);
            // A second Open builds a new object instead of reusing the first one. The old copy is
            // left inactive, and GetUIByID afterwards returns the live copy.
            Assert.NotSame(first, Ui.UIManager.Open(UI_ID_NAME.UIAchievement));
            Assert.False(first.activeSelf);
            Assert.Equal(1, opened);
            first = Ui.UIManager.GetUIByID(UI_ID_NAME.UIAchievement);
            Assert.Equal(UI_ID_NAME.UIAchievement, first.GetComponent<UIAchievement>().uiID);
            Assert.Same(Ui.UIManager.UIRoot.transform, first.transform.parent);
            // The reopen data pairs UIMall with UIAchievement, yet CloseAllCommon(false) must
            // still close both of them while UITopLeft_New stays open.
            UIManager.SetUIReOpenData(UI_ID_NAME.UIMall, UI_ID_NAME.UIAchievement);
            Ui.UIManager.CloseAllCommon(false);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchievement));
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMall));
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UITopLeft_New));
        }
    }

    [Fact]
    public void HelpersWriteNumbersTimesAndColours()
    {
        Assert.Equal("9999", Helper.GetNumShowString(9999, 1));
        // 25000 / 10000 = 2.5, so the w suffix starts at 10000. 9999 stays plain, and an exact
        // 10000 shows as 1w with no decimal.
        Assert.Equal("2.5w", Helper.GetNumShowString(25000, 1));
        Assert.Equal("1w", Helper.GetNumShowString(10000, 1));
        // 123456789 / 100000000 = 1.23..., which shows as 1.2 with the y suffix.
        Assert.Equal("1.2y", Helper.GetNumShowString(123456789, 1));
        // 3661 s is 1 h + 1 min + 1 s. A negative count is shown as all zeros.
        Assert.Equal("01:01:01", Helper.TimeToString(3661));
        Assert.Equal("00:00:00", Helper.TimeToString(-5));
        // 65 s is shown as minutes and seconds only: 1 min 5 s.
        Assert.Equal("01:05", Helper.GetTimeShow(65));
        Assert.Equal("[ff0000]no[-]", MyColor.GetColor("no", EMyColor.Red));
        Assert.Equal("[d200ff]x[-]", MyColor.GetColor("x", (EMyColor)4));
    }

    [Fact]
    public void AMissingOrBrokenConfigGivesNothingAndAMissingStringIsEmpty()
    {
        string saved = App.DataPath;
        // A unique folder name for each run keeps repeated runs from colliding.
        string dir = Path.Combine(Path.GetTempPath(), "config-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            // Only the buff file exists, and its ID is not a number. The skill file is missing.
            // Both loads must return null.
            File.WriteAllText(Path.Combine(dir, "ui_buff.xml"), "<Root><Buff ID=\"x\"/></Root>");
            App.DataPath = dir;
            Assert.Null(DataManager.LoadUIConfig<XMLBuffConfig>("ui_buff.xml"));
            Assert.Null(DataManager.LoadUIConfig<XMLSkillConfig>("ui_skill.xml"));
        }
        finally
        {
            // DataPath is restored before the folder is deleted, so later tests read the real data
            // again.
            App.DataPath = saved;
            Directory.Delete(dir, true);
        }
        using (Game game = Scenario.Start())
        {
            Assert.Equal(string.Empty, UnitySingleton<DataManager>.Instance.GetString(1));
            Assert.Equal("Level 7", UnitySingleton<DataManager>.Instance.Format(StringID.GoodsLevel, 7));
            Assert.Null(UnitySingleton<DataManager>.Instance.GetBuffData(12345));
            Assert.Null(UnitySingleton<GoodsManager>.Instance.GetGoods(424242));
        }
    }

    [Fact]
    public void ServerTimeRunsOnWithTheFrameClock()
    {
        using (Game game = Scenario.Start())
        {
            uint start = Global.ServerTimeForSecond;
            // ScenarioServerTime is in milliseconds, and the range allows one extra second after
            // dividing by 1000.
            Assert.InRange(start, (uint)(Scenario.ServerTime / 1000), (uint)(Scenario.ServerTime / 1000) + 1);
            Ui.Frames(100);
            // 100 frames must move the clock forward by one to three whole seconds.
            Assert.InRange(Global.ServerTimeForSecond, start + 1, start + 3);
        }
    }
}
