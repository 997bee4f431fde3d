// Issue 4's bridge to issue 3's classes: the smallest working version of what issue 3 owns (the string
// table, GoodsManager.GetGoods and GoodsData, the goods enums, the class declarations of Goods,
// SceneManager and QuestManager, Quest, and the config classes the shared screens read), so that the
// main screen and the shared widgets build and run before issue 3 lands. It reads its data from
// data/issue4_*.xml. At merge this file is replaced by issue 3's real classes; the members the
// screens call beyond these are in the *.UI.cs partial files, which stay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

#region Strings and configs (DataManager)

public partial class DataManager : UnitySingleton<DataManager>
{
    Dictionary<int, string> strings;

    void LoadStrings()
    {
        strings = new Dictionary<int, string>();
        Issue4StringTable table = LoadUIConfig<Issue4StringTable>("issue4_strings.xml");
        if (table == null)
            return;
        foreach (Issue4String s in table.list)
            strings[s.id] = s.text ?? string.Empty;
    }

    /// <summary>The text of a string-table id; empty when the id is not there.</summary>
    public string GetString(int id)
    {
        if (strings == null)
            LoadStrings();
        string text;
        return strings.TryGetValue(id, out text) ? text : string.Empty;
    }

    /// <summary>The text of an id with its {0}, {1}... filled from args.</summary>
    public string Format(int id, params object[] args)
    {
        string text = GetString(id);
        try
        {
            return string.Format(text, args);
        }
        catch (FormatException)
        {
            return text;
        }
    }

    public string GetStringFormat(int id, params object[] args)
    {
        return Format(id, args);
    }

    static XMLAppConfig appConfig;

    /// <summary>Switches of the build for whole features.</summary>
    public static XMLAppConfig AppConfig
    {
        get
        {
            if (appConfig == null)
                appConfig = LoadUIConfig<XMLAppConfig>("issue4_appconfig.xml") ?? new XMLAppConfig();
            return appConfig;
        }
    }

    XMLVip vip;

    public XMLVip vipConfig
    {
        get
        {
            if (vip == null)
                vip = LoadUIConfig<XMLVip>("issue4_vip.xml") ?? new XMLVip();
            return vip;
        }
    }

    XmlGodTree godTree;

    public XmlGodTree godTreeData
    {
        get
        {
            if (godTree == null)
                godTree = LoadUIConfig<XmlGodTree>("issue4_godtree.xml") ?? new XmlGodTree();
            return godTree;
        }
    }
}

[XmlRoot("Strings")]
public class Issue4StringTable
{
    [XmlElement("S")]
    public List<Issue4String> list = new List<Issue4String>();
}

public class Issue4String
{
    [XmlAttribute("id")]
    public int id;
    [XmlText]
    public string text;
}

[XmlRoot("AppConfig")]
public class XMLAppConfig
{
    /// <summary>Features switched off in this build.</summary>
    [XmlElement("Off")]
    public List<int> off = new List<int>();

    public int Popup;

    public bool FunctionCanUse(int id)
    {
        return !off.Contains(id);
    }
}

[XmlRoot("Root")]
public class XMLVip : ScriptableObject
{
    [XmlElement("List")]
    public List<VipInfo> VipList = new List<VipInfo>();
}

[Serializable]
public class VipInfo
{
    [XmlAttribute("Level")]
    public int Level;

    [XmlElement("Func")]
    public List<VipFunc> vipFunc = new List<VipFunc>();

    [XmlElement("BuffShow")]
    public List<VipBuffInfo> buffs = new List<VipBuffInfo>();

    /// <summary>What this level gives for a function index while the VIP lasts; 0 once it has run out.</summary>
    public int GetVipCountByIndex(int index)
    {
        if (PlayerManager.Instance.MainPlayer == null || PlayerManager.Instance.MainPlayer.m_VipTime <= Global.ServerTimeForSecond)
            return 0;
        foreach (VipFunc f in vipFunc)
            if (f.Index == index)
                return f.Coun;
        return 0;
    }
}

[Serializable]
public class VipFunc
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("Count")]
    public int Coun;
}

[Serializable]
public class VipBuffInfo
{
    [XmlAttribute("ID")]
    public uint ID;
    [XmlAttribute("Level")]
    public int Level;
}

[XmlRoot("Root")]
public class XmlGodTree : ScriptableObject
{
    [XmlElement("SpecialReward")]
    public List<GodTreeSpecialReward> listSpecialReward = new List<GodTreeSpecialReward>();

    [XmlElement("StageInfo")]
    public List<GodTreeStageInfo> listStageInfo = new List<GodTreeStageInfo>();
}

[Serializable]
public class GodTreeSpecialReward
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("GoodsID")]
    public int goodsID;
    [XmlAttribute("GoodsCount")]
    public int goodsCount;
    [XmlAttribute("MaxStage")]
    public int maxStage;
    [XmlAttribute("MinStage")]
    public int minStage;
}

[Serializable]
public class GodTreeStageInfo
{
    [XmlAttribute("StageLv")]
    public int lv;
}

[Serializable]
public class GodTreeReward
{
    [XmlAttribute("RewardGoodsID")]
    public int rewardGoodsID;
    [XmlAttribute("Count")]
    public int count;
    [XmlAttribute("UnitTime")]
    public int unitTime;
    [XmlAttribute("MaxTime")]
    public int maxTime;
}

[Serializable]
public class YsSkillRuneInfoUpGrade
{
    [XmlAttribute("quailty")]
    public int quailty;
    [XmlAttribute("goodsIndex")]
    public int goodsIndex;
    [XmlAttribute("removeCost")]
    public int removeCost;
}

public class PlayerYsSkillInfo
{
    public uint ID;
}

public class DevilSealed
{
    public uint Id;
}

#endregion

#region Goods (GoodsManager, GoodsData, Goods)

public enum GOODS_TYPE
{
    GT_USELESS = 0,
    GT_EQUIPMENT = 1,
    GT_CONSUMABLE = 2,
    GT_MATERIAL = 3,
    GT_QUEST = 4,
    GT_ORNAMENT = 5,
    GT_FUSHI = 6,
    GT_MOLING = 7,
    GT_MOYING = 8,
    GT_Therion = 9,
}

public enum EGOODS_ADDON_PRO
{
    EGAP_NONE = 0,
    EGAP_BASE_MIN_ATK = 1,
    EGAP_BASE_ATK_ADD_CLIENT = 2,
    EGAP_BIND_STATE = 3,
    EGAP_QUALITY = 4,
    EGAP_UPGRADE_LEVEL = 5,
    EGAP_ACTUAL_TIMEOUT = 6,
    EGAP_SUITID = 7,
    EGAP_PET_EXP = 8,
    EGAP_PET_ESSE = 9,
    EGAP_PET_ATK = 10,
    EGAP_MK_STATE = 11,
    EGAP_HUASHEN_STATE = 12,
    EGAP_HUASHEN_SKILLID = 13,
    EGAP_WING_HP = 14,
    EGAP_WING_SPEED = 15,
    EGAP_WING_RAISERATE = 16,
}

public enum EQUIP_POS
{
    EPOS_NONE = 0,
    EPOS_WEAPON = 1,
    EPOS_HELMET = 2,
    EPOS_ARMOR = 3,
    EPOS_WINGS = 11,
    EPOS_FLY = 12,
    EPOS_MAX = 13,
}

public enum EQUIP_PeiShiPOS
{
    EPOS_NONE = 0,
}

public enum EQUIP_MOYINPOS
{
    EPOS_NONE = 0,
}

public enum RIDE_GOODS_POS
{
    RIDE_NONE = 0,
}

public enum EGENDER
{
    GENDER_MALE = 1,
    GENDER_FEMALE = 2,
}

public partial class GoodsManager : UnitySingleton<GoodsManager>
{
    Dictionary<int, GoodsData> byIndex;
    Dictionary<string, GoodsData> byName;

    void Load()
    {
        byIndex = new Dictionary<int, GoodsData>();
        byName = new Dictionary<string, GoodsData>();
        Issue4GoodsTable table = DataManager.LoadUIConfig<Issue4GoodsTable>("issue4_goods.xml");
        if (table == null)
            return;
        foreach (GoodsData gd in table.list)
        {
            gd.additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>();
            foreach (PropertyBase p in gd.addInfo)
                gd.additionIndex[(EGOODS_ADDON_PRO)p.Type] = p;
            byIndex[gd.GoodIndex] = gd;
            if (!string.IsNullOrEmpty(gd.GoodsName))
                byName[gd.GoodsName] = gd;
        }
    }

    /// <summary>The goods template of an index, or null.</summary>
    public GoodsData GetGoods(int index)
    {
        if (byIndex == null)
            Load();
        GoodsData gd;
        return byIndex.TryGetValue(index, out gd) ? gd : null;
    }

    /// <summary>The goods template of a name (OrigName), or null.</summary>
    public GoodsData GetGoods(string name)
    {
        if (byName == null)
            Load();
        GoodsData gd;
        return name != null && byName.TryGetValue(name, out gd) ? gd : null;
    }
}

[XmlRoot("Goods")]
public class Issue4GoodsTable
{
    [XmlElement("GoodAttr")]
    public List<GoodsData> list = new List<GoodsData>();
}

/// <summary>One row of the goods table (the attributes the shared screens read, named as in GoodsData.cs).</summary>
[XmlRoot("GoodAttr")]
public class GoodsData
{
    public bool ShowBind = false;

    [XmlIgnore]
    public Dictionary<EGOODS_ADDON_PRO, PropertyBase> additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>();

    [XmlAttribute("OrigName")] public string GoodsName;
    [XmlAttribute("Index")] public int GoodIndex = 0;
    [XmlAttribute("RebuyGIndex")] public int RebuyGIndex;
    [XmlAttribute("TextName__")] public int TextName;
    [XmlAttribute("Type")] public int G_Type = 0;
    [XmlAttribute("IconName")] public string IconName;
    [XmlAttribute("GoodsFlagType")] public int GoodsFlagType = 0;
    [XmlAttribute("EquipBuffID")] public int EquipBuffID;
    [XmlAttribute("Desc__")] public int DescID;
    [XmlAttribute("MaxNum")] public ulong MaxNum;
    [XmlAttribute("Goodlevel")] public int GoodLevel = 0;
    [XmlAttribute("Levellimit")] public int LevelLimit;
    [XmlAttribute("ElderLevel")] public int ElderLevel;
    [XmlAttribute("Occlimit")] public byte OccLimit;
    [XmlAttribute("Quality")] public byte Quality = 0;
    [XmlAttribute("Split")] public int split = 0;
    [XmlAttribute("StarLv")] public int StarLv = 0;
    [XmlAttribute("StepLv")] public int StepLv = 0;
    [XmlAttribute("BaseScore")] public int BaseScore = 0;
    [XmlAttribute("price")] public int Price = 0;
    [XmlAttribute("CanQuick")] public byte bQuick;
    [XmlAttribute("EquipType")] public byte EquipType;
    [XmlAttribute("OrnamentType")] public byte OrnamentType;
    [XmlAttribute("MoYinPosType")] public byte _MoYinPosType;
    [XmlAttribute("RideEquipPosType")] public byte _RideEquipPosType;
    [XmlAttribute("RideEquipLevelLimit")] public int RideEquipLevelLimit;
    [XmlAttribute("OrnamentCanAdd")] public int OrnamentCanAdd;
    [XmlAttribute("MoYinCanHeCheng")] public int MoYinCanHeCheng;
    [XmlAttribute("SchemeType")] public int SchemeType = 0;
    [XmlAttribute("ManuType")] public int ManuType = 0;
    [XmlAttribute("XFCost")] public int XFCost = 0;
    [XmlAttribute("CanBeUse")] public byte _CanBeUse;
    [XmlAttribute("Batch")] public int Batch = 0;
    [XmlAttribute("CanBeSale")] public byte _CanBeSale = 0;
    [XmlAttribute("RecPrice")] public int RecPrice = 0;
    [XmlAttribute("AuxType")] public int AuxType = 0;
    [XmlAttribute("IsSafeLockGoods")] public int isSafeLcok = 0;
    [XmlAttribute("CondRoomIndex")] public int CondRoomIndex = 0;
    [XmlAttribute("CondRoomScore")] public int CondRoomScore = 0;
    [XmlAttribute("CondRoomScript")] public string CondRoomScript = string.Empty;
    [XmlAttribute("SealID")] public uint SealID;
    [XmlAttribute("PsychicType")] public uint PsychicPosType;
    [NonSerialized] public uint YsRuneID = 0;

    [XmlElement("Base")] public List<PropertyBase> addInfo = new List<PropertyBase>();

    public string GetName(bool withColor = true)
    {
        if (Quality > 0 && withColor)
            return MyColor.GetColor(TextName, (EMyColor)Quality);
        return DataManager.Instance.GetString(TextName);
    }

    public GOODS_TYPE Type
    {
        get { return (GOODS_TYPE)G_Type; }
        set { G_Type = (int)value; }
    }

    public string DescString
    {
        get { return DataManager.Instance.GetString(DescID); }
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

    /// <summary>-1 without a condition; otherwise 1 when the player's value of CondRoomScript reaches CondRoomScore.</summary>
    public int CondRoomCanUP
    {
        get
        {
            if (PlayerManager.Instance.MainPlayer == null || CondRoomIndex == 0 || CondRoomScore == 0 || string.IsNullOrEmpty(CondRoomScript))
                return -1;
            return PlayerManager.Instance.MainPlayer.GetIntData(CondRoomScript) >= CondRoomScore ? 1 : 0;
        }
    }

    public bool CanBeUse
    {
        get { return _CanBeUse == 1; }
    }

    public bool CanBeSale
    {
        get { return _CanBeSale == 1; }
    }

    public int GetAddValue(EGOODS_ADDON_PRO type)
    {
        PropertyBase p;
        return additionIndex != null && additionIndex.TryGetValue(type, out p) ? p.Value : 0;
    }

    /// <summary>The power the goods' properties give: their values added up.</summary>
    public int GetGoodsFightPower(byte occ = 0)
    {
        int fp = 0;
        foreach (PropertyBase p in addInfo)
            fp += p.Value;
        return fp;
    }

    public string GetGoodsTypeName()
    {
        switch (Type)
        {
            case GOODS_TYPE.GT_CONSUMABLE: return DataManager.Instance.GetString(100083);
            case GOODS_TYPE.GT_MATERIAL: return DataManager.Instance.GetString(100086);
            case GOODS_TYPE.GT_QUEST: return DataManager.Instance.GetString(100085);
            case GOODS_TYPE.GT_USELESS: return DataManager.Instance.GetString(100084);
        }
        return string.Empty;
    }

    public string GetGoodsPosName()
    {
        if ((int)EquipPos > 0 && (int)EquipPos < 13)
            return DataManager.Instance.GetString(501250 + (int)EquipPos - 1);
        return string.Empty;
    }
}

[Serializable]
public class PropertyBase
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Value")]
    public int Value;

    public PropertyBase()
    {
    }

    public PropertyBase(int pInde, int pV)
    {
        Type = pInde;
        Value = pV;
    }
}

/// <summary>One of the player's goods (its members are in Goods.UI.cs).</summary>
public partial class Goods
{
}

#endregion

#region Scene and quests (SceneManager, QuestManager, Quest)

public partial class SceneManager : UnitySingleton<SceneManager>
{
    /// <summary>The map the player is on, set on entering a region.</summary>
    public static uint CurMapID;

    void Awake()
    {
        UnitySingleton<NetManager>.Instance.AddHandler<MSGS2C_RGNENTER>(OnRegionEnter);
    }

    void OnRegionEnter(MSGS2C_RGNENTER msg)
    {
        CurMapID = (uint)msg.nMapID;
    }
}

public enum EQuestState
{
    QUEST_STATE_FAILED,
    QUEST_STATE_CANDILIVER,
    QUEST_STATE_DOING,
    QUEST_STATE_NONE,
}

public enum EQuestType
{
    QUESTTYPE_ROUTINE,
    QUESTTYPE_MAIN,
    QUESTTYPE_BRANCH,
    QUESTTYPE_BOUNTY,
    QUESTTYPE_CARRIAGE,
    QUESTTYPE_NATIONAL,
    QUESTTYPE_FAMILY,
    QUESTTYPE_JOB,
    QUESTTYPE_ELDER,
    QUESTTYPE_FAMILYTTable,
}

/// <summary>One quest as sent by the server (the fields the tracker reads, named as in Quest.cs).</summary>
public class Quest
{
    public int GroupID = 0;
    public int m_nQuestID = 0;
    public int m_nQuestLevel = 0;
    public int m_nQuestName = 0;
    public int m_nQuestDest = 0;
    public int m_nDoingdist = 0;
    public EQuestType m_nQuestType = 0;
    public ulong m_nTimeRemain = 0;
    EQuestState m_nQuestState = EQuestState.QUEST_STATE_FAILED;

    public Quest(int GroupID)
    {
        this.GroupID = GroupID;
    }

    public EQuestState mQuestState
    {
        get { return m_nQuestState; }
        set { m_nQuestState = value; }
    }
}

public partial class QuestManager : UnitySingleton<QuestManager>
{
    /// <summary>The quests the player is doing or can hand in.</summary>
    public List<Quest> NowQuestList = new List<Quest>();
}

#endregion
