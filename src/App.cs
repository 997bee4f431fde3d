/*
 * Logs the game on and gets it into a map. Awake loads the settings, creates the manager
 * singletons and registers every message handler, so all handlers exist before Start connects
 * (Unity runs Awake before Start). Start connects and sends the version check. From then on the
 * server's replies drive the login: the ReturnClientIP handler sends the account login, and the
 * server list handler sends the server choice. MSGS2C_RGNENTER marks the game as entered.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's start: reads the settings, creates the managers, connects and logs on (version
/// check, account login, server list, server choice), and enters the game on MSGS2C_RGNENTER.
/// </summary>
public class App : UnitySingleton<App>
{
    /// <summary>
    /// The data folder sits next to the running program, not beside the current directory;
    /// settings.xml is read from it.
    /// </summary>
    public static string DataPath = Path.Combine(AppContext.BaseDirectory, "data");

    public bool InGame;

    void Awake()
    {
        LoginInfo.Load(Path.Combine(DataPath, "settings.xml"));
        // The data the screens read (configs, strings, goods), then the scene and its objects, which
        // take MSGS2C_RGNENTER before the handler below, and the managers that keep the server's
        // data; each adds its message handlers in its Awake.
        _ = UnitySingleton<DataManager>.Instance;
        _ = UnitySingleton<GoodsManager>.Instance;
        _ = UnitySingleton<SceneManager>.Instance;
        _ = UnitySingleton<ObjectManager>.Instance;
        _ = UnitySingleton<PlayerManager>.Instance;
        UnitySingleton<PlayerManager>.Instance.AddSealHandlers();
        _ = UnitySingleton<QuestManager>.Instance;
        _ = UnitySingleton<UIManager>.Instance;
        UnitySingleton<PlayerManager>.Instance.AddYBHandlers();
        UnitySingleton<PlayerManager>.Instance.AddMeleeHandlers();
        UnitySingleton<PlayerManager>.Instance.AddGodTreeHandlers(UnitySingleton<NetManager>.Instance);
        NetManager net = UnitySingleton<NetManager>.Instance;
        UnitySingleton<PlayerManager>.Instance.AddHuaShenHandlers(net);
        UIRechargeSyetem.AddHandlers(net);
        UIRecActives.AddHandlers(net);
        UIGameActive.AddHandlers(net);
        PlayerManager.AddAuctionHandlers(net);
        UnitySingleton<PlayerManager>.Instance.AddWelfareHandlers(net);
        PlayerManager.AddEquipmentHandlers(net);
        UnitySingleton<PlayerManager>.Instance.AddGenieHandlers(net);
        UnitySingleton<PlayerManager>.Instance.AddMolingHandlers(net);
        UnitySingleton<PlayerManager>.Instance.AddShenShouHandlers(net);
        UnitySingleton<PlayerManager>.Instance.AddElderHandlers(net);
        UILotteryRecord.AddHandlers(net);
        UIShop.AddHandlers(net);
        UIManager.AddNPCTalkHandlers(net);
        UIManager.AddRoomHandlers(net);
        // These three handlers carry the login chain. Each sends the next request, so none can be
        // dropped without stopping the logon at that step.
        net.AddHandler<ReturnClientIP>(OnClientIP);
        net.AddHandler<LoginReturnServerListCmd>(OnServerList);
        net.AddHandler<MSGS2C_RGNENTER>(OnRegionEnter);
        UnitySingleton<PlayerManager>.Instance.AddHeroRoomHandlers(net);
        UnitySingleton<TradeManager>.Instance.AddLeagueWarHandlers(net);
        // The blood war's drop record counts the player's named numbers.
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(m => UITopRight_Btn.bDropDes = true);
    }

    void Start()
    {
        Debug.Log("login: connecting to " + LoginInfo.ServerHost + ":" + LoginInfo.ServerPort);
        try
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Connect(LoginInfo.ServerHost, LoginInfo.ServerPort);
        }
        catch (Exception e)
        {
            Debug.LogError("login: cannot connect: " + e.Message);
            // A failed connect ends here: no version check goes out, so no later login step ever
            // runs.
            return;
        }
        Debug.Log("login: version check " + LoginInfo.GameVersion);
        Send(new UserVerifyVerCmd());
    }

    void Send(object msg)
    {
        // Every outgoing message is serialized with MySerializer and sent on the one game
        // connection.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void OnClientIP(ReturnClientIP msg)
    {
        LoginInfo.ClientIP = msg.pstrIP;
        Debug.Log("login: account " + LoginInfo.Account + " from " + msg.pstrIP);
        UserLoginnewInLoginCmd login = new UserLoginnewInLoginCmd();
        login.pstrName = LoginInfo.Account;
        login.pstrPassword = LoginInfo.Password;
        login.pstrIP = msg.pstrIP;
        login.pstrAccountID = LoginInfo.Account;
        login.mac = string.Empty;
        login.szIDFA = string.Empty;
        login.szIMEI = string.Empty;
        Send(login);
    }

    void OnServerList(LoginReturnServerListCmd msg)
    {
        LoginInfo.AccID = msg.accid;
        // A missing list becomes an empty array, so Length is safe. With no servers nothing is
        // sent and the logon stops after this message.
        LoginInfo.Servers = msg.data ?? new ServerInfo[0];
        Debug.Log("login: " + LoginInfo.Servers.Length + " servers for account " + msg.accid);
        if (LoginInfo.Servers.Length == 0)
            return;
        // The server whose zoneid matches the configured ZoneID is chosen. For example, with zones
        // 3 and 5 listed and ZoneID 7, zone 3, the first, is used.
        ServerInfo server = Array.Find(LoginInfo.Servers, s => s.zoneid == LoginInfo.ZoneID) ?? LoginInfo.Servers[0];
        Debug.Log("login: choosing server " + server.szName);
        SelectServerQuestCmd select = new SelectServerQuestCmd();
        select.accid = msg.accid;
        select.zoneid = server.zoneid;
        select.zoneindex = server.zoneindex;
        select.gametype = server.gametype;
        Send(select);
    }

    void OnRegionEnter(MSGS2C_RGNENTER msg)
    {
        Debug.Log("game: entered map " + msg.nMapID + " region " + msg.nRegionID + " at " + msg.fX + "," + msg.fZ);
        // The VIP button's red dot of a logon, until the VIP window is opened.
        if (!InGame)
            UIManager.bLogRed_Vip = true;
        // InGame is set only after the check, so only the first region entry of a logon raises the
        // VIP dot. Later entries, such as map changes, leave it as it is.
        InGame = true;
        // The main UI is shown again with each region entry's message, not just the first.
        UnitySingleton<UIManager>.Instance.ShowMainUI(msg);
    }
}
