/*
 * Runs the rebate claim panel. Show runs Init once, sends a condition query, and opens the panel.
 * A click on Btn_GetNCRebate goes to AreYouGet, which checks the player level and msg before
 * asking for confirmation. OK on that prompt sends the receive request. Update polls the static
 * flags bGet and bSend, relabels the button, and clears each flag. CheckRedTip sets HaveRedTip
 * from msg alone.
 */
using System.Text;
using UnityEngine;

//百服返利
public class UINCRebate : MonoBehaviour
{
    private bool bInit;
    //领取提示
    private string GetTip;
    //领取条件
    public static MSGS2C_NEICEFANLI_CONDITION msg;
    private UILabel Lab_Rebate;
    //领完的回调
    public static bool bGet = false;
    /// <summary>
    /// When set, Update relabels the button from msg.nState.
    /// </summary>
    public static bool bSend = false;
    public static bool HaveRedTip = false;
    /// <summary>
    ///  初始化
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;

        bInit = true;
        Lab_Rebate = transform.FindChild("Btn_GetNCRebate/Lab").GetComponent<UILabel>();
        Lab_Rebate.text = DataManager.Instance.GetString(100223);
    }
    /// <summary> 
    /// 检测红点
    /// </summary>
    public static void CheckRedTip()
    {
        // The dot needs a positive amount and state 2. A null msg, a zero amount or any other
        // state clears it.
        HaveRedTip = (msg != null && msg.nGem > 0 && msg.nState == 2);
    }
    //按钮回调
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_GetNCRebate":
                //是否领取
                AreYouGet();
                break;
            default: break;
        }
    }

    /// <summary>
    /// 是否领取
    /// </summary>
    private void AreYouGet()
    {
        // Players below level 30 get tip 5701405 and go no further.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 30)
        {
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._SystemNew, DataManager.Instance.GetString(5701405));
       
            return;
        }
        // A missing message, state 1 or an amount of zero or less blocks the claim with tip
        // 5701406.
        if(msg == null || msg.nState == 1 || msg.nGem <= 0)
        {
            //不能领取
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._SystemNew, DataManager.Instance.GetString(5701406));
            return;
        }
        // State 3 returns without any tip.
        if(msg.nState == 3)
        {
            //已领取
            return;
        }
        // The amount is formatted into the prompt, and OnMessageEvent receives the player's
        // choice.
        GetTip = string.Format(DataManager.Instance.GetString(5701404), msg.nGem);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
            GetTip, MessageDisposType.NC_Rebate, OnMessageEvent);
    }

    /// <summary>
    /// 点击确认后
    /// </summary>
    /// <param name="messageType">操作面板</param>
    /// <param name="bCheck">检测按钮状态</param>
    /// <param name="Event">按钮事件</param>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only the OK button sends. Any other button closes with no request.
        if (Event == EBtnType.OK)
        {
            OnSendMSG();
        }
    }
    /// <summary>
    /// 发送领取指令
    /// </summary>
    private void OnSendMSG()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEICEFANLI_RECEIVE>();
    }

    private void Update()
    {
        if(bGet)
        {
            //发送领取指令回调
            bGet = false;
            Lab_Rebate.text = DataManager.Instance.GetString(900376);
        }
        if(bSend)
        {
            //首次打开回调
            bSend = false;
            // Reads msg without a null check, so bSend has to be set only after msg holds a value.
            // State 3 picks label 900376, and any other state picks 100223.
            Lab_Rebate.text = msg.nState == 3 ? DataManager.Instance.GetString(900376) : DataManager.Instance.GetString(100223);
        }
    }
    public void Show()
    {
        Init();//初始化
        // The query goes out before the panel activates. Update relabels the button once bSend is
        // set.
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEICEFANLI_CONDITION>();
        gameObject.SetActive(true);
    }
    public  void Hide()
    {
        gameObject.SetActive(false);
    }
}
