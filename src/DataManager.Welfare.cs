using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The welfare window's lookups: function unlocks and the daily prayer's settings (data/ui_misc.xml, WPI).</summary>
public partial class DataManager
{
    /// <summary>Whether a function is unlocked, without telling the player when it is not.</summary>
    public bool FunctionCanUse(int id)
    {
        return FunctionCanUse(id, false);
    }

    /// <summary>The cost and reward of the nth prayer of a day (type 1 gold, 2 experience): the row with the highest Num at or below n.</summary>
    public PrayCInfo GetWelfarePrayCost(int type, int n)
    {
        PrayCInfo found = null;
        foreach (PrayCInfo info in miscConfig.WPI.costs)
            if (info.Type == type && info.Num <= n && (found == null || info.Num > found.Num))
                found = info;
        return found ?? new PrayCInfo();
    }

    /// <summary>The experience of an experience prayer at the main player's level: the row with the highest Level at or below it.</summary>
    public int GetExpPrayExp()
    {
        Player p = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int level = p == null ? 0 : p.byLevel;
        PrayExpInfo found = null;
        foreach (PrayExpInfo info in miscConfig.WPI.exps)
            if (info.Level <= level && (found == null || info.Level > found.Level))
                found = info;
        return found == null ? 0 : found.Exp;
    }
}

public partial class MiscConfig
{
    [XmlElement("WPI")] public WelfarePrayInfo WPI = new WelfarePrayInfo();
}

/// <summary>The daily prayer: prayers a day before VIP adds more, their costs, the experience by level.</summary>
public class WelfarePrayInfo
{
    [XmlAttribute("MaxGoldNum")] public int MaxGoldNum;
    [XmlAttribute("MaxExpNum")] public int MaxExpNum;
    [XmlElement("Cost")] public List<PrayCInfo> costs = new List<PrayCInfo>();
    [XmlElement("Exp")] public List<PrayExpInfo> exps = new List<PrayExpInfo>();
}

/// <summary>From the Num-th prayer of its type on: its gem cost and (gold prayer) the gold it gives.</summary>
public class PrayCInfo
{
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("Num")] public int Num;
    [XmlAttribute("CostGem")] public int CostGem;
    [XmlAttribute("RewardValue")] public int RewardValue;
}

public class PrayExpInfo
{
    [XmlAttribute("Level")] public int Level;
    [XmlAttribute("Exp")] public int Exp;
}
