using System.Collections.Generic;

/// <summary>The hero house lookups (XmlHeroHouseConfig, loaded as XMLHeroHouseData) and the few others the hero screens read.</summary>
public partial class DataManager
{
    public HeroInfo GetYBByID(int id)
    {
        return XMLHeroHouseData.GetYBByid(id);
    }

    /// <summary>The heroes of a type (0: all).</summary>
    public List<HeroInfo> GetYBListByType(int type)
    {
        return XMLHeroHouseData.GetYBListsBytype(type);
    }

    /// <summary>The heroes of a type (0: all) that have a sanctuary book.</summary>
    public List<HeroInfo> GetYBListHadSD(int type)
    {
        return XMLHeroHouseData.GetYBHadSD(type);
    }

    /// <summary>The hero whose sanctuary book is this goods index.</summary>
    public HeroInfo GetYBByShengDianID(int bookIndex)
    {
        return XMLHeroHouseData.GetYBByShengDianIndex(bookIndex);
    }

    /// <summary>The sanctuary book that this goods index activates, or null.</summary>
    public BookInfo GetYBBookByNeedGoodID(int goodIndex)
    {
        return XMLHeroHouseData.GetBookInfoByNeedGoodID(goodIndex);
    }

    public CmapInfo GetYBCmapInfo()
    {
        return XMLHeroHouseData.cmapInfo;
    }

    /// <summary>The hero achievements of a tab, or null for a tab not configured.</summary>
    public List<AchieveItem> GetYBAchievesItemByType(int type)
    {
        return XMLHeroHouseData.YBAchievement.GetAchievesByType(type);
    }

    /// <summary>The monster template with this id (a hero's model ids), or null.</summary>
    public MonsterBase GetMonster(uint id)
    {
        return monsterConfig == null ? null : monsterConfig.monsters.Find(m => m.ID == id);
    }

    public string GetModelName(uint modelID)
    {
        return GetModelName((int)modelID);
    }
}
