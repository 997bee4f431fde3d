using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>What the server uses a map for (MSGS2C_RGNENTER.usage).</summary>
public enum ServerSceneType
{
    EMPTY = 0,
    REGIONAI_TYPE_SINGLE = 1,
    REGIONAI_TYPE_NORMALCOPY = 2,
    REGIONAI_TYPE_FAMILY = 3,
    REGIONAI_TYPE_UNCHARTED = 4,
    REGIONAI_TYPE_THOUSANDTOWERS = 5,
    REGIONAI_TYPE_LEADERWAR = 6,
    REGIONAI_TYPE_FVE = 7,
    REGIONAI_TYPE_DEVILLACEY = 8,
    REGIONAI_TYPE_CRYSTALMARK = 9,
    REGIONAI_TYPE_CONVOY = 10,
    REGIONAI_TYPE_NEWARENA = 11,
    REGIONAI_TYPE_MSERVERARENA = 12,
    REGIONAI_TYPE_MSERVER_ANSWER = 13,
    REGIONAI_TYPE_MSERVER_ISLAND = 14,
    REGIONAI_TYPE_MSERVER_HMGJ = 15,
    REGIONAI_TYPE_MSERVER_DARK = 16,
    REGIONAI_TYPE_MSERVER_LEAGUE_WAR = 17,
    ROOM_USAGE_MAGICPORTAL = 18,
    ROOM_USAGE_LOADBALANCE = 19,
    ROOM_USAGE_DIMEN = 20,
    ROOM_USAGE_SPECIALCOPY = 21,
    ROOM_USAGE_MSERVER_MELEE1 = 22,
    ROOM_USAGE_MSERVER_MELEE2 = 23,
    ROOM_USAGE_MSERVER_MELEE3 = 24,
}

/// <summary>What the client is showing.</summary>
public enum ClientSceneType
{
    SCENE_LOGIN = 0,
    SCENE_LOADING,
    SCENE_MAP,
}

/// <summary>
/// The current map. On MSGS2C_RGNENTER it loads the scene the message names (data/scenes/&lt;nMapResID&gt;.xml)
/// into CurSceneInfo, sets CurMapID and the scene types, puts the scene's portals in, and puts the
/// main player on the map at the point the message gives, at the ground height of the scene.
/// </summary>
public partial class SceneManager : UnitySingleton<SceneManager>
{
    public static uint CurMapID;
    public static int CurMapResID;
    public static int CurRegionID;
    /// <summary>The scene of the current map (an empty one, with ground height 0, before the first).</summary>
    public static SceneInfo CurSceneInfo = new SceneInfo();
    public static ServerSceneType CurServerSceneType = ServerSceneType.EMPTY;
    public static ClientSceneType CurClientSceneType = ClientSceneType.SCENE_LOGIN;

    void Awake()
    {
        UnitySingleton<NetManager>.Instance.AddHandler<MSGS2C_RGNENTER>(OnRegionEnter);
        // Made now so that entering a region reads its scene at once.
        DataManager.GetSerializer(typeof(SceneInfo_Clinet));
    }

    public static string ScenePath(int mapResID)
    {
        return Path.Combine(App.DataPath, "scenes", mapResID + ".xml");
    }

    /// <summary>The scene data of a map resource, or null (logged) when data/ has none.</summary>
    public static SceneInfo_Clinet LoadScene(int mapResID)
    {
        return DataManager.LoadXml<SceneInfo_Clinet>(ScenePath(mapResID));
    }

    /// <summary>A scene made from its data: the walk grid, and its NPCs, monsters and portals by id.</summary>
    public static SceneInfo CreateSceneInfo(SceneInfo_Clinet data)
    {
        SceneInfo info = new SceneInfo();
        info.NPC_Info = new Dictionary<int, NPCInfo>();
        info.Monster_Info = new Dictionary<int, MonsterInfo>();
        info.Portal_Info = new Dictionary<int, ScenePortalInfo>();
        if (data == null)
            return info;
        info.Init(data);
        foreach (NPCInfo npc in data.npcList)
            info.NPC_Info[npc.ID] = npc;
        foreach (MonsterInfo monster in data.monsterList)
            info.Monster_Info[monster.ID] = monster;
        foreach (ScenePortalInfo portal in data.portalList)
            info.Portal_Info[portal.ID] = portal;
        return info;
    }

    void OnRegionEnter(MSGS2C_RGNENTER msg)
    {
        CurClientSceneType = ClientSceneType.SCENE_LOADING;
        CurMapID = (uint)msg.nMapID;
        CurMapResID = msg.nMapResID;
        CurRegionID = msg.nRegionID;
        CurServerSceneType = (ServerSceneType)msg.usage;
        CurSceneInfo = CreateSceneInfo(LoadScene(msg.nMapResID));
        SceneRegionValues.Clear();

        ObjectManager objects = UnitySingleton<ObjectManager>.Instance;
        objects.Clear();
        foreach (ScenePortalInfo portal in CurSceneInfo.Portal_Info.Values)
            objects.AddPortal(portal);

        PlayerManager players = UnitySingleton<PlayerManager>.Instance;
        MainPlayer player = players.MainPlayer ?? players.CreateMainPlayer();
        player.EnterRegion(msg.nMapID, msg.nRegionID, msg.fX, msg.fZ, msg.dir);
        CurClientSceneType = ClientSceneType.SCENE_MAP;
        Debug.Log("scene: map " + CurMapID + " (" + CurSceneInfo.SceneWidth + "x" + CurSceneInfo.SceneHeight + "), player at " + player.transform.position);
    }
}
