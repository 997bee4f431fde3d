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

    public SHConfig shConfig = new SHConfig();

    public static bool GetShowSpecialRecBtn()
    {
        return false;
    }

    public static string GetShowSpecialRecURL()
    {
        return string.Empty;
    }

    public static bool CanHeCheng(int goodsIndex)
    {
        return false;
    }

    public bool CanSplit(int split)
    {
        return split > 0;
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

    public int KFQY_ActiveID()
    {
        return 0;
    }

    public AcCopyInfo GetMyActiveRoomInfo()
    {
        return null;
    }

    public List<int> GetAllHMGJMapID()
    {
        return new List<int>();
    }

    public BloodBtnScriptInfo FindBBScriptInfoByIndex(int index)
    {
        return null;
    }

    public string GetBloodDropDes(out int num)
    {
        num = 0;
        return string.Empty;
    }

    public int GetMaxAwakeStage()
    {
        return 4;
    }

    public OccstageupStageInfo GetAwakeStepInfo(int stage)
    {
        return null;
    }

    public LevelInfos GetSHLvInfoByLv(int level)
    {
        return null;
    }

    public StarInfos GetStarInfoByLv(int stairs, int star)
    {
        return null;
    }

    /// <summary>Where the monster of this name stands on the current map (an empty place, map 0, when it is not there).</summary>
    public PosItem GetMonsterPosInfo(string name)
    {
        if (SceneManager.CurSceneInfo.Monster_Info != null)
            foreach (MonsterInfo m in SceneManager.CurSceneInfo.Monster_Info.Values)
                if (m.OrgName == name)
                    return new PosItem { mapid = SceneManager.CurMapID, x = m.X, z = m.Z };
        return new PosItem();
    }

    public MolDInfo GetMyMolInfoByID(int index)
    {
        return new MolDInfo { Index = index };
    }

    public string GetMyMolNameByID(int index)
    {
        return string.Empty;
    }

    public MolMakeInfo GetMolMakeInfoByID(int id)
    {
        return null;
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
}

public class MagicInfo
{
    /// <summary>The timed event of the magic gate (ui_active.xml).</summary>
    [XmlAttribute("ActiveID")] public int ActiveID;
}

public class BloodyBattleInfo
{
    [XmlAttribute("MapID")] public uint MapID;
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
    public int type;
    public uint mapid;
    public float x;
    public float z;
}

public class PosItem
{
    public uint mapid;
    public float x;
    public float z;
}

public class AcCopyInfo
{
    public int bPower;
    public int bBlessing;
    public int bGuwu;
}

public class BloodBtnScriptInfo
{
    public int Index;
    public string RegionScript = string.Empty;
    public int BuyType;
    public int BuyValue;
}

public class LevelInfos
{
    public int SHp;
}

public class SHProInfoItem
{
    public int type;
    public int value;
}

public class StarInfos
{
    public List<SHProInfoItem> SHProInfo = new List<SHProInfoItem>();
}

public class SHConfig
{
    public SHSkillConfig skillCf = new SHSkillConfig();
}

public class SHSkillConfig
{
    public List<SHSkillInfo> skillInfo = new List<SHSkillInfo>();
}

public class SHSkillInfo
{
    public int id;
    public List<SHProInfoItem> SLInfo = new List<SHProInfoItem>();
}

/// <summary>A moling crystal's config.</summary>
public class MolDInfo
{
    public int Index;
    public string IconName = string.Empty;
    public int Quality;
    public int UseForMakeID;
    public int isSafteLock;
    public int ComListID;
    public int MolingType;
    public int MakeType;
    public int FJType;

    public string GetNameWithQuality()
    {
        return string.Empty;
    }

    public int GetLevelFJExp(int level)
    {
        return 0;
    }

    public bool MolIsEquipMax(int level)
    {
        return false;
    }
}

public class MolMakeItem
{
    public int MolIndex;
}

public class MolCost
{
    public int CostType;
    public int CostValue;
}

public class MolMakeInfo
{
    public List<MolMakeItem> needMoling = new List<MolMakeItem>();
    public List<MolCost> needCurrency = new List<MolCost>();
}

public class MyMolServerInfo
{
    public int molID;
    public int MolLevel;
    public int MolIndex;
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
