/// <summary>A hero room's clear condition (XMLHeroRoom CrossCond Type); 3 kills the boss within a count.</summary>
public enum emCrossCondType
{
    emCrossCond_Killboss = 3,
}
