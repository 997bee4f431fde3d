using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The melee event's messages (MsgBattley.cs) reach the statics and handlers of its screens
/// (UIMelee, UIMeleeRankInfo, UIMelee_Top), and its result windows open; the other players on the
/// map (MSGS2C_ADDPLAYER) are kept for the duel bar. Entering a melee region shows its HUD: the duel
/// bar (with the scene's barrier effect) in the duel room, the ranking panel in the field and the
/// waiting area.
/// </summary>
public partial class PlayerManager
{
    readonly Dictionary<uint, Player> others = new Dictionary<uint, Player>();
    GameObject meleeBarrier;

    public uint MainPlayerID
    {
        get { return MainPlayer == null ? 0u : MainPlayer.ID; }
    }

    /// <summary>The main player, then the others on the map.</summary>
    public List<Player> GetAllPlayer()
    {
        List<Player> list = new List<Player>();
        if (MainPlayer != null)
            list.Add(MainPlayer);
        foreach (Player p in others.Values)
            if (p != null)
                list.Add(p);
        return list;
    }

    public void AddMeleeHandlers()
    {
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_RGNENTER>(OnMeleeRegionEnter);
        net.AddHandler<MSGS2C_ADDPLAYER>(OnAddPlayer);
        net.AddHandler<MSGS2C_MELEE_STAGE>(OnMeleeStage);
        net.AddHandler<MSGS2C_MELEE_SCHEDULE>(OnMeleeSchedule);
        net.AddHandler<MSGS2C_MELEE_FIRSTPLAYER_DATA>(OnMeleeFirstPlayer);
        net.AddHandler<MSGS2C_MELEE_ROUNDBATTLE_TRANSFER>(UIMelee.ShowTransferWindow);
        net.AddHandler<MSGS2C_OCCUPATION_MELEE_RANK>(OnMeleeRank);
        net.AddHandler<MSGS2C_MELEE_FLUSHBOX_TIME>(msg => UIMeleeRankInfo.RefreshBoxTime((int)msg.time));
        net.AddHandler<MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO>(msg => UIMelee.otherInfo = msg);
        net.AddHandler<MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL>(OnMeleeFightCtrl);
        net.AddHandler<MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT>(OnMeleeRoundResult);
        net.AddHandler<MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT>(OnMeleeTotalResult);
    }

    void OnMeleeRegionEnter(MSGS2C_RGNENTER msg)
    {
        foreach (Player p in others.Values)
            if (p != null)
                Object.Destroy(p.gameObject);
        others.Clear();
        ServerSceneType type = (ServerSceneType)msg.usage;
        bool duel = type == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2;
        if (duel && meleeBarrier == null)
        {
            meleeBarrier = UnitySingleton<PoolManager>.Instance.GetPool("effect_pingzhang").GetObject();
            Object.DontDestroyOnLoad(meleeBarrier);
        }
        if (meleeBarrier != null)
            meleeBarrier.SetActive(duel);
        if (duel)
            UI.Open(UI_ID_NAME.UIMelee_Top);
        else
            UI.HideUIByID(UI_ID_NAME.UIMelee_Top);
        if (type == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1 || type == ServerSceneType.ROOM_USAGE_MSERVER_MELEE3)
            UI.Open(UI_ID_NAME.UIMeleeRankInfo);
        else
            UI.HideUIByID(UI_ID_NAME.UIMeleeRankInfo);
    }

    void OnAddPlayer(MSGS2C_ADDPLAYER msg)
    {
        Player old;
        if (others.TryGetValue(msg.dwID, out old) && old != null)
            Object.Destroy(old.gameObject);
        GameObject go = new GameObject("Player_" + msg.dwID);
        go.transform.SetParent(transform, false);
        Player p = go.AddComponent<Player>();
        p.Init(msg.dwID, ObjectType.NTYPE_PLAYER);
        p.dwID = msg.dwID;
        p.szName = msg.szName ?? string.Empty;
        p.byLevel = msg.byLevel;
        p.byOccupation = msg.byOccupation;
        p.Hp = msg.Hp;
        p.MaxHP = msg.MaxHP;
        p.SetPlace(msg.fX, msg.fZ, msg.dir);
        others[msg.dwID] = p;
    }

    void OnMeleeStage(MSGS2C_MELEE_STAGE msg)
    {
        UIMelee.nCurPhase = msg.stage;
        UIMelee.s_nRound = msg.round;
        UIMeleeRankInfo.bRefreshPhaseInfo = true;
    }

    /// <summary>Stores a part of the schedule; the event window, asked for from the HUD, opens with it while a phase is on.</summary>
    void OnMeleeSchedule(MSGS2C_MELEE_SCHEDULE msg)
    {
        UIMelee.SetScheduleData(msg);
        UIMelee.bScheduleDataUpdate = true;
        if (UIMelee.bReadyOpen && UIMelee.IsActive())
            UI.Open(UI_ID_NAME.UIMelee);
    }

    void OnMeleeFirstPlayer(MSGS2C_MELEE_FIRSTPLAYER_DATA msg)
    {
        UIMelee.AddPlayerData(msg);
        UIMelee.bRefreshFirstPlayer = true;
    }

    void OnMeleeRank(MSGS2C_OCCUPATION_MELEE_RANK msg)
    {
        UIMeleeRankInfo.s_rankData = msg;
        UIMeleeRankInfo.bRefresh = true;
    }

    /// <summary>A countdown to the round (remaintime seconds), or, with none left, the round's start.</summary>
    void OnMeleeFightCtrl(MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL msg)
    {
        if (msg.remaintime > 0)
            UIMelee.WaitToStart(msg.remaintime);
        else
            UIMelee.StartRound(msg.round);
    }

    void OnMeleeRoundResult(MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT msg)
    {
        UIMelee.roundResult = msg;
        UI.Open(UI_ID_NAME.UIMeleeRound);
    }

    void OnMeleeTotalResult(MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT msg)
    {
        UIMelee.totalResult = msg;
        UI.Open(UI_ID_NAME.UIMeleeResult);
    }
}
