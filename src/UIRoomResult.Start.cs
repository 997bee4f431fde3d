using UnityEngine;

/// <summary>
/// The card picker's start, which the first commit's file leaves to its caller: a room's result with
/// cards (MSGS2C_ROOMSTATISINFO with prices) opens it at stage 1 with the stage times and prices of
/// the message; the first pick is free.
/// </summary>
public partial class UIRoomResult
{
    /// <summary>The room's result with cards, set before the window opens.</summary>
    public static MSGS2C_ROOMSTATISINFO ShowDataMsg;

    public override void Show()
    {
        base.Show();
        Init();
        if (ShowDataMsg == null)
        {
            Hide();
            return;
        }
        OpenPosList.Clear();
        stageTime = ShowDataMsg.stageTime;
        moneyCost = ShowDataMsg.moneyCost;
        curStage = 1;
        time = stageTime[0];
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(9185002);
        labTime.text = string.Format(strTimeBase, time);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(9185003);
        objCost.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            chestList[i].SetActive(true);
            goodsList[i].gameObject.SetActive(false);
        }
        updatetime = 1f;
        TimeGo = true;
        ScoreEffect();
    }
}
