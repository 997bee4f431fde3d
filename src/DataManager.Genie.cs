using System.Collections.Generic;

/// <summary>The pet's config (data/config/XMLGenieConfig.xml) and its lookups.</summary>
public partial class DataManager
{
    [ConfigFile("XMLGenieConfig.xml")] public XMLGenieConfig genieConfig;

    /// <summary>The experience from a pet level to the next; 0 at the highest level.</summary>
    public uint GetGenieUpLevelExp(uint lv)
    {
        GenieLevel l = genieConfig.levels.Find(x => x.Level == lv);
        return l != null ? l.Exp : 0;
    }

    /// <summary>The skills the pet's level screen shows.</summary>
    public List<GenieSkill> GetGenieFinalSkill()
    {
        return genieConfig.skills;
    }

    public GenieEvo GetGenieEvoInfo(uint evoID)
    {
        return genieConfig.evos.Find(e => e.ID == evoID);
    }

    /// <summary>All the forms, in a new list (the screen sorts it).</summary>
    public List<GenieEvo> GetGenieEvoList()
    {
        return new List<GenieEvo>(genieConfig.evos);
    }

    /// <summary>The experience one goods gives the pet of a kind (1 level, 2 evolution); 0 when it gives none.</summary>
    public uint GetGenieGoodsExp(int goodsIndex, int type)
    {
        GenieExpGoods g = genieConfig.expGoods.Find(x => x.Index == goodsIndex && x.Type == type);
        return g != null ? g.Exp : 0;
    }

    /// <summary>The name of a base property (the property names' table).</summary>
    public string GetGameBaseProName(int type)
    {
        return GetAddtionProName(type);
    }
}
