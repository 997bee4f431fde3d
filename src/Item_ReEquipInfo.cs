/*
 * Shows one ride-equipment slot and lights a red tip when the ride-equipment package holds
 * something fitting that slot. Init fixes the slot position (equipPos) and configures the inner
 * Item_Good. Show or ShowEmpty then sets GIndex and thisScore, and SetRed compares them against
 * each goods in the package.
 */
using UnityEngine;
using System.Collections.Generic;
public class Item_ReEquipInfo : MonoBehaviour {
    Item_Good goods;
    GameObject redTip;
    bool bInit = false;
    /// <summary>
    /// Goods ID of the item shown. 0 means the slot is empty, which switches SetRed to its
    /// empty-slot rule.
    /// </summary>
    public uint GIndex = 0;

    int thisScore;
    int equipPos;
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        goods = transform.FindChild("Item_Good").GetComponent<Item_Good>();
        redTip = transform.FindChild("RedTip").gameObject;
    }
    public void Init(GoodsPosType iType, int EquipPos, bool bClick = true)
    {
        InitComponent();
        equipPos = EquipPos;
        goods.Init(iType, EquipPos, bClick);
    }
    public void Show(Goods thGoods)
    {
        // A null goods leaves the previous content on screen; ShowEmpty is the call that clears
        // the slot.
        if (thGoods == null)
        {
            return;
        }
        InitComponent();
        GIndex = thGoods.ID;
        thisScore = thGoods.BaseScore;
        UpDataRedTip();
        goods.SetData(thGoods);

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(thGoods.GoodIndex);

        int equipLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideEquipPosLvByPos((int)goodsData.RideEquipPosType);
        SetRed();
    }

    public void ShowEmpty()
    {
        InitComponent();
        GIndex = 0;
        thisScore = 0;
        goods.ShowEmpty(null);
        SetRed();
    }

    /// <summary>
    /// Two rules. For an empty slot, the tip lights if any package goods with known data has this
    /// slot position. For a filled slot, it lights if a package goods for the same position has a
    /// strictly higher BaseScore. Example: a shown score of 120 against a package score of 150
    /// lights the tip; 120 against 120 does not.
    /// </summary>
    public void SetRed()
    {
        bool isred = false;
        List<Goods> redlist = new List<Goods>();
        redlist.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSpecialPackageByType((int)PackageType.PackageRideEquip));
        if (GIndex == 0)
        {
            // With equipPos 0, an empty slot never lights the tip.
            if (equipPos != 0)
            {
                for (int i = 0; i < redlist.Count; i++)
                {
                    GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(redlist[i].OrgName);
                    if (goodsData == null)
                    {
                        continue;
                    }
                    if (equipPos == (int)goodsData.RideEquipPosType)
                    {
                        isred = true;
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < redlist.Count; i++)
            {
                if (redlist[i].BaseScore > thisScore)
                {
                    if ((int)redlist[i].GetRideEquipPos() == equipPos)
                    {
                        isred = true;
                        break;
                    }
                }
            }
        }
        redTip.SetActive(isred);
    }

    public void UpDataRedTip()
    {
        InitComponent();
    }
}
