using System.Collections.Generic;

/// <summary>
/// What the main screen reads of the scene beside SceneManager.cs: the region's script values and
/// map facts.
/// </summary>
public partial class SceneManager : UnitySingleton<SceneManager>
{
    /// <summary>Values the region's scripts keep (counters of room buttons), by name: MSGS2C_REGIONVALUE sets one, entering a region clears them.</summary>
    public static Dictionary<string, int> SceneRegionValues = new Dictionary<string, int>();

    public static bool NowInCrossBattlefield
    {
        get { return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_DARK; }
    }

    public static bool IsKFTradeWarType
    {
        get { return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR; }
    }

    public static int GetSceneRegionValue(string name)
    {
        int v;
        return name != null && SceneRegionValues.TryGetValue(name, out v) ? v : 0;
    }

    /// <summary>The map's row of the map config; an empty one for a map it does not list.</summary>
    static MapInfo GetMap(int mapID)
    {
        return UnitySingleton<DataManager>.Instance.mapConfig.maps.Find(m => m.ID == mapID) ?? new MapInfo();
    }

    /// <summary>The map's type; 0 when unknown.</summary>
    public int GetMapType(int mapID)
    {
        return GetMap(mapID).Type;
    }

    /// <summary>String id of the map's name.</summary>
    public int GetMapName(int mapID)
    {
        return GetMap(mapID).Name;
    }

    /// <summary>String id of the map's own leave prompt; 0 for the common one.</summary>
    public int GetMapRoomOutTipDes(int mapID)
    {
        return GetMap(mapID).RoomOutTipDes;
    }
}
