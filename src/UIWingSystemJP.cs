using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul page of the upgrade tab: one Item_WingSoul row a wing soul (Grid/Item_WingSoul0...),
/// fed with its Btn_Use.
/// </summary>
public class UIWingSystemJP : MonoBehaviour
{
    public static bool HaveRedTip = false;
    /// <summary>Raised when the wing data changes; the next FixedUpdate redraws the rows.</summary>
    public static bool bRefresh = false;

    List<Item_WingSoul> items = new List<Item_WingSoul>();

    public void Show()
    {
        gameObject.SetActive(true);
        List<WingSoulInfo> souls = UnitySingleton<DataManager>.Instance.wingConfig.soulList;
        items.Clear();
        for (int i = 0; i < souls.Count; i++)
        {
            Item_WingSoul item = transform.FindChild("Grid/Item_WingSoul" + i).GetComponent<Item_WingSoul>();
            item.SetData(souls[i]);
            items.Add(item);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(GameObject go)
    {
        if (go.name == "Btn_Use")
            go.transform.parent.GetComponent<Item_WingSoul>().TryToUse();
    }

    /// <summary>Red when a soul can be fed: its level reached, uses left and its material owned.</summary>
    public static void CheckJPRed()
    {
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        HaveRedTip = player != null && player.GetEquipment(EQUIP_POS.EPOS_WINGS) != null
            && UnitySingleton<DataManager>.Instance.wingConfig.soulList.Exists(s => s.Stuffid > 0
                && s.NeedWingLevel <= player.WingSystemUpLevel
                && player.GetWingSoulUseNum(s.SoulID) < s.MaxUseNum
                && player.GetSameGoodsNum(s.Stuffid) >= s.StuffCount);
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            foreach (Item_WingSoul item in items)
                item.RefreshBySelf();
        }
    }
}
