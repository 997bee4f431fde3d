using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The wing system's config (data/config/WingConfig.xml): the recipes that make and advance wings,
/// the advance materials, refining, the system levels and their costs, the wing souls and the JL
/// lines.
/// </summary>
[XmlRoot("Root")]
public class WingConfig
{
    [XmlElement("Make")]
    public List<WingMakeInfo> makeList = new List<WingMakeInfo>();
    [XmlElement("Advance")]
    public List<WingAdvanceInfo> advanceList = new List<WingAdvanceInfo>();
    /// <summary>What one equipment put into a recipe adds to its success rate, by quality.</summary>
    [XmlElement("UpRate")]
    public List<WingUpRate> upRateList = new List<WingUpRate>();
    [XmlElement("Refine")]
    public List<WingRefineInfo> refineList = new List<WingRefineInfo>();
    [XmlElement("SystemLevel")]
    public List<WingSystemLevelInfo> systemLevelList = new List<WingSystemLevelInfo>();
    /// <summary>The goods that raise the system level.</summary>
    [XmlElement("UpGood")]
    public List<wingUpGoodInfo> upGoodList = new List<wingUpGoodInfo>();
    [XmlElement("Soul")]
    public List<WingSoulInfo> soulList = new List<WingSoulInfo>();
    [XmlElement("JL")]
    public WingJL wJL = new WingJL();
}

/// <summary>
/// A recipe: the wings it needs (NeedWing) and its material make the result. Advance marks the
/// recipes of the advance tab; UpNum is how many equipment slots raise its rate.
/// </summary>
public class WingMakeInfo
{
    [XmlAttribute("ListID")] public int ListID;
    [XmlAttribute("Generation")] public int Generation;
    [XmlAttribute("StuffID")] public int StuffID;
    [XmlAttribute("StuffCount")] public int StuffCount;
    [XmlAttribute("Rate")] public int Rate;
    [XmlAttribute("UpNum")] public int UpNum;
    [XmlAttribute("Advance")] public int Advance;
    [XmlElement("NeedWing")] public List<int> NeedWingList = new List<int>();
    [XmlElement("Result")] public List<int> ResultList = new List<int>();
}

/// <summary>An extra material of an advance recipe (by its ListID).</summary>
public class WingAdvanceInfo
{
    [XmlAttribute("ListID")] public int ListID;
    [XmlAttribute("GoodIndex")] public int GoodIndex;
    [XmlAttribute("GoodCount")] public int GoodCount;
}

public class WingUpRate
{
    [XmlAttribute("Quality")] public int Quality;
    [XmlAttribute("Rate")] public int Rate;
}

/// <summary>Refining of a wing (by its goods index): the caps, the model, and the cost tiers.</summary>
public class WingRefineInfo
{
    [XmlAttribute("GoodIndex")] public int GoodIndex;
    [XmlAttribute("ModelID")] public int ModelID;
    [XmlAttribute("PosY")] public float PosY;
    [XmlAttribute("ModelScale")] public float ModelScale = 1f;
    [XmlAttribute("MaxHP")] public int MaxHP;
    [XmlAttribute("MaxRaiseRate")] public int MaxRaiseRate;
    [XmlAttribute("InitHp")] public int InitHp;
    [XmlAttribute("InitRaiseRate")] public int InitRaiseRate;
    [XmlAttribute("AdvanceRate")] public int AdvanceRate;
    [XmlElement("Cast")] public List<WingRefineCast> castList = new List<WingRefineCast>();

    /// <summary>The tier of a refine value: the first whose Max is above it, else the last.</summary>
    public WingRefineCast GetWingCast(int value)
    {
        foreach (WingRefineCast c in castList)
            if (value < c.Max)
                return c;
        return castList.Count > 0 ? castList[castList.Count - 1] : null;
    }
}

public class WingRefineCast
{
    [XmlAttribute("Max")] public int Max;
    [XmlAttribute("MinHp")] public int MinHp;
    [XmlAttribute("MaxHp")] public int MaxHp;
    [XmlAttribute("MinRaiseRate")] public int MinRaiseRate;
    [XmlAttribute("MaxRaiseRate")] public int MaxRaiseRate;
    [XmlAttribute("StuffID")] public int StuffID;
    [XmlAttribute("StuffCount")] public int StuffCount;
}

/// <summary>A level of the wing system: the properties it gives and the experience to the next.</summary>
public class WingSystemLevelInfo
{
    [XmlAttribute("Level")] public int Level;
    [XmlAttribute("NeedExp")] public int NeedExp;
    [XmlElement("Pro")] public List<wingPropInfo> wpi = new List<wingPropInfo>();
}

public class wingPropInfo
{
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("Value")] public int Value;
}

/// <summary>A goods that feeds the system level, and the experience one gives.</summary>
public class wingUpGoodInfo
{
    [XmlAttribute("StuffID")] public uint stuffID;
    [XmlAttribute("Exp")] public int exp;
}

/// <summary>A wing soul: its material, how often it can be fed, the level it needs and what each feeding gives.</summary>
public class WingSoulInfo
{
    [XmlAttribute("SoulID")] public uint SoulID;
    [XmlAttribute("Stuffid")] public int Stuffid;
    [XmlAttribute("StuffCount")] public int StuffCount;
    [XmlAttribute("MaxUseNum")] public uint MaxUseNum;
    [XmlAttribute("NeedWingLevel")] public int NeedWingLevel;
    [XmlElement("Pro")] public List<wingPropInfo> proList = new List<wingPropInfo>();
}

/// <summary>The JL lines (0 and 1 the well rows, 2 the ever row) and the goods that raise them.</summary>
public class WingJL
{
    [XmlElement("Line")] public List<WingJLPro> wJLProList = new List<WingJLPro>();
    [XmlElement("Good")] public List<WingNeedGood> needGoods = new List<WingNeedGood>();
}

public class WingJLPro
{
    [XmlAttribute("ListID")] public int listID;
    [XmlAttribute("NameID")] public int nameID;
    [XmlElement("Level")] public List<WingJLLevel> levels = new List<WingJLLevel>();

    public WingJLLevel GetOneWingJLLevelByLv(int lv)
    {
        return levels.Find(l => l.lv == lv);
    }
}

/// <summary>A JL level: value and chapter in tenths of a percent, and the goods a step costs.</summary>
public class WingJLLevel
{
    [XmlAttribute("Lv")] public int lv;
    [XmlAttribute("Value")] public int value;
    [XmlAttribute("Chapter")] public int chapter;
    [XmlAttribute("NeedNum")] public int needNum = 1;
}

public class WingNeedGood
{
    [XmlAttribute("ID")] public uint gdID;
}
