/*
 * Shows one of two time-limited welfare rewards, chosen by a type of 1 or 2, from the activity
 * data in the static msg field, and sends a claim request for that type. Static helpers read the
 * same msg to report whether a type exists and whether its red tip should show. ShowUI binds the
 * child widgets once, stores the type and fills the panel. FixedUpdate redraws the panel whenever
 * IsRefreshUI is set. The player's MonActivity or EveningActivity value picks the button look, and
 * a value of 1 blocks sending.
 */
using UnityEngine;
using System;

public class UITimingWelfare : MonoBehaviour
{
    bool bInit = false;
    UILabel labName;
    UILabel labTime;
    UILabel labState;
    UILabel labBtn;
    /// <summary>
    /// Fixed at five reward slots; Init and SetInfo both index 0 to 4, so the prefab needs
    /// Item_Wel1 to Item_Wel5.
    /// </summary>
    Item_Good[] myGoods = new Item_Good[5];
    UISprite sprBtnBG;
    // 数据信息
    public static MSGS2C_MC_REFRESH_GETACTIVITY msg;
    /// <summary>
    /// Public static request for one redraw; FixedUpdate clears it and then refills the panel with
    /// the stored type.
    /// </summary>
    public static bool IsRefreshUI = false;

    // 领取状态与类型
    int num = 0;
    /// <summary>
    /// Last type passed to ShowUI; FixedUpdate reuses it for refreshes, and _SendMsg puts it in the
    /// claim request.
    /// </summary>
    int type = 0;

    /// <summary>
    /// Scans only the first msg.num entries of msg.data; returns false when msg is null or num is
    /// 0.
    /// </summary>
    public static bool GetMsgHaveOneType()
    {
        if (msg != null)
        {
            for (int i = 0; i < msg.num; i++)
            {
                if(msg.data[i].type == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public static bool GetMsgHaveTwoType()
    {
        if (msg != null)
        {
            for (int i = 0; i < msg.num; i++)
            {
                if (msg.data[i].type == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Runs once per instance; the bInit guard means later ShowUI calls reuse the cached widgets
    /// instead of repeating the FindChild lookups.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        // 初始化控件
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        labBtn = transform.FindChild("Btn_OK/Lab").GetComponent<UILabel>();

        for ( int i = 0; i < 5; i++)
        {
            myGoods[i] = transform.FindChild("objAllGoods/Item_Wel" + (i + 1)).GetComponent<Item_Good>();
        }
        sprBtnBG = transform.FindChild("Btn_OK/bg").GetComponent<UISprite>();
    }

    // 检查红点
    public static bool HaveRedTipM = false;
    public static bool HaveRedTipN = false;
    /// <summary>
    /// Both flags are reset first, so a null msg leaves them false. A type 1 entry sets HaveRedTipM
    /// only when MonActivity is 0 and the server UTC day is Monday. A type 2 entry sets HaveRedTipN
    /// only when EveningActivity is 0 and the server UTC hour is 19 to 21. For example, hour 21
    /// gives true and hour 22 gives false.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTipM = false;
        HaveRedTipN = false;
        if( msg == null )
        {
            return;
        }
        int indexM = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MonActivity");
        int indexN = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("EveningActivity");
        for (int i = 0; i < msg.num; i++)
        {
            if( indexM == 0 && msg.data[i].type == 1)
            {
                DateTime timeServerUTCTime = Helper.GetServerUTCTime();
                if (timeServerUTCTime.DayOfWeek == DayOfWeek.Monday)
                {
                    HaveRedTipM = true;
                }
            }
            if( indexN == 0 && msg.data[i].type == 2 )
            {
                DateTime timeUtcTime = Helper.GetServerUTCTime();
                if (timeUtcTime.Hour >= 19 && Helper.GetServerUTCTime().Hour < 22)
                {
                    HaveRedTipN = true;
                }
            }
        }
    }
    /// <summary>
    /// Init must run first because SetInfo writes to the cached labels and slots.
    /// </summary>
    public void ShowUI(int tp)
    {
        Init();
        type = tp;
        SetInfo(type);
        gameObject.SetActive(true);
    }

    void SetInfo(int myType)
    {
        if (msg == null || myType == 0)
        {
            Hide();
            return;
        }
        for (int i = 0; i < msg.num; i++)
        {
            if (msg.data[i].type == myType)
            {
                for (int j = 0; j < 5; j++)
                {
                    // A goods index of 0 marks an empty slot, and that slot is hidden; any other
                    // index fills the slot with those goods and their count.
                    if (msg.data[i].data[j].nGoodsIndex != 0)
                    {
                        myGoods[j].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(msg.data[i].data[j].nGoodsIndex), msg.data[i].data[j].nGoodsNum, false);
                    }
                    else
                    {
                        myGoods[j].gameObject.SetActive(false);
                    }
                }
            }
        }

        // Only types 1 and 2 set num and the three labels; any other non-zero type leaves them as
        // they were.
        if (myType == 1)
        {
            num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MonActivity");
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900368);
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(900370);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900371);
        }
        else if (myType == 2)
        {
            num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("EveningActivity");
            labName.text = UnitySingleton<DataManager>.Instance.GetString(900369);
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(900372);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900373);
        }
        // Values 1 and 0 each set their own sprite and caption; any other value leaves the button
        // unchanged.
        if (num == 1)
        {
            sprBtnBG.spriteName = "button_26";
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(900376);
        }
        if (num == 0)
        {
            sprBtnBG.spriteName = "button_24";
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(100223);
        }
    }

    // 消息发送
    public void _SendMsg()
    {
        // A claim value of 1 only shows a system tip; any other value sends the request through
        // the game connection.
        if(num == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900374));
        }
        else
        {
            // This local request shadows the static msg field, so the shared activity data is not
            // touched.
            MSGC2S_MC_GETACTIVITY msg = new MSGC2S_MC_GETACTIVITY();
            msg.type = type;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    // 隐藏
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Clearing the flag before SetInfo means one request gives exactly one redraw.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            SetInfo(type);
        }
    }
}
