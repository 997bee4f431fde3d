/*
 * Two slot widgets built on Item_Good, each binding its children once in InitComponent.
 * Item_MoyinInfo shows the piece in one equip position and decides its red dot. An empty position
 * gets a dot when the packet holds a piece for that position; a filled one gets a dot when the
 * position can still level up and enough of the needed currency is held. Item_MoyinInfoTZ only
 * switches between a goods icon and a placeholder.
 */
using System.Collections.Generic;
using UnityEngine;


public class Item_MoyinInfo : MonoBehaviour
{
    Item_Good goods;
    GameObject redTip;
    bool bInit = false;
    public uint GIndex = 0;
    /// <summary>
    /// Set by Init. With 0, SetRed never shows a dot.
    /// </summary>
    int equipPos = 0;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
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

    /// <summary>
    /// A null goods returns early, leaving the previous display and GIndex in place.
    /// </summary>
    public void Show(Goods thGoods)
    {
        if (thGoods == null)
        {
            return;
        }

        InitComponent();

        GIndex = thGoods.ID;

        UpDataRedTip();

        goods.SetData(thGoods);

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(thGoods.GoodIndex);

        // The position level is looked up from the piece's own position type and passed to the
        // icon with its goods index and ID.
        uint pos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinPosLvByPos((uint)goodsData.MoYinPosType);
        goods.SetMoYinGoodsData(thGoods.GoodIndex, (int)pos, (int)thGoods.ID); ;

        SetRed();
    }

    public void ShowEmpty()
    {
        InitComponent();

        GIndex = 0;

        goods.ShowEmpty();
        SetRed();
    }

    public void SetRed()
    {
        bool bShowRed = false;
        if (GIndex == 0)
        {
            if (0 != equipPos)//装备
            {
                List<Goods> gdList = new List<Goods>();
                gdList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageMoYin);
                // Works on a copy of the packet list and stops at the first piece whose data has
                // the same position type. Entries without data are skipped.
                for (int i = 0; i < gdList.Count; i++)
                {
                    GoodsData temp = UnitySingleton<GoodsManager>.Instance.GetGoods(gdList[i].OrgName);
                    if (temp == null)
                    {
                        continue;
                    }

                    if (equipPos == (int)temp.MoYinPosType)
                    {
                        bShowRed = true;
                        break;
                    }
                }
            }
        }
        else    
        {
            if (0 != equipPos)//强化
            {
                uint currLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinPosLvByPos((uint)equipPos);
                MoYinUpgradePosList posConfigData = UnitySingleton<DataManager>.Instance.GetMoYinPosConfigByPos(equipPos);
                // A pos of 0 in the config means this position has no entry, and at MaxLv the dot
                // stays off. For example, at level 4 of 10 with 500 of a currency needed, holding
                // 500 or more shows the dot.
                if (0 != posConfigData.pos && posConfigData.MaxLv > currLevel)
                {
                    
                    MoYinUpgradePosUpInfoList posUpConfigData = posConfigData.GetMoYinPosConfigByLv((int)currLevel); ;
                    uint haveIndex = GameCurrency.GetCurrency((EMoneyList)posUpConfigData.NeedCoinType);
                    if (GameCurrency.GetCurrency((EMoneyList)posUpConfigData.NeedCoinType) >= posUpConfigData.NeedCoinNum)
                    {
                        bShowRed = true;
                    }
                }
            }
        }

        redTip.SetActive(bShowRed);
    }

    public void UpDataRedTip()
    {
        InitComponent();
    }
}

/// <summary>
/// A null-placeholder slot: Show displays the goods icon and hides Null, and ShowEmpty does the
/// reverse.
/// </summary>
public class Item_MoyinInfoTZ : MonoBehaviour
{
    Item_Good goods;
    GameObject objNull;
    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        goods = transform.FindChild("Item_Good").GetComponent<Item_Good>();
        objNull = transform.FindChild("Null").gameObject;
    }

    public void Show(GoodsData thGoods)
    {
        InitComponent();

        goods.SetData(thGoods);

        goods.gameObject.SetActive(true);
        objNull.SetActive(false);
    }

    public void ShowEmpty()
    {
        InitComponent();

        goods.gameObject.SetActive(false);
        objNull.SetActive(true);
    }
}
