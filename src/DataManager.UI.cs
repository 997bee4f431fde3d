using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The configs and lookups the main screen and the shared screens read: achievements, function
/// unlocks (the new-function preview), offline experience, buffs, skills, and the per-player UI state
/// kept here by the code (equip slot of the open tip, the pending red packet). Each config is an
/// XmlSerializer file of data/ (ui_*.xml), read on first use.
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>
{
    /// <summary>Reads an XmlSerializer file of data/, or null (logged) when it is missing or malformed.</summary>
    public static T LoadUIConfig<T>(string file) where T : class
    {
        return LoadXml<T>(Path.Combine(App.DataPath, file));
    }

    #region UI state the code keeps here

    /// <summary>A red packet is waiting to be grabbed (the effect overlay shows its button).</summary>
    public bool bHaveOneHongBao = false;

    /// <summary>The function the new-function preview shows (MSGS2C_NEWFUNCTION).</summary>
    public int newFunctionID = 0;

    /// <summary>Equipment slot of the worn goods whose tip is open.</summary>
    public int equipPos = -1;

    public void SetEquipPos(int pos)
    {
        equipPos = pos;
    }

    /// <summary>Days left of the cumulative-recharge event.</summary>
    public int nCumuRechargeEndDay = 0;

    public CloudBuyServerInfo cloudBuyServerInfo = null;

    public bool NeedShowZGInfo = false;

    MiscConfig misc;

    /// <summary>Single settings of the screens (the magic gate's event, the blood-battle map).</summary>
    public MiscConfig miscConfig
    {
        get
        {
            if (misc == null)
                misc = LoadUIConfig<MiscConfig>("ui_misc.xml") ?? new MiscConfig();
            return misc;
        }
    }

    XMLActive actives;

    /// <summary>The timed events: how long they last and when they start each day.</summary>
    public XMLActive activeConfig
    {
        get
        {
            if (actives == null)
                actives = LoadUIConfig<XMLActive>("ui_active.xml") ?? new XMLActive();
            return actives;
        }
    }

    public TransferInfo transferInfo = new TransferInfo();

    /// <summary>Where the scene's wandering bosses stand, by kind.</summary>
    public Dictionary<int, List<ShapePos>> mapShapePos = new Dictionary<int, List<ShapePos>>();

    [ConfigFile("SHConfig.xml")] public SHConfig shConfig = new SHConfig();

    [ConfigFile("XMLMapConfig.xml")] public XMLMapConfig mapConfig;

    public static bool GetShowSpecialRecBtn()
    {
        return false;
    }

    public static string GetShowSpecialRecURL()
    {
        return string.Empty;
    }

    /// <summary>Whether a goods is a material of a compose recipe (the tip's compose button).</summary>
    public static bool CanHeCheng(int goodsIndex)
    {
        return Instance.composeConfig.composes.Exists(c => c.goods_materials.Exists(m => m.goodsindex == goodsIndex));
    }

    /// <summary>Whether the split config has rows for a split index.</summary>
    public bool CanSplit(int split)
    {
        return GetClientShowBySplitIndex(split) != null;
    }

    public int GetPeiShiMaxNum(int type)
    {
        return 0;
    }

    public void OpenFBDianZhan()
    {
    }

    public void OpenDianWangZhan()
    {
    }

    /// <summary>The web activity pop-up (its banners in AppConfig's Popup).</summary>
    public void OpenWebAc()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIwangyehuod);
    }

    public void RoomFindRole(bool bFind)
    {
    }

    /// <summary>The cross-server answer event (kfqyConfig's activity of ui_active.xml).</summary>
    public int KFQY_ActiveID()
    {
        return kfqyConfig.kfqyConfig.activeID;
    }

    /// <summary>The buttons of the activity room the player is in (the AcCopy row of ui_misc.xml for the current map); null elsewhere.</summary>
    public AcCopyInfo GetMyActiveRoomInfo()
    {
        return miscConfig.acCopys.Find(c => c.MapID == SceneManager.CurMapID);
    }

    /// <summary>The maps of the nostalgic guild event (ui_misc.xml's HMGJ).</summary>
    public List<int> GetAllHMGJMapID()
    {
        return miscConfig.hmgjMaps;
    }

    /// <summary>The blood war's button (1 gold gun, 2 start, 3 surplus gun, 4 call boss) of ui_misc.xml; null when it has none.</summary>
    public BloodBtnScriptInfo FindBBScriptInfoByIndex(int index)
    {
        return miscConfig.bloodyBattleInfo.btns.Find(b => b.Index == index);
    }

    /// <summary>The blood war's drops so far, a line "name xN" for each drop the player's named number counts, and their total.</summary>
    public string GetBloodDropDes(out int num)
    {
        num = 0;
        List<string> lines = new List<string>();
        foreach (BloodDropInfo drop in miscConfig.bloodyBattleInfo.drops)
        {
            int count = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(drop.Script);
            if (count <= 0)
                continue;
            num += count;
            lines.Add(GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(drop.GoodsIndex).TextName) + " x" + count);
        }
        return string.Join("\n", lines.ToArray());
    }

    /// <summary>The highest awakening stage (the stages of occstageupConfig).</summary>
    public int GetMaxAwakeStage()
    {
        return occstageupConfig.occstageupStageList.Count;
    }

    public OccstageupStageInfo GetAwakeStepInfo(int stage)
    {
        return occstageupConfig.GetNowAwakeStepInfo(stage);
    }

    /// <summary>The guardian's level row of SHConfig; null when it has none.</summary>
    public LevelInfos GetSHLvInfoByLv(int level)
    {
        return shConfig.levelInfo.Find(l => l.Lv == level);
    }

    /// <summary>The guardian's star row (stairs and star) of SHConfig; null when it has none.</summary>
    public StarInfos GetStarInfoByLv(int stairs, int star)
    {
        return shConfig.starInfo.Find(s => s.Stairs == stairs && s.Star == star);
    }

    /// <summary>Where a monster stands: its map (the scene's ID) and place in the first scene of data/scenes/ that holds it; an empty PosItem when none does.</summary>
    public PosItem GetMonsterPosInfo(string name)
    {
        string[] files = Directory.GetFiles(Path.Combine(App.DataPath, "scenes"), "*.xml");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            SceneInfo_Clinet scene = LoadXml<SceneInfo_Clinet>(file);
            MonsterInfo m = scene == null ? null : scene.monsterList.Find(x => x.OrgName == name);
            if (m != null)
                return new PosItem { mapid = (uint)scene.ID, x = m.X, z = m.Z };
        }
        return new PosItem();
    }

    [ConfigFile("XMLMolingConfig.xml")] public XMLMolingConfig molingConfig = new XMLMolingConfig();

    /// <summary>A moling's config by its index (its goods index); a blank one for an index the config lacks.</summary>
    public MolDInfo GetMyMolInfoByID(int index)
    {
        return molingConfig.molings.Find(m => m.Index == index) ?? new MolDInfo { Index = index };
    }

    public string GetMyMolNameByID(int index)
    {
        MolDInfo mol = molingConfig.molings.Find(m => m.Index == index);
        return mol == null ? string.Empty : GetString(mol.Name);
    }

    /// <summary>A make recipe (a moling's ComListID): the molings and currencies it takes.</summary>
    public MolMakeInfo GetMolMakeInfoByID(int id)
    {
        return molingConfig.makes.Find(m => m.ID == id);
    }

    public OnePetInfo GetPetInfoByIndex(int index)
    {
        return new OnePetInfo();
    }

    public string GetModelName(int modelID)
    {
        return "model_" + modelID;
    }

    public static VipInfo GetVipInfo(int level)
    {
        foreach (VipInfo v in Instance.vipConfig.VipList)
            if (v.Level == level)
                return v;
        return null;
    }

    #endregion

    #region Function unlocks and the new-function preview

    XMLNewFunction newFunctions;

    public XMLNewFunction newFunctionConfig
    {
        get
        {
            if (newFunctions == null)
                newFunctions = LoadUIConfig<XMLNewFunction>("ui_newfunction.xml") ?? new XMLNewFunction();
            return newFunctions;
        }
    }

    public NewFunction GetNewFunction(int id)
    {
        return newFunctionConfig.list.Find(f => f.ID == id);
    }

    /// <summary>
    /// Whether the player has unlocked a function: by level (FinishType 1) or by a quest's state
    /// (FinishType 2); a function with no entry is always open. With showTip a locked function says
    /// when it opens.
    /// </summary>
    public bool FunctionCanUse(int id, bool showTip)
    {
        NewFunction f = GetNewFunction(id);
        if (f == null)
            return true;
        bool open;
        if (f.FinishType == 2)
            open = (int)UnitySingleton<QuestManager>.Instance.GetQuestState(f.QuestID, f.GroupID) <= f.QuestState;
        else
        {
            Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
            open = p != null && p.byLevel >= f.openLvl;
        }
        if (!open && showTip)
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, Format(StringID.FunctionLocked, f.openLvl, GetString(f.NameID)));
        return open;
    }

    #endregion

    #region Offline experience

    XMLOfflineExp offline;

    public XMLOfflineExp offlineConfig
    {
        get
        {
            if (offline == null)
                offline = LoadUIConfig<XMLOfflineExp>("ui_offlineexp.xml") ?? new XMLOfflineExp();
            return offline;
        }
    }

    public OfflineInfo GetOfflineInfo()
    {
        return offlineConfig.info;
    }

    /// <summary>The VIP function index of the offline tiers; 0 when not configured.</summary>
    public int GetOfflineNum()
    {
        return offlineConfig.info == null ? 0 : offlineConfig.info.VipIndex;
    }

    #endregion

    #region Buffs and skills

    XMLBuffConfig buffs;

    public XMLBuffConfig buffConfig
    {
        get
        {
            if (buffs == null)
                buffs = LoadUIConfig<XMLBuffConfig>("ui_buff.xml") ?? new XMLBuffConfig();
            return buffs;
        }
    }

    public BuffData GetBuffData(int id)
    {
        return buffConfig.list.Find(b => b.ID == id);
    }

    XMLSkillConfig skills;

    public XMLSkillConfig skillConfig
    {
        get
        {
            if (skills == null)
                skills = LoadUIConfig<XMLSkillConfig>("ui_skill.xml") ?? new XMLSkillConfig();
            return skills;
        }
    }

    public SkillOne GetSkillByID(int id)
    {
        return skillConfig.list.Find(s => s.ID == id);
    }

    #endregion

    #region Achievements

    XMLAchievement achieve;

    public XMLAchievement achieveConfig
    {
        get
        {
            if (achieve == null)
                achieve = LoadUIConfig<XMLAchievement>("ui_achievement.xml") ?? new XMLAchievement();
            return achieve;
        }
    }

    /// <summary>The achievement scripts of a category's sub-list.</summary>
    public List<AchieveList> GetAchievement(int achieveType, int attainType)
    {
        return achieveConfig.scripts.FindAll(s => s.AchieveSetType == achieveType && s.AttaintListType == attainType);
    }

    public AchieveList GetAchieveList(int scriptIndex)
    {
        return achieveConfig.scripts.Find(s => s.ScriptIndex == scriptIndex);
    }

    public AchievementQueue GetAchieveQueue(int scriptIndex, int queueID)
    {
        AchieveList list = GetAchieveList(scriptIndex);
        return list == null ? null : list.queue.Find(q => q.Idx == queueID);
    }

    /// <summary>Total points of a category's achievements.</summary>
    public int GetAhieveTypePoint(int achieveType)
    {
        int points = 0;
        foreach (AchieveList list in achieveConfig.scripts)
            if (list.AchieveSetType == achieveType)
                foreach (AchievementQueue q in list.queue)
                    points += q.Point;
        return points;
    }

    /// <summary>Whether a reward waits in a category (attainType 0) or in one of its sub-lists.</summary>
    public bool GetReachRed(int achieveType, int attainType)
    {
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (p == null)
            return false;
        foreach (AchieveIdInfo a in p.achieveReward)
        {
            AchieveList list = GetAchieveList(a.nScriptIdx);
            if (list != null && list.AchieveSetType == achieveType && (attainType == 0 || list.AttaintListType == attainType))
                return true;
        }
        return false;
    }

    #endregion
}

#region Config classes of the shared screens

[XmlRoot("Root")]
public class XMLNewFunction
{
    [XmlElement("Function")]
    public List<NewFunction> list = new List<NewFunction>();
}

/// <summary>A function the player unlocks, and its preview.</summary>
public class NewFunction
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("NameID")] public int NameID;
    [XmlAttribute("DesID")] public int DesID;
    [XmlAttribute("DesID1")] public int DesID1;
    [XmlAttribute("Icon")] public string Icon;
    /// <summary>Goods given on claiming; 0 for none.</summary>
    [XmlAttribute("GoodIndex")] public int GoodIndex;
    /// <summary>1 opens at openLvl; 2 opens when quest QuestID of GroupID reaches QuestState.</summary>
    [XmlAttribute("FinishType")] public int FinishType = 1;
    [XmlAttribute("OpenLvl")] public int openLvl;
    [XmlAttribute("QuestID")] public int QuestID;
    [XmlAttribute("GroupID")] public int GroupID;
    [XmlAttribute("QuestState")] public int QuestState;
}

[XmlRoot("Root")]
public class XMLOfflineExp
{
    [XmlElement("Info")]
    public OfflineInfo info;
}

/// <summary>The offline-experience tiers: multipliers and costs of the gold and crystal tiers.</summary>
public class OfflineInfo
{
    [XmlAttribute("Gold")] public float Gold;
    [XmlAttribute("GoldNum")] public int GoldNum;
    [XmlAttribute("Crystal")] public float Crystal;
    [XmlAttribute("CrystalNum")] public int CrystalNum;
    [XmlAttribute("VipIndex")] public int VipIndex;
}

[XmlRoot("Root")]
public class XMLBuffConfig
{
    [XmlElement("Buff")]
    public List<BuffData> list = new List<BuffData>();
}

public class BuffData
{
    [XmlAttribute("ID")] public int ID;
    [XmlElement("Level")] public List<BuffLevel> levels = new List<BuffLevel>();

    public BuffLevel GetLevel(int level)
    {
        return levels.Find(l => l.Level == level);
    }
}

public class BuffLevel
{
    [XmlAttribute("Level")] public int Level;
    [XmlAttribute("NameID")] public int NameID;
    [XmlAttribute("DescriptionID")] public int DescriptionID;
    [XmlAttribute("IconName")] public string IconName;
    /// <summary>Text filled into the description's {0}.</summary>
    [XmlAttribute("DescPara")] public string DescPara;
    /// <summary>Per-stack texts, split on '，'.</summary>
    [XmlAttribute("OverlayPara")] public string OverlayPara;
    /// <summary>1 for a VIP buff, which lasts as long as the VIP.</summary>
    [XmlAttribute("VipBuff")] public int VipBuff;
}

[XmlRoot("Root")]
public class XMLSkillConfig
{
    [XmlElement("Skill")]
    public List<SkillOne> list = new List<SkillOne>();
}

public class SkillOne
{
    [XmlAttribute("ID")] public int ID;
    public int SKILL_ID { get { return ID; } }
    [XmlAttribute("SkillName")] public int SkillName;
    [XmlAttribute("SkillFName")] public int SkillFName;
    [XmlAttribute("SkillTypeDesc")] public int SkillTypeDesc;
    [XmlAttribute("IconName")] public string IconName;
    [XmlAttribute("MedalLvStringID")] public int MedalLvStringID;
    [XmlElement("Levels")] public SkillLvSet skilllvSet = new SkillLvSet();
}

public class SkillLvSet
{
    [XmlElement("Level")] public List<SkillLv> skill_lv = new List<SkillLv>();
}

public class SkillLv
{
    [XmlAttribute("Lv")] public int Lv;
    [XmlAttribute("LevelDesc")] public int LevelDesc;
    /// <summary>The description's arguments, split on '，'.</summary>
    [XmlAttribute("DescInfo")] public string DescInfo = string.Empty;
}

/// <summary>A skill card's data (UISkillShow).</summary>
public class SSskillInfos
{
    public string skillIcon;
    public int skillLanID;
    public int skillDescID;
    public int skillHelpDesc;
    public int skillLv;
}

/// <summary>Achievement numbers of the scripts the server counts (kills, levels, ...).</summary>
public enum ACHIEVE_SCRIPT
{
    NONE = 0,
}

[XmlRoot("Root")]
public class XMLAchievement
{
    /// <summary>The category tabs.</summary>
    [XmlElement("Achievement")]
    public List<AchievementList> achievementList = new List<AchievementList>();

    /// <summary>The achievement scripts, each in one category's sub-list.</summary>
    [XmlElement("Script")]
    public List<AchieveList> scripts = new List<AchieveList>();
}

/// <summary>A category tab and its sub-lists.</summary>
public class AchievementList
{
    [XmlAttribute("Type")] public int type;
    [XmlAttribute("StringID")] public int StringID;
    [XmlElement("Attain")] public List<AttainInfo> attainList = new List<AttainInfo>();
}

public class AttainInfo
{
    [XmlAttribute("Type")] public int type;
    [XmlAttribute("StringID")] public int StringID;
}

/// <summary>One achievement script: the achievements it counts toward, in order.</summary>
public class AchieveList
{
    [XmlAttribute("Index")] public int ScriptIndex;
    [XmlAttribute("AchieveSetType")] public int AchieveSetType;
    [XmlAttribute("AttaintListType")] public int AttaintListType;
    [XmlElement("Queue")] public List<AchievementQueue> queue = new List<AchievementQueue>();
}

/// <summary>One achievement: its texts, goal, points and rewards.</summary>
public class AchievementQueue
{
    [XmlAttribute("Script")] public int Script;
    [XmlAttribute("Idx")] public int Idx;
    [XmlAttribute("StringID")] public int StringID;
    [XmlAttribute("TextID")] public int TextID;
    [XmlAttribute("FinalValue")] public int FinalValue;
    [XmlAttribute("Point")] public int Point;
    [XmlAttribute("Icon")] public string Icon;
    [XmlElement("Reward")] public List<AcheiveRewarInfo> rewards = new List<AcheiveRewarInfo>();

    public ACHIEVE_SCRIPT ScriptEnum
    {
        get { return (ACHIEVE_SCRIPT)Script; }
    }

    public List<AcheiveRewarInfo> GetRewardInfo()
    {
        return rewards;
    }
}

public class AcheiveRewarInfo
{
    [XmlAttribute("Index")] public int RewardIndex;
    [XmlAttribute("Count")] public int Count;
}

[XmlRoot("Root")]
public partial class MiscConfig
{
    [XmlElement("Magic")] public MagicInfo magicInfo = new MagicInfo();
    [XmlElement("BloodyBattle")] public BloodyBattleInfo bloodyBattleInfo = new BloodyBattleInfo();
    [XmlElement("GoodsCD")] public List<GoodsCDInfo> goodsCDs = new List<GoodsCDInfo>();
    [XmlElement("AcCopy")] public List<AcCopyInfo> acCopys = new List<AcCopyInfo>();
    [XmlArray("HMGJ"), XmlArrayItem("Map")] public List<int> hmgjMaps = new List<int>();
}

/// <summary>The use cooldown of a goods cooldown type (GoodsData.CoolDownType), in seconds.</summary>
public class GoodsCDInfo
{
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("Time")] public float Time;
}

public class MagicInfo
{
    /// <summary>The timed event of the magic gate (ui_active.xml).</summary>
    [XmlAttribute("ActiveID")] public int ActiveID;
}

public class BloodyBattleInfo
{
    [XmlAttribute("MapID")] public uint MapID;
    [XmlElement("Btn")] public List<BloodBtnScriptInfo> btns = new List<BloodBtnScriptInfo>();
    [XmlElement("Drop")] public List<BloodDropInfo> drops = new List<BloodDropInfo>();
}

/// <summary>A goods the blood war drops, and the player's named number that counts it.</summary>
public class BloodDropInfo
{
    [XmlAttribute("GoodsIndex")] public int GoodsIndex;
    [XmlAttribute("Script")] public string Script = string.Empty;
}

[XmlRoot("Root")]
public class XMLActive
{
    [XmlElement("Active")] public List<ActiveInfo> list = new List<ActiveInfo>();
}

/// <summary>A timed event: it lasts LastTime seconds from each of its daily start times.</summary>
public partial class ActiveInfo
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("LastTime")] public int LastTime;
    [XmlElement("Time")] public ActiveTimeSet time = new ActiveTimeSet();
    /// <summary>Seconds after the start at which the event's bosses move.</summary>
    [XmlElement("DoTime")] public ActiveDoTimeSet doTime = new ActiveDoTimeSet();
    /// <summary>The start of the current run (or, before the day's first, of the next), by the server clock; set when looked up.</summary>
    [XmlIgnore] public DateTime nextActiveTime;
}

public class ActiveTimeSet
{
    [XmlElement("Start")] public List<TimeInfo> timeinfo = new List<TimeInfo>();
}

public class TimeInfo
{
    [XmlAttribute("Hour")] public int Hour;
    [XmlAttribute("Min")] public int Min;
}

public class ActiveDoTimeSet
{
    [XmlElement("Diff")] public List<TimeDiff> timeDiffList = new List<TimeDiff>();
}

public class TimeDiff
{
    [XmlAttribute("Seconds")] public int timediff;
}

public class TransferInfo
{
    public string goodsName = string.Empty;
}

public class CloudBuyServerInfo
{
    public ulong activeEndTime;
}

public class ShapePos
{
    [Member(0)]
    public int type;
    [Member(1)]
    public uint mapid;
    [Member(2)]
    public float x;
    [Member(3)]
    public float z;
}

public class PosItem
{
    public uint mapid;
    public float x;
    public float z;
}

/// <summary>The maps (data/config/XMLMapConfig.xml).</summary>
[XmlRoot("Root")]
public class XMLMapConfig
{
    [XmlElement("Map")] public List<MapInfo> maps = new List<MapInfo>();
}

/// <summary>A map: its type (101: a room, entered after a prompt), the string ids of its name and of its own leave prompt (0: the common one).</summary>
public class MapInfo
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("Name")] public int Name;
    [XmlAttribute("RoomOutTipDes")] public int RoomOutTipDes;
}

/// <summary>The buttons an activity room's map offers (1: shown).</summary>
public class AcCopyInfo
{
    [XmlAttribute("MapID")] public uint MapID;
    [XmlAttribute("bPower")] public int bPower;
    [XmlAttribute("bBlessing")] public int bBlessing;
    [XmlAttribute("bGuwu")] public int bGuwu;
}

/// <summary>A blood war button: the region value it follows and its price (BuyType 51 gold, 52 gems, 53 coupons or gems).</summary>
public class BloodBtnScriptInfo
{
    [XmlAttribute("Index")] public int Index;
    [XmlAttribute("RegionScript")] public string RegionScript = string.Empty;
    [XmlAttribute("BuyType")] public int BuyType;
    [XmlAttribute("BuyValue")] public int BuyValue;
}

/// <summary>The guardian's HP at a level.</summary>
public class LevelInfos
{
    [XmlAttribute("Lv")] public int Lv;
    [XmlAttribute("SHp")] public int SHp;
}

public class SHProInfoItem
{
    [XmlAttribute("type")] public int type;
    [XmlAttribute("value")] public int value;
}

/// <summary>The guardian's properties at a stairs and star (values in ten-thousandths).</summary>
public class StarInfos
{
    [XmlAttribute("Stairs")] public int Stairs;
    [XmlAttribute("Star")] public int Star;
    [XmlElement("Pro")] public List<SHProInfoItem> SHProInfo = new List<SHProInfoItem>();
}

/// <summary>The guardian (data/config/SHConfig.xml): its levels, stars and skills.</summary>
[XmlRoot("Root")]
public class SHConfig
{
    [XmlElement("Level")] public List<LevelInfos> levelInfo = new List<LevelInfos>();
    [XmlElement("Star")] public List<StarInfos> starInfo = new List<StarInfos>();
    [XmlElement("Skills")] public SHSkillConfig skillCf = new SHSkillConfig();
}

public class SHSkillConfig
{
    [XmlElement("Skill")] public List<SHSkillInfo> skillInfo = new List<SHSkillInfo>();
}

/// <summary>A guardian skill: its property at each skill level (SL, from level 0).</summary>
public class SHSkillInfo
{
    [XmlAttribute("id")] public int id;
    [XmlElement("SL")] public List<SHProInfoItem> SLInfo = new List<SHProInfoItem>();
}

/// <summary>The molings (data/config/XMLMolingConfig.xml): each moling, and the make recipes.</summary>
[XmlRoot("Root")]
public class XMLMolingConfig
{
    [XmlElement("Moling")] public List<MolDInfo> molings = new List<MolDInfo>();
    [XmlElement("Make")] public List<MolMakeInfo> makes = new List<MolMakeInfo>();
}

/// <summary>
/// A moling crystal's config: its index (the goods index of its Type 10 template), name (string id),
/// icon, quality, the recipe it is used for and the one that makes it (ComListID), its decompose
/// (FJType 1) or recast (2) button, the experience a decompose gives at each level, its max level.
/// </summary>
public class MolDInfo
{
    [XmlAttribute("Index")] public int Index;
    [XmlAttribute("Name")] public int Name;
    [XmlAttribute("Icon")] public string IconName = string.Empty;
    [XmlAttribute("Quality")] public int Quality;
    [XmlAttribute("UseForMakeID")] public int UseForMakeID;
    [XmlAttribute("isSafteLock")] public int isSafteLock;
    [XmlAttribute("ComListID")] public int ComListID;
    [XmlAttribute("MolingType")] public int MolingType;
    [XmlAttribute("MakeType")] public int MakeType;
    [XmlAttribute("FJType")] public int FJType;
    [XmlAttribute("MaxLevel")] public int MaxLevel;
    [XmlElement("Level")] public List<MolLevelInfo> levels = new List<MolLevelInfo>();

    public string GetNameWithQuality()
    {
        return MyColor.GetColor(Name, (EMyColor)Quality);
    }

    /// <summary>The experience decomposing this moling at that level gives.</summary>
    public int GetLevelFJExp(int level)
    {
        MolLevelInfo l = levels.Find(x => x.Level == level);
        return l == null ? 0 : l.FJExp;
    }

    /// <summary>Whether that level is the moling's last.</summary>
    public bool MolIsEquipMax(int level)
    {
        return level >= MaxLevel;
    }
}

public class MolLevelInfo
{
    [XmlAttribute("Lv")] public int Level;
    [XmlAttribute("FJExp")] public int FJExp;
}

public class MolMakeItem
{
    [XmlAttribute("MolIndex")] public int MolIndex;
}

/// <summary>A currency a recipe takes: 13 gold, 14 bound gold, 21 coins.</summary>
public class MolCost
{
    [XmlAttribute("CostType")] public int CostType;
    [XmlAttribute("CostValue")] public int CostValue;
}

public class MolMakeInfo
{
    [XmlAttribute("ID")] public int ID;
    [XmlElement("Need")] public List<MolMakeItem> needMoling = new List<MolMakeItem>();
    [XmlElement("Cost")] public List<MolCost> needCurrency = new List<MolCost>();
}

/// <summary>A moling the player holds (MSGS2C_MOLING_INFO): its id, config index, level, whether it is equipped.</summary>
public class MyMolServerInfo
{
    public int molID;
    public int MolLevel;
    public int MolIndex;
    public bool IsEquip;
}

public class PetBaseInfo
{
    public string IconName = string.Empty;
    public int BaseQuality;
    public uint petIndex;
}

public class OnePetInfo
{
    public PetBaseInfo baseinfo = new PetBaseInfo();
}

public class PetData
{
    public int Index;
    public int Quality;
    public int level;
    public uint ID;
}

/// <summary>A goods and how many a step costs.</summary>
public class TNGGoodsInfo
{
    public int GoodsIndex;
    public uint GoodsNum;
}

#endregion
