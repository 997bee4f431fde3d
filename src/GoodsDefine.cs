/// <summary>Goods kinds (GoodsData.G_Type).</summary>
public enum GOODS_TYPE
{
    GT_NONE = 0,
    GT_EQUIPMENT = 1,
    GT_CONSUMABLE = 2,
    GT_MATERIAL = 3,
    GT_QUEST = 4,
    GT_USELESS = 5,
    GT_ORNAMENT = 6,
    GT_MOYING = 7,
    GT_Therion = 8,
    GT_FUSHI = 9,
    GT_MOLING = 10,
}

/// <summary>
/// Goods properties: the Type of a goods template's Base properties (GoodsData.addInfo) and the
/// key of GoodsData.additionIndex.
/// </summary>
public enum EGOODS_ADDON_PRO
{
    EGAP_NONE = 0,
    EGAP_BASE_MIN_ATK = 1,
    EGAP_BASE_ATK_ADD_CLIENT = 2,
    EGAP_PET_ATK = 2516,
    EGAP_PET_ESSE = 4,
    EGAP_PET_EXP = 5,
    EGAP_WING_HP = 6,
    EGAP_WING_RAISERATE = 7,
    EGAP_WING_SPEED = 8,
    EGAP_QUALITY = 20,
    EGAP_UPGRADE_LEVEL = 21,
    EGAP_BIND_STATE = 22,
    EGAP_SUITID = 23,
    EGAP_ACTUAL_TIMEOUT = 24,
    EGAP_MK_STATE = 25,
    EGAP_HUASHEN_STATE = 26,
    EGAP_HUASHEN_SKILLID = 27,
}

/// <summary>Equipment slots (GoodsData.EquipType); 1 to 12 have names in the string table.</summary>
public enum EQUIP_POS
{
    EPOS_NONE = 0,
    EPOS_WEAPON = 1,
    EPOS_WINGS = 11,
    EPOS_FLY = 12,
    EPOS_MAX = 13,
}

/// <summary>Ornament slots (GoodsData.OrnamentType), 1 to 6.</summary>
public enum EQUIP_PeiShiPOS
{
    EPSPOS_NONE = 0,
}

/// <summary>Seal (moyin) slots (GoodsData.MoYinPosType), 1 to 10.</summary>
public enum EQUIP_MOYINPOS
{
    MOYIN_POS_UNKNOW = 0,
    MOYIN_POS_WEAPON = 1,
    MOYIN_POS_HELM = 2,
    MOYIN_POS_CUIRASS = 3,
    MOYIN_POS_LEGGING = 4,
    MOYIN_POS_BOOT = 5,
    MOYIN_POS_GLOVE = 6,
    MOYIN_POS_NECKLACE = 7,
    MOYIN_POS_EARRING = 8,
    MOYIN_POS_WINGS = 9,
    MOYIN_POS_KERNEL = 10,
    MOYIN_POS_COUNT = 10,
    MOYIN_POS_MAX = 11,
}

/// <summary>Mount equipment slots (GoodsData.RideEquipPosType).</summary>
public enum RIDE_GOODS_POS
{
    RGP_UNKNOW = 0,
    RGP_WEAPON = 1,
    RGP_SADDLE = 2,
    RGP_REIN = 3,
    RGP_HOOF = 4,
    /// <summary>Past the four slots of the mount equipment window.</summary>
    RGP_ENGRAVE = 5,
    RGP_NUM = 6,
}
