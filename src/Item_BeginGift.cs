using UnityEngine;

/// <summary>
/// A day of the opening gift's list: the day, its best goods and state; clicking it shows that day's
/// goods (UIBeginGift.nowShowDay); the chosen day is marked.
/// </summary>
public class Item_BeginGift : MonoBehaviour
{
    int dayID;

    public void ShowGiftInfo(BGiftDayInfo info, NewAreaGiftInfo state, int choiceDay)
    {
        dayID = info.DayID;
        gameObject.SetActive(true);
        transform.FindChild("Lab_Day").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(9130000), info.DayID);
        transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.BestGoodsID), 1, false);
        transform.FindChild("Red").gameObject.SetActive(state.state == (int)NewAreaState.NEWAREA_OPEN);
        transform.FindChild("AlreadyGet").gameObject.SetActive(state.state == (int)NewAreaState.NEWAREA_FINISH);
        CheckMe(choiceDay);
    }

    public void CheckMe(int choiceDay)
    {
        transform.FindChild("Check").gameObject.SetActive(dayID == choiceDay);
    }

    void OnClick()
    {
        UIBeginGift.nowShowDay = dayID;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
