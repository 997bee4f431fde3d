/// <summary>The tabs of the hero boss challenge: bosses open all day, and bosses of a time window (IsTimeLimit 1).</summary>
public enum MerBossType
{
    NoLimitBoss = 0,
    LimitBoss = 1,
}
