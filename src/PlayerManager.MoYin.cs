using UnityEngine;

/// <summary>
/// The seal answers (MSGS2C_MOYIN_*) land on the main player and in the statics of the seal screens,
/// which act on them on their next frame; a goods change of a seal redraws the seal screen's bag and slots.
/// </summary>
public partial class PlayerManager
{
    void AddMoYinHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MOYIN_FEED_SOULING>(OnMoYinFeedSoul);
        net.AddHandler<MSGS2C_MOYIN_QIANGHUA>(OnMoYinQiangHua);
        net.AddHandler<MSGS2C_MOYIN_DECOMPOSITION>(OnMoYinDecomposition);
        net.AddHandler<MSGS2C_MOYIN_ISAUTODEC>(OnMoYinAutoDec);
        net.AddHandler<MSGS2C_MOYIN_AUTOCOLOR>(OnMoYinAutoColor);
        net.AddHandler<MSGS2C_MOYIN_MONEY>(OnMoYinMoney);
        net.AddHandler<MSGS2C_GOODS_LIST>(OnMoYinGoods);
    }

    void OnMoYinFeedSoul(MSGS2C_MOYIN_FEED_SOULING msg)
    {
        Main.SetMoYinJinPoLv(msg.nSoulID, msg.num);
        UIMoyinJP.IsRefreshUI = true;
        UIMoyinSystem.bRefreshiRed = true;
    }

    void OnMoYinQiangHua(MSGS2C_MOYIN_QIANGHUA msg)
    {
        Main.SetMoYinPosLv(msg.type, msg.level);
        UIMoyinQH.bRefresh = true;
        UIMoyinSystem.bRefreshEquip = true;
        UIMoyinSystem.bRefreshiRed = true;
    }

    /// <summary>The seal gold gained; an open breakdown panel closes (IsRefreshUI) and the seal screen plays its effect.</summary>
    void OnMoYinDecomposition(MSGS2C_MOYIN_DECOMPOSITION msg)
    {
        Main.SetCurrency((int)EMoneyList.ECOIN_MOYIN_GOLD, (uint)System.Math.Min(Main.GetCurrency((int)EMoneyList.ECOIN_MOYIN_GOLD) + msg.addMoYinExp, uint.MaxValue));
        UIMoyinSystem.bRefreshCurr = true;
        UIMoyinSystem.bEffectFJ = true;
        UIMoyinFJ fj = Object.FindObjectOfType<UIMoyinFJ>();
        if (fj != null && fj.gameObject.activeInHierarchy)
            UIMoyinFJ.IsRefreshUI = true;
    }

    void OnMoYinAutoDec(MSGS2C_MOYIN_ISAUTODEC msg)
    {
        UIMoyinFJ.IsCheckAutoSell = msg.isSave != 0;
        UIMoyinFJ.IsRefreshGou = true;
    }

    void OnMoYinAutoColor(MSGS2C_MOYIN_AUTOCOLOR msg)
    {
        UIMoyinFJ.CurrChoiseQuality = msg.color;
        UIMoyinFJ.IsRefreshType = true;
    }

    void OnMoYinMoney(MSGS2C_MOYIN_MONEY msg)
    {
        Main.SetCurrency((int)EMoneyList.ECOIN_MOYIN_GOLD, msg.money);
        UIMoyinSystem.bRefreshCurr = true;
        UIMoyinFJ.IsRefreshCurrency = true;
        UIMoyinSystem.bRefreshiRed = true;
    }

    void OnMoYinGoods(MSGS2C_GOODS_LIST msg)
    {
        UIMoyinSystem.bRefreshPack = true;
        UIMoyinSystem.bRefreshEquip = true;
    }
}
