/*
 * Checks the main screen against scripted server messages: the top-left player panel, the left
 * quest list, the top-right button sets that switch with the region's usage, room exit countdowns,
 * red dots, and UIManager's window, tip and message-box calls. Each test starts a scenario,
 * optionally with extra server lines, then sends further lines through game.Server and waits with
 * Until for their effect before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
    const string TopLeft = "UIRoot/UITopLeft_New";
    const string Left = "UIRoot/UILeft_new";
    const string TopRight = "UIRoot/UITopRight_Btn";

    [Fact]
    public void AfterEnteringTheMainScreenShowsThePlayerHisQuestsAndTheHudButtons()
    {
        using (Game game = Scenario.Start(Scenario.Quests))
        {
            Assert.Equal("head_1", Ui.Sprite(TopLeft + "/Btns/Btn_Role/SprHeadIcon"));
            Assert.Equal("32", Ui.Text(TopLeft + "/Fuction/LabelLV"));
            Assert.Equal("Templar", Ui.Text(TopLeft + "/Fuction/LabelOcc"));
            Assert.Equal("12345", Ui.Text(TopLeft + "/Fuction/LabelPower"));
            // HP at 75% drives both the slider's value and its label.
            Assert.Equal(0.75f, Ui.Get<UISlider>(TopLeft + "/RoleBar/SliderHp").value);
            Assert.Equal("75%", Ui.Text(TopLeft + "/RoleBar/SliderHp/LabProNum"));
            Assert.Equal("50%", Ui.Text(TopLeft + "/RoleBar/SliderMp/LabProNum"));
            Assert.Equal("2", Ui.Text(TopLeft + "/Btns/Btn_VIP/LvL"));
            // A VIP 2 player gets no dot at the start.
            Assert.False(Ui.Active(TopLeft + "/Btns/Btn_VIP/Icon_red"));

            // The quest list fills after entry, so it is waited for.
            game.Until(() => Ui.Active(Left + "/Quests/Item_questLeft_1_1"));
            Assert.Equal("[Main]Kill the wolves", Ui.Text(Left + "/Quests/Item_questLeft_1_1/Label_TypeLvName"));
            Assert.Equal("(3/10)", Ui.Text(Left + "/Quests/Item_questLeft_1_1/Label_num"));
            // The second quest is already complete.
            Assert.True(Ui.Active(Left + "/Quests/Item_questLeft_1_2/_labComplete"));
            // The timed quest counts down once a second from its 600 s.
            Ui.Frames(60);
            // The pattern accepts any last digit, so 09:50 to 09:59 all pass whatever the frame
            // timing.
            Assert.Matches(@"^\[Side\]Deliver the letter\[00ff00\]\(09:5\d\)\[-\]$", Ui.Text(Left + "/Quests/Item_questLeft_1_2/Label_TypeLvName"));

            Assert.True(Ui.Active(TopRight + "/FunctionBtnList"));
            Assert.False(Ui.Active(TopRight + "/RoomBtnList"));
        }
    }

    [Fact]
    public void TheHudSwitchesToRoomButtonsInACopyAndBack()
    {
        using (Game game = Scenario.Start())
        {
            // Usage 2 marks a copy: the room buttons replace the function buttons, and the map ID
            // is kept.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3001,\"usage\":2}");
            game.Until(() => Ui.Active(TopRight + "/RoomBtnList"));
            Assert.False(Ui.Active(TopRight + "/FunctionBtnList"));
            Assert.Equal(3001u, SceneManager.CurMapID);

            // Usage 0 brings the function buttons back.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":0}");
            game.Until(() => Ui.Active(TopRight + "/FunctionBtnList"));
            Assert.False(Ui.Active(TopRight + "/RoomBtnList"));
        }
    }

    [Fact]
    public void ARoomsExitCountdownTakesThePlayerOutAndANewRegionStopsIt()
    {
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":3001,\"usage\":2}"))
        {
            game.Until(() => Ui.Active(TopRight + "/RoomBtnList") && SceneManager.CurMapID == 3001);
            game.Server.SendLine("MSGS2C_ROOMTIME {\"exitcountdown\":3}");
            // With a countdown of 3, once the label reads 2 s the leave request must already be
            // among the sent messages and the label hidden.
            game.Until(() => Ui.Text(TopRight + "/RoomBtnList/Time") == "Leaving in 2 s");
            game.Sent<MSGC2S_LEAVECOPYROOM>();
            Assert.False(Ui.Active(TopRight + "/RoomBtnList/Time"));

            game.Server.SendLine("MSGS2C_ROOMTIME {\"exitcountdown\":30}");
            game.Until(() => Ui.Active(TopRight + "/RoomBtnList/Time"));
            // Entering region 3002 while 30 s remain stops the countdown; a second later the label
            // is still hidden.
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":3002,\"usage\":2}");
            game.Until(() => SceneManager.CurMapID == 3002 && Ui.UIManager.MainUIShown);
            Ui.Frames(60);
            Assert.False(Ui.Active(TopRight + "/RoomBtnList/Time"));
        }
    }

    [Fact]
    public void AnArenaHidesThePlayersBarAndACrossServerBattlefieldItsPkButton()
    {
        using (Game game = Scenario.Start("MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":11}"))
        {
            // Usage 11 is the new arena and hides the top-left panel; usage 16 shows it again
            // without its PK button.
            game.Until(() => SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA && !Ui.Active(TopLeft));
            game.Server.SendLine("MSGS2C_RGNENTER {\"nMapID\":1,\"usage\":16}");
            game.Until(() => Ui.Active(TopLeft));
            Assert.False(Ui.Active(TopLeft + "/Btns/Btn_PK"));
        }
    }

    [Fact]
    public void RedDotsFollowTheirMessages()
    {
        // The day's free prayer (welfare) already taken, so no flag is up at start; a VIP 2 player has no logon dot.
        using (Game game = Scenario.Start("MSGS2C_PLAYER_INTDATA {\"data\":[{\"szName\":\"WPrayGF\",\"nValue\":1867400000}]}"))
        {
            game.Until(() => Ui.Main.GetIntData("WPrayGF") != 0);
            Ui.Frames(2);
            // With the prayer taken, the base button carries no dot.
            Assert.False(Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Icon_red"));
            Assert.False(Ui.Active(TopLeft + "/Btns/Btn_VIP/Icon_red"));
            // First-charge state 1 lights its own button's dot and with it the base button's.
            game.Server.SendLine("MSGS2C_MC_FSTCHARGE_INFO {\"state\":1}");
            // Three soul stones raise the mount's level 1: the role window's mount page has a dot.
            game.Server.SendLine("MSGS2C_GOODS_LIST {\"bAll\":1,\"data\":[{\"nID\":21,\"nGoodsIndex\":3002,\"nAmount\":3}]}");
            game.Server.SendLine("MSGS2C_RIDES_INFO {\"nLevel\":1,\"nUseModelID\":1}");
            // Both dots are awaited together, as they come from separate messages.
            game.Until(() => Ui.Active(TopLeft + "/Frame/Icon_red") && Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Btn_FirstRecharge/Icon_red"));
            Assert.True(Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Icon_red"));

            game.Server.SendLine("MSGS2C_MC_FSTCHARGE_INFO {\"state\":2}");
            // State 2 swaps the first-charge button for the recharge button, and two frames later
            // the base dot is gone.
            game.Until(() => !Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Btn_FirstRecharge"));
            Assert.True(Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Btn_Recharge"));
            Ui.Frames(2);
            Assert.False(Ui.Active(TopRight + "/FunctionBtnList/Btn_Base/Icon_red"));
        }
    }

    [Fact]
    public void EachHudButtonOpensItsWindowThroughUIManager()
    {
        using (Game game = Scenario.Start(Scenario.Achieve))
        {
            Ui.Click(TopRight + "/FunctionBtnList/Btn_All/Btn_Achieve");
            // Achievement has its class, so the window carries a UIAchievement and UIManager
            // counts it as open.
            Assert.NotNull(Ui.UIManager.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>());
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchievement));

            // A window whose class is not in src/ opens as the engine's blank placeholder.
            Ui.Click(TopRight + "/FunctionBtnList/Btn_All/Btn_Mall");
            GameObject mall = Ui.UIManager.GetUIByID(UI_ID_NAME.UIMall);
            Assert.NotNull(mall);
            Assert.Empty(mall.GetComponents<UIWindow>());

            // ShowVIP opens the recharge window set to its VIP page through the static wantOpenUI.
            Ui.Call(TopLeft, "ShowVIP");
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIRechargeSystem));
            Assert.Equal(UIRecSyetem_Type.VIP, UIRechargeSyetem.wantOpenUI);

            // Hide and Show keep the window; only Close removes it, so GetUIByID then returns
            // null.
            Ui.UIManager.HideUIByID(UI_ID_NAME.UIAchievement);
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchievement));
            Ui.UIManager.ShowUIByID(UI_ID_NAME.UIAchievement);
            Assert.True(Ui.UIManager.HasThisUI(UI_ID_NAME.UIAchievement));
            Ui.UIManager.CloseUIByID(UI_ID_NAME.UIAchievement);
            Assert.Null(Ui.UIManager.GetUIByID(UI_ID_NAME.UIAchievement));
        }
    }

    [Fact]
    public void ShowTipShowsItsTextForAWhile()
    {
        using (Game game = Scenario.Start())
        {
            // The tip shows at once and is cleared after 120 frames.
            Ui.UIManager.ShowTip(TIPS_TYPE._System, "Hello");
            Assert.Equal("Hello", Ui.Text("UIRoot/UIGTip/Lab_Tip"));
            Assert.Equal("Hello", Ui.UIManager.CurrentTip);
            Ui.Frames(120);
            Assert.Equal(string.Empty, Ui.UIManager.CurrentTip);
            // The int overload shows the text looked up for that ID, not the number.
            Ui.UIManager.ShowTip(TIPS_TYPE._System, 190757);
            Assert.Equal("Not enough gold", Ui.UIManager.CurrentTip);
        }
    }

    [Theory]
    [InlineData("Btn_OK", EBtnType.OK)]
    [InlineData("Btn_Cancel", EBtnType.Cancel)]
    [InlineData("Btn_Close", EBtnType.Close)]
    public void TheMessageBoxCallsItsCallbackWithTheButtonClicked(string button, EBtnType expected)
    {
        using (Game game = Scenario.Start())
        {
            int calls = 0;
            // got starts at Close, so in the Close case only the count of calls proves the
            // callback ran; gotType starts at NULL, so the box's type must really be passed.
            EBtnType got = EBtnType.Close;
            MessageDisposType gotType = MessageDisposType.NULL;
            Ui.UIManager.ShowMyMessageTip(MessageTipType.MessageCanel, "Sure?", MessageDisposType.SaleGood, (t, check, b) => { calls++; got = b; gotType = t; });
            Assert.Equal("Sure?", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.True(Ui.Active("UIRoot/UIMessageTip/Btn_Cancel"));
            Ui.Click("UIRoot/UIMessageTip/" + button);
            Assert.Equal(1, calls);
            Assert.Equal(expected, got);
            Assert.Equal(MessageDisposType.SaleGood, gotType);
            // Each of the three buttons closes the box.
            Assert.False(Ui.UIManager.HasThisUI(UI_ID_NAME.UIMessageTip));
        }
    }

    [Fact]
    public void AnOkOnlyBoxHasNoCancelAndACheckBoxBoxHandsBackItsTick()
    {
        using (Game game = Scenario.Start())
        {
            // The OK-only type shows the text looked up by ID and no Cancel button.
            Ui.UIManager.ShowMyMessageTip(MessageTipType.MessageOK, 150126, MessageDisposType.NULL);
            Assert.Equal("Leave", Ui.Text("UIRoot/UIMessageTip/Lab_Content"));
            Assert.False(Ui.Active("UIRoot/UIMessageTip/Btn_Cancel"));
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");

            bool ticked = false;
            Ui.UIManager.ShowMyMessageTip(MessageTipType.TipCanel, "Again?", MessageDisposType.BloodRoomGG, (t, check, b) => ticked = check);
            // Ticking the check box hands true to the callback's check argument on OK.
            Ui.Click("UIRoot/UIMessageTip/Toggle_Check");
            Ui.Click("UIRoot/UIMessageTip/Btn_OK");
            Assert.True(ticked);
        }
    }
}
