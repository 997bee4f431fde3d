/*
 * Shows one ride-equipment entry in a selection list: a goods icon, a name suffixed with the
 * player's level for that equipment's slot, a check mark, and a red tip. Show looks up the
 * GoodsData for the passed Goods, stores the slot in CurrPos, then runs SetName, SetCheck and
 * SetRed, which read the CurrGd and CurrGS fields that Show set. The check mark compares CurrPos
 * with the static UIReAddEquip.ChoisePos. The red-tip rule depends on the static
 * UIRideEquipSystem.curShowUIType at the time SetRed runs.
 */
using UnityEngine;

public class Item_ReAddEquip : MonoBehaviour{
    bool bInit = false;
    UILabel labName;
    GameObject objCheck;
    Item_Good item_Good;
    GameObject objRed;

    public int CurrPos; //goodsIndex中PosType
    GoodsData CurrGd;
    Goods CurrGS;

    /// <summary>
    /// Finds the child widgets once. Show, Hide and the Set methods call it first, so they work
    /// even if Show has not run yet.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = transform.FindChild("Labe_Name").GetComponent<UILabel>();
        objCheck = transform.FindChild("check").gameObject;
        item_Good = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        objRed = transform.FindChild("RedTip").gameObject;
    }
    public void Show(Goods tGs)
    {
        InitComponent();

        CurrGS = tGs;
        CurrGd = UnitySingleton<GoodsManager>.Instance.GetGoods(tGs.GoodIndex);

        // When the goods index has no data, the widget is neither filled nor activated, but CurrGS
        // has already been replaced.
        if (CurrGd == null)
            return;

        CurrPos = (int)tGs.GetRideEquipPos();
        item_Good.SetData(tGs);

        SetName();
        SetCheck();
        SetRed();

        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        InitComponent();
        CurrPos = 0;
        CurrGd = null;
        CurrGS = null;
        this.gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
        }
    }

    public void SetCheck()
    {
        InitComponent();
        objCheck.SetActive(CurrPos == UIReAddEquip.ChoisePos);
    }
    public void SetName()
    {
        InitComponent();
        if (CurrGd == null || CurrGS == null)
            return;

        string name = CurrGd.GetName();

        int posLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideEquipPosLvByPos((int)CurrGS.GetRideEquipPos());

        // Example: slot level 3 appends "+3", coloured by the goods' quality. Slot level 0 shows
        // the bare name.
        if (posLv > 0)
            labName.text = name + MyColor.SetColor("+"+posLv, (EMyColor)CurrGd.Quality);
        else
            labName.text = name;
    }
    public void SetRed()
    {
        InitComponent();
        objRed.SetActive(false);
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
            return;
        if (CurrGd != null && CurrGS != null)
        {
            // Forge mode lights the tip when the player holds enough material for the slot's next
            // level. It stops early when the slot has no upgrade data (Pos 0), when the slot is at
            // or above MaxLv, or when that level needs no material.
            if (UIRideEquipSystem.curShowUIType == UIRideEquip_Type.Re_Forge)
            {
                RideEquipPosUpInfo upInfo = UnitySingleton<DataManager>.Instance.GetRideEquipPosUpInfoByPos((int)CurrGd.RideEquipPosType);
                if (upInfo.Pos == 0)
                    return;
                int curPosLv = player.GetRideEquipPosLvByPos((int)CurrGd.RideEquipPosType);
                if (upInfo.MaxLv <= curPosLv)
                    return;
                RideEquipPosUpInfoList upInfoList = upInfo.GetrideEquipPosUpInfoListByLv(curPosLv);
                if (upInfoList.StuffIndex == 0)
                    return;
                if (player.GetSameGoodsNum(upInfoList.StuffIndex) >= upInfoList.StuffCount)
                {
                    objRed.SetActive(true);
                }
            }
            else if (UIRideEquipSystem.curShowUIType == UIRideEquip_Type.Re_Engrave)
            {
                // Engrave mode only considers goods of quality above 3 whose EGAP_MK_STATE addon
                // value is 0. The tip then follows the material count in the engrave data for the
                // goods' quality.
                if (CurrGS.GetQuality() <= 3 || CurrGS.GetAddValue(EGOODS_ADDON_PRO.EGAP_MK_STATE) != 0)
                {
                    return;
                }
                RideEquipMingKeInfo mingkeUp = UnitySingleton<DataManager>.Instance.GetRideEquipMingKeInfoByQuality((int)CurrGd.Quality);
                if (mingkeUp.StuffIndex == 0)
                    return;
                if (player.GetSameGoodsNum(mingkeUp.StuffIndex) >= mingkeUp.StuffCount)
                {
                    objRed.SetActive(true);
                }
            }
        }
    }

}
