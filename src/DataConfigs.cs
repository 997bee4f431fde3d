using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The functions this build opens (DataManager.AppConfig.FunctionCanUse).</summary>
[XmlRoot("AppConfig")]
public class AppConfig
{
    [XmlElement("Function")]
    public List<AppFunction> functions = new List<AppFunction>();

    /// <summary>The web activity pop-up (UIwangyehuod).</summary>
    [XmlElement("Popup")]
    public Popup Popup = new Popup();

    /// <summary>Whether function id is open; one not listed is closed.</summary>
    public bool FunctionCanUse(int id)
    {
        for (int i = 0; i < functions.Count; i++)
            if (functions[i].ID == id)
                return functions[i].Open != 0;
        return false;
    }
}

public class AppFunction
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Open")]
    public int Open;
}

/// <summary>The string table (data/strings.xml): each String element, its ID and its text.</summary>
[XmlRoot("Strings")]
public class StringTable
{
    [XmlElement("String")]
    public List<StringEntry> strings = new List<StringEntry>();
}

public class StringEntry
{
    [XmlAttribute("ID")]
    public long ID;
    [XmlText]
    public string Text = string.Empty;
}

/// <summary>The monster templates: a monster by its OrigName (the OrgName of scene objects).</summary>
[XmlRoot("Root")]
public class XMLMonster
{
    [XmlElement("Monster")]
    public List<MonsterBase> monsters = new List<MonsterBase>();

    public MonsterBase GetMonster(string orgName)
    {
        for (int i = 0; i < monsters.Count; i++)
            if (monsters[i].OrgName == orgName)
                return monsters[i];
        return null;
    }
}

public class MonsterBase
{
    [XmlAttribute("ID")]
    public uint ID;
    [XmlAttribute("OrigName")]
    public string OrgName = string.Empty;
    [XmlAttribute("NameID")]
    public int NameID;
    [XmlAttribute("Level")]
    public int Level;
    [XmlElement("BaseProperty")]
    public MonsterBaseProperty baseProperty = new MonsterBaseProperty();
}

/// <summary>A monster's camp (a string id shown as its title) and function (an NPC's head mark).</summary>
public class MonsterBaseProperty
{
    [XmlAttribute("CampName")]
    public int CampName;
    [XmlAttribute("FunctionTag")]
    public int FunctionTag;
    [XmlAttribute("ModelID")]
    public uint ModelID;
}

/// <summary>
/// By player level: the experience coefficient of experience goods (GoodsData.RExp) and, by beast
/// soul level, the coefficient of beast soul goods (GoodsData.SHExp).
/// </summary>
[XmlRoot("Root")]
public class XMLLevelConfig
{
    [XmlElement("Level")]
    public List<LevelCoefficient> levels = new List<LevelCoefficient>();

    public LevelCoefficient GetLevel(int lv)
    {
        for (int i = 0; i < levels.Count; i++)
            if (levels[i].Lv == lv)
                return levels[i];
        return null;
    }
}

public class LevelCoefficient
{
    [XmlAttribute("Lv")]
    public int Lv;
    [XmlAttribute("ExpCoefficient")]
    public int ExpCoefficient;
    [XmlAttribute("SHMWExpCoefficient")]
    public float SHMWExpCoefficient;
}

/// <summary>The equipment step (GoodsData.StepLv) from which each equip position takes gems.</summary>
[XmlRoot("Root")]
public class XMLInlayConfig
{
    [XmlElement("Inlay")]
    public List<InlayStage> stages = new List<InlayStage>();
}

public class InlayStage
{
    [XmlAttribute("EquipPos")]
    public int EquipPos;
    [XmlAttribute("StepLv")]
    public int StepLv;
}

/// <summary>The names of the goods and role properties (EGOODS_ADDON_PRO), as string ids.</summary>
[XmlRoot("Root")]
public class XMLPropertyConfig
{
    [XmlElement("Property")]
    public List<PropertyName> properties = new List<PropertyName>();
}

public class PropertyName
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("NameID")]
    public int NameID;
    [XmlAttribute("IsFloat")]
    public int IsFloat;
    [XmlAttribute("ShowPercent")]
    public int ShowPercent;
}
