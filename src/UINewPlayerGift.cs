/*
 * Shows the new-player gift: up to five reward slots taken from the gift info stored in the static
 * MsgNPlayerGiftInfo. Below them it shows either a countdown read from UIManager.TimeForNPG or,
 * once that time is up, the claim button. Other code sets bFlash to ask FixedUpdate to redraw, and
 * the claim button sends the gift id to the server.
 */
using UnityEngine;

public class UINewPlayerGift : UIWindow
{
    private Item_Good[] Item_list = new Item_Good[5];

    GameObject btn_Get;
    UILabel label_Countdown;
    UIGrid giftFrame;

    public static MSGS2C_MISC_FIRSTREWARDINFO MsgNPlayerGiftInfo = null;
    public static bool bFlash = false;

    bool binit = false;

    /// <summary>
    /// Dropping the stored info makes ShowInfo return early, right after it sets up the countdown
    /// and button.
    /// </summary>
    public static void ClearData()
    {
        MsgNPlayerGiftInfo = null;
    }

    void Init()
    {
        if (binit)
            return;
        binit = true;


        for (int i = 0; i < 5; i++)
        {
            Item_list[i] = transform.FindChild("GiftFrame/Item_Goods" + i).GetComponent<Item_Good>();
        }
        btn_Get = transform.FindChild("Btn_Get").gameObject;

        label_Countdown = transform.FindChild("Label_Countdown").GetComponent<UILabel>();
        giftFrame = transform.FindChild("GiftFrame").GetComponent<UIGrid>();
    }

    public override void Show()
    {
        Init();
        ShowInfo();
        base.Show();
    }

    private void ShowInfo()
    {
        // A positive TimeForNPG shows the countdown and hides the claim button; zero or below
        // shows the button. The per-second tick runs whenever the time is nonzero.
        bTimeForNPG = UIManager.TimeForNPG != 0;
        label_Countdown.gameObject.SetActive(UIManager.TimeForNPG > 0);
        btn_Get.SetActive(UIManager.TimeForNPG <= 0);

        if (MsgNPlayerGiftInfo == null)
        {
            if (LOG.LogError)
                Debug.LogError("未收到消息");
            return;
        }

        for (int i = 0; i < Item_list.Length; i++)
        {
            // An index of 0 marks an empty slot, which is cleared and hidden. The loop reads five
            // entries each of goodsindex and goodscount.
            if (MsgNPlayerGiftInfo.goodsindex[i] != 0)
            {
                Item_list[i].gameObject.SetActive(true);
                Item_list[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(MsgNPlayerGiftInfo.goodsindex[i]), MsgNPlayerGiftInfo.goodscount[i]);
            }
            else
            {
                Item_list[i].ShowEmpty();
                Item_list[i].gameObject.SetActive(false);
            }
        }
        giftFrame.enabled = true;
        if (UIManager.TimeForNPG != 0)
        {
            // This first draw shows one second more than TimeForNPG; later ticks show the value as
            // it is.
            label_Countdown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190701), MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG + 1));
        }
    }
    bool bTimeForNPG = false;
    /// <summary>
    /// Starts at 0.7, so the first tick after the window first opens comes before a full second has
    /// passed; after that it resets to 1.
    /// </summary>
    float oneSeconds = 0.7f;
    void FixedUpdate()
    {
        if (bTimeForNPG)
        {
            // TimeForNPG is not lowered here; this only re-reads it about once a second. Once it
            // reads zero, the claim button appears and the tick stops.
            oneSeconds -= Time.deltaTime;
            if (oneSeconds <= 0.01f)
            {
                oneSeconds = 1.0f;
                if (UIManager.TimeForNPG != 0)
                {
                    label_Countdown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190701), MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG));
                }
                else
                {
                    btn_Get.SetActive(true);
                    bTimeForNPG = false;
                    label_Countdown.gameObject.SetActive(false);
                }
            }
        }

        if (bFlash)
        {
            bFlash = false;
            ShowInfo();
        }
    }
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;
            case "Btn_Get":
                if (MsgNPlayerGiftInfo == null)
                    break;
                MSGC2S_MISC_GETFIRSTONLINEREWARD getNPGMsg = new MSGC2S_MISC_GETFIRSTONLINEREWARD();

                // Only a positive id is sent; otherwise an error is logged and nothing goes out.
                if (MsgNPlayerGiftInfo.id > 0)
                {
                    getNPGMsg.id = MsgNPlayerGiftInfo.id;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(getNPGMsg));
                }
                else
                {
                    Debug.LogError("id<0，消息错误");
                }

                // end 1 closes the window, clears the top-right gift flag and lets UIManager
                // update the gift state.
                if (MsgNPlayerGiftInfo.end == 1)
                {
                    Hide();
                    UITopRight_Btn.bHaveNPGift = false;
                    UnitySingleton<UIManager>.Instance.SetNewPlayerGift();
                }
                break;
        }
    }
}
