using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The moling window the code implies (Item_Good's UIMoling cells and ShowMyMolInfo of a
/// MyMolServerInfo, the goods tip's moling buttons): the player's molings (MSGS2C_MOLING_INFO),
/// a cell each (Grid/Item_Good_N: icon, quality, level), whose tip equips, decomposes or recasts
/// them. It redraws when the molings come again.
/// </summary>
public class UIMol : UIWindow
{
    /// <summary>The recipe the tip's make button asks the window for.</summary>
    public static int WantShowMakeID;

    public override void Show()
    {
        base.Show();
        Transform grid = transform.Find("Grid");
        List<MyMolServerInfo> list = UnitySingleton<PlayerManager>.Instance.MainPlayer.Molings;
        for (int i = 0; i < list.Count; i++)
        {
            Item_Good cell = grid.Find("Item_Good_" + i).GetComponent<Item_Good>();
            cell.gameObject.SetActive(true);
            cell.Init(GoodsPosType.UIMoling);
            cell.ShowMyMolInfo(list[i]);
        }
        for (int i = list.Count; i < grid.childCount; i++)
            grid.GetChild(i).gameObject.SetActive(false);
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void _OnClick(string btnName)
    {
        if (btnName == "Btn_Close")
            Hide();
    }
}
