/*
 * Offers the experience earned while offline, held in the static MsgForOfflineExp, at three
 * grades: free at the base amount, for gold, or for coupons. The gold and coupon grades take their
 * multipliers and prices from DataManager's offline info. The gold and coupon buttons check the
 * price against GameCurrency first; the buttons send grade 0, 1 or 2 to the server.
 */
using UnityEngine;

public class UIOfflineExp : UIWindow
{
    private UILabel[] LabVip = new UILabel[3];
    bool bInit = false;
    UILabel lab_ShouldExp,
        labExp_N, labExp_G,
        labExp_C;
    public UILabel labGoldNum, labCrystalNum;

    /// <summary>
    /// Base offline experience, set elsewhere before Show; ClearData resets it to 0.
    /// </summary>
    public static int MsgForOfflineExp = 0;
    int costGold = 0, costGem = 0;

    public static void ClearData()
    {
        MsgForOfflineExp = 0;
    }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        lab_ShouldExp = transform.FindChild("lab_ShouldExp").GetComponent<UILabel>();
        labExp_N = transform.FindChild("Item_Active_N/LabExp_N").GetComponent<UILabel>();
        LabVip[0] = transform.FindChild("Item_Active_N/LabVip").GetComponent<UILabel>();
        labExp_G = transform.FindChild("Item_Active_G/LabExp_G").GetComponent<UILabel>();
        LabVip[1] = transform.FindChild("Item_Active_G/LabVip").GetComponent<UILabel>();
        labExp_C = transform.FindChild("Item_Active_C/LabExp_C").GetComponent<UILabel>();
        LabVip[2] = transform.FindChild("Item_Active_C/LabVip").GetComponent<UILabel>();
        labGoldNum = transform.FindChild("Item_Active_G/LabNum").GetComponent<UILabel>();
        labCrystalNum = transform.FindChild("Item_Active_C/LabNum").GetComponent<UILabel>();
    }

    public override void Show()
    {
        Init();
        ShowOfflineExpInfo();
        base.Show();
    }

    private void ShowOfflineExpInfo()
    {
        OfflineInfo offlineInfo = UnitySingleton<DataManager>.Instance.GetOfflineInfo();

        // Without offline info, the labels and prices are left as they were.
        if (offlineInfo == null)
            return;

        costGem = offlineInfo.CrystalNum;
        costGold = offlineInfo.GoldNum;

        lab_ShouldExp.text = MsgForOfflineExp.ToString();
        labExp_N.text = MsgForOfflineExp.ToString();
        // The paid grades multiply the base amount and truncate: a base of 1000 with a multiplier
        // of 1.5 shows 1500, and a base of 1001 shows 1501.
        labExp_G.text = ((int)(MsgForOfflineExp * offlineInfo.Gold)).ToString();
        labExp_C.text = ((int)(MsgForOfflineExp * offlineInfo.Crystal)).ToString();
        labGoldNum.text = NeedNumToString(offlineInfo.GoldNum);
        labCrystalNum.text = NeedNumToString(offlineInfo.CrystalNum);

        int offlineNum = UnitySingleton<DataManager>.Instance.GetOfflineNum();

        // An offline count of 0 logs an error and returns before the VIP labels are cleared.
        if (offlineNum == 0)
        {
            Debug.LogError("配置表错误配置OfflineExp错误");
            return;
        }

        VipInfo vipInfo = DataManager.GetVipInfo(offlineNum);
        // All three VIP labels are emptied, whatever vipInfo holds.
        for (int i = 0; i < 3; i++)
        {
            LabVip[i].text = "";
        }

        
    }

    /// <summary>
    /// Values of 10000 and up are divided by 10000 and given a w suffix: 25000 gives 2.5w and 10000
    /// gives 1w, while 9999 stays 9999.
    /// </summary>
    private string NeedNumToString(int num)
    {
        if (num >= 10000)
            return ((float)num / 10000) + "w";
        else
            return num.ToString();
    }

    private void SendMsgReceive(int grade)
    {
        MSGC2S_MISC_OFFLINEFOREXP_ADDEXP nMsg = new MSGC2S_MISC_OFFLINEFOREXP_ADDEXP();
        // 0, 1 and 2 are the free, gold and coupon grades that the buttons send.
        nMsg.nType = grade;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(nMsg));
    }
    private void SendCrystalNum()
    {
        SendMsgReceive(2);
    }
    public void _OnClick(string Name)
    {
        switch (Name)
        {
            case "Btn_Get_N":
                SendMsgReceive(0);
                break;
            case "Btn_Get_G":
                // The gold grade is sent only when the player's gold covers costGold; otherwise a
                // system tip appears.
                if (GameCurrency.Gold >= costGold)
                {
                    SendMsgReceive(1);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190757));
                }
                break;
            case "Btn_Get_C":
                if (GameCurrency.Coupons >= costGem)
                    SendMsgReceive(2);
                else
                {
                    // With too few coupons, the price goes to UIManager's coupon prompt, and
                    // SendCrystalNum is passed as the callback that sends grade 2.
                    UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(costGem, 190767, KeyType.OfflineExp, SendCrystalNum);
                }
                break;
            case "btn_CloseUI":
                Hide();
                break;
        }
    }

}
