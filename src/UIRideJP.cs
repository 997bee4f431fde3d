using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul panel of the mount window (show type 1) and of the pet's level tab (2): a row
/// (Item_RideJP) for each soul of the mount's or the pet's config, with the bonus it gave, the uses
/// spent and its material; a row's button (TryToUse) feeds one.
/// </summary>
public class UIRideJP : MonoBehaviour
{
    /// <summary>Set when the mount's or the pet's data or the goods change; FixedUpdate of each open
    /// panel (the mount's and the pet's may be open together) redraws its rows once.</summary>
    public static bool bRefresh { set { if (value) refreshCount++; } }
    static int refreshCount;
    int drawnCount;

    int showType;
    readonly List<Item_RideJP> items = new List<Item_RideJP>();

    List<RideGenieSoul> Souls
    {
        get { return showType == 1 ? UnitySingleton<DataManager>.Instance.rideConfig.rideISoul : UnitySingleton<DataManager>.Instance.genieConfig.souls; }
    }

    public void Show(int type)
    {
        showType = type;
        List<RideGenieSoul> souls = Souls;
        Transform grid = transform.FindChild("Grid");
        for (int i = 0; i < souls.Count; i++)
        {
            if (i >= items.Count)
                items.Add(grid.FindChild("Item_RideJP_" + (i + 1)).GetComponent<Item_RideJP>());
            items[i].SetData(souls[i], showType);
        }
        grid.GetComponent<UIGrid>().Reposition();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (drawnCount == refreshCount)
            return;
        drawnCount = refreshCount;
        foreach (RideGenieSoul rs in Souls)
            foreach (Item_RideJP item in items)
                item.RefreshByID(rs.SoulID);
    }
}
