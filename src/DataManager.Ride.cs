using System.Collections.Generic;

/// <summary>The mount screens' configs (RideConfig of DataManager.cs, RideEquipConfig) and lookups.</summary>
public partial class DataManager
{
    [ConfigFile("RideEquipConfig.xml")] public RideEquipConfig rideEquipConfig;

    public RideLevelInfo GetRideLevelInfo(uint level)
    {
        return rideConfig.GetRideLevelInfo(level);
    }

    public int GetCurRideRankByLevel(int level)
    {
        return rideConfig.GetCurRideRankByLevel(level);
    }

    public string GetNameByRank(int rank)
    {
        return rideConfig.GetNameByRank(rank);
    }

    /// <summary>The fashions: one appearance a rank (RideModel).</summary>
    public List<RideIllsionInfo> GetRildeFashionList()
    {
        return rideConfig.rideFashionList;
    }

    /// <summary>The fashion of a rank.</summary>
    public RideIllsionInfo GetRideModelInfo(uint rank)
    {
        return rideConfig.GetRideModelInfo(rank);
    }

    /// <summary>The illusions (RideFashion).</summary>
    public List<RideIllsionInfo> GetRildeIllusionlist()
    {
        return rideConfig.rideIllusionList;
    }

    public RideIllsionInfo GetRideIllusionInfOnly(uint illusionID)
    {
        return rideConfig.GetRideIllusionInfo(illusionID);
    }

    public List<RideSkill> GetRideSkillList()
    {
        return rideConfig.rideSkilllist.rideskill;
    }

    public RideSkill GetRideSkillByID(uint skillID)
    {
        return rideConfig.GetRideSkillbyID(skillID);
    }

    public RideGenieSoul GetRideSoulBySoulID(uint soulID)
    {
        return rideConfig.GetRideSoulInfo(soulID);
    }

    /// <summary>A pet soul of the pet's config (data/config/XMLGenieConfig.xml), or null.</summary>
    public RideGenieSoul GetGenieSoulBySoulID(uint soulID)
    {
        return genieConfig.souls.Find(s => s.SoulID == soulID);
    }

    /// <summary>A pet form's name, or an empty string.</summary>
    public string GetGenieEvoName(uint evoID)
    {
        GenieEvo evo = GetGenieEvoInfo(evoID);
        return evo != null ? GetString(evo.NameIndex) : string.Empty;
    }

    public RideEquipPosUpInfo GetRideEquipPosUpInfoByPos(int pos)
    {
        return rideEquipConfig.GetPosUpInfo(pos);
    }

    public RideEquipMingKeInfo GetRideEquipMingKeInfoByQuality(int quality)
    {
        return rideEquipConfig.GetMingKeInfo(quality);
    }

    /// <summary>Gems one of a goods costs when it is short: its price when priced in gems, else 0 (gems cannot buy it).</summary>
    public uint GetNoGoodPrice(int goodIndex)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
        return gd != null && gd.PriceType == (int)EMoneyList.Gem ? (uint)gd.Price : 0u;
    }

    public string GetAddtionProFomatString(EGOODS_ADDON_PRO type, int value)
    {
        return GetAddtionProFomatString((int)type, value);
    }
}
