using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prize draw's record panel: a line a prize drawn, as the server's MSGS2C_MISC_LOTTERY_RECORD
/// brings them. AddHandlers (App.Awake) hands the draw replies to the prize draw window.
/// </summary>
public class UILotteryRecord : MonoBehaviour
{
    static List<LotteryRecord> records = new List<LotteryRecord>();

    public static void AddHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MISC_LOTTERY>(OnLottery);
        net.AddHandler<MSGS2C_MISC_LOTTERY_RECORD>(OnRecord);
    }

    static void OnLottery(MSGS2C_MISC_LOTTERY msg)
    {
        UILottery lottery = UnitySingleton<UIManager>.Instance.GetUI<UILottery>(UI_ID_NAME.UILottery);
        if (lottery != null && lottery.IsShow)
            lottery.Reward(msg);
    }

    static void OnRecord(MSGS2C_MISC_LOTTERY_RECORD msg)
    {
        records = new List<LotteryRecord>(msg.data);
        UILottery lottery = UnitySingleton<UIManager>.Instance.GetUI<UILottery>(UI_ID_NAME.UILottery);
        if (lottery != null)
        {
            UILotteryRecord record = lottery.transform.Find("UIRecord").GetComponent<UILotteryRecord>();
            if (record.gameObject.activeSelf)
                record.ShowList();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        ShowList();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>"name drew goods xN" lines, Item_Record0 on; a line for each record.</summary>
    void ShowList()
    {
        Transform grid = transform.Find("Grid");
        for (int i = 0; i < records.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(records[i].nGoodsIndex);
            Transform row = grid.Find("Item_Record" + i);
            row.gameObject.SetActive(true);
            row.GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.Format(9150000, records[i].szName, gd == null ? string.Empty : gd.GetName(true), records[i].nNum);
        }
        for (int i = records.Count; i < grid.childCount; i++)
            grid.GetChild(i).gameObject.SetActive(false);
        grid.GetComponent<UIGrid>().Reposition();
    }
}
