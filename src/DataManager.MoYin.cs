/// <summary>Lookups of the seal config (moYinConfig, data/config/XMLMoYinConfig.xml) and the property text of the seal screens.</summary>
public partial class DataManager
{
    public MoYinUpgradePosList GetMoYinPosConfigByPos(int pos)
    {
        return moYinConfig.moYinUpgradeConfig.GetMoYinPosConfigByPos(pos);
    }

    public MoYinJinPoConfigList GetMoYinJinPoConfigInfo(int soulID)
    {
        return moYinConfig.moYinJinPoConfig.GetMoYinJinPoConfigInfo(soulID);
    }

    /// <summary>The set of this id, or null.</summary>
    public MoYinSuitInfo GetMoYinSuitInfoConfig(int suitID)
    {
        return moYinConfig.MoYinComposeConfig.GetMoYinSuitInfoConfig(suitID);
    }
}
