/// <summary>The prize draw window's tabs (the check marker sits 160 units a tab from the first).</summary>
public enum LotteryType
{
    NULL_LOTTERY = 0,
    EQUIP_LOTTERY = 1,
    TOTEM_LOTTERY = 2,
    RELEQUIP_LOTTERY = 3,
    MOLING_LOTTERY = 4,
    XBLOG_LOTTERY = 5,
}

/// <summary>The pools of the lottery config, as the draw request and the server's reply (ntype) carry them.</summary>
public enum eItemLotteryType
{
    EQUIP_LOTTERY = 101,
    TOTEM_LOTTERY = 102,
    RELEQUIP_LOTTERY = 103,
    MOLING_LOTTERY = 104,
}

/// <summary>Functions the prize draw window checks (DataManager.FunctionCanUse, data/ui_newfunction.xml).</summary>
public enum eFunctionType
{
    TOTEM_DRILL = 40,
    MOLING = 41,
    CFJL = 42,
}
