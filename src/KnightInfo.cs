using System.Collections.Generic;

/// <summary>A knight rank as Item_Knight reads it: its id, name and the property bonuses it gives.</summary>
public class KnightInfo
{
    public int KnightID;
    public int NameIndex;
    public List<HeroProperty> addList = new List<HeroProperty>();
}
