/*
 * Drives one row of a list that feeds an item to a soul: it shows how many stuff items are needed
 * against how many the main player holds, a use-count progress bar, and the attribute bonus built
 * up so far. Show stores a MoYinJinPoConfigList and calls SetInfo, which also records in ErrorType
 * why a use is not allowed. SendUseMSG later reads that code and either sends the feed request or
 * shows a tip. Init looks up the child components once, and every public entry point calls it
 * first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Item_MoyinJP : MonoBehaviour
{
    private UILabel labProA;

    /// <summary>
    /// 0 means the use is allowed, 1 means too few stuff items, 2 means the use count is at its
    /// maximum; only SetInfo writes it.
    /// </summary>
    private int ErrorType = 0;

    private UISlider uiSlider;
    private UILabel labUseNum;

    private UISprite btnState;

    private bool bInit = false;
    private Item_Good item_Good;


    private MoYinJinPoConfigList CurrInfo = new MoYinJinPoConfigList();

    /// <summary>
    /// Child paths are fixed strings, so the prefab hierarchy must keep these names; bInit makes
    /// later calls return at once.
    /// </summary>
    void Init()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;
        uiSlider = transform.FindChild("ProgressNum").GetComponent<UISlider>();
        item_Good = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();

        labProA = transform.FindChild("LabProA").GetComponent<UILabel>();

        labUseNum = transform.FindChild("LabUseNum").GetComponent<UILabel>();

        btnState = transform.FindChild("Btn_Use/bg").GetComponent<UISprite>();
    }



    public void Show(MoYinJinPoConfigList info)
    {
        Init();
        CurrInfo = info;
        SetInfo();
        gameObject.SetActive(true);
    }

    public void SetInfo()
    {
        Init();

        // A row with no soul ID keeps its previous labels and ErrorType.
        if(CurrInfo.SoulID <= 0)
        {
            return;
        }

        ErrorType = 0;
        //--进魄道具
        //物品ID
        uint jinpoGoodsCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(CurrInfo.Stuffid);
        item_Good.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((uint)CurrInfo.Stuffid), 0);
        item_Good.SetNumShow(CurrInfo.StuffCount, (int)jinpoGoodsCount);
        if(jinpoGoodsCount < CurrInfo.StuffCount)
        {
            //进魄道具不足
            ErrorType = 1;
        }
        //--增加属性
        uint curUse = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinJinPoLvByID((uint)CurrInfo.SoulID);
        labUseNum.text = curUse + "/" + CurrInfo.MaxUseNum;
        // Fraction of uses spent, e.g. 3 of 10 uses gives 0.3.
        uiSlider.value = curUse * 1.0f / CurrInfo.MaxUseNum;
        // Checked after the stuff count, so a maxed row reports 2 even when stuff is also short.
        if(curUse >= CurrInfo.MaxUseNum)
        {
            //已满级
            ErrorType = 2;
        }

        //--刷新属性
        MoYinJinPoConfigList config = UnitySingleton<DataManager>.Instance.GetMoYinJinPoConfigInfo(CurrInfo.SoulID);
        // A soul with no config entry hides the row instead of leaving old attribute text on it.
        if (config.SoulID == 0)
        {
            Hide();
            return;
        }
        _setPropertyInfo(config.Property, (int)curUse);
    }

    private void _setPropertyInfo(List<PropertyBase> proList,int CurUseNum)
    {
        string strPro_A = string.Empty;
        for(int i=0; i<proList.Count; i++)
        {
            // Each bonus is the per-use value times the uses so far, e.g. value 5 after 3 uses is
            // formatted from 15; entries are joined with a trailing space.
            strPro_A += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(proList[i].Type, proList[i].Value * CurUseNum) + " ";
        }

        labProA.text = strPro_A;  
    }

    public void SendUseMSG()
    {
        // Reads the ErrorType from the last SetInfo, so SetInfo must run after the player's items
        // or levels change for this check to be current.
        switch(ErrorType)
        {
            case 0:
                _SendMsg();
                break;
            case 1:
                ///进魄道具不足
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532924));
                break;
            case 2:
                ///已达上限
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532617));
                break;
            default:
                break;
        }
    }
    private void _SendMsg()
    {
        MSGC2S_MOYIN_FEED_SOUL msg = new MSGC2S_MOYIN_FEED_SOUL();
        msg.nSoulID = (UInt32)CurrInfo.SoulID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        Init();
        // Replaces the stored config so the hidden row no longer refers to the previous soul.
        CurrInfo = new MoYinJinPoConfigList();
        gameObject.SetActive(false);
    }
}
