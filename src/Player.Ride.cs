using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's mount, as MSGS2C_RIDES_INFO brings it (PlayerManager.Ride.cs): level and experience
/// (myRideLevel is beside the other player data), the appearance shown, whether the player rides it,
/// its skills, illusions, souls fed and the forge levels of its equipment slots; and the mount
/// equipment in the bag.
/// </summary>
public partial class Player
{
    public uint myRideExp;
    /// <summary>The appearance shown: a rank's fashion, or an illusion's FashionID (1000 and up).</summary>
    public uint myRideUseFashionID;
    public bool isOnRide;

    readonly Dictionary<uint, uint> rideSkillLevels = new Dictionary<uint, uint>();
    readonly Dictionary<uint, ServerRideIllusion> rideIllusions = new Dictionary<uint, ServerRideIllusion>();
    readonly Dictionary<uint, int> rideSoulNums = new Dictionary<uint, int>();
    readonly Dictionary<int, int> rideEquipPosLevels = new Dictionary<int, int>();

    public void SetRideInfo(MSGS2C_RIDES_INFO msg)
    {
        myRideLevel = msg.nLevel;
        myRideExp = msg.nExp;
        myRideUseFashionID = msg.nUseModelID;
        isOnRide = msg.bOnRide != 0;
        rideSkillLevels.Clear();
        if (msg.skills != null)
            foreach (RideSkillData s in msg.skills)
                rideSkillLevels[s.nSkillID] = s.nLevel;
        rideIllusions.Clear();
        if (msg.illusions != null)
            foreach (RideIllusionData i in msg.illusions)
                rideIllusions[i.nIllusionID] = new ServerRideIllusion { IllusionID = i.nIllusionID, CurLevel = i.nLevel, CurExp = i.nExp };
        rideSoulNums.Clear();
        if (msg.souls != null)
            foreach (RideSoulData s in msg.souls)
                rideSoulNums[s.nSoulID] = s.nNum;
        rideEquipPosLevels.Clear();
        if (msg.equipPos != null)
            foreach (RideEquipPosData p in msg.equipPos)
                rideEquipPosLevels[p.nPos] = p.nLevel;
    }

    /// <summary>The rank of the mount's level (0 for a level the config lacks).</summary>
    public int GetMyRideRank()
    {
        return UnitySingleton<DataManager>.Instance.GetCurRideRankByLevel((int)myRideLevel);
    }

    /// <summary>The properties the mount's level gives.</summary>
    public List<PropertyBase> GetMyRideProperty()
    {
        RideLevelInfo rli = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(myRideLevel);
        return rli == null ? new List<PropertyBase>() : rli.proList;
    }

    /// <summary>A mount skill's level; 0 when not learned.</summary>
    public uint GetMyRideSkillLevelByID(uint skillID)
    {
        uint level;
        return rideSkillLevels.TryGetValue(skillID, out level) ? level : 0u;
    }

    public bool RideIllusionIsActive(uint illusionID)
    {
        return rideIllusions.ContainsKey(illusionID);
    }

    /// <summary>An unlocked illusion's level; 0 when locked.</summary>
    public uint GetRideIllusionLevel(uint illusionID)
    {
        ServerRideIllusion ill;
        return rideIllusions.TryGetValue(illusionID, out ill) ? ill.CurLevel : 0u;
    }

    /// <summary>An unlocked illusion's experience in its level; 0 when locked.</summary>
    public uint GetRideIllusionExp(uint illusionID)
    {
        ServerRideIllusion ill;
        return rideIllusions.TryGetValue(illusionID, out ill) ? ill.CurExp : 0u;
    }

    /// <summary>How many of a soul were fed to the mount.</summary>
    public int GetRideSoulNum(uint soulID)
    {
        int num;
        return rideSoulNums.TryGetValue(soulID, out num) ? num : 0;
    }

    /// <summary>How many of a soul were fed to the pet (MSGS2C_PET_INFO, Player.Genie.cs).</summary>
    public int GetGenieSoulNum(uint soulID)
    {
        int num;
        return genieSoulNums.TryGetValue(soulID, out num) ? num : 0;
    }

    /// <summary>Whether the pet has unlocked a form (Player.Genie.cs).</summary>
    public bool GenieEvoIsUnlock(uint evoID)
    {
        return GetGenieEvoLv(evoID) > 0;
    }

    /// <summary>True when a soul of the kind can be fed now: its rank reached, uses left and its material owned.</summary>
    public bool HaveSpirit(SpiritType type)
    {
        if (type != SpiritType.RideSpirit)
            return false;
        foreach (RideGenieSoul rs in UnitySingleton<DataManager>.Instance.rideConfig.rideISoul)
        {
            if (rs.Stuffid > 0 && rs.NeedRideRank <= GetMyRideRank() && GetRideSoulNum(rs.SoulID) < rs.MaxUseNum
                && GetSameGoodsNum(rs.Stuffid) >= rs.StuffCount)
                return true;
        }
        return false;
    }

    /// <summary>The forge level of a mount equipment slot (RIDE_GOODS_POS).</summary>
    public int GetRideEquipPosLvByPos(int pos)
    {
        int level;
        return rideEquipPosLevels.TryGetValue(pos, out level) ? level : 0;
    }

    /// <summary>
    /// The goods of a special bag, not worn: the mount equipment (PackageType.PackageRideEquip), the
    /// psychic items (MainPlayer.PsychicPackageType: those of a seal), or for the other bags the goods
    /// whose template is of that type (12: the hero fragments).
    /// </summary>
    public List<Goods> GetSpecialPackageByType(int type)
    {
        if (type == (int)PackageType.PackageRideEquip)
            return Package.FindAll(g => !g.IsEquip && g.GetRideEquipPos() != RIDE_GOODS_POS.RGP_UNKNOW);
        if (type == MainPlayer.PsychicPackageType)
            return Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.SealID != 0);
        return Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.G_Type == type);
    }
}
