/*
 * Keeps summons in a dictionary by id and portals in a separate list, each created as a new child
 * object of this manager. Handlers registered in Awake add or replace a summon and start its walk.
 * AddPortal is called from outside with the scene's portal data, and Clear destroys both sets
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's objects other than the main player, by id: summons the server places
/// (MSGS2C_ADDSUMMON) and moves (MSGS2C_SUMMONMOVE), and the portals of the scene. They hang under
/// this manager's object and go when the map changes.
/// </summary>
public class ObjectManager : UnitySingleton<ObjectManager>
{
    /// <summary>
    /// Portals are never stored here, so GetObject never returns one.
    /// </summary>
    readonly Dictionary<uint, BaseObject> objects = new Dictionary<uint, BaseObject>();
    readonly List<Portal> portals = new List<Portal>();

    void Awake()
    {
        // Both handlers stay registered for the component's whole life; nothing here removes them.
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_ADDSUMMON>(OnAddSummon);
        net.AddHandler<MSGS2C_SUMMONMOVE>(OnSummonMove);
    }

    public BaseObject GetObject(uint id)
    {
        BaseObject obj;
        // The second check uses Unity's overloaded comparison, so an entry whose object was
        // destroyed gives null even though it is still in the dictionary.
        return objects.TryGetValue(id, out obj) && obj != null ? obj : null;
    }

    public T GetObject<T>(uint id) where T : BaseObject
    {
        return GetObject(id) as T;
    }

    public List<Portal> Portals
    {
        get { return portals; }
    }

    /// <summary>Removes every object (a new map).</summary>
    public void Clear()
    {
        // Objects already destroyed compare equal to null and are skipped. The collections are
        // emptied only after the loops, since they can't change while being enumerated.
        foreach (BaseObject obj in objects.Values)
            if (obj != null)
                Object.Destroy(obj.gameObject);
        foreach (Portal portal in portals)
            if (portal != null)
                Object.Destroy(portal.gameObject);
        objects.Clear();
        portals.Clear();
    }

    public Portal AddPortal(ScenePortalInfo info)
    {
        GameObject go = new GameObject("Portal_" + info.ID);
        // Parented without keeping its old world position; its position is then set in world space
        // from the scene's X and Z.
        go.transform.SetParent(transform, false);
        Portal portal = go.AddComponent<Portal>();
        portal.Init((uint)info.ID, ObjectType.TYPE_PORTAL);
        portal.OrgName = "Portal";
        go.transform.position = SceneManager.CurSceneInfo.GetRealVec(info.X, info.Z);
        portals.Add(portal);
        return portal;
    }

    void OnAddSummon(MSGS2C_ADDSUMMON msg)
    {
        // A repeated id destroys the earlier object before the new summon takes its place in the
        // dictionary.
        BaseObject old = GetObject(msg.dwID);
        if (old != null)
            Object.Destroy(old.gameObject);
        GameObject go = new GameObject("Summon_" + msg.dwID);
        go.transform.SetParent(transform, false);
        Summon summon = go.AddComponent<Summon>();
        summon.Init(msg.dwID);
        summon.OrgName = msg.szOrgName;
        summon.m_MonsterType = msg.nMonsterType;
        summon.canAttactBySelf = msg.canAttactBySelf;
        summon.SetPlace(msg.fX, msg.fZ, msg.dir);
        summon.SetData(new BinarySerializer(msg.data));
        summon.CreateModel();
        // The summon is stored under its id only after it is filled from the message and its model
        // is created.
        objects[msg.dwID] = summon;
        Debug.Log("scene: summon " + msg.dwID + " " + msg.szOrgName + " level " + summon.byLevel + " hp " + summon.wHp + "/" + summon.maxHp + " master " + summon.MasterID + " at " + summon.transform.position);
    }

    void OnSummonMove(MSGS2C_SUMMONMOVE msg)
    {
        Summon summon = GetObject<Summon>(msg.dwID);
        // Also null when the id belongs to an object that isn't a Summon; such moves are logged
        // and dropped.
        if (summon == null)
        {
            Debug.LogWarning("scene: move of unknown summon " + msg.dwID);
            return;
        }
        Debug.Log("scene: summon " + msg.dwID + " walks from (" + msg.fStartX + ", " + msg.fStartZ + ") to (" + msg.fEndX + ", " + msg.fEndZ + ")");
        SceneInfo scene = SceneManager.CurSceneInfo;
        // Both ends are converted through the current scene, the same way AddPortal places
        // portals.
        summon.AutotoMoveByMsg(scene.GetRealVec(msg.fStartX, msg.fStartZ), scene.GetRealVec(msg.fEndX, msg.fEndZ));
    }
}
