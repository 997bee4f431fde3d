using System.Collections.Generic;

/// <summary>
/// The hero boss challenge's and the arena's configs and lookups: the bosses (XMLHeroRoom), the VIP
/// privilege of buying counts, property names, the arena (XMLArena) with the player's
/// arena data from the server.
/// </summary>
public partial class DataManager
{
    [ConfigFile("XMLArena.xml")] public XMLArena arenaConfig;

    /// <summary>The player's arena score and rank (MSGS2C_NEWARENA_RANKINFO).</summary>
    public MSGS2C_NEWARENA_RANKINFO arenaRankInfo = new MSGS2C_NEWARENA_RANKINFO();

    /// <summary>The opponent of the coming match (MSGS2C_NEWARENA_SUFFERINFO).</summary>
    public MSGS2C_NEWARENA_SUFFERINFO arenaSufferInfo = new MSGS2C_NEWARENA_SUFFERINFO();

    /// <summary>The bosses of one tab (IsTimeLimit 0 or 1), in config order.</summary>
    public HeroRoom[] GetMerBossArray(int limit)
    {
        return xmlheroroom.HeroRoomLists.GetHeroRooms(limit).ToArray();
    }

    public HeroRoom GetHeroRoomById(int id)
    {
        return xmlheroroom.HeroRoomLists.GetHeroRoomById(id);
    }

    public HeroRoom GetHeroRoomById(uint id)
    {
        return GetHeroRoomById((int)id);
    }

    /// <summary>The gems the next bought count costs, after count bought.</summary>
    public int GetBuyCostByCount(int count)
    {
        return xmlheroroom.HeroRoomLists.GetBuyCostByCount(count);
    }

    /// <summary>The VIP levels that give a privilege (a VIP function index), lowest first, with the count each gives.</summary>
    List<KeyValuePair<int, int>> PrivilegeLevels(int index)
    {
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        foreach (VipInfo v in vipConfig.VipList)
        {
            int count = v.GetVipCountByIndexOutTime(index);
            if (count > 0)
                list.Add(new KeyValuePair<int, int>(v.Level, count));
        }
        list.Sort((a, b) => a.Key.CompareTo(b.Key));
        return list;
    }

    /// <summary>The lowest VIP level that gives the privilege (0 when none does).</summary>
    public int GetFirstPrivilegeNum(int index)
    {
        List<KeyValuePair<int, int>> list = PrivilegeLevels(index);
        return list.Count == 0 ? 0 : list[0].Key;
    }

    /// <summary>What the lowest VIP level that gives the privilege gives.</summary>
    public int GetFirstPrivilegeValue(int index)
    {
        List<KeyValuePair<int, int>> list = PrivilegeLevels(index);
        return list.Count == 0 ? 0 : list[0].Value;
    }

    /// <summary>The next VIP level above the player's that gives more of the privilege (0 when none does).</summary>
    public int GetNextPrivilegeNum(int index)
    {
        KeyValuePair<int, int> next = NextPrivilege(index);
        return next.Key;
    }

    public int GetNextPrivilegeValue(int index)
    {
        return NextPrivilege(index).Value;
    }

    KeyValuePair<int, int> NextPrivilege(int index)
    {
        int now = MyVip.GetVipCountByIndex(index);
        foreach (KeyValuePair<int, int> p in PrivilegeLevels(index))
            if (p.Key > MyVip.vipLV && p.Value > now)
                return p;
        return new KeyValuePair<int, int>(0, 0);
    }

    /// <summary>The property type's name (its string id in the property config).</summary>
    public AddtionCInfo GetAddtionInfo(int type)
    {
        AddtionCInfo info = new AddtionCInfo();
        if (propertyConfig != null)
            foreach (PropertyName p in propertyConfig.properties)
                if (p.Type == type)
                {
                    info.NameIndex = p.NameID;
                    info.isFloatData = p.IsFloat;
                    info.ShowPercent = p.ShowPercent;
                }
        return info;
    }

    /// <summary>The shown value of a float property type: its value is kept in hundredths.</summary>
    public float GetAddtionValueFloat(int type, int value)
    {
        return GetAddtionInfo(type).isFloatData == 1 ? value / 100f : value;
    }

    /// <summary>The arena level icon of a score: the highest level whose MinScore the score reaches.</summary>
    public string GetArenaLevelIcon(int score, int rank)
    {
        string icon = string.Empty;
        foreach (ArenaLevel level in arenaConfig.arenaLevel.arenaLevelList)
            if (score >= level.minScore)
                icon = level.icon;
        return icon;
    }
}
