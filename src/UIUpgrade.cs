using UnityEngine;

/// <summary>
/// The equipment window's upgrade tab: the upgrade info of a worn piece (MSGS2C_UPGRADEINFO): its name
/// and level, the next level's success rate, money and material against what the player owns.
/// </summary>
public class UIUpgrade : MonoBehaviour
{
    public static bool RedTip;

    /// <summary>A worn piece can be upgraded when its material is in the bag (the last info told which).</summary>
    public static void CheckUpgrade()
    {
        RedTip = last != null && last.nNeedIndex > 0 && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(last.nNeedIndex) >= last.nNeedNum;
    }

    static MSGS2C_UPGRADEINFO last;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowUpgradeGoods(MSGS2C_UPGRADEINFO msg)
    {
        last = msg;
        CheckUpgrade();
        DataManager dm = DataManager.Instance;
        Goods goods = PlayerManager.Instance.MainPlayer.GetGoods(msg.nGoodsID);
        transform.Find("Lab_Name").GetComponent<UILabel>().text = goods != null && goods.Data != null ? goods.Data.GetName(true) : string.Empty;
        transform.Find("Lab_Level").GetComponent<UILabel>().text = dm.Format(9170000, msg.nLevel, msg.nLevel + 1);
        transform.Find("Lab_Rate").GetComponent<UILabel>().text = dm.Format(9170001, msg.nRate);
        transform.Find("Lab_Money").GetComponent<UILabel>().text = dm.Format(9170002, msg.nMoney);
        GoodsData need = GoodsManager.Instance.GetGoods(msg.nNeedIndex);
        transform.Find("Item_Need").GetComponent<Item_Good>().SetData(need, 0);
        transform.Find("Item_Need").GetComponent<Item_Good>().SetNumShow(msg.nNeedNum, (int)PlayerManager.Instance.MainPlayer.GetSameGoodsNum(msg.nNeedIndex));
    }

    public void ShowResult()
    {
    }
}
