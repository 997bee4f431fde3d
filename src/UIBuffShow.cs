/*
 * Shows the player's buffs in a scrolling list. A static list is rebuilt from each server reply,
 * then VIP buffs and a flying-mount buff are added, and the list is sorted by start time. Show
 * asks the server for the data. The static SetData fills the list and raises a flag, and Update
 * uses that flag to refresh the list's index range and rows. Each visible row is an Item_BuffShow
 * that computes its own countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 状态信息显示
/// 显示的类型：  
///              技能在身上的buff
///              BUFF表格显示 当有变身卡
///              VIP特权，
///              飞行坐骑的状态
/// </summary>
public class UIBuffShow : MonoBehaviour
{
    UIMyWrapContent uiWrap;
    UIMyPanel uiP;
    Item_BuffShow item;
    bool bInit;

    /// <summary>
    /// 所有的自身内容
    /// </summary>
    static List<BuffInfoMsg> buff_list = new List<BuffInfoMsg>();

    /// <summary>
    /// 需要更新
    /// </summary>
    static bool up_data = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        uiWrap = transform.FindChild("List/Wrap").GetComponent<UIMyWrapContent>();
        uiP = UIMyPanel.Create(transform.FindChild("List").GetComponent<UIPanel>());
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
    }


    public void Show()
    {
        gameObject.SetActive(true);

        InitComponent();

        // The request only asks for data. Rows change when the reply reaches SetData and Update
        // sees up_data.
        SendRequestBuff();
        uiP.ResetPosition();
    }
    /// <summary>
    /// 请求服务器Buff描述
    /// </summary>
    public static void SendRequestBuff()
    {
        MSGC2S_BUFFSHOW msg = new MSGC2S_BUFFSHOW();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// 数量
    /// </summary>
    public static int BuffCount { get { return buff_list.Count; } }

    public static void SetData(MSGS2C_BUFFSHOW buffMsg)
    {
        buff_list.Clear();
        for (int i = 0; i < buffMsg.num; i++)
        {
            // Server buffs with no config entry are dropped before the local entries are added.
            BuffData data = UnitySingleton<DataManager>.Instance.GetBuffData((int)(buffMsg.buffdatas[i].id));
            if (data != null)
            {
                buff_list.Add(buffMsg.buffdatas[i]);
            }
        }
        AddVipBuff();
        AddSpriteBuff();
        buff_list.Sort(SortBuff);
        up_data = true;
        // The buff count elsewhere is also flagged for refresh.
        UITopLeft_New.up_buffcount = true;
    }

    /// <summary>
    /// 玩家身上是否有指定ID和等级的buff
    /// </summary>
    public static bool CheckPlayerHaveBuffByID(int buffID, int bufflv)
    {
        for (int i = 0; i < buff_list.Count; i++)
        {
            if (buff_list[i].id == buffID && buff_list[i].Level == bufflv)
            {
                return true;
            }
        }
        return false;
    }

    static void AddVipBuff()
    {
        List<VipBuffInfo> VipBuff = MyVip.GetVipBuff();
        if (VipBuff != null)
        {
            for (int i = 0; i < VipBuff.Count; i++)
			{
			    BuffInfoMsg vip = new BuffInfoMsg();
                // begintime 0 places VIP entries after any entry with a positive start time.
                // lastTime keeps its default, and the row takes a VIP-flagged level's time from
                // the player's VIP expiry.
                vip.begintime = 0;
                vip.id = VipBuff[i].ID;
                vip.Level = VipBuff[i].Level;
                buff_list.Add(vip);
			}
        }
    }
    /// <summary>
    /// 检测飞行坐骑的BUFF是否在buff列表中
    /// </summary>
    static void AddSpriteBuff()
    {
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        Goods mount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_FLY);
        if (mount != null && mount.GoodsIsEffective)
        {
            GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(mount.OrgName);
            if(goodData == null)
            {
                return;
            }
            if (goodData.EquipBuffID == 0)
                return;

            BuffInfoMsg index = new BuffInfoMsg();
            // Setting begintime to now and lastTime to the mount's timeout makes the row's
            // remaining time equal to timeout minus now.
            index.begintime = Global.ServerTimeForSecond;
            index.lastTime = mount.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            index.Level = 1;
            index.id = (uint)goodData.EquipBuffID;
            buff_list.Add(index);

        }
    }
    
    /// <summary>
    /// 新到info在前面
    /// </summary>
    static int SortBuff(BuffInfoMsg bIA, BuffInfoMsg bIB)
    {
        // Later start times come first. List.Sort is not stable, so entries with equal start
        // times, such as several VIP entries at 0, have no fixed order.
        return bIB.begintime.CompareTo(bIA.begintime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 请保持方法值唯一。
    /// </summary>
    /// <param name="btnName">按钮名称</param>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "CloseBuffShow":
                Hide();
                break;
        }
    }

    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int count = buff_list.Count;
        // The row index is count - 1 + realIndex. With 5 buffs, realIndex 0 shows entry 4 and
        // realIndex -4 shows entry 0. Anything outside that range is hidden.
        int index = -realIndex;
        index = count - 1 - index;

        item = null;
        item = go.GetComponent<Item_BuffShow>();

        if (index >= 0 && index < count)
        {
            item.SetData(buff_list[index]);
        }
        else 
            item.Hide();
    }

    void Update()
    {
        if (up_data)
        {
            up_data = false;

            //目前有 XX 个 buff
            if (BuffCount <= 0)
            {
                // With no buffs the panel hides, but the list range is still updated below.
                Hide();
            }
            InitComponent();

            int count = buff_list.Count;
            // For example, 5 buffs give a minIndex of -4. Zero buffs give 1, which is above the
            // maximum, so no rows are valid.
            uiWrap.minIndex = -(count - 1);
            uiWrap.MyUpdate();

        }
    }

}
