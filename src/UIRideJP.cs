using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mount window's soul panel: a row (Item_RideJP) for each soul of the mount config, with the
/// bonus it gave, the uses spent and its material; a row's button (TryToUse) feeds one.
/// </summary>
public class UIRideJP : MonoBehaviour
{
    /// <summary>Set when the mount's data or the goods change; FixedUpdate redraws the rows once.</summary>
    public static bool bRefresh = false;

    int showType;
    readonly List<Item_RideJP> items = new List<Item_RideJP>();

    /// <summary>showType 1 shows the mount's souls (Item_RideJP's other type is the pet's).</summary>
    public void Show(int type)
    {
        showType = type;
        List<RideGenieSoul> souls = UnitySingleton<DataManager>.Instance.rideConfig.rideISoul;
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
        if (!bRefresh)
            return;
        bRefresh = false;
        foreach (RideGenieSoul rs in UnitySingleton<DataManager>.Instance.rideConfig.rideISoul)
            foreach (Item_RideJP item in items)
                item.RefreshByID(rs.SoulID);
    }
}
