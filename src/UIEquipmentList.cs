using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment window's list: the worn pieces by position (Equip/Item_Equip_N, N the EQUIP_POS; their
/// tip unequips) and the equipment of the bag a page at a time (Bag/Grid/Item_Good_N; their tip
/// equips), paged by a swipe on the bag (Item_DragPackage) or on a cell.
/// </summary>
public class UIEquipmentList : UIWindow
{
    public static uint WantPutInGoodID;

    /// <summary>Set when goods came or went; the list redraws on its next frame.</summary>
    public static bool bRefresh;

    const int PageSize = 20;
    int page;
    UILabel labPage;

    public void ShowByType(EquipUIType type)
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void RefreshCurGood()
    {
        Refresh();
    }

    void Awake()
    {
        transform.Find("Bag").GetComponent<Item_DragPackage>().InitEvent(PageChange);
        labPage = transform.Find("Bag/Lab_Page").GetComponent<UILabel>();
    }

    void Update()
    {
        if (bRefresh)
        {
            bRefresh = false;
            Refresh();
        }
    }

    List<Goods> BagEquipment()
    {
        return PlayerManager.Instance.MainPlayer.Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.Type == GOODS_TYPE.GT_EQUIPMENT && g.GetRideEquipPos() == RIDE_GOODS_POS.RGP_UNKNOW);
    }

    void PageChange(bool bPageUp)
    {
        int pages = Mathf.Max(1, (BagEquipment().Count + PageSize - 1) / PageSize);
        page = Mathf.Clamp(page + (bPageUp ? -1 : 1), 0, pages - 1);
        Refresh();
    }

    void Refresh()
    {
        MainPlayer player = PlayerManager.Instance.MainPlayer;
        for (int pos = (int)EQUIP_POS.EPOS_WEAPON; pos < (int)EQUIP_POS.EPOS_MAX; pos++)
        {
            Item_Good cell = transform.Find("Equip/Item_Equip_" + pos).GetComponent<Item_Good>();
            cell.Init(GoodsPosType.EquipUI, pos);
            Goods worn = player.GetEquipment((EQUIP_POS)pos);
            if (worn != null)
                cell.SetData(worn);
            else
                cell.ShowEmpty();
        }
        List<Goods> bag = BagEquipment();
        int pages = Mathf.Max(1, (bag.Count + PageSize - 1) / PageSize);
        page = Mathf.Min(page, pages - 1);
        for (int i = 0; i < PageSize; i++)
        {
            Item_Good cell = transform.Find("Bag/Grid/Item_Good_" + i).GetComponent<Item_Good>();
            cell.Init(GoodsPosType.Packet);
            cell.InitEvent(PageChange, null);
            int n = page * PageSize + i;
            if (n < bag.Count)
                cell.SetData(bag[n]);
            else
                cell.ShowEmpty();
        }
        labPage.text = (page + 1) + "/" + pages;
    }
}
