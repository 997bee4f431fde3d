using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The divine creatures' window, only what its equipment tip (UISSGoodTip) needs: its equipment page
/// (CurGType 0) shows the chosen creature's worn pieces by position (Equip/Item_SSGoods_N) and the bag's
/// pieces (Bag/Item_SSGoods_N); a click on one shows its tip beside the worn one.
/// </summary>
public class UIShenShou : UIWindow
{
    /// <summary>The page shown: 0 the equipment page; 1 and 2 the creature's pages, whose tips only unequip and intensify.</summary>
    public static int CurGType;
    /// <summary>A piece of an assisting creature that the tip asks the window to intensify.</summary>
    public static SSEquipServer IsOpenSSQHUI;
    public static bool refreshUI;

    readonly List<Item_SSGoods> bagItems = new List<Item_SSGoods>();

    public override void Show()
    {
        base.Show();
        transform.FindChild("UISSGoodTip").GetComponent<UISSGoodTip>().Hide();
        ShowEquips();
    }

    void ShowEquips()
    {
        Player main = PlayerManager.Instance.MainPlayer;
        if (UISSInfo.CurSSid == 0 && main.ShenShouList.Count > 0)
            UISSInfo.CurSSid = (int)main.ShenShouList[0].SSID;
        ShenShouServerInfo ss = main.GetSSInfos(UISSInfo.CurSSid);
        foreach (ShenShouEquipPos p in DataManager.Instance.shenShouConfig.equipPos)
        {
            Item_SSGoods cell = transform.FindChild("Equip/Item_SSGoods_" + p.Pos).GetComponent<Item_SSGoods>();
            SSEquipServer eq = ss.GetEquipByPos(p.Pos);
            cell.myGoodType(1);
            if (eq == null)
                cell.gameObject.SetActive(false);
            else
                cell.SetData(eq.EquipID, (int)eq.baseIndex, (int)eq.intensifyLevel);
        }
        Transform grid = transform.FindChild("Bag/Grid");
        for (int i = 0; i < main.SSEquipBag.Count; i++)
        {
            if (i == bagItems.Count)
            {
                bagItems.Add(grid.FindChild("Item_SSGoods_" + i).GetComponent<Item_SSGoods>());
                bagItems[i].myGoodType(1);
            }
            SSEquipServer eq = main.SSEquipBag[i];
            bagItems[i].SetData(eq.EquipID, (int)eq.baseIndex, (int)eq.intensifyLevel);
        }
        for (int i = main.SSEquipBag.Count; i < bagItems.Count; i++)
            bagItems[i].gameObject.SetActive(false);
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>Shows the tip of the chosen creature's or the bag's piece with the id.</summary>
    public static void ShowEquipTip(uint equipID)
    {
        GameObject go = UIManager.Instance.GetUIByID(UI_ID_NAME.UIShenShou);
        if (go == null)
            return;
        Player main = PlayerManager.Instance.MainPlayer;
        SSEquipServer eq = main.GetSSInfos(UISSInfo.CurSSid).equips.Find(e => e.EquipID == equipID)
            ?? main.SSEquipBag.Find(e => e.EquipID == equipID);
        if (eq != null)
            go.transform.FindChild("UISSGoodTip").GetComponent<UISSGoodTip>().ShowCurEq(eq);
    }

    void FixedUpdate()
    {
        if (refreshUI)
        {
            refreshUI = false;
            ShowEquips();
        }
    }

    public void _OnClick(string btnName)
    {
        if (btnName == "Btn_CloseUI")
            Hide();
    }
}
