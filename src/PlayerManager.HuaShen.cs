using UnityEngine;

/// <summary>
/// The transformation (huashen) answers: the pieces' awaken state and skill, the talents and their
/// points, the dungeon time bought. Each lands in the data the screens read and raises the static
/// flags by which the open screens (UIToGod, UIHuaShenTF, UIHuaShenFB) redraw.
/// </summary>
public partial class PlayerManager
{
    public void AddHuaShenHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_HUASHEN_GOODS>(OnHuaShenGoods);
        net.AddHandler<MSGS2C_HUASHEN_EQUIP>(OnHuaShenEquip);
        net.AddHandler<MSGS2C_HUASHEN_SKILL>(OnHuaShenSkill);
        net.AddHandler<MSGS2C_HUASHEN_DISMANTLE>(OnHuaShenDismantle);
        net.AddHandler<MSGS2C_HUASHEN_TIANFU_INFO>(OnHuaShenTianFuInfo);
        net.AddHandler<MSGS2C_HUASHEN_TIANFU_ACTIVITE>(OnHuaShenTianFuActive);
        net.AddHandler<MSGS2C_HUASHEN_TIANFU_LVUP>(OnHuaShenTianFuLvUp);
        net.AddHandler<MSGS2C_HUASHEN_TIANFU_RESET>(OnHuaShenTianFuReset);
        net.AddHandler<MSGS2C_HUASHEN_BUY_ROOM_TIME>(OnHuaShenBuyRoomTime);
    }

    void OnHuaShenGoods(MSGS2C_HUASHEN_GOODS msg)
    {
        if (msg.data != null)
            foreach (HuaShenGoodsInfo info in msg.data)
            {
                Goods g = Main.GetGoods(info.nGoodsID);
                if (g == null)
                    continue;
                g.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE, info.nState);
                g.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID, info.nSkillID);
            }
        RedrawToGod();
    }

    /// <summary>
    /// Raises the awaken screen's flags when it shows a piece (its next fixed step rebuilds the list
    /// from its top); a screen shown later reads the data anew.
    /// </summary>
    static void RedrawToGod()
    {
        if (Object.FindObjectOfType<UIToGod>() == null || UIToGod.CurHSGood == null)
            return;
        UIToGod.RefreashData = true;
        UIToGod.refreshRedTip = true;
    }

    /// <summary>The selected piece awakened: the success effect, and the list again from its top.</summary>
    void OnHuaShenEquip(MSGS2C_HUASHEN_EQUIP msg)
    {
        if (UIToGod.CurHSGood != null)
            UIToGod.CurHSGood.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE, 1);
        UIToGod god = Object.FindObjectOfType<UIToGod>();
        if (god != null)
            god.ShowResult();
        RedrawToGod();
    }

    /// <summary>A skill put on the selected piece.</summary>
    void OnHuaShenSkill(MSGS2C_HUASHEN_SKILL msg)
    {
        if (UIToGod.CurHSGood != null)
            UIToGod.CurHSGood.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID, msg.HSSkillID);
        RedrawToGod();
    }

    /// <summary>The selected piece dismantled: back to unawakened, without its skill.</summary>
    void OnHuaShenDismantle(MSGS2C_HUASHEN_DISMANTLE msg)
    {
        if (UIToGod.CurHSGood != null)
        {
            UIToGod.CurHSGood.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_STATE, 0);
            UIToGod.CurHSGood.SetAddValue(EGOODS_ADDON_PRO.EGAP_HUASHEN_SKILLID, 0);
        }
        RedrawToGod();
    }

    void OnHuaShenTianFuInfo(MSGS2C_HUASHEN_TIANFU_INFO msg)
    {
        Main.SetCurrency((int)EMoneyList.ECOIN_HS_TIANFU, (uint)Mathf.Max(0, msg.nPoint));
        Main.myHuaShenTianFuData.dictPlayerHuaShenTianFuData.Clear();
        if (msg.data != null)
            foreach (HuaShenTianFuInfo info in msg.data)
                Main.myHuaShenTianFuData.dictPlayerHuaShenTianFuData[info.nTianfuID] = info.nLevel;
        RedrawTalents();
    }

    /// <summary>Raises the talent screen's reset flag when it is showing; one shown later reads the talents anew.</summary>
    static void RedrawTalents()
    {
        if (Object.FindObjectOfType<UIHuaShenTF>() != null)
            UIHuaShenTF.bReset = true;
    }

    /// <summary>A talent activated: it is the player's, at level 0, to be levelled.</summary>
    void OnHuaShenTianFuActive(MSGS2C_HUASHEN_TIANFU_ACTIVITE msg)
    {
        Main.myHuaShenTianFuData.dictPlayerHuaShenTianFuData[msg.nTianfuID] = 0;
        RedrawTalents();
    }

    void OnHuaShenTianFuLvUp(MSGS2C_HUASHEN_TIANFU_LVUP msg)
    {
        Main.myHuaShenTianFuData.dictPlayerHuaShenTianFuData[msg.nTianfuID] = msg.nLevel;
        if (UIHuaShenTF.Select_ItemHSTF != null && UIHuaShenTF.Select_ItemHSTF.TheTianFu.id == msg.nTianfuID)
        {
            UIHuaShenTF.Select_ItemHSTF.NowLevel = msg.nLevel;
            UIHuaShenTF.Select_ItemHSTF.SetShow();
        }
        UIHuaShenTF.bLvUp = true;
    }

    void OnHuaShenTianFuReset(MSGS2C_HUASHEN_TIANFU_RESET msg)
    {
        Main.myHuaShenTianFuData.dictPlayerHuaShenTianFuData.Clear();
        RedrawTalents();
    }

    /// <summary>Time bought: the dungeon's time and purchase count come in the player's numbers (MSGS2C_PLAYER_INTDATA).</summary>
    void OnHuaShenBuyRoomTime(MSGS2C_HUASHEN_BUY_ROOM_TIME msg)
    {
        UIHuaShenFB.bBuyRoomtime = true;
    }
}
