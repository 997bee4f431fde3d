/*
 * Runs the red packet window from static state that network handlers fill in. OnHongBaoState,
 * OnLogs, OnHongBaoInfo and OnLimitMoney store incoming messages and raise dirty flags.
 * FixedUpdate on the active window consumes those flags and rebuilds the log text, the packet list
 * or the info panel. Outgoing requests go through ClickHongBao and SendHongBao. A name set kept in
 * step with the packet states lets other code ask whether a player carries a packet. SetRedTip
 * raises flags on other windows so their red-dot hints refresh.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


public class UIHongBao : UIWindow
{
    #region UI 自动生成(不要手动修改)
    UIHongBaoInfo hongbaoInfo;
    UIHongBaoSend hongbaoSend;
    GameObject obj_item;
    Transform parent;
    UIGrid grid;
    UILabel labLog;

    #endregion
    // Use this for initialization
    bool bInit;
    /// <summary>
    /// Called before base.Show, so FixedUpdate always finds its component references filled.
    /// </summary>
    void InitComponnt()
    {
        if (bInit) return;
        bInit = true;
        hongbaoInfo = null;
        obj_item = transform.FindChild("obj_item").gameObject;
        parent = transform.FindChild("Panel/Grid");
        grid = parent.GetComponent<UIGrid>();
        labLog = transform.FindChild("PanelLog/lab").GetComponent<UILabel>();
        hongbaoSend = transform.FindChild("UISend").GetComponent<UIHongBaoSend>();
        hongbaoInfo = transform.FindChild("UIInfo").GetComponent<UIHongBaoInfo>();
    }
    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        InitComponnt();
        base.Show();
        // Forces a full list and log rebuild on the next FixedUpdate, even if no message arrived
        // while the window was hidden.
        _up_list = true;
        _up_logs = true;
        SetRedTip();
    }



    /// <summary>
    /// The flags are static so that static message handlers can mark work for whichever instance is
    /// running; FixedUpdate clears each one before doing that work.
    /// </summary>
    static bool _up_logs = false;
    static bool _up_red = false;
    static bool _up_list = false;
    static bool _up_info = false;
    static List<MSGS2C_REDPACKET_NOTICE> logs = new List<MSGS2C_REDPACKET_NOTICE>();
    /// <summary>
    /// Keyed by packet Index; a state message with state 0 removes its entry instead of storing it.
    /// </summary>
    static Dictionary<uint, MSGS2C_REDPACKET_STATE> states = new Dictionary<uint, MSGS2C_REDPACKET_STATE>();
    //红包携带者名字
    static Dictionary<string, bool> playernames = new Dictionary<string, bool>();

    /// <summary>
    /// After clearing, the scheduled UpdateList finds zero states and hides every pooled item.
    /// </summary>
    public static void Clear()
    {
        logs.Clear();
        states.Clear();
        playernames.Clear();
        _up_list = true;
        _up_logs = true;
        SetRedTip();
    }

    public static bool HasHongBao(string name)
    {
        return playernames.ContainsKey(name);
    }

    /// <summary>
    /// Overwrites any earlier state for the same id and marks the sender's name as carrying a
    /// packet.
    /// </summary>
    static void TryUpdate(uint id, MSGS2C_REDPACKET_STATE info)
    {
        states[id] = info;
        playernames[info.szName] = true;
        _up_list = true;
        SetRedTip();
    }

    /// <summary>
    /// One player can hold several packets, so the name is kept while another entry still has it;
    /// deleting one of two packets from the same name leaves the name set. An unknown id returns
    /// false and raises no flags.
    /// </summary>
    static bool TryDel(uint id)
    {
        if (states.ContainsKey(id))
        {
            string name = states[id].szName;
            states.Remove(id);
            bool stillHas = false;
            foreach (var v in states)
            {
                if (v.Value.szName == name) { stillHas = true; break; }
            }
            if (!stillHas) playernames.Remove(name);
            _up_list = true;
            SetRedTip();
            return true;
        }
        return false;
    }

    static MSGS2C_REDPACKET_STATE Get(uint id)
    {
        if (states.ContainsKey(id)) return states[id];
        return null;
    }

    /// <summary>
    /// Work runs in the order logs, list, then info, at most once per flag per fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (_up_logs)
        {
            _up_logs = false;
            UpdateLogs();
        }
        if (_up_list)
        {
            _up_list = false;
            UpdateList();
        }
        if (_up_info)
        {
            _up_info = false;
            UpdateInfo();
        }
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btnClose"://关闭界面
                {
                    Hide();
                }
                break;
            case "btnHelp"://帮助
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(510676, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                break;
            case "btnSend"://派红包
                {
                    // The VIP count at index 1123 must be positive and the player's family id must
                    // be non-zero; either failure shows the same string 510675.
                    if (MyVip.GetVipCountByIndex(1123) > 0)
                    {
                        if (UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid != 0)
                        {
                            hongbaoSend.Show();
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510675));
                        }
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510675));
                    }
                }
                break;
        }
    }

    public void _OnClickItem(ItemHongBao item)
    {
        if (item != null)
        {
            MSGS2C_REDPACKET_STATE info = Get(item.id);
            if (info != null)
            {
                // State 2 opens the send panel prefilled and locked for that packet.
                if (info.state == 2)
                {
                    hongbaoSend.Show(info);
                }
                else
                {
                    // Any other state records the sender's name and asks the server to grab the
                    // packet; the info panel opens later, when OnHongBaoInfo delivers the result.
                    UIHongBaoInfo.SetData(info.szName);
                    ClickHongBao(info.Index);
                }
            }
            info = null;
        }
    }

    /// <summary>
    /// The whole label is rebuilt from every stored log line; the list only shrinks in Clear.
    /// </summary>
    void UpdateLogs()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < logs.Count; i++)
        {
            sb.Append(logs[i].ToString());
            sb.Append("\n");
        }
        labLog.text = sb.ToString();
        sb = null;
    }

    /// <summary>
    /// True while any stored packet has state 1 or 2.
    /// </summary>
    public static bool HaveRed
    {
        get
        {
            foreach (var v in states)
            {
                if (v.Value.state == 1 || v.Value.state == 2)
                {
                    return true;
                }
            }
            return false;
        }
    }

    static void SetRedTip()
    {
        _up_red = true;
        UIBottom_new._up_hongbao = true;
        UITradeMembers._up_hongbao = true;
        UIMyTrade._up_hongbao = true;
    }

    List<ItemHongBao> item_list = new List<ItemHongBao>();
    /// <summary>
    /// Reuses pooled rows and creates a new one only when there are more states than rows. For
    /// example, 3 states with 5 rows fill rows 0 to 2 and hide rows 3 and 4. Row order follows the
    /// dictionary's enumeration.
    /// </summary>
    void UpdateList()
    {
        int i = 0;
        
        foreach (var v in states)
        {
            if (i >= item_list.Count)
            {
                GameObject obj = GameObject.Instantiate(obj_item) as GameObject;
                obj.transform.parent = parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                ItemHongBao uih = obj.GetComponent<ItemHongBao>();
                item_list.Add(uih);
            }
            item_list[i].gameObject.name = "item" + i;
            item_list[i].SetData(v.Value);
            i++;
        }
        //隐藏多余的
        i = states.Count;
        for (; i < item_list.Count; i++)
        {
            item_list[i].gameObject.SetActive(false);
        }
        // The grid is laid out again after rows are filled or hidden.
        grid.Reposition();
    }

    void UpdateInfo()
    {
        hongbaoInfo.Show();
    }

    /// <summary>
    /// Asks the server to grab the packet with this index.
    /// </summary>
    public static void ClickHongBao(uint id)
    {
        MSGC2S_REDPACKET_GET send = new MSGC2S_REDPACKET_GET();
        send.Index = id;
        UnitySingleton<NetManager>.Instance.SendMsg(send);
    }

    /// <summary>
    /// Sends the chosen count, money and greeting for packet index id; id is 0 for a new personal
    /// packet.
    /// </summary>
    public static void SendHongBao(uint id, int num, int value, string str)
    {
        MSGC2S_REDPACKET_GETINFO send = new MSGC2S_REDPACKET_GETINFO();
        send.Index = id;
        send.nCount = num;
        send.nMoney = value;
        send.congratulations = str;
        UnitySingleton<NetManager>.Instance.SendMsg(send);
    }


    public static void OnHongBaoState(MSGS2C_REDPACKET_STATE msg)
    {
        if (msg.state == 0)
        {
            TryDel(msg.Index);
        }
        else
        {
            TryUpdate(msg.Index, msg);
        }
    }

    /// <summary>
    /// 告诉客户端领取的红包信息
    /// </summary>
    /// <param name="msg"></param>
    public static void OnHongBaoInfo(MSGS2C_REDPACKET_RECEIVED msg)
    {
        // Only stores the result; UpdateInfo shows it on the next FixedUpdate.
        UIHongBaoInfo.SetData(msg);
        _up_info = true;
    }

    /// <summary>
    /// 红包日志
    /// </summary>
    /// <param name="msg"></param>
    public static void OnLogs(MSGS2C_REDPACKET_NOTICE msg)
    {
        logs.Add(msg);
        _up_logs = true;
    }
    /// <summary>
    /// 子界面设置已用红包的价值
    /// </summary>
    public static void OnLimitMoney(MSGS2C_REDPACKET_SENDCOUNT msg)
    {
        // Hands the used amount to the send panel, which recomputes its limit in its own Update.
        UIHongBaoSend.usedMoney = msg.nMoney;
        UIHongBaoSend._up_used = true;
    }
}
