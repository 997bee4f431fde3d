using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seal screen's strengthen panel: a cell (Item_MoyinQH) for each worn seal, the chosen slot
/// (ChoisePos, set by a cell's click or by the goods tip) with its level, its properties now and at
/// the next level (Item_MoyinQHAdd) and the cost. Btn_Up sends MSGC2S_MOYIN_STRENGTHENING; the answer
/// (MSGS2C_MOYIN_QIANGHUA) raises bRefresh, which the next FixedUpdate redraws.
/// </summary>
public class UIMoyinQH : MonoBehaviour
{
    private const int ItemNum = 10;
    private const int AddNum = 4;

    public static int ChoisePos;
    public static bool bRefresh = false;

    private bool bInit = false;
    private readonly Item_MoyinQH[] items = new Item_MoyinQH[ItemNum];
    private readonly Item_MoyinQHAdd[] adds = new Item_MoyinQHAdd[AddNum];
    private UILabel labLv;
    private UILabel labCost;
    private UISprite sprCost;
    private GameObject objMax;
    private bool bMax;
    private MoYinUpgradePosUpInfoList curInfo = new MoYinUpgradePosUpInfoList();

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < ItemNum; i++)
        {
            items[i] = transform.FindChild("ItemPanel/Item_MoyinQH_" + (i + 1)).GetComponent<Item_MoyinQH>();
            UIEventListener.Get(items[i].gameObject).onClick = OnClickItem;
        }
        for (int i = 0; i < AddNum; i++)
        {
            adds[i] = transform.FindChild("Item_MoyinQHAdd_" + (i + 1)).GetComponent<Item_MoyinQHAdd>();
        }
        labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labCost = transform.FindChild("Cost/Lab_Num").GetComponent<UILabel>();
        sprCost = transform.FindChild("Cost/sprIcon").GetComponent<UISprite>();
        objMax = transform.FindChild("ObjMax").gameObject;
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        SetData();
    }

    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
        UIMoyinSystem.intEquipList = 1;
    }

    /// <summary>The worn seals in slot order; the chosen slot stays when a seal is worn there, else the first worn one.</summary>
    void SetData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int n = 0;
        bool bChosen = false;
        for (EQUIP_MOYINPOS pos = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; pos < EQUIP_MOYINPOS.MOYIN_POS_MAX; pos++)
        {
            Goods gs = player.GetMoYinEquipmentByPos(pos);
            if (gs == null)
            {
                continue;
            }
            bChosen |= (int)pos == ChoisePos;
            items[n++].Show(gs);
        }
        for (int i = n; i < ItemNum; i++)
        {
            items[i].Hide();
        }
        if (!bChosen)
        {
            ChoisePos = items[0].CurrPos;
        }
        SetCheck();
        SetPosInfo();
    }

    void SetCheck()
    {
        for (int i = 0; i < ItemNum; i++)
        {
            items[i].SetCheck();
        }
    }

    /// <summary>
    /// The entry of the slot's level holds its properties and the cost of the next level; the entry
    /// above it the properties that level gives.
    /// </summary>
    void SetPosInfo()
    {
        uint lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinPosLvByPos((uint)ChoisePos);
        MoYinUpgradePosList config = UnitySingleton<DataManager>.Instance.GetMoYinPosConfigByPos(ChoisePos);
        curInfo = config.GetMoYinPosConfigByLv((int)lv);
        MoYinUpgradePosUpInfoList next = config.GetMoYinPosConfigByLv((int)lv + 1);
        bMax = config.pos == 0 || lv >= config.MaxLv;
        labLv.text = "Lv." + lv + "/" + config.MaxLv;
        List<PropertyBase> pros = bMax ? curInfo.Property : next.Property;
        for (int i = 0; i < AddNum; i++)
        {
            if (i < pros.Count)
            {
                adds[i].Show(bMax, pros[i].Type, curInfo.GetProperty(pros[i].Type), next.GetProperty(pros[i].Type));
            }
            else
            {
                adds[i].Hide();
            }
        }
        objMax.SetActive(bMax && config.pos != 0);
        sprCost.spriteName = GameCurrency.GetCurrencyIcon(curInfo.NeedCoinType);
        string cost = bMax ? string.Empty : curInfo.NeedCoinNum.ToString();
        labCost.text = GameCurrency.GetCurrency((EMoneyList)curInfo.NeedCoinType) < curInfo.NeedCoinNum ? MyColor.GetColor(cost, EMyColor.Red) : cost;
    }

    void OnClickItem(GameObject go)
    {
        Item_MoyinQH item = go.GetComponent<Item_MoyinQH>();
        if (item.CurrPos == 0)
        {
            return;
        }
        ChoisePos = item.CurrPos;
        SetCheck();
        SetPosInfo();
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Up":
                Strengthen();
                break;
            case "BtnClose":
                Hide();
                break;
            default:
                break;
        }
    }

    /// <summary>Asks the server to strengthen the chosen slot, or tells why not: no seal worn, top level, too little money.</summary>
    void Strengthen()
    {
        if (ChoisePos == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 907001);
            return;
        }
        if (bMax)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 532617);
            return;
        }
        if (GameCurrency.GetCurrency((EMoneyList)curInfo.NeedCoinType) < curInfo.NeedCoinNum)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 907002);
            return;
        }
        MSGC2S_MOYIN_STRENGTHENING msg = new MSGC2S_MOYIN_STRENGTHENING();
        msg.type = ChoisePos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetData();
        }
    }
}
