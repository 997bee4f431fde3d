using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Answer of the message box: which button, and whether its check box was ticked.</summary>
public delegate void MessageTipEvent(MessageDisposType messageType, bool bCheck, EBtnType Event);

/// <summary>Answer of the message box that lists goods a step costs.</summary>
public delegate void MessageNeedGoodsEvent(MessageNeedGoodsType messageType, EBtnType Event);

/// <summary>
/// Opens, shows, hides and closes the windows. A window's object is made under the UI root from its
/// prefab, which the engine stand-in's Resources.Load gives as a placeholder carrying the MonoBehaviour
/// whose class has the window's name (UIPrefabs adds what the prefab held that the code reaches by a
/// base class); InitUI runs once when it is made and Show every time it opens. Also the shared
/// pop-ups: system tips, the message box, goods tips.
/// </summary>
public partial class UIManager : UnitySingleton<UIManager>
{
    public const string RootName = "UIRoot";

    /// <summary>Seconds a system tip stays up.</summary>
    public const float TipShowTime = 2f;

    // Red-dot and timer flags the HUD reads.
    public static bool bLogRed_Vip = false;
    public static bool bLogRed_Active = false;
    public static bool RedTip_RoleMain = false;
    public static float TimeForNPG = 0f;
    public bool talkMovie_showEnd = true;
    public int showMainTime = 0;
    float showMainClock;
    public static bool bHideHeroRoomSkill = false;

    /// <summary>The object the player has selected in the scene, if any.</summary>
    public GameObject SelectObject;

    /// <summary>Server-wide event buffs of the last MSGS2C_BUFFSHOW, shown by UIQMBuffSHow.</summary>
    public static List<ServerActiveBuffInfo> ServerActiveBuffs = new List<ServerActiveBuffInfo>();

    /// <summary>Prefabs named differently from their id.</summary>
    static readonly Dictionary<UI_ID_NAME, string> prefabNames = new Dictionary<UI_ID_NAME, string>
    {
        { UI_ID_NAME.UIWIngSystem, "UIWingSystem" },
        { UI_ID_NAME.UIRechargeSystem, "UIRechargeSyetem" },
        { UI_ID_NAME.UIHuanCai, "UIUnrealColor" },
        { UI_ID_NAME.UITest, "UIGodTree" },
    };

    readonly Dictionary<UI_ID_NAME, GameObject> windows = new Dictionary<UI_ID_NAME, GameObject>();
    readonly Dictionary<int, List<Action<int>>> openEvents = new Dictionary<int, List<Action<int>>>();
    readonly Dictionary<UI_ID_NAME, KeyValuePair<UI_ID_NAME, object>> reOpen = new Dictionary<UI_ID_NAME, KeyValuePair<UI_ID_NAME, object>>();
    UI_ID_NAME lastReOpenFrom;
    GameObject root;
    float tipHideTime = -1f;

    void Awake()
    {
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_BUFFSHOW>(OnBuffShow);
        net.AddHandler<MSGS2C_ACHIEVE_REACH>(OnAchieveReach);
        net.AddHandler<MSGS2C_OFFLINEEXP>(OnOfflineExp);
        net.AddHandler<MSGS2C_NEWFUNCTION>(OnNewFunction);
    }

    /// <summary>The object all windows live under.</summary>
    public GameObject UIRoot
    {
        get
        {
            if (root == null)
            {
                root = GameObject.Find(RootName) ?? new GameObject(RootName);
                UnityEngine.Object.DontDestroyOnLoad(root);
            }
            return root;
        }
    }

    public static string PrefabName(UI_ID_NAME id)
    {
        string name;
        return prefabNames.TryGetValue(id, out name) ? name : id.ToString();
    }

    #region Open and close

    /// <summary>Makes a fresh copy of the window (running InitUI; the main screen is made once), then shows it.</summary>
    public GameObject Open(UI_ID_NAME id)
    {
        if (id == UI_ID_NAME.None)
            return null;
        GameObject go = GetUIByID(id);
        // A window opens as a fresh copy of its prefab: the windows' Show builds its lists, hides
        // rows and tabs on the prefab's state (UIAuction.SetBtn, UINoCardResult, UIWingSystem's
        // tabs). The main screen stays.
        if (go != null && !IsMainScreen(id))
        {
            CloseUIByID(id);
            go = null;
        }
        if (go == null)
        {
            go = Create(id);
            if (go == null)
                return null;
            CallWindow(go, "InitUI");
        }
        if (!go.activeSelf)
            go.SetActive(true);
        CallWindow(go, "Show");
        FireOpenEvents((int)id);
        return go;
    }

    /// <summary>Opens a window the code opened through a deferred path; the same as Open here.</summary>
    public GameObject RealOpen(UI_ID_NAME id)
    {
        return Open(id);
    }

    GameObject Create(UI_ID_NAME id)
    {
        string name = PrefabName(id);
        GameObject prefab = Resources.Load<GameObject>("UI/" + name);
        if (prefab == null)
        {
            Debug.LogError("ui: no prefab for " + id);
            return null;
        }
        UIPrefabs.Build(name, prefab);
        GameObject go = UnityEngine.Object.Instantiate<GameObject>(prefab, UIRoot.transform);
        go.name = id.ToString();
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        UIWindow window = FindWindow(go);
        if (window != null)
            window.uiID = id;
        windows[id] = go;
        return go;
    }

    /// <summary>The window's UIWindow script, or null for a panel that is not one (GetComponent would add one).</summary>
    public static UIWindow FindWindow(GameObject go)
    {
        UIWindow[] w = go.GetComponents<UIWindow>();
        return w.Length > 0 ? w[0] : null;
    }

    /// <summary>Runs a window's parameterless InitUI/Show/Hide, through UIWindow or, for a panel that is not a UIWindow, on its own script.</summary>
    static void CallWindow(GameObject go, string method)
    {
        UIWindow window = FindWindow(go);
        if (window != null)
        {
            if (method == "InitUI") window.InitUI();
            else if (method == "Show") window.Show();
            else if (method == "Hide") window.Hide();
            return;
        }
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(script, null);
                return;
            }
        }
        if (method == "Hide")
            go.SetActive(false);
    }

    /// <summary>The window's object, or null when it has not been made (or was closed).</summary>
    public GameObject GetUIByID(UI_ID_NAME id)
    {
        GameObject go;
        if (windows.TryGetValue(id, out go) && go != null)
            return go;
        windows.Remove(id);
        return null;
    }

    public T GetUI<T>(UI_ID_NAME id) where T : Component
    {
        GameObject go = GetUIByID(id);
        if (go == null)
            return null;
        T[] c = go.GetComponents<T>();
        return c.Length > 0 ? c[0] : null;
    }

    /// <summary>True when the window has been made and is showing.</summary>
    public bool HasThisUI(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        return go != null && go.activeSelf;
    }

    public bool UIisOpen(UI_ID_NAME id)
    {
        return HasThisUI(id);
    }

    public void ShowUIByID(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        if (go == null)
        {
            Open(id);
            return;
        }
        go.SetActive(true);
        CallWindow(go, "Show");
    }

    public void HideUIByID(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        if (go != null)
            CallWindow(go, "Hide");
    }

    /// <summary>Destroys the window's object; the next Open makes it anew.</summary>
    public void CloseUIByID(UI_ID_NAME id)
    {
        GameObject go = GetUIByID(id);
        windows.Remove(id);
        if (go != null)
        {
            go.SetActive(false);
            go.transform.SetParent(null);
            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>Hides every open window except the main screen; none opens again (the links are dropped).</summary>
    public void CloseAllCommon(bool bAll)
    {
        reOpen.Clear();
        foreach (KeyValuePair<UI_ID_NAME, GameObject> w in new List<KeyValuePair<UI_ID_NAME, GameObject>>(windows))
        {
            if (w.Value == null || IsMainScreen(w.Key))
                continue;
            if (w.Value.activeSelf)
                CallWindow(w.Value, "Hide");
        }
    }

    static bool IsMainScreen(UI_ID_NAME id)
    {
        return id == UI_ID_NAME.UITopLeft_New || id == UI_ID_NAME.UITopRight_Btn || id == UI_ID_NAME.UILeft_new || id == UI_ID_NAME.UIEffect;
    }

    /// <summary>Runs once, after the window's next Open.</summary>
    public void AddOpenEvent(int uiID, Action<int> onOpen)
    {
        List<Action<int>> list;
        if (!openEvents.TryGetValue(uiID, out list))
            openEvents[uiID] = list = new List<Action<int>>();
        list.Add(onOpen);
    }

    void FireOpenEvents(int uiID)
    {
        List<Action<int>> list;
        if (!openEvents.TryGetValue(uiID, out list))
            return;
        openEvents.Remove(uiID);
        foreach (Action<int> a in list)
            a(uiID);
    }

    /// <summary>Remembers that closing (hiding) window `from` opens `to` again, with its data (the tab it was on).</summary>
    public static void SetUIReOpenData(UI_ID_NAME to, UI_ID_NAME from, object data = null)
    {
        Instance.reOpen[from] = new KeyValuePair<UI_ID_NAME, object>(to, data);
        Instance.lastReOpenFrom = from;
    }

    /// <summary>Gives the link set last (a way's, GoWayInfo.GoWay) the data of the window it returns to.</summary>
    public static void SetUIReOpenData(object data)
    {
        KeyValuePair<UI_ID_NAME, object> link;
        if (Instance.reOpen.TryGetValue(Instance.lastReOpenFrom, out link))
            Instance.reOpen[Instance.lastReOpenFrom] = new KeyValuePair<UI_ID_NAME, object>(link.Key, data);
    }

    /// <summary>The window that should open again when `from` closes, and forgets it.</summary>
    public UI_ID_NAME TakeReOpen(UI_ID_NAME from)
    {
        KeyValuePair<UI_ID_NAME, object> to;
        if (!reOpen.TryGetValue(from, out to))
            return UI_ID_NAME.None;
        reOpen.Remove(from);
        // The activity window's data is its tab.
        if (to.Value is UIGACITVE_TYPE)
            UIGameActive.wanShowUI = (UIGACITVE_TYPE)to.Value;
        return to.Key;
    }

    public void ShowUICamera()
    {
        UIRoot.SetActive(true);
    }

    public void HideUICamera()
    {
        UIRoot.SetActive(false);
    }

    #endregion

    #region Main screen

    MSGS2C_RGNENTER pendingRegion;

    /// <summary>
    /// Shows the main screen on entering a region: the player's bar, the quest tracker and the HUD
    /// buttons (on the next frame, so the message handler returns at once).
    /// </summary>
    public void ShowMainUI(MSGS2C_RGNENTER msg)
    {
        SceneManager.CurServerSceneType = (ServerSceneType)msg.usage;
        SceneManager.CurClientSceneType = ClientSceneType.SCENE_LOADING;
        pendingRegion = msg;
        UnitySingleton<NetManager>.Instance.HoldUntilNextFrame();
    }

    /// <summary>True once the main screen of the last region entered is up.</summary>
    public bool MainUIShown
    {
        get { return pendingRegion == null && GetUIByID(UI_ID_NAME.UITopLeft_New) != null; }
    }

    void OpenMainUI()
    {
        pendingRegion = null;
        SceneManager.CurClientSceneType = ClientSceneType.SCENE_MAP;
        // The top-right panel takes the region's type in its Show; the top-left panel here.
        Open(UI_ID_NAME.UITopLeft_New).GetComponent<UITopLeft_New>().ShowServerTypeUI();
        Open(UI_ID_NAME.UILeft_new);
        // A region of its own buttons (a room, the arena) scales the HUD's room list in, whatever its type.
        TopRightBtnType btnType = UITopRight.GetBtnType();
        UITopRight_Btn hud = Open(UI_ID_NAME.UITopRight_Btn).GetComponent<UITopRight_Btn>();
        if (btnType != TopRightBtnType.Btn_Function)
            hud.BtnScaleServerType(true, btnType);
        Open(UI_ID_NAME.UIEffect);
        // The magic gate's region shows its lords' countdown.
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL)
            Open(UI_ID_NAME.UIMagicTip);
        else
            HideUIByID(UI_ID_NAME.UIMagicTip);
        ShowAllUIRedTip();
    }

    /// <summary>Asks every HUD panel to redraw its red dots.</summary>
    public void ShowAllUIRedTip()
    {
        UITopRight_Btn.up_red_tip = true;
        UITopLeft_New top = GetUI<UITopLeft_New>(UI_ID_NAME.UITopLeft_New);
        if (top != null && top.gameObject.activeSelf)
        {
            top.UpdateRedTip();
            top.ShowVipRed();
        }
    }

    public void ShowNPCHead()
    {
    }

    public void HideNpcTalk()
    {
        HideUIByID(UI_ID_NAME.UINpcTalk_Bottom);
    }

    #endregion

    #region Tips

    /// <summary>Shows a line of text in the tip window (UIGTip) for TipShowTime seconds.</summary>
    public void ShowTip(TIPS_TYPE type, string text)
    {
        GameObject go = Open(UI_ID_NAME.UIGTip);
        if (go == null)
            return;
        go.transform.Find("Lab_Tip").GetComponent<UILabel>().text = text ?? string.Empty;
        tipHideTime = Time.time + TipShowTime;
    }

    public void ShowTip(TIPS_TYPE type, int stringID)
    {
        ShowTip(type, UnitySingleton<DataManager>.Instance.GetString(stringID));
    }

    /// <summary>The text of the tip on screen, or empty when none is showing.</summary>
    public string CurrentTip
    {
        get
        {
            GameObject go = GetUIByID(UI_ID_NAME.UIGTip);
            return go != null && go.activeSelf ? go.transform.Find("Lab_Tip").GetComponent<UILabel>().text : string.Empty;
        }
    }

    void Update()
    {
        if (pendingRegion != null)
            OpenMainUI();
        if (tipHideTime >= 0f && Time.time >= tipHideTime)
        {
            tipHideTime = -1f;
            HideUIByID(UI_ID_NAME.UIGTip);
        }
        // After a quest hand-in the main screen comes back showMainTime seconds later, unless a new
        // talk box or a story movie holds the second root.
        if (showMainTime > 0 && (showMainClock += Time.deltaTime) >= 1f)
        {
            showMainClock = 0f;
            if (--showMainTime == 0 && talkMovie_showEnd && (npcTalk == null || !npcTalk.showWindow))
            {
                ShowUICamera();
                HideUICamera2();
            }
        }
        // The new-player gift's wait runs down with the time online.
        if (TimeForNPG > 0f)
            TimeForNPG = Mathf.Max(0f, TimeForNPG - Time.deltaTime);
    }

    /// <summary>Shows a help text (title and body from the string table) in the help window.</summary>
    public void ShowHelp(int stringID, int titleID, NGUIText.Alignment alignment = NGUIText.Alignment.Left)
    {
        GameObject go = Open(UI_ID_NAME.UIHelp);
        if (go == null)
            return;
        go.transform.Find("Lab_Title").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(titleID);
        go.transform.Find("Lab_Content").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(stringID).Replace("\\n", "\n");
    }

    /// <summary>The message box with a text from the string table.</summary>
    public void ShowMyMessageTip(MessageTipType tipType, int stringID, MessageDisposType disposType, MessageTipEvent callback = null, object data = null)
    {
        ShowMyMessageTip(tipType, UnitySingleton<DataManager>.Instance.GetString(stringID), disposType, callback, data);
    }

    /// <summary>
    /// The message box: its text and buttons (OK; OK and Cancel; OK, Cancel and a check box), and
    /// the callback that gets the button clicked.
    /// </summary>
    public void ShowMyMessageTip(MessageTipType tipType, string text, MessageDisposType disposType, MessageTipEvent callback = null, object data = null)
    {
        GameObject go = Open(UI_ID_NAME.UIMessageTip);
        if (go != null)
            go.GetComponent<UIMessageTip>().SetData(tipType, text, disposType, callback, data);
    }

    /// <summary>The message box listing the goods a step costs.</summary>
    public void ShowMyMessageNeedGoodsTip(string text, List<TNGGoodsInfo> goods, MessageNeedGoodsType type, MessageNeedGoodsEvent callback)
    {
        StringBuilderList list = new StringBuilderList();
        list.Add(text);
        if (goods != null)
        {
            foreach (TNGGoodsInfo g in goods)
            {
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(g.GoodsIndex);
                list.Add((gd == null ? g.GoodsIndex.ToString() : gd.GetName(true)) + " x" + g.GoodsNum);
            }
        }
        ShowMyMessageTip(MessageTipType.MessageCanel, list.ToString(), MessageDisposType.NULL, (t, c, e) =>
        {
            if (callback != null)
                callback(type, e);
        });
    }

    class StringBuilderList : List<string>
    {
        public override string ToString()
        {
            return string.Join("\n", ToArray());
        }
    }

    /// <summary>Tells the player a goods (or currency) is short, naming it, and shows where it comes from.</summary>
    public void ShowNoGoodTip(int goodsIndex, int needNum = 0, object data = null)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex);
        string name = gd == null ? goodsIndex.ToString() : gd.GetName(true);
        ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetStringFormat(StringID.GoodsNotEnough, name));
    }

    public void ShowNoGoodTip(uint goodsIndex)
    {
        ShowNoGoodTip((int)goodsIndex, 0, null);
    }

    /// <summary>
    /// Coupons short for a cost: asks whether to pay the rest in gems, and runs onPay when the player
    /// has enough of both together and agrees.
    /// </summary>
    public void TryGoodsTip_Coupon(int cost, int stringID, KeyType key, Action onPay)
    {
        if (GameCurrency.Coupons + GameCurrency.Gem < cost)
        {
            ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gem), cost, null);
            return;
        }
        ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.Format(stringID, cost), MessageDisposType.NULL, (t, c, e) =>
        {
            if (e == EBtnType.OK && onPay != null)
                onPay();
        });
    }

    public void TryGoodsTip_Gold(int cost, int stringID, KeyType key, Action onPay)
    {
        if (GameCurrency.Gold < cost)
        {
            ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.Gold), cost, null);
            return;
        }
        if (onPay != null)
            onPay();
    }

    #endregion

    #region Goods tips

    UIGoodsTips OpenGoodsTips()
    {
        GameObject go = Open(UI_ID_NAME.UIGoodsTips);
        return go == null ? null : go.GetComponent<UIGoodsTips>();
    }

    /// <summary>The goods tip for a goods template (name, type, level, properties) with the buttons of where it was clicked.</summary>
    public void ShowGoodsTip(GoodsData gd, GoodsPosType posType, object addData = null)
    {
        if (gd == null)
            return;
        UIGoodsTips tips = OpenGoodsTips();
        if (tips != null)
            tips.ShowTip(gd, posType, addData);
    }

    /// <summary>The goods tip for one of the player's goods.</summary>
    public void ShowGoodsTip(Goods goods, GoodsPosType posType, object addData = null)
    {
        if (goods == null)
            return;
        UIGoodsTips tips = OpenGoodsTips();
        if (tips != null)
            tips.ShowTip(goods, posType, addData);
    }

    public void ShowMolingGood(int molIndex, int molLevel, int molID, GoodsPosType posType)
    {
        UIGoodsTips tips = OpenGoodsTips();
        if (tips != null)
            tips.ShowMolingGood(molIndex, molLevel, molID, posType);
    }

    public void ShowFuShiGood(GoodsData gd, GoodsPosType posType)
    {
        UIGoodsTips tips = OpenGoodsTips();
        if (tips != null && gd != null)
            tips.ShowYsFuShiGood(gd, posType);
    }

    public void ShowMoyingGood(GoodsData gd, Goods goods, GoodsPosType posType)
    {
        UIGoodsTips tips = OpenGoodsTips();
        if (tips != null)
            tips.ShowMoyingGood(gd, goods, posType);
    }

    /// <summary>Batch use (type 1) or split (type 2) of a stack: asks for the count in the batch window.</summary>
    public void ShowBatch(int type, uint goodsID, int goodsIndex, int amount, object data)
    {
        GameObject go = Open(UI_ID_NAME.UIBatch);
        if (go != null)
            go.GetComponent<UIBatch>().SetData(type, goodsID, goodsIndex, amount);
    }

    #endregion

    #region Windows opened with a page

    public void ShowEquipmentUI(EquipUIType type)
    {
        UIEquipment.openType = type;
        Open(UI_ID_NAME.UIEquipment);
    }

    public void ShowPlayerUIByEMainUIType(EMainUIType type)
    {
        AddOpenEvent((int)UI_ID_NAME.UIRoleMain, id => UIRoleMainCtrl.OpenUIByType(type));
        Open(UI_ID_NAME.UIRoleMain);
    }

    public void ShowStrongerUI(UIStrongerType type)
    {
        Open(UI_ID_NAME.UIRoleMain);
    }

    public void ShowGameActive(UIGACITVE_TYPE type)
    {
        Open(UI_ID_NAME.UIGameActive);
    }

    public void OpenRank(ERANKLIST type)
    {
        Open(UI_ID_NAME.UIRank);
    }

    public void OpenRecharge()
    {
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE;
        Open(UI_ID_NAME.UIRechargeSystem);
    }

    /// <summary>Shows the HUD's new-player gift button while a gift is on offer.</summary>
    public void SetNewPlayerGift()
    {
        UITopRight_Btn hud = GetUI<UITopRight_Btn>(UI_ID_NAME.UITopRight_Btn);
        if (hud != null)
            hud.transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift").gameObject.SetActive(UITopRight_Btn.bHaveNPGift);
    }

    /// <summary>Opens the server-wide event buffs panel with the last list the server sent.</summary>
    public void ShowQMBuffShow()
    {
        GameObject go = GetUIByID(UI_ID_NAME.UIQMBuffSHow) ?? Create(UI_ID_NAME.UIQMBuffSHow);
        if (go != null)
            go.GetComponent<UIQMBuffSHow>().Show(ServerActiveBuffs);
    }

    #endregion

    #region Server messages of the shared screens

    void OnBuffShow(MSGS2C_BUFFSHOW msg)
    {
        ServerActiveBuffs = new List<ServerActiveBuffInfo>(msg.activebuffs ?? new ServerActiveBuffInfo[0]);
        UIQMBuffSHow.haveActiveShow = ServerActiveBuffs.Count > 0;
        UIQMBuffSHow.CheckRed();
        UIBuffShow.SetData(msg);
        GameObject go = GetUIByID(UI_ID_NAME.UIQMBuffSHow);
        if (go != null && go.activeSelf)
            go.GetComponent<UIQMBuffSHow>().Show(ServerActiveBuffs);
    }

    void OnAchieveReach(MSGS2C_ACHIEVE_REACH msg)
    {
        AchievementQueue queue = UnitySingleton<DataManager>.Instance.GetAchieveQueue(msg.nScriptIdx, msg.nQueueIdx);
        if (queue == null)
            return;
        GameObject go = GetUIByID(UI_ID_NAME.UIAchieveReach);
        if (go == null)
        {
            go = Create(UI_ID_NAME.UIAchieveReach);
            go.GetComponent<UIAchieveReach>().InitUI();
            go.SetActive(false);
        }
        go.GetComponent<UIAchieveReach>().AddAchieveReach(queue);
    }

    void OnOfflineExp(MSGS2C_OFFLINEEXP msg)
    {
        UIOfflineExp.MsgForOfflineExp = msg.nExp;
        if (msg.nExp > 0)
            Open(UI_ID_NAME.UIOfflineExp);
        else
            HideUIByID(UI_ID_NAME.UIOfflineExp);
    }

    void OnNewFunction(MSGS2C_NEWFUNCTION msg)
    {
        UnitySingleton<DataManager>.Instance.newFunctionID = msg.nID;
        if (msg.nID > 0)
            Open(UI_ID_NAME.UINewFunction);
        else
            HideUIByID(UI_ID_NAME.UINewFunction);
    }

    #endregion
}
