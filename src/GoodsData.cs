/*
 * Holds one goods entry read from XML. Each configured attribute maps to a public field, and the
 * base, recast and enchant properties map to child element lists. Methods and properties read
 * those fields to build display text through DataManager string lookups, pick models or sprites,
 * and check conditions against PlayerManager.Instance.MainPlayer, returning fallback values when
 * there is no main player. The additionIndex and enchantAddIndex dictionaries are skipped by XML
 * and are not built here, so they must be assigned before the addon lookups run. EnchantInfo and
 * PropertyBase are the element types of those lists.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// When serialized as a document root, the element is named GoodAttr, and every XmlAttribute field
/// below is read from an attribute of that element.
/// </summary>
[XmlRootAttribute("GoodAttr")]
[System.Serializable]
public class GoodsData
{
    /// <summary>
    /// Has no XML mapping attribute, so XmlSerializer treats this public field as a child element
    /// named ShowBind.
    /// </summary>
    public bool ShowBind = false;
    /// <summary>
    /// XmlSerializer cannot handle dictionaries, hence XmlIgnore. GetAddValue and GetAddon read
    /// this map and throw if it was never assigned.
    /// </summary>
    [XmlIgnore]
    public Dictionary<EGOODS_ADDON_PRO, PropertyBase> additionIndex;//额外加成属性

    /// <summary>
    /// Read by GetEnchantAddon. Like additionIndex, it is neither deserialized nor created in this
    /// class.
    /// </summary>
    [XmlIgnore]
    public Dictionary<EGOODS_ADDON_PRO, EnchantInfo> enchantAddIndex;//额外附魔属性

    [XmlAttribute("OrigName")]    public string GoodsName;//物品名称



    [XmlAttribute("MaxZJLV")]      public int MaxZJLV = 0; //策划用

    [XmlAttribute("Index")]        public int GoodIndex = 0;//物品编号

    [XmlAttribute("EquipNameLanid")] public int equipLanID;

    [XmlAttribute("RebuyGIndex")]  public int RebuyGIndex;
    /// <summary>
    /// Id passed to the DataManager string lookup and to MyColor.GetColor in GetName and
    /// GetNameWithColor.
    /// </summary>
    [XmlAttribute("TextName__")]   public int TextName;//物品名称id

    /// <summary>
    /// Stored as an int for XML, and the Type property exposes it as GOODS_TYPE.
    /// </summary>
    [XmlAttribute("Type")]         public int G_Type = 0;//物品类型
    [XmlAttribute("IconName")]     public string IconName;//物品的图标

    /// <summary>
    /// 物品标记类型
    /// </summary>
    [XmlAttribute("GoodsFlagType")] public int GoodsFlagType = 0;

    [XmlAttribute("ModelidMale")]  public int ModelidMale;//物品模型id
    [XmlAttribute("Modelid")]      public int Modelid;//物品模型id
    [XmlAttribute("ShowUIModelID")] public uint ShowUIModelID;//物品UI展示模型ID
    [XmlAttribute("ShowUIModelTipIndex")] public int ShowUIModelTipIndex;//物品UI展示模型ID提示文本
    /// <summary>
    /// Defaults to 1.0 when the attribute is absent, unlike the other model fields, which default
    /// to zero.
    /// </summary>
    [XmlAttribute("ShowUIModelScale")] public float ShowUIModelScale = 1.0f;//物品UI展示模型ScaleY
    [XmlAttribute("ShowUIModelPosY")] public float ShowUIModelPosY;//物品UI展示模型PosY
    [XmlAttribute("EquipBuffID")] public int EquipBuffID;//装备buff特效id
    [XmlAttribute("ModelidFemale")] public int ModelidFemale;//物品模型id
    [XmlAttribute("DropModelid")]  public int DropModelid;//丢弃展示模型
    [XmlAttribute("IsFashion")] public int IsFashion;//是否是时装
    /// <summary>
    /// Format string id used by DescString; the experience branches fill its first placeholder with
    /// a computed number.
    /// </summary>
    [XmlAttribute("Desc__")]       public int DescID;//物品描述id
    [XmlAttribute("BaseDesc__")] public int BaseDescID;//基础描述格式化,该物品的基础类型，几率是装备的强化类型

    [XmlAttribute("From__")] public int From;

    [XmlAttribute("MaxNum")]       public ulong MaxNum;//物品最大叠加数量

    [XmlAttribute("LinkListStr")] public string LinkListStr;
    [XmlAttribute("Goodlevel")]    public int GoodLevel = 0;//物品等级
    [XmlAttribute("swType")]       public int isSwType;//经验丹物品是申青兽相关物品 0 不是 1 是
    /// <summary>
    /// When this and DescID are both positive, DescString scales it by the player's experience
    /// coefficient.
    /// </summary>
    [XmlAttribute("RExp")]         public int RExp = 0;//经验丹物品获取的经验值
    [XmlAttribute("Levellimit")]   public int LevelLimit;//物品等级要求
    /// <summary>
    /// DescString uses this only when RExp is not positive.
    /// </summary>
    [XmlAttribute("StiExpBaseValue")] public int SHExp = 0;//兽魂物品获取的兽魂值

    [XmlAttribute("ElderLevel")] public int ElderLevel; // 长老等级需求
    [XmlAttribute("ElderScore")] public int ElderScore; // 贡献值

    /// <summary>
    /// Zero makes GetOccLook fall back to the main player's occupation when fight power is scored.
    /// </summary>
    [XmlAttribute("Occlimit")]     public byte OccLimit;//职业限制 0：不限
    [XmlAttribute("Sexlimit")]     public byte SexLimit;//性别限制 1：男 2：女 0：不限
    /// <summary>
    /// Above zero it enables colored names in GetName, and it also selects the sprite in
    /// SetQualitySprite.
    /// </summary>
    [XmlAttribute("Quality")]      public byte Quality = 0;//品质

    /// <summary>
    /// DescString checks split on the goods held by UIUnrealColor.goodsData, not on this instance.
    /// </summary>
    [XmlAttribute("Split")]       public int split = 0;
	
    [XmlAttribute("StarLv")]       public int StarLv = 0;//星级

     /// <summary>
     /// Read by WingGenerationByStepLv and compared against the inlay stage in bCanInlay.
     /// </summary>
     [XmlAttribute("StepLv")]       public int StepLv = 0;//阶级

    [XmlAttribute("IsAngelArms")]       public int IsAngelArms = 0;//是否是天使武器

    /// <summary>
    /// The four stat limits are checked in EquipmentCanEquip, where points not yet assigned can
    /// cover a shortfall.
    /// </summary>
    [XmlAttribute("StrenLimit")]    public int StrenLimit = 0;//力量需求
    [XmlAttribute("IntellLimit")]   public int IntellLimit = 0;//智力需求
    [XmlAttribute("PhyLimit")]      public int PhyLimit = 0;//体力需求
    /// <summary>
    /// Suit ids 1 to 4 are returned by GetSuitIDBySuitType for types 1 to 4 and matched in
    /// GetSuitShowNameWithID.
    /// </summary>
    [XmlAttribute("SuitID1")]        public int SuitID1 = 0;//套装名称1
    [XmlAttribute("SuitID2")]        public int SuitID2 = 0;//套装名称2

    [XmlAttribute("SuitID3")]        public int SuitID3 = 0;//套装名称3
    
    [XmlAttribute("SuitID4")]        public int SuitID4 = 0;//套装名称4
    [XmlAttribute("AgileLimit")]    public int AgileLimit = 0;//敏捷需求
    
    
    [XmlAttribute("OccStagelimit")] public byte OccStagelimit;//职业进阶

    // 物品评分
    [XmlAttribute("BaseScore")]     public int BaseScore = 0;//基础评价
    [XmlAttribute("StarScore")]     public int StarScore = 0;//强化评价

    [XmlAttribute("PriceType")]    public int PriceType = 0;//出售价格类型
    [XmlAttribute("price")]        public int Price = 0;//出售价格
    [XmlAttribute("GoodsCanQuickUse")] public byte bQuickUse;//是否需要快捷使用
    [XmlAttribute("CanQuick")] public byte bQuick;//是否需要快捷使用

    /// <summary>
    /// The EquipPos property casts this without a range check; GetGoodsPosName only accepts values
    /// above zero and below EPOS_MAX.
    /// </summary>
    [XmlAttribute("EquipType")]           public byte EquipType;//装备位置
    [XmlAttribute("OrnamentType")]           public byte OrnamentType;//装备位置
    [XmlAttribute("MoYinPosType")]           public byte _MoYinPosType;//装备位置
    [XmlAttribute("RideEquipPosType")]           public byte _RideEquipPosType;//坐骑装备位置

    [XmlAttribute("RideEquipLevelLimit")] public int RideEquipLevelLimit; // 坐骑装备穿戴需要的坐骑阶级
    [XmlAttribute("OrnamentCanAdd")] public int OrnamentCanAdd; //佩饰洗练是否可加锁
    [XmlAttribute("OrnamentAddCost")] public int OrnamentAddCost; //佩饰洗练加锁所需灵气
    [XmlAttribute("OrnamentBaseExp")] public int OrnamentBaseExp; //佩饰破碎基础经验

    [XmlAttribute("StepUpTarget")] public int StepUpTarget; //佩饰最终升级阶级 1-3 
    [XmlAttribute("MoYinFJNum")] public int MoYinFJNum; //可添加附加属性数6 
    [XmlAttribute("MoYinBaseScore")]     public int MoYinBaseScore = 0;//基础评价
    [XmlAttribute("MoYinSuitID")] public int MoYinSuitID;//套装类型

    [XmlAttribute("MoYinHQTJ")] public int MoYinHQTJ;

    [XmlAttribute("MoYinCanHeCheng")] public int MoYinCanHeCheng;// 1魔引合成
    [XmlAttribute("IsMoYinExpGoods")] public int IsMoYinExpGoods;//是否是魔引经验物品

    /// <summary>
    /// All four CondRoom fields must be non-zero or non-empty for CondRoomCanUP and CondRoomCanDes
    /// to evaluate; otherwise they return -1 or an empty string.
    /// </summary>
    [XmlAttribute("CondRoomIndex")]          public int CondRoomIndex = 0;//条件关系类型

    [XmlAttribute("CondRoomScore")]          public int CondRoomScore = 0;//条件关系等级需求

    [XmlAttribute("CondRoomNameIndex")]         public int CondRoomNameIndex = 0;//条件关系文本标识

    /// <summary>
    /// Key passed to MainPlayer.GetIntData, and the value it returns is compared with
    /// CondRoomScore.
    /// </summary>
    [XmlAttribute("CondRoomScript")]         public string CondRoomScript = string.Empty;//条件关系数据键

    /// <summary>
    /// 镶嵌宝石花费
    /// </summary>
    [XmlAttribute("InlayGold")]       public int InlayCost = 0;//镶嵌花费

    /// <summary>
    /// 拆除宝石花费
    /// </summary>
    [XmlAttribute("UnInlayGold")]       public int RemoveCost = 0;//拆除花费

    /// <summary>
    /// 合成分类
    /// 1 兽魄合成，2 佩饰，3 宝石
    /// </summary>
    [XmlAttribute("ComposeType")]       public int ComposeType = 0;//合成分类

    /// <summary>
    /// 合成花费
    /// </summary>
    [XmlAttribute("ComposeGold")]     public int ComposeCost = 0;//合成花费

    /// <summary>
    /// 转换石花费
    /// </summary>
    [XmlAttribute("TransformGold")]     public int TransformCost = 0;//转换石花费

    /// <summary>
    /// 宠物装备升级相关
    /// 升级后的下一等级装备ID
    /// -1:装备不能再升级，0：配置出错，其他：下一级的装备ID
    /// </summary>
    [XmlAttribute("UpLevelID")]         public int NextLevelID = 0;//升级后的下一等级装备ID

    /// <summary>
    /// 升级花费
    /// </summary>
    [XmlAttribute("UpLevelGold")]       public int UpLevelCost = 0; //升级花费


    [XmlAttribute("StoneType")]       public int StoneType = 0;//宝石类型

    [XmlAttribute("SchemeType")]   public int SchemeType = 0;

    [XmlAttribute("ManuType")]     public int ManuType = 0;//制图类型,会在制作图计算一下ManuType
    [XmlAttribute("XFCost")]       public int XFCost = 0;//制作者需要的修为点


    [XmlAttribute("StuffLv")]      public int StuffLv = 0;//材料等级


    [XmlAttribute("bAwake")]           public int bAwake;//是否觉醒

    [XmlAttribute("fUpLevelRatio")]           public int fUpLevelRatio;//等级比例



    [XmlAttribute("fUpPosRatio")]           public int fUpPosRatio;//位置比例
    
    [XmlAttribute("CanBeUse")]     public byte _CanBeUse;//物品是否可以使用？1 可以使用

    [XmlAttribute("bRecast")]      public byte bCanRecast = 0;//是否可重铸

    [XmlAttribute("MaxUpgradeLevel")] public int MaxUpgradeLevel; //最大强化等级

    [XmlAttribute("bEnchant")]     public byte bEnchant = 0;//是否可附魔

    [XmlAttribute("bInherit")]     public byte bInherit = 0;//是否可继承

    [XmlAttribute("Batch")]        public int Batch = 0;//批量使用

    [XmlAttribute("bLorder")]      public byte bLorder;//是否可转让

    [XmlAttribute("BCompose")]     public byte BCompose;//是否可合成

    [XmlAttribute("CanBeSale")]    public byte _CanBeSale = 0;//物品是否可以寄售? 1 可以寄售

    [XmlAttribute("BSmelt")]       public byte BSmelt = 0;//是否可以熔炼

    [XmlAttribute("MakeGoodsIndex")] public int MakeIndex = 0;//制作物品
    [XmlAttribute("RecPrice")]       public int RecPrice = 0;//随机成交价格

    [XmlAttribute("AuctionPriceType")]       public int AuctionPriceType = 0; // 拍卖价格类型

    [XmlAttribute("GoodsType")]       public int GoodsType = 0;//物品上架分类
    [XmlAttribute("AuxType")]       public int AuxType = 0;//辅助装备类型
    /// <summary>
    /// Defaults to -1 when the attribute is missing.
    /// </summary>
    [XmlAttribute("Cooldowntype")]       public int CoolDownType = -1; // 药水冷却类型 -1 没有  0 生命药水场景 1 回蓝药水（周常）

    [XmlAttribute("StarEffect")] public int nEffectStar = 0;
    [XmlAttribute("SuitEffect")] public int nEffectSuit = 0;

    [XmlAttribute("MakeGoodsIndex2")]
    public int MakeIndex2 = 0;//制作物品

    /// <summary>
    /// 安全锁定物品
    /// </summary>
    [XmlAttribute("IsSafeLockGoods")]
    public int isSafeLcok = 0;

    [XmlAttribute("AutoPick")]
    public int AutoPick = 0; //是否自动拾取 1自动 0不自动

    [XmlAttribute("SpiritType")]   public int SpiritType = 0;//兽魂强化材料类型
    [System.NonSerialized]         public uint YsRuneID = 0;//符文ID
    [System.NonSerialized]         public int YsRuneLv = 0;//符文等级

    [XmlAttribute("SealID")]         public uint SealID;//印记ID

    [XmlAttribute("PsychicType")]    public uint PsychicPosType;//印记类型

    [XmlAttribute("Decompose")] public int PsychicDecomposeNum; // 印记分解产物数量

    [XmlAttribute("EquipLv")] public int PsychicEquipLv; // 印记等级

    [XmlAttribute("MaxLevel")] public int PsychicMaxLevel; // 印记最大等级

    /// <summary>
    /// XmlElement without a wrapper: each Base child directly under the goods element becomes one
    /// entry, in document order.
    /// </summary>
    [XmlElement("Base")]    public List<PropertyBase> addInfo = new List<PropertyBase>();//物品基础属性

    /// <summary>
    /// XmlArray adds a Recast wrapper element whose Base children fill this list, unlike the
    /// unwrapped addInfo.
    /// </summary>
    [XmlArray("Recast")]
    [XmlArrayItem("Base", IsNullable = true, Type = typeof(PropertyBase))]
    public List<PropertyBase> recastInfo = new List<PropertyBase>();//重铸属性

    /// <summary>
    /// Each Enchant child directly under the goods element becomes one entry.
    /// </summary>
    [XmlElement("Enchant")]
    public List<EnchantInfo> enchantInfo =  new List<EnchantInfo>();//附魔属性

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create instances.
    /// </summary>
    public GoodsData()
    {
    }

    /// <summary>
    /// Returns colored text only when Quality is above zero and withColor is true, passing the id
    /// and Quality cast to EMyColor. Otherwise it returns the plain localized string.
    /// </summary>
    public string GetName(bool withColor = true)
    {
        if (Quality > 0)
        {
            if (withColor)
            {
                return MyColor.GetColor(TextName, (EMyColor)Quality);
            }
        }
        return DataManager.Instance.GetString(TextName);
    }

    /// <summary>
    /// Colors with the caller's nQuality, while the check still uses this item's Quality, so an
    /// item with Quality 0 always gets the plain string.
    /// </summary>
    public string GetNameWithColor(int nQuality = 0)
    {
        if (Quality > 0)
        {
            return MyColor.GetColor(TextName, (EMyColor)nQuality);
        }
        return DataManager.Instance.GetString(TextName);
    }

    /// <summary>
    /// Typed view over G_Type; the setter writes back, so the serialized field and this property
    /// always agree.
    /// </summary>
    public GOODS_TYPE Type
    {
        get { return (GOODS_TYPE)G_Type; }
        set { G_Type = (int)value; }
    }

    /// <summary>
    /// Returns -1 for any gender other than female or male; the generic Modelid field is not
    /// consulted.
    /// </summary>
    public int GetModelIDBySex(EGENDER sex)
    {
        if (sex == EGENDER.GENDER_FEMALE)
        {
            return ModelidFemale;
        }
        if (sex == EGENDER.GENDER_MALE)
        {
            return ModelidMale;
        }
        return -1;
    }

    /// <summary>
    /// Maps step level to a generation: 5, 6, 8 and 10 give 1 to 4, so StepLv 8 returns 3, and any
    /// other level, such as 7, returns 0.
    /// </summary>
    public int WingGenerationByStepLv()
    {
        switch (StepLv)
        {
            case 5:
                return 1;
            case 6:
                return 2;
            case 8:
                return 3;
            case 10:
                return 4;
            default:
                return 0;
        }
    }

    public string DescString
    {
        get
        {
            // Experience branch: the player level is capped at GoodLevel before the coefficient
            // lookup, then RExp times the coefficient, both widened to ulong, fills DescID. For
            // example, player level 50 with GoodLevel 40 uses the level 40 coefficient.
            if (DescID > 0 && RExp > 0)
            {
                if (PlayerManager.Instance.MainPlayer != null)
                {
                    int pPlayerLevel = PlayerManager.Instance.MainPlayer.byLevel;
                    pPlayerLevel = ((pPlayerLevel <= GoodLevel) ? pPlayerLevel : GoodLevel);

                    return string.Format(DataManager.Instance.GetString(DescID),
                     Helper.GetNumShowString((ulong)RExp * (ulong)DataManager.Instance.GetExpCoefficient(pPlayerLevel), 0));
                }
            }
            else if (DescID > 0 && SHExp > 0)
            {
                // Beast soul branch: SHExp is scaled by the coefficient for the player's SHLevel
                // without any level cap, and the product is cast to ulong.
                if (PlayerManager.Instance.MainPlayer != null)
                {
                    int pSHLevel = PlayerManager.Instance.MainPlayer.SHLevel;

                    return string.Format(DataManager.Instance.GetString(DescID),
                     Helper.GetNumShowString((ulong)(SHExp * DataManager.Instance.GetSHMWExpCoefficient(pSHLevel)), 0));
                }
            }
            else if (DescID > 0 &&  UIUnrealColor.goodsData != null && UIUnrealColor.goodsData.split > 0 )
            {
                // Formats with the StepLv of the shared UIUnrealColor.goodsData object, not this
                // item's StepLv.
                return string.Format(DataManager.Instance.GetString(DescID), UIUnrealColor.goodsData.StepLv);
            }
            // Fallback for every other case, including a missing main player: the localized
            // description with no arguments filled.
            return DataManager.Instance.GetString(DescID);
        }
    }

    /// <summary>
    /// OccLimit 0 means no restriction, so fight power is scored for the main player's occupation;
    /// with no player it stays 0.
    /// </summary>
    byte GetOccLook()
    {
        if (OccLimit == 0 && PlayerManager.Instance.MainPlayer != null)
        {
            return PlayerManager.Instance.MainPlayer.byOccupation;
        }
        return OccLimit;
    }

    public string GetSuitShowNameWithID(int sID)
    {
        // Checked in order, so if several suit fields hold the same id the first match picks the
        // string; no match returns an empty string.
        if (sID == SuitID1) return DataManager.Instance.GetString(501760);
        if (sID == SuitID2) return DataManager.Instance.GetString(501759);
        if (sID == SuitID3) return DataManager.Instance.GetString(501773);
        if (sID == SuitID4) return DataManager.Instance.GetString(501779);
        return string.Empty;
    }
    /// <summary>
    /// Any type outside 1 to 4 returns 0.
    /// </summary>
    public int GetSuitIDBySuitType(int type)
    {
        switch (type)
        {
            case 1: { return SuitID1; }
            case 2: { return SuitID2; }
            case 3: { return SuitID3; }
            case 4: { return SuitID4; }
            default: { return 0; }
        }
    }

    public bool GoodsCanQuickUse
    {
        // Only the exact byte value 1 counts as true, and the same holds for CanSetQuick, CanBeUse
        // and CanBeSale.
        get { return bQuickUse == 1; }
    }

    public bool CanSetQuick
    {
        get { return bQuick == 1; }
    }

    public EQUIP_POS EquipPos
    {
        get { return (EQUIP_POS)EquipType; }
    }

    public EQUIP_PeiShiPOS OrnamentPos
    {
        get { return (EQUIP_PeiShiPOS)OrnamentType; }
    }

    public EQUIP_MOYINPOS MoYinPosType
    {
        get { return (EQUIP_MOYINPOS)_MoYinPosType; }
    }

    public RIDE_GOODS_POS RideEquipPosType
    {
        get { return (RIDE_GOODS_POS)_RideEquipPosType; }
    }
    /// <summary>
    /// 条件关系 
    /// </summary>
    public int CondRoomCanUP
    {
        get
        {
            // Returns -1 when the condition is not configured or there is no main player, 1 when
            // the player's stored value reaches CondRoomScore, and 0 otherwise. For example, score
            // 3 with a stored value of 2 gives 0.
            int nType = -1;
            if (PlayerManager.Instance.MainPlayer == null
                || CondRoomIndex == 0
                || CondRoomScore == 0
                || CondRoomScript == string.Empty
                || CondRoomNameIndex == 0
                )
            {
                return nType;
            }
            if (PlayerManager.Instance.MainPlayer.GetIntData(CondRoomScript) >= CondRoomScore)
            {
                nType = 1;
            }
            else
            {
                nType = 0;
            }
            return nType;
        }
    }

    /// <summary>
    /// 条件关系 可提升到什么程度
    /// </summary>
    public string CondRoomCanDes
    {
        get
        {
            string sInfo = string.Empty;
            if (PlayerManager.Instance.MainPlayer == null
                || CondRoomIndex == 0
                || CondRoomScore == 0
                || CondRoomScript == string.Empty
                || CondRoomNameIndex == 0
                )
            {
                return sInfo;
            }
            string sLevel = string.Empty;
            // Scores 1 to 5 map to the grade letters D, C, B, A and S; any other score leaves the
            // letter empty, but the text is still formatted.
            switch (CondRoomScore)
            {
                case 1:
                    sLevel = "D";
                    break;
                case 2:
                    sLevel = "C";
                    break;
                case 3:
                    sLevel = "B";
                    break;
                case 4:
                    sLevel = "A";
                    break;
                case 5:
                    sLevel = "S";
                    break;
                default:
                    break;
            }
            // The format string's two placeholders receive the grade letter and the localized
            // condition name.
            sInfo = string.Format(DataManager.Instance.GetString(532132), sLevel, DataManager.Instance.GetString(CondRoomNameIndex));
            return sInfo;
        }
    }

    public bool CanBeUse
    {
        get { return _CanBeUse == 1; }
    }

    public bool bCanInlay
    {
        get
        {
            // Inlay is allowed once StepLv reaches the stage DataManager reports for this equip
            // position. For example, a required stage of 3 allows StepLv 3 or higher.
            int stepLevelOpen = DataManager.Instance.GetGoodInlayStageByEquipPos((int)EquipPos);
            return stepLevelOpen <= StepLv;
        }
    }

    public bool CanBeSale
    {
        get { return _CanBeSale == 1; }
    }

    public EnchantInfo GetEnchantAddon(EGOODS_ADDON_PRO type)
    {
        // An absent type returns null; a dictionary that was never assigned throws here.
        if (enchantAddIndex.ContainsKey(type))
        {
            return enchantAddIndex[type];
        }
        return null;
    }

    public int GetAddValue(EGOODS_ADDON_PRO type)
    {
        // An absent type returns 0, which looks the same as a stored value of 0.
        if (additionIndex.ContainsKey(type))
        {
            return additionIndex[type].Value;
        }
        return 0;
    }

    public PropertyBase GetAddon(EGOODS_ADDON_PRO type)
    {
        if (additionIndex.ContainsKey(type))
        {
            return additionIndex[type];
        }
        return null;
    }

    public int GetGoodsFightPower(byte occ = 0)
    {
        float fp = 0.0f;
        // Passing 0 for occ means GetOccLook chooses the occupation.
        byte byOccupation = occ == 0 ? GetOccLook() : occ;
        int occType = Occupation.GetOccupationType(byOccupation);
        // Each base property adds its fight power for the occupation type, and the float sum is
        // rounded up: 12.2 plus 3.5 gives 15.7, returned as 16. An empty list returns 0.
        for (int i = 0; i < addInfo.Count; i++)
        {
            fp += Helper.Instance.GetFightPower(occType, addInfo[i].Type, addInfo[i].Value, false);
        }
        return Mathf.CeilToInt(fp);
    }

    public string GetAddonName(EGOODS_ADDON_PRO type)
    {
        return string.Empty;
    }

    /// <summary>
    /// 设置品质图片
    /// </summary>
    /// <param name="sprQ"></param>
    public void SetQualitySprite(UISprite sprQ)
    {
        string strQuality = string.Empty;
        // Six EMyColor qualities each pick a fixed sprite name; any other Quality, such as 0,
        // leaves the name empty.
        switch (Quality)
        {
            case (byte)(EMyColor.MC_WHITE):
                {
                    strQuality = "Icon_0026";
                }
                break;
            case (byte)(EMyColor.MC_BLUE):
                {
                    strQuality = "Icon_0027";
                }
                break;
            case (byte)(EMyColor.MC_GOLD):
                {
                    strQuality = "Icon_0028";
                }
                break;
            case (byte)(EMyColor.MC_PINK):
                {
                    strQuality = "Icon_0029";
                }
                break;
            case (byte)(EMyColor.MC_PURPLE):
                {
                    strQuality = "Icon_0030";
                }
                break;
            case (byte)(EMyColor.MC_YELLOW):
                {
                    strQuality = "Icon_0031";
                }
                break;
            default:
                break;
        }

        // With no mapped sprite the widget is disabled and its spriteName is left unchanged.
        if (string.IsNullOrEmpty(strQuality))
        {
            sprQ.enabled = false;
        }
        else
        {
            sprQ.enabled = true;
            sprQ.spriteName = strQuality;
        }
    }

    public string GetGoodsTypeName()
    {
        // Only these four goods types have a name; every other type returns an empty string.
        switch (Type)
        {
            case GOODS_TYPE.GT_CONSUMABLE: { return DataManager.Instance.GetString(100083); }
            case GOODS_TYPE.GT_MATERIAL: { return DataManager.Instance.GetString(100086); }
            case GOODS_TYPE.GT_QUEST: { return DataManager.Instance.GetString(100085); }
            case GOODS_TYPE.GT_USELESS: { return DataManager.Instance.GetString(100084); }
        }
        return string.Empty;
    }

    public bool EquipmentCanEquip()
    {
        string msg = string.Empty;
        // Checks run in the order level, strength, intelligence, physical, agile, and the first
        // failing check returns false; no main player also returns false.
        Player player = PlayerManager.Instance.MainPlayer;
        if (player == null) { return false; }
        if (LevelLimit > 0 && player.byLevel < LevelLimit)
        {
            return false;
        }
        // remainder holds the free points shared by all four stat checks, and each covered
        // shortfall is subtracted, so later stats see less. For example, strength 80 against a
        // limit of 100 with 30 free points passes and leaves 10, so an intelligence shortfall of
        // 15 then fails.
        ulong remainder = player.SurplusPropPoint;
        ulong show = player.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH);
        if (StrenLimit > 0 && show < (uint)StrenLimit)
        {
            if (remainder + show < (uint)StrenLimit)
            {
                return false;
            }
            else
            {
                // This cannot go below zero, because remainder plus show was just shown to reach
                // the limit.
                remainder -= (uint)StrenLimit - show;
            }
        }
        show = player.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE);
        if (IntellLimit > 0 && show < (uint)IntellLimit)
        {
            if (remainder + show < (uint)IntellLimit)
            {
                return false;
            }
            else
            {
                remainder -= (uint)IntellLimit - show;
            }
        }
        show = player.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL);
        if (PhyLimit > 0 && show < (uint)PhyLimit)
        {

            if (remainder + show < (uint)PhyLimit)
            {
                return false;
            }
            else
            {
                remainder -= (uint)PhyLimit - show;
            }
        }
        show = player.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE);
        if (AgileLimit > 0 && show < (uint)AgileLimit)
        {
            if (remainder + show < (uint)AgileLimit)
            {
                return false;
            }
            else
            {
                remainder -= (uint)AgileLimit - show;
            }
        }
        player = null;
        return true;
    }

    /// <summary>
    /// 获取装备位置名称
    /// </summary>
    /// <returns></returns>
    public string GetGoodsPosName()
    {
        // Positions from 1 up to EPOS_MAX minus one map to consecutive string ids starting at
        // 501250, so position 3 gives 501252.
        if ((int)EquipPos > 0 && EquipPos < EQUIP_POS.EPOS_MAX)
        {
            return DataManager.Instance.GetString((501250 + (int)EquipPos - 1));
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取佩饰位置名称
    /// </summary>
    /// <returns></returns>
    public string GetGoodsPeiShiPosName()
    {
        // Ornament positions 1 to 6 map to string ids 2470000 to 2470005; any other value returns
        // an empty string.
        if ((int)OrnamentPos > 0 && (int)OrnamentPos < 7)
        {
            return DataManager.Instance.GetString((2470000 + (int)OrnamentPos - 1));
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取魔引位置名称
    /// </summary>
    /// <returns></returns>
    public string GetGoodsMoYinPosName()
    {
        // Positions 1 to 10 look up a config entry, and its DesID supplies the localized text.
        if ((int)MoYinPosType > 0 && (int)MoYinPosType < 11)
        {
            var configData = DataManager.Instance.GetMoYinPosConfigInfo((int)MoYinPosType);
            return DataManager.Instance.GetString(configData.DesID);
        }
        return string.Empty;
    }


    /// <summary>
    /// 通过属性类型获取附加属性值
    /// </summary>
    /// <param name="type">类型</param>
    public PropertyBase GetAddInfo(int type)
    {
        // Scans the list and returns the first property with this type. When none matches, it logs
        // an error if LOG.LogError is set and returns null.
        for (int i = 0; i < addInfo.Count; i++)
        {
            if (addInfo[i].Type == type) { return addInfo[i]; }
        }
        if (LOG.LogError) Debug.LogError("Can not Find this type " + type);
        return null;
    }
}

/// <summary>
/// One enchant entry: type, RandMin and RandMax come from attributes, while value has no mapping
/// attribute and so is read by XmlSerializer from a child element named value.
/// </summary>
[System.Serializable]
[XmlRootAttribute("Enchant")]
public class EnchantInfo
{
    [XmlAttribute("Type")]
    public int type;

    public int value;

    [XmlAttribute("RandMin")]
    public int RandMin;
    [XmlAttribute("RandMax")]
    public int RandMax;

    public EnchantInfo()
    {

    }
}

/// <summary>
/// One property entry read from attributes. Type is the key matched in GetAddInfo and passed to the
/// fight power lookup, together with Value.
/// </summary>
[System.Serializable]
public class PropertyBase
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Value")]
    public int Value;
    [XmlAttribute("MinValue")]
    public int MinValue;
    [XmlAttribute("MaxValue")]
    public int MaxValue;
    [XmlAttribute("AddType")]
    public int AddType;

    /// <summary>
    /// 佩饰生生世世印教概率发生变量
    /// </summary>
    [XmlAttribute("PeiShiTypeValue")]
    public int PeiShiTypeValue;

    [System.NonSerialized]
    public int Value2;
    /// <summary>
    /// 下个印记强化属性加成（仅在 观看印记配置中有效）
    /// </summary>
    [System.NonSerialized]
    public int YsRuneNextValue;

    public PropertyBase()
    {

    }

    /// <summary>
    /// Sets only Type and Value, and every other field stays 0.
    /// </summary>
    public PropertyBase(int pInde, int pV)
    {
        Type = pInde;
        Value = pV;
    }
}



/// <summary>
/// Plain pair of two integers, both set by the constructor.
/// </summary>
public struct AddonProperty
{
    public int value1;
    public int value2;
    public AddonProperty(int v1, int v2)
    {
        value1 = v1;
        value2 = v2;
    }
}
