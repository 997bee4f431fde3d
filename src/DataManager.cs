using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>Names the file in data/config/ that DataManager loads a config field from.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class ConfigFileAttribute : Attribute
{
    public readonly string file;

    public ConfigFileAttribute(string file)
    {
        this.file = file;
    }
}

/// <summary>
/// The game's data. At start (App creates it) it loads each config from data/config/ with
/// XmlSerializer, as the config classes' Xml attributes describe, into the field the code reads, and
/// the string table from data/strings.xml. Load reads the files again. Other members come with the
/// screens that use them (partial).
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>
{
    [ConfigFile("AppConfig.xml")] public static AppConfig AppConfig;

    [ConfigFile("GoodsStar.xml")] public GoodsStar goodsStarConfig;
    [ConfigFile("GuideSet.xml")] public GuideSet guideSet;
    [ConfigFile("XMLHuaShenTianFu.xml")] public XMLHuaShenTianFu xmlHSTFData;
    [ConfigFile("XMLIntimacyConfig.xml")] public XMLIntimacyConfig intimacyConfig;
    [ConfigFile("XMLKFQYConfig.xml")] public XMLKFQYConfig kfqyConfig;
    [ConfigFile("XMLKfBattleField.xml")] public XMLKfBattleField kfBattleFieldConfig;
    [ConfigFile("XMLLinkConfig.xml")] public XMLLinkConfig linkConfig;
    [ConfigFile("XMLLocalization.xml")] public XMLLocalization localization;
    [ConfigFile("XMLMedal.xml")] public XMLMedal medalConfig;
    [ConfigFile("XMLMelee.xml")] public XMLMelee meleeConfig;
    [ConfigFile("XMLMoYinConfig.xml")] public XMLMoYinConfig moYinConfig;
    [ConfigFile("XMLOccstageup.xml")] public XMLOccstageup occstageupConfig;
    [ConfigFile("RechargeConfig.xml")] public RechargeConfig rechargeConfig;
    [ConfigFile("RecommandPointConfig.xml")] public RecommandPointConfig recommandPointConfig;
    [ConfigFile("RideConfig.xml")] public RideConfig rideConfig;
    [ConfigFile("SagecraftConfig.xml")] public SagecraftConfig sagecraftConfig;
    [ConfigFile("XMLViiTarget.xml")] public XMLViiTarget viiTargetConfig;
    [ConfigFile("XMLVip.xml")] public XMLVip vipConfig;
    [ConfigFile("XMLYsSkillConfig.xml")] public XMLYsSkillConfig ysSkillConfig;
    [ConfigFile("XmlGodTree.xml")] public XmlGodTree godTreeData;
    [ConfigFile("ShenMoConfig.xml")] public ShenMoConfig shenMoConfig;
    [ConfigFile("XMLCompose.xml")] public XMLCompose composeConfig;
    [ConfigFile("XMLDevilSealedConfig.xml")] public XMLDevilSealedConfig devilSealedConfig;
    [ConfigFile("XMLEquFoundry.xml")] public XMLEquFoundry xmlEquFoundry;
    [ConfigFile("XMLEquipEffect.xml")] public XMLEquipEffect equipEffectConfig;
    [ConfigFile("XMLFaceBookInConfig.xml")] public XMLFaceBookInConfig faceBookInConfig;
    [ConfigFile("XMLFightPowerConfig.xml")] public XMLFightPowerConfig fightPowerConfig;
    [ConfigFile("XMLEquipactiveConfig.xml")] public XMLEquipactiveConfig equipActiveConfig;
    [ConfigFile("XMLGameUIConfig.xml")] public XMLGameUIConfig gameUIConfig;
    [ConfigFile("XMLHeroRoom.xml")] public XMLHeroRoom xmlheroroom;
    [ConfigFile("XMLHuaShen.xml")] public XMLHuaShen huaShenConfig;
    [ConfigFile("ApPartyInfo.xml")] public ApPartyInfo apPartyInfo;
    [ConfigFile("ActiveElderInfo.xml")] public ActiveElderInfo activeElderInfo;
    [ConfigFile("XMLBeginGift.xml")] public XMLBeginGift beginGiftConfig;
    [ConfigFile("XMLCharmValueConfig.xml")] public XMLCharmValueConfig charmValueConfig;
    [ConfigFile("XmlHeroHouseConfig.xml")] public XmlHeroHouseConfig XMLHeroHouseData;
    [ConfigFile("XmlVitalityConfig.xml")] public XmlVitalityConfig vitalityConfig;
    [ConfigFile("ZhuanJingConfig.xml")] public ZhuanJingConfig zhuanJingConfig;
    [ConfigFile("talentskillconfig.xml")] public talentskillconfig talentSkillConfig;
    [ConfigFile("XMLMonster.xml")] public XMLMonster monsterConfig;
    [ConfigFile("XMLLevelConfig.xml")] public XMLLevelConfig levelConfig;
    [ConfigFile("XMLInlayConfig.xml")] public XMLInlayConfig inlayConfig;
    [ConfigFile("XMLPropertyConfig.xml")] public XMLPropertyConfig propertyConfig;

    Dictionary<long, string> strings = new Dictionary<long, string>();

    public static string ConfigDir
    {
        get { return Path.Combine(App.DataPath, "config"); }
    }

    public static string StringsPath
    {
        get { return Path.Combine(App.DataPath, "strings.xml"); }
    }

    /// <summary>The config fields (static and instance) with the file each is loaded from.</summary>
    public static IEnumerable<KeyValuePair<FieldInfo, string>> ConfigFields()
    {
        foreach (FieldInfo f in typeof(DataManager).GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            ConfigFileAttribute a = f.GetCustomAttribute<ConfigFileAttribute>();
            if (a != null)
                yield return new KeyValuePair<FieldInfo, string>(f, Path.Combine(ConfigDir, a.file));
        }
    }

    void Awake()
    {
        Load();
        UnitySingleton<NetManager>.Instance.AddHandler<MSGS2C_MC_REALMONEYBUY_INFO>(OnRealMoneyBuyInfo);
    }

    /// <summary>A direct-purchase offer the server opens shows in the recharge list.</summary>
    void OnRealMoneyBuyInfo(MSGS2C_MC_REALMONEYBUY_INFO msg)
    {
        if (rechargeConfig != null)
            rechargeConfig.SetGameZGRechargeInfo(msg);
    }

    /// <summary>(Re)reads every config and the string table from data/.</summary>
    public void Load()
    {
        int loaded = 0;
        foreach (KeyValuePair<FieldInfo, string> config in ConfigFields())
        {
            object value = LoadXml(config.Key.FieldType, config.Value);
            config.Key.SetValue(config.Key.IsStatic ? null : this, value);
            if (value != null)
                loaded++;
        }
        if (vipConfig != null)
        {
            foreach (VipInfo vip in vipConfig.VipList)
                vip.SetVipFunDic();
            foreach (VipCardInfo card in vipConfig.VipCardList)
                card.SetVipFunDic();
        }
        LoadStrings();
        Debug.Log("data: " + loaded + " configs, " + strings.Count + " strings");
    }

    void LoadStrings()
    {
        strings = new Dictionary<long, string>();
        StringTable table = LoadXml<StringTable>(StringsPath);
        if (table == null)
            return;
        foreach (StringEntry entry in table.strings)
            strings[entry.ID] = entry.Text ?? string.Empty;
    }

    static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

    /// <summary>The XmlSerializer of a type, made once (making one takes a while).</summary>
    public static XmlSerializer GetSerializer(Type type)
    {
        lock (serializers)
        {
            XmlSerializer serializer;
            if (!serializers.TryGetValue(type, out serializer))
                serializers[type] = serializer = new XmlSerializer(type);
            return serializer;
        }
    }

    /// <summary>An object read from an XML file by XmlSerializer, or null (logged) when the file is missing or wrong.</summary>
    public static object LoadXml(Type type, string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("data: missing " + path);
            return null;
        }
        try
        {
            XmlSerializer serializer = GetSerializer(type);
            using (FileStream stream = File.OpenRead(path))
                return serializer.Deserialize(stream);
        }
        catch (Exception e)
        {
            Debug.LogError("data: cannot read " + path + ": " + (e.InnerException ?? e).Message);
            return null;
        }
    }

    public static T LoadXml<T>(string path) where T : class
    {
        return (T)LoadXml(typeof(T), path);
    }

    /// <summary>The string table's text for id, or an empty string.</summary>
    public string GetString(long id)
    {
        string text;
        return strings.TryGetValue(id, out text) ? text : string.Empty;
    }

    /// <summary>The text for id with {0}, {1} ... filled from args (the bare text if they do not fit it).</summary>
    public string Format(long id, params object[] args)
    {
        string text = GetString(id);
        try
        {
            return string.Format(text, args ?? new object[0]);
        }
        catch (FormatException)
        {
            return text;
        }
    }

    /// <summary>The text for id filled from a parameter list: values separated by commas (, or ，).</summary>
    public string GetStringFormat(long id, string paras)
    {
        string[] args = string.IsNullOrEmpty(paras) ? new string[0] : paras.Split(',', '，');
        return Format(id, (object[])args);
    }

    /// <summary>The monster template with this name, or null.</summary>
    public MonsterBase GetMonster(string orgName)
    {
        return monsterConfig == null ? null : monsterConfig.GetMonster(orgName);
    }

    /// <summary>The experience coefficient at a player level (0 for a level not listed).</summary>
    public int GetExpCoefficient(int level)
    {
        LevelCoefficient lv = levelConfig == null ? null : levelConfig.GetLevel(level);
        return lv == null ? 0 : lv.ExpCoefficient;
    }

    /// <summary>The beast soul experience coefficient at a beast soul level (0 for a level not listed).</summary>
    public float GetSHMWExpCoefficient(int level)
    {
        LevelCoefficient lv = levelConfig == null ? null : levelConfig.GetLevel(level);
        return lv == null ? 0f : lv.SHMWExpCoefficient;
    }

    /// <summary>The step from which an equip position takes gems; a position not listed never does (int.MaxValue).</summary>
    public int GetGoodInlayStageByEquipPos(int equipPos)
    {
        if (inlayConfig != null)
            foreach (InlayStage stage in inlayConfig.stages)
                if (stage.EquipPos == equipPos)
                    return stage.StepLv;
        return int.MaxValue;
    }

    /// <summary>The name of a property type (EGOODS_ADDON_PRO), or an empty string.</summary>
    public string GetAddtionProName(int type)
    {
        if (propertyConfig != null)
            foreach (PropertyName p in propertyConfig.properties)
                if (p.Type == type)
                    return GetString(p.NameID);
        return string.Empty;
    }

    /// <summary>A property's name with its value ("Attack +50"), or an empty string for a type without a name.</summary>
    public string GetAddtionProFomatString(int type, int value)
    {
        string name = GetAddtionProName(type);
        return string.IsNullOrEmpty(name) ? string.Empty : name + " +" + value;
    }

    /// <summary>
    /// A property's value as shown: a float type's hundredths with two decimals at most, "%" after a
    /// percent type (as StageAttributeItem shows them). The display mode changes nothing here.
    /// </summary>
    public string GetAddtionProValue(int type, int value, int mode = 0)
    {
        AddtionCInfo info = GetAddtionInfo(type);
        string shown = info.isFloatData == 1 ? ((int)(GetAddtionValueFloat(type, value) * 100) / 100f).ToString() : value.ToString();
        return info.ShowPercent == 1 ? shown + "%" : shown;
    }

    public MoYinPosTypeInfo GetMoYinPosConfigInfo(int pos)
    {
        return moYinConfig.GetMoYinPosConfigInfo(pos);
    }

    public bool CheckYsPlayerLvbyHoleID(int pos, out int lv)
    {
        return ysSkillConfig.CheckYsPlayerLvbyHoleID(pos, out lv);
    }

    public YsSkillRuneInfoUpGrade GetYsSkillRuneUpInfoByQuailty(int quailty)
    {
        return ysSkillConfig.ysSkillRuneInfo.GetYsSkillRuneUpInfoByQuailty(quailty);
    }
}
