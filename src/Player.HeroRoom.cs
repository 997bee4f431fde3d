/// <summary>The hero boss challenge's player data: proficiency at each boss, the knight rank, the heroes' HP.</summary>
public partial class MainPlayer
{
    public MerProficData myMerProficData = new MerProficData();
    public int KnightID;

    /// <summary>The Health property type of the property config.</summary>
    const int HeroHpProp = 3;

    /// <summary>A hero's HP at its level: the Health property of its level in the hero config (1 when it has none, so a share stays finite).</summary>
    public long GetHeroMaxHpByID(int heroID)
    {
        YBHeroClientData hero;
        HeroInfo info = UnitySingleton<DataManager>.Instance.GetYBByID(heroID);
        if (info == null || !myPlayerYBSystem.dicYBHeros.TryGetValue(heroID, out hero))
            return 1;
        HeroLevelInfo lv = info.GetHeroLevelInfoByLv(hero.heroLv);
        LevelProp hp = lv == null ? null : lv.heroLevelPorps.Find(p => p.PorpType == HeroHpProp);
        return hp == null || hp.PorpValue <= 0 ? 1 : hp.PorpValue;
    }
}
