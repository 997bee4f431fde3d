using System.Collections.Generic;

/// <summary>The lookups of the devil seals and their psychic items (XMLDevilSealedConfig.xml).</summary>
public partial class DataManager
{
    /// <summary>Property types (XMLPropertyConfig) of a psychic slot's attack, armour and HP.</summary>
    public const int PsychicAtkProperty = 1;
    public const int PsychicArmorProperty = 2;
    public const int PsychicHPProperty = 3;

    public List<DevilSealed> GetAllDevilSealed()
    {
        return devilSealedConfig.SeadledList;
    }

    public DevilSealed GetDevilSealedById(uint id)
    {
        return devilSealedConfig.SeadledList.Find(s => s.Id == id);
    }

    /// <summary>How many psychic items the bag holds.</summary>
    public int GetPsychicMaxCount()
    {
        return devilSealedConfig.psychicData.nMaxCount;
    }

    /// <summary>The level rows of a seal's psychic slot (row i: level i, its stats and the cost to go on), or null.</summary>
    public List<PsychicUp> GetPsychicUpInfo(uint nSealID, uint nPos)
    {
        PsychicPosition p = devilSealedConfig.psychicData.Position.Find(x => x.nSealID == nSealID && x.nPos == nPos);
        return p == null ? null : p.PsychicUpData;
    }

    /// <summary>What a psychic item adds at a level, by property type (attack, armour, HP, in that order); null when its slot has no such level.</summary>
    public Dictionary<int, int> GetPsychicAdditionProperty(uint nGoodsIndex, uint nLevel)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)nGoodsIndex);
        List<PsychicUp> ups = gd == null ? null : GetPsychicUpInfo(gd.SealID, gd.PsychicPosType);
        PsychicUp up = ups == null ? null : ups.Find(u => u.nLv == nLevel);
        if (up == null)
            return null;
        Dictionary<int, int> dict = new Dictionary<int, int>();
        dict[PsychicAtkProperty] = up.nAtk;
        dict[PsychicArmorProperty] = up.nArmor;
        dict[PsychicHPProperty] = up.nHP;
        return dict;
    }

    /// <summary>A seal's psychic skills by skill id, in the config's order.</summary>
    public Dictionary<int, PsychicSkill> GetPsychicSkillInfoBySealID(uint nSealID)
    {
        Dictionary<int, PsychicSkill> dict = new Dictionary<int, PsychicSkill>();
        foreach (PsychicSkill s in devilSealedConfig.PsychicSkills)
            if (s.nSealedID == nSealID)
                dict[s.nSkillID] = s;
        return dict;
    }
}
