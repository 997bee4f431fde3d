using System.Collections.Generic;

/// <summary>The wing system's config and its lookups (the wing window and its tabs).</summary>
public partial class DataManager
{
    [ConfigFile("WingConfig.xml")] public WingConfig wingConfig;

    /// <summary>The recipes of the make tab, in config order.</summary>
    public List<WingMakeInfo> GetWingMakeList()
    {
        return wingConfig.makeList.FindAll(m => m.Advance == 0);
    }

    public WingMakeInfo GetWingMakeInfo(int listID)
    {
        return wingConfig.makeList.Find(m => m.ListID == listID);
    }

    /// <summary>The wings (goods indexes) that an advance recipe takes.</summary>
    public List<int> GetWingCanAddvance()
    {
        List<int> list = new List<int>();
        foreach (WingMakeInfo m in wingConfig.makeList)
            if (m.Advance != 0)
                list.AddRange(m.NeedWingList);
        return list;
    }

    /// <summary>The advance recipe that takes the wing of this goods index, or null.</summary>
    public WingMakeInfo GetNextWingInfoByCurWing(string goodIndex)
    {
        int index;
        if (!int.TryParse(goodIndex, out index))
            return null;
        return wingConfig.makeList.Find(m => m.Advance != 0 && m.NeedWingList.Contains(index));
    }

    /// <summary>The extra materials of an advance recipe (null when it has none).</summary>
    public List<WingAdvanceInfo> GetWingAdvanceGoods(int listID)
    {
        List<WingAdvanceInfo> list = wingConfig.advanceList.FindAll(a => a.ListID == listID);
        return list.Count > 0 ? list : null;
    }

    /// <summary>What one equipment of this quality adds to a recipe's rate.</summary>
    public int GetWingUpRate(int quality)
    {
        WingUpRate r = wingConfig.upRateList.Find(u => u.Quality == quality);
        return r == null ? 0 : r.Rate;
    }

    public WingRefineInfo GetWingRefineInfo(int goodIndex)
    {
        return wingConfig.refineList.Find(r => r.GoodIndex == goodIndex);
    }

    public WingSystemLevelInfo GetWingSystemLevelInfo(int level)
    {
        return wingConfig.systemLevelList.Find(l => l.Level == level);
    }

    public WingSoulInfo GetWingSoulByID(uint soulID)
    {
        return wingConfig.soulList.Find(s => s.SoulID == soulID);
    }
}
