using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The goods picker of the wing window (Grid/Item_WingOpera0...): what UIWingSystem.ShowOperate
/// listed, for the slot it names. A wing picked while the advance tab is open goes to it (mode 4).
/// </summary>
public class UIWingOpera : MonoBehaviour
{
    const int MaxShowNum = 8;

    static List<Goods> showList = new List<Goods>();
    public static int curShowType = 0;
    public static int itemPos = 0;

    public static void SetShowlist(List<Goods> sl, int pos)
    {
        showList = sl ?? new List<Goods>();
        itemPos = pos;
    }

    public void Show(int type)
    {
        bool bAdvance = UIWingAdvance.WingAdvOpen && transform.parent.FindChild("UIWingAdvance").gameObject.activeSelf;
        curShowType = type == 1 && bAdvance ? 4 : type;
        gameObject.SetActive(true);
        for (int i = 0; i < MaxShowNum; i++)
        {
            Item_WingOpera item = transform.FindChild("Grid/Item_WingOpera" + i).GetComponent<Item_WingOpera>();
            item.Hide();
            if (i < showList.Count)
                item.ShowGoods(showList[i]);
        }
        UILabel labNone = transform.FindChild("LabNone").GetComponent<UILabel>();
        labNone.text = UnitySingleton<DataManager>.Instance.GetString(5509002);
        labNone.gameObject.SetActive(showList.Count == 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
