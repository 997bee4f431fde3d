/*
 * Window for two gem-paid prayers, kept apart as gold and exp. Show fills both panels. Each panel
 * reads the used count, a cap made of a config maximum plus a VIP bonus, and the cost of the next
 * attempt, and stores an error code. The matching TrySend method checks that code before it sends
 * MSGC2S_MISC_WELPRAY or shows a tip. The gold prayer also has a free time stored in player data,
 * and FixedUpdate counts it down. Other code controls the window through the static refreshUI and
 * showEffect flags, which FixedUpdate polls and resets.
 */
using UnityEngine;
using System;

public class UIPrayWelfare : UIWindow
{
    /// <summary>
    /// Set from outside so that the next FixedUpdate reloads both panels; it is cleared once
    /// handled.
    /// </summary>
    public static bool refreshUI = false;
    /// <summary>
    /// A value of 1 plays the gold effect and 2 the exp effect; any positive value goes back to 0
    /// after one FixedUpdate.
    /// </summary>
    public static int showEffect = 0;

    /// <summary>
    /// Time left in the current one-second countdown step.
    /// </summary>
    float useTime = 1.0f;
    bool bInit = false;

    UILabel labGoldNum;
    UILabel labGoldGetNum;
    UILabel labGoldCost;
    UILabel labFreeTime;
    GameObject objGoldFree;
    GameObject objGoldCost;
    GameObject objRedTip;
    ParticleSystem goldEffect;

    UILabel labExp;
    UILabel labExpGetNum;
    UILabel labExpCost;
    ParticleSystem expEffect;

    /// <summary>
    /// True when there is a main player, the prayer function can be used, and either server time
    /// divided by 1000 is 0 or it has reached the time stored in WPrayGF.
    /// </summary>
    public static Boolean bRed
    {
        get
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                return false;
            if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionEventDefine.DailyPrayerAwarad, false))
            {
                uint haveTime = (uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayGF");
                uint nowTime = (uint)(Global.ServerTime / 1000);
                if (nowTime == 0)
                    return true;
                return (nowTime >= haveTime);
            }
            return false;
        }
    }

    void InitComonent()
    {
        if (bInit)
            return;
        bInit = true;

        var objGold = transform.FindChild("ItemMoneyPray");
        labGoldNum = objGold.FindChild("LabGoldNum").GetComponent<UILabel>();
        objGoldCost = objGold.FindChild("ObjCost").gameObject;
        labGoldCost = objGoldCost.transform.FindChild("LabCost").GetComponent<UILabel>();
        labGoldGetNum = objGoldCost.transform.FindChild("LabNum").GetComponent<UILabel>();
        goldEffect = objGold.transform.FindChild("effect_goblin_1").GetComponent<ParticleSystem>();
        labFreeTime = objGold.FindChild("LabFreeTime").GetComponent<UILabel>();
        objGoldFree = objGold.FindChild("LabFree").gameObject;
        objRedTip = objGold.FindChild("Btn_PryThis/Red").gameObject;

        var objExp = transform.FindChild("ItemExpPray");
        labExp = objExp.FindChild("LabExpNum").GetComponent<UILabel>();
        labExpCost = objExp.FindChild("ObjCost/LabCost").GetComponent<UILabel>();
        labExpGetNum = objExp.FindChild("ObjCost/LabNum").GetComponent<UILabel>();
        expEffect = objExp.transform.FindChild("effect_exp_1").GetComponent<ParticleSystem>();
    }

    public override void Show()
    {
        base.Show();
        InitComonent();
        SetUIData();
    }

    string strTimeBase;
    bool bTimeGo = false;
    int NextFreeTime;
    /// <summary>
    /// 0 sends the request, 1 means the cap is reached and 2 means too few gems; TrySendGoldPray
    /// acts on this value.
    /// </summary>
    int goldErrorType = 0;
    void SetGoldData()
    {
        uint haveTime = (uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayGF");
        uint nowTime = (uint)(Global.ServerTime / 1000);

        goldErrorType = 0;

        bool bFree = false;
        // A stored time of 0, or one already reached, makes the prayer free; with 1000 stored and
        // now at 940 it is not free and the countdown starts at 60.
        if (haveTime == 0 || nowTime >= haveTime)
            bFree = true;
        objGoldCost.SetActive(!bFree);
        objGoldFree.SetActive(bFree);
        objRedTip.SetActive(bFree);

        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500015);
        int havePrayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayG");
        // The cap is the config maximum plus the VIP count at index 1; for example, 5 plus 2
        // allows 7 prayers.
        int maxPrayNum = UnitySingleton<DataManager>.Instance.miscConfig.WPI.MaxGoldNum + MyVip.GetVipCountByIndex(1);
        labGoldGetNum.text = havePrayNum + "/" + maxPrayNum;
        if (havePrayNum >= maxPrayNum)
            goldErrorType = 1;

        // Cost and reward come from the entry for the next attempt, so with 2 used the entry for
        // attempt 3 is shown.
        PrayCInfo data = UnitySingleton<DataManager>.Instance.GetWelfarePrayCost(1, havePrayNum + 1);
        labGoldNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500019), data.RewardValue.ToString());
        labGoldCost.text = data.CostGem.ToString();
        
        if (bFree)
        {
            labFreeTime.text = string.Empty;
            // A free prayer clears the cap error, so it can be sent even when havePrayNum has
            // reached the maximum.
            goldErrorType = 0;
        }
        else
        {
            if (GameCurrency.Gem < data.CostGem)
                goldErrorType = 2;

            // Seconds left until the prayer is free; bTimeGo starts the countdown in
            // UpdateGoldFreeTime.
            NextFreeTime = (int)(haveTime - nowTime);
            labFreeTime.text = string.Format(strTimeBase, Helper.GetTimeShowAll(NextFreeTime));
            bTimeGo = true;
        }
    }

    void UpdateGoldFreeTime()
    {
        if(bTimeGo)
        {
            // Runs from FixedUpdate, so the fixedDeltaTime steps add up to one second, after which
            // the label moves on by one.
            useTime-=Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                NextFreeTime--;
                useTime = 1.0f;
                labFreeTime.text = string.Format(strTimeBase, Helper.GetTimeShowAll(NextFreeTime));
                // At zero, SetGoldData reads the stored time again and the countdown then stops.
                if(NextFreeTime <= 0)
                {
                    SetGoldData();
                    bTimeGo = false;
                }
            }
        }
    }
    

    int expErrorType = 0;
    void SetExpData()
    {
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500015);

        expErrorType = 0;
        int havePrayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayE");
        int maxPrayNum = UnitySingleton<DataManager>.Instance.miscConfig.WPI.MaxExpNum + MyVip.GetVipCountByIndex(2);
        labExpGetNum.text = havePrayNum + "/" + maxPrayNum;
        if (havePrayNum >= maxPrayNum)
            expErrorType = 1;

        PrayCInfo data = UnitySingleton<DataManager>.Instance.GetWelfarePrayCost(2, havePrayNum+1);
        labExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500020), UnitySingleton<DataManager>.Instance.GetExpPrayExp());
        labExpCost.text = data.CostGem.ToString();

        // The gem check runs only when the cap is not reached, so the cap error 1 takes
        // precedence.
        if (GameCurrency.Gem < data.CostGem && expErrorType == 0)
            expErrorType = 2;
    }

    public void TrySendGoldPray()
    {
        if(goldErrorType == 0)
        {
            MSGC2S_MISC_WELPRAY msg = new MSGC2S_MISC_WELPRAY();
            // nType 0 requests the gold prayer; TrySendExpPray sends 1.
            msg.nType = 0;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else if(goldErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500017));
        }
        else if(goldErrorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(GameCurrency.CurrencyIndex.Diamond));
        }
    }

    public void TrySendExpPray()
    {
        if (expErrorType == 0)
        {
            MSGC2S_MISC_WELPRAY msg = new MSGC2S_MISC_WELPRAY();
            msg.nType = 1;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else if (expErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500017));
        }
        else if (expErrorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(GameCurrency.CurrencyIndex.Diamond));
        }
    }


    void SetUIData()
    {
        //金魔君
        SetGoldData();
        //经验魔君
        SetExpData();
    }

    /// <summary>
    /// Each fixed step handles a pending refresh first, then a requested effect, then the
    /// countdown.
    /// </summary>
    void FixedUpdate()
    {
        if(refreshUI)
        {
            refreshUI = false;
            SetUIData();
        }
        if(showEffect>0)
        {
            if (showEffect == 1)
                goldEffect.Play();
            else if (showEffect == 2)
                expEffect.Play();
            showEffect = 0;
        }
        UpdateGoldFreeTime();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
