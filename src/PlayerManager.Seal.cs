/// <summary>
/// The devil seal messages (MsgBattley.cs, MsgSeal.cs): the seals' levels go to UIDevilSealed, the
/// psychic slots and the seal currencies to the main player; then the flags by which the open
/// psychic screens redraw.
/// </summary>
public partial class PlayerManager
{
    /// <summary>nResult of an answer that went through.</summary>
    public const int SealResultOK = 1;

    /// <summary>Adds the seal handlers (App.Awake, at start, as the data comes on entering).</summary>
    public void AddSealHandlers()
    {
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_SEAL_INFO>(OnSealInfo);
        net.AddHandler<MSGS2C_SEAL_ACTIVATE>(OnSealActivate);
        net.AddHandler<MSGS2C_SEAL_USE>(OnSealUse);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_INFO>(OnPsychicInfo);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_MONEY>(OnPsychicMoney);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_EQUIP>(OnPsychicEquip);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_UNEQUIP>(OnPsychicUnEquip);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_UPGRADE>(OnPsychicUpgrade);
        net.AddHandler<MSGS2C_SEAL_PSYCHIC_DECOMPOSE>(OnPsychicDecompose);
        // Goods came or went: the psychic bag is read again (and decomposed when full and so set).
        net.AddHandler<MSGS2C_GOODS_LIST>(msg => UIPsychicSystem.bRefreshAllPsychic = true);
    }

    void OnSealInfo(MSGS2C_SEAL_INFO msg)
    {
        Main.nUseSealID = msg.nUseSealID;
        UIDevilSealed.SealLevelDic.Clear();
        if (msg.data != null)
            foreach (DevilSealInfo info in msg.data)
                UIDevilSealed.SealLevelDic[info.nSealID] = info.level;
        SealChanged();
    }

    void OnSealActivate(MSGS2C_SEAL_ACTIVATE msg)
    {
        UIDevilSealed.SealLevelDic[msg.nSealID] = msg.nLevel;
        SealChanged();
    }

    static void SealChanged()
    {
        UIDevilSealed.refreshData = true;
        UIPsychicSystem.bRefreshPsychicAddition = true;
        UIPsychicSystem.bRefreshEquipPsychic = true;
    }

    void OnSealUse(MSGS2C_SEAL_USE msg)
    {
        if (msg.roleid == Main.dwID)
            Main.nUseSealID = msg.nSealID;
    }

    void OnPsychicInfo(MSGS2C_SEAL_PSYCHIC_INFO msg)
    {
        Main.SetEquipPsychic(msg.data);
        PsychicChanged();
    }

    void OnPsychicMoney(MSGS2C_SEAL_PSYCHIC_MONEY msg)
    {
        if (msg.data != null)
            foreach (PsychicMoneyInfo m in msg.data)
                Main.SetCurrency(m.nType, m.nValue);
        UIPsychicSystem.bRefreshEquipPsychic = true;
    }

    void OnPsychicEquip(MSGS2C_SEAL_PSYCHIC_EQUIP msg)
    {
        if (msg.nResult != SealResultOK)
            return;
        Main.EquipPsychicGoods(msg.nPsychicIndex);
        PsychicChanged();
    }

    void OnPsychicUnEquip(MSGS2C_SEAL_PSYCHIC_UNEQUIP msg)
    {
        if (msg.nResult != SealResultOK)
            return;
        Main.UnEquipPsychicGoods(msg.nPsychicIndex);
        PsychicChanged();
    }

    void OnPsychicUpgrade(MSGS2C_SEAL_PSYCHIC_UPGRADE msg)
    {
        Main.SetPsychicLevel(msg.nSealID, msg.nPos, msg.nLevel);
        UIPsychicUpgrade.bSuccessfulRefresh = true;
        PsychicChanged();
    }

    void OnPsychicDecompose(MSGS2C_SEAL_PSYCHIC_DECOMPOSE msg)
    {
        if (msg.nResult != SealResultOK)
            return;
        UIPsychicDecompose.bDecomposeSuccessful = true;
        UIPsychicSystem.bRefreshAllPsychic = true;
    }

    /// <summary>The slots changed: the psychic screen redraws them, its bag and its bonus totals.</summary>
    static void PsychicChanged()
    {
        UIPsychicSystem.bRefreshEquipPsychic = true;
        UIPsychicSystem.bRefreshAllPsychic = true;
        UIPsychicSystem.bRefreshPsychicAddition = true;
    }
}
