/// <summary>Where a goods cell or goods tip was opened from; the tip's buttons depend on it.</summary>
public enum GoodsPosType
{
    OtherDefault = 0,
    Packet,
    Packet_Decompose,
    Packet_Depot,
    Depot,
    Decompose,
    EquipUI,
    CheckInfo,
    ChatShow,
    Forging,
    DuanZao,
    Inlay,
    Stone,
    Auction,
    DrawingCompose,
    DrawingCompose_,
    ThousandTower,
    WorldBoss,
    UIRoom,
    UIMoling,
    UIMolingDefault,
    UIMolOneKey,
    UIShenYiInlay,
    UIShengWuFenJie,
    UIPeiShiPackage,
    UIPeiShiEquUI,
    UIYsSkillBB,
    UIYsSkillBBLittle,
    UIYsSkillBBPlayer,
    UIYsSkillFJ,
    UIMoYinEquUI,
    UIMoYinPack,
    UIMoYinFJ,
    UIReEquUI,
    UIRePack,
    UILingMeiEquip,
    UILingMeiPack,
    UIGenieUpDecompose,
    UITradeDonor,
    UITradeExchang,
}

/// <summary>What a goods cell shows.</summary>
public enum ItemType
{
    Goods,
    Moling,
    Pet,
}

public enum TIPS_TYPE
{
    _System = 0,
    _SystemNew = 1,
}

/// <summary>The message box's buttons: OK; OK and Cancel; OK and Cancel with a "do not ask again" box; OK with a countdown.</summary>
public enum MessageTipType
{
    MessageOK = 0,
    MessageCanel = 1,
    TipCanel = 2,
    MessageSureTime = 3,
}

/// <summary>What a message box is asking about; handed back to its callback.</summary>
public enum MessageDisposType
{
    NULL = 0,
    LeaveRoom,
    LeaveArena,
    EnterRoom,
    RoomJump,
    Decompose,
    QuickInherit,
    InheritSuitWarn,
    SaleGood,
    MolingFJ,
    MolingCF,
    BloodRoomGG,
    BloodRoomBB,
    BloodRoomCB,
    ActiveEnterTradeScene,
    ActiveHelpFight,
    LotteryGoodsNotEnough,
    MoYin_HCRare,
    NC_Rebate,
    QuestDoubleGet,
    RideEq_HCRare,
    RideEquip_QHRare,
    RideUpByGem,
    UISSUnEQ,
    Xuanshang_Finish,
    Xuanshang_Full,
    Xuanshang_Refresh,
}

/// <summary>The button of a message box that was clicked.</summary>
public enum EBtnType
{
    OK = 0,
    Cancel = 1,
    Close = 2,
}

public enum MessageNeedGoodsType
{
    NULL = 0,
    YUSKILLRUNEZC = 1,
}

/// <summary>Which set of HUD buttons the top right shows.</summary>
public enum TopRightBtnType
{
    Btn_None = 0,
    Btn_Function = 1,
    Btn_Room = 2,
    Btn_Arena = 3,
}

/// <summary>Keys of the "do not ask again" choices and pay prompts.</summary>
public enum KeyType
{
    None = 0,
    OfflineExp,
    Xuanshang_Refresh,
}

/// <summary>Red dots the server keeps per player; the client clears one with MSGC2S_MISC_CLIENT_REDPOINT.</summary>
public enum REDPOINT_DATA
{
    REDP_NONE = 0,
    REDP_ATYBUF = 1,
}

public enum ShowHUDType
{
    CENTER = 0,
    CENTER2 = 1,
    LEFT = 2,
}

/// <summary>Colours by name; the first seven are the goods qualities (cast from a quality number).</summary>
public enum EMyColor
{
    White = 0,
    MC_WHITE = 1,
    MC_GREEN = 2,
    MC_BLUE = 3,
    MC_PURPLE = 4,
    MC_GOLD = 5,
    MC_PINK = 6,
    MC_YELLOW = 7,
    Green = 10,
    Red = 11,
    GRAY = 12,
    DarkGold = 13,
    Yellow = 14,
    Blue = 15,
}

/// <summary>Functions the player unlocks; DataManager.FunctionCanUse takes their numbers.</summary>
public enum FUNCTION_ID
{
    PK_STATUS = 7,
    HPPOOL = 8,
    STRONGER = 12,
    ST_HP = 76,
}

public enum RoleState
{
    STATE_PEACE = 0,
    STATE_FIGHT = 1,
    STATE_RIDEBUILDING = 2,
}

public enum EMainUIType
{
    UIRoleProperty = 0,
    UIRide = 1,
}

public enum UIStrongerType
{
    Stronger = 0,
}

public enum EquipUIType
{
    None = 0,
    Upgrade,
    Inlay,
    Suit,
    UIRefine,
    UIZJ,
    UIJL,
    UIHS,
}

public enum UIRecSyetem_Type
{
    RECHARGE = 0,
    VIP = 1,
    CumulativeRecharge = 2,
    VIPINVEST = 3,
}

public enum UIGACITVE_TYPE
{
    DAYACTIVE = 0,
}

public enum ERANKLIST
{
    RANK_USER_LEVEL = 0,
}


public enum AssetType
{
    UI = 0,
    Model = 1,
    Effect = 2,
}

public enum SHPropertyType
{
    EPROPERTY_SH_HPMAX = 1,
}

public enum PackageTYPE
{
    Package = 0,
    Depot = 1,
}
