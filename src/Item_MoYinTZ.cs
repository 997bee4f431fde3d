/*
 * Shows one set-bonus entry: the suit's name, plus how many of the main player's equipped pieces
 * belong to that suit out of the suit's total. Show fills the label, records CurrSuitID and
 * refreshes the check mark. SetCheck lights the check only when CurrSuitID equals the static
 * UIMoyinTZ.CheckTZ, and Hide zeroes CurrSuitID so a hidden entry cannot match. Every public
 * method calls Init first, which binds the child objects once.
 */
using System;
using UnityEngine;

public class Item_MoYinTZ : MonoBehaviour
{
    UILabel labDes;
    private bool bInit = false;
    GameObject btnCheck;

    public int CurrSuitID;

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labDes = transform.FindChild("Lab_Des").GetComponent<UILabel>();
        btnCheck = transform.FindChild("Check").gameObject;
    }

    public void Show(MoYinSuitInfo info)
    {
        Init();

        // A null info or a SuitID of 0 returns before anything changes, so the entry keeps its
        // previous text and visibility.
        if (info == null || info.SuitID == 0)
        {
            return;
        }

        CurrSuitID = info.SuitID;

        string strName = string.Empty;
        strName = UnitySingleton<DataManager>.Instance.GetString(info.DesID);

        string strDes = string.Empty;

        Player _mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // Without a main player the method returns after CurrSuitID is set, with the label
        // unchanged and the entry not activated.
        if (_mainPlayer == null)
        {
            return;
        }
        int itemNum = 0;
        // Walks every equip slot from weapon up to COUNT (the kernel, slot 10). For example, 3
        // matching pieces out of a 5-piece set shows 3 and 5.
        for (EQUIP_MOYINPOS pos = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; pos <= EQUIP_MOYINPOS.MOYIN_POS_COUNT; ++pos)
        {
            if (_mainPlayer.HaveMoYinEquipByPos(pos))
            {
                GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(_mainPlayer.GetMoYinEquipmentByPos(pos).GoodIndex);
                if (goodsData != null)
                {
                    if (goodsData.MoYinSuitID == info.SuitID)
                    {
                        itemNum++;
                    }
                }
            }
        }

        // The format string receives two numbers: the equipped count and the number of pieces in
        // the suit's composition list.
        strDes = string.Format(UnitySingleton<DataManager>.Instance.GetString(532623), itemNum, info.MoYinSuitInfoCompose.Count);

        labDes.text = strName + "\n" + strDes;

        SetCheck();

        base.gameObject.SetActive(true);
    }

    public void SetCheck()
    {
        Init();

        btnCheck.SetActive(this.CurrSuitID == UIMoyinTZ.CheckTZ);
    }

    public void Hide()
    {
        Init();

        CurrSuitID = 0;
        base.gameObject.SetActive(false);
    }
}
