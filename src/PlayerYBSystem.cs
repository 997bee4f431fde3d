using System.Collections.Generic;

/// <summary>The player's heroes (YB), by hero id.</summary>
public class PlayerYBSystem
{
    public Dictionary<int, YBHeroClientData> dicYBHeros = new Dictionary<int, YBHeroClientData>();
}
