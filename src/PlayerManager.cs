using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the main player and fills it from the server's messages (MSGS2C_MAINPLAYER_INFO,
/// MSGS2C_PLAYER_INTDATA, MSGS2C_GOODS_LIST, MSGS2C_ACHIEVE_INFO, MSGS2C_ACHIEVE_REACH,
/// MSGS2C_PRE_PRIVILEGEGOODS); after each it raises the flags, or calls the methods, by which the
/// open screens redraw.
/// </summary>
public partial class PlayerManager : UnitySingleton<PlayerManager>
{
    /// <summary>The player of this client; made by the first region enter or player message.</summary>
    public MainPlayer MainPlayer;
    /// <summary>The logged-on character (its name is the main player's).</summary>
    public static UserInfo CurUserInfo = new UserInfo();

    /// <summary>Makes the main player: the root object "MainPlayer".</summary>
    public MainPlayer CreateMainPlayer()
    {
        GameObject go = new GameObject("MainPlayer");
        MainPlayer = go.AddComponent<MainPlayer>();
        MainPlayer.Init(LoginInfo.AccID, ObjectType.NTYPE_PLAYER);
        return MainPlayer;
    }

    MainPlayer Main
    {
        get { return MainPlayer ?? CreateMainPlayer(); }
    }

    void Awake()
    {
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_MAINPLAYER_INFO>(OnMainPlayer);
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(OnIntData);
        net.AddHandler<MSGS2C_GOODS_LIST>(OnGoodsList);
        net.AddHandler<MSGS2C_ACHIEVE_INFO>(OnAchieveInfo);
        net.AddHandler<MSGS2C_ACHIEVE_REACH>(OnAchieveReach);
        net.AddHandler<MSGS2C_PRE_PRIVILEGEGOODS>(OnPrePrivilegeGoods);
        net.AddHandler<MSGS2C_RIDES_INFO>(OnRidesInfo);
        net.AddHandler<MSGS2C_GOODS_LIST>(OnRideGoods);
        AddWingHandlers(net);
        AddMoYinHandlers(net);
    }

    /// <summary>Puts a goods (or skill) on a hotkey.</summary>
    public static void SendSetKey(uint key, uint value)
    {
        MSGC2S_MISC_SETHOTKEY msg = new MSGC2S_MISC_SETHOTKEY();
        msg.nKey = key;
        msg.nValue = value;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Player p = Instance.MainPlayer;
        if (p != null && key < p.HotKey.Length)
            p.HotKey[key] = (int)value;
    }

    static UIManager UI
    {
        get { return UnitySingleton<UIManager>.Instance; }
    }

    void OnMainPlayer(MSGS2C_MAINPLAYER_INFO msg)
    {
        int oldLevel = Main.byLevel;
        int oldPower = Main.PowerValue;
        Main.SetData(msg);
        Global.ServerTime = msg.serverTime;
        RefreshTopLeft();
        ShowPlayerChange(oldLevel, oldPower);
        UITopRight_Btn.up_red_tip = true;
        UITopRight_Btn.up_occ_step = true;
    }

    /// <summary>
    /// A new level plays the level-up effect (464) on the main screen's effect layer; a new power
    /// floats its change (UIProShow). The first player message has nothing to compare.
    /// </summary>
    void ShowPlayerChange(int oldLevel, int oldPower)
    {
        if (oldLevel == 0)
            return;
        UIEffect effect = UI.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null && Main.byLevel > oldLevel)
            effect.ShowEffect(464, new Vector3(0f, 270f, 0f), 3.0f);
        if (Main.PowerValue != oldPower)
        {
            int change = Main.PowerValue - oldPower;
            string text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100610), (change > 0 ? "+" : string.Empty) + change);
            UI.Open(UI_ID_NAME.UIProShow).GetComponent<UIProShow>().ShowProChange(text);
        }
    }

    /// <summary>Redraws the player's bar of the main screen when it is showing.</summary>
    static void RefreshTopLeft()
    {
        UITopLeft_New top = UI.GetUI<UITopLeft_New>(UI_ID_NAME.UITopLeft_New);
        if (top != null && top.gameObject.activeSelf)
            top.Show();
    }

    void OnIntData(MSGS2C_PLAYER_INTDATA msg)
    {
        if (msg.data != null)
            foreach (PlayerIntData d in msg.data)
                Main.SetIntData(d.szName, d.nValue);
        UIQMBuffSHow.CheckRed();
        UITopRight_Btn.up_red_tip = true;
        UITopRight_Btn.up_occ_step = true;
    }

    void OnGoodsList(MSGS2C_GOODS_LIST msg)
    {
        Main.SetGoods(msg);
    }

    void OnAchieveInfo(MSGS2C_ACHIEVE_INFO msg)
    {
        Main.SetAchieve(msg);
        RefreshAchievement(0, false);
    }

    void OnAchieveReach(MSGS2C_ACHIEVE_REACH msg)
    {
        Main.ReachAchieve(msg.nScriptIdx, msg.nQueueIdx, msg.nValue);
        RefreshAchievement(msg.nScriptIdx, true);
    }

    /// <summary>The achievement window, when open, redraws the script's list, its red dots and its bars.</summary>
    static void RefreshAchievement(int scriptIdx, bool bReach)
    {
        UIAchievement.CheckRedTip();
        UITopRight_Btn.up_red_tip = true;
        UIAchievement ui = UI.GetUI<UIAchievement>(UI_ID_NAME.UIAchievement);
        if (ui == null || !ui.gameObject.activeSelf)
            return;
        if (scriptIdx > 0)
            ui.UpdateAchievement(scriptIdx, 0, bReach);
        else
            foreach (AchieveList list in UnitySingleton<DataManager>.Instance.achieveConfig.scripts)
                ui.UpdateAchievement(list.ScriptIndex, 0, true);
    }

    void OnPrePrivilegeGoods(MSGS2C_PRE_PRIVILEGEGOODS msg)
    {
        UITopLeft_New.giftMsgList.RemoveAll(m => m.nID == msg.nID);
        UITopLeft_New.giftMsgList.Add(msg);
        UITopLeft_New top = UI.GetUI<UITopLeft_New>(UI_ID_NAME.UITopLeft_New);
        if (top != null && top.gameObject.activeSelf)
            top.ShowPreGift();
    }
}

/// <summary>The guardian's skill as the server keeps it.</summary>
public class ServerSHSkillInfo
{
    public int skillID;
    public int skillLv;
}

/// <summary>Where the player is heading for a quest.</summary>
public class TargetQuest
{
    public uint TargetMapID;

    public void SetTargetMap(uint mapID)
    {
        TargetMapID = mapID;
    }
}

/// <summary>
/// The player of this client, on the map (made by PlayerManager.CreateMainPlayer): experience and
/// the element runes beside what every Player holds.
/// </summary>
public partial class MainPlayer : Player
{
    public ulong CurExp;
    public int CarriageQuestGID;
    public int CarriageQuestQID;
    /// <summary>Element runes owned, and those not inlaid.</summary>
    public List<PlayerYsRuneInfo> YsRunes = new List<PlayerYsRuneInfo>();
    public List<PlayerYsRuneInfo> YsFuShiBeiPack = new List<PlayerYsRuneInfo>();

    public ulong GetCurExp()
    {
        return CurExp;
    }

    public List<PlayerYsRuneInfo> GetYsFuShiBeiPack()
    {
        return YsFuShiBeiPack;
    }

    /// <summary>The rune with this id, or an empty one (RuneID 0).</summary>
    public PlayerYsRuneInfo GetmyYsRuneInfoByID(uint id)
    {
        return YsRunes.Find(r => r.RuneID == id) ?? new PlayerYsRuneInfo();
    }
}

/// <summary>
/// A player on the map (a Role): name, level, occupation, bars, power, VIP, money, named numbers
/// (flags, counters), goods and achievements, as the server's messages bring them.
/// </summary>
public partial class Player : Role
{
    public uint dwID;
    public string szName = string.Empty;
    public byte byOccupation;
    /// <summary>Property points not spent yet.</summary>
    public ulong SurplusPropPoint;
    public int OccStage;
    public byte bySex;
    public int Hp;
    public int MaxHP;
    public int wMp;
    public int MaxMP;
    public int PowerValue;
    public byte eAttackModel;
    public int vipLevel;
    public int vipRealLevel;
    public uint m_VipTime;
    public uint CarriageID;
    public RoleState RState = RoleState.STATE_PEACE;
    public int SHLevel;
    public int SHHP;
    public int SHStairs;
    public int SHStar;
    public uint myRideLevel;
    public int[] HotKey = new int[16];
    public List<ServerSHSkillInfo> skillList = new List<ServerSHSkillInfo>();
    public TargetQuest tragetquest = new TargetQuest();

    readonly ulong[] fightProperties = new ulong[4];

    public ulong GetPlayerFightProperty(FightShapePropType type)
    {
        return fightProperties[(int)type];
    }

    readonly Dictionary<int, uint> currencies = new Dictionary<int, uint>();
    readonly Dictionary<string, int> intData = new Dictionary<string, int>();

    public void SetData(MSGS2C_MAINPLAYER_INFO msg)
    {
        ID = dwID = msg.dwID;
        szName = msg.szName ?? string.Empty;
        PlayerManager.CurUserInfo.CharName = szName;
        byLevel = msg.byLevel;
        byOccupation = msg.byOccupation;
        OccStage = msg.OccStage;
        bySex = msg.bySex;
        Hp = msg.Hp;
        MaxHP = msg.MaxHP;
        wMp = msg.Mp;
        MaxMP = msg.MaxMP;
        PowerValue = msg.PowerValue;
        eAttackModel = msg.eAttackModel;
        vipLevel = msg.vipLevel;
        vipRealLevel = msg.vipRealLevel;
        m_VipTime = (uint)msg.vipTime;
        CarriageID = msg.carriageID;
        SHLevel = msg.SHLevel;
        SHHP = msg.SHHP;
        SHStairs = msg.SHStairs;
        SHStar = msg.SHStar;
        RState = (RoleState)msg.RState;
        SetCurrency((int)EMoneyList.Gold, (uint)Math.Min(msg.Gold, uint.MaxValue));
        SetCurrency((int)EMoneyList.Gem, (uint)Math.Min(msg.Gem, uint.MaxValue));
        SetCurrency((int)EMoneyList.Coupons, (uint)Math.Min(msg.Coupons, uint.MaxValue));
    }

    #region Bars

    /// <summary>Hp / MaxHP (0 when MaxHP is 0).</summary>
    public float curHpBarValue()
    {
        return MaxHP <= 0 ? 0f : Hp / (float)MaxHP;
    }

    public float curMpBarValue()
    {
        return MaxMP <= 0 ? 0f : wMp / (float)MaxMP;
    }

    #endregion

    #region Money and named numbers

    public uint GetCurrency(int type)
    {
        uint v;
        return currencies.TryGetValue(type, out v) ? v : 0u;
    }

    public void SetCurrency(int type, uint value)
    {
        currencies[type] = value;
    }

    /// <summary>A named number of the player's data (flags, counters, red dots); 0 when not set.</summary>
    public int GetIntData(string name)
    {
        int v;
        return name != null && intData.TryGetValue(name, out v) ? v : 0;
    }

    public void SetIntData(string name, int value)
    {
        if (name != null)
            intData[name] = value;
    }

    #endregion

    #region Goods

    /// <summary>All the player's goods, bag and equipment.</summary>
    public List<Goods> Package = new List<Goods>();
    /// <summary>When the use cooldown of each goods cooldown type ends (Time.time).</summary>
    readonly Dictionary<int, float> goodsCD = new Dictionary<int, float>();

    public void SetGoods(MSGS2C_GOODS_LIST msg)
    {
        if (msg.bAll != 0)
            Package.Clear();
        if (msg.data == null)
            return;
        foreach (GoodsInfo info in msg.data)
        {
            int i = Package.FindIndex(g => g.ID == info.nID);
            if (info.nAmount <= 0)
            {
                if (i >= 0)
                    Package.RemoveAt(i);
            }
            else if (i >= 0)
                Package[i] = new Goods(info);
            else
                Package.Add(new Goods(info));
        }
    }

    public IEnumerable<Goods> AllGoods
    {
        get { return Package; }
    }

    /// <summary>A goods of the bag (or worn) by id, or null.</summary>
    public Goods GetGoods(uint id)
    {
        return Package.Find(g => g.ID == id);
    }

    /// <summary>How many goods of a template name the player has in the bag.</summary>
    public uint GetSameGoodsNum(string orgName)
    {
        uint n = 0;
        foreach (Goods g in Package)
            if (!g.IsEquip && g.OrgName == orgName)
                n += (uint)g.Amount;
        return n;
    }

    /// <summary>How many goods of a template index the player has in the bag.</summary>
    public uint GetSameGoodsNum(int goodIndex)
    {
        uint n = 0;
        foreach (Goods g in Package)
            if (!g.IsEquip && g.GoodIndex == goodIndex)
                n += (uint)g.Amount;
        return n;
    }

    /// <summary>The goods worn in an equipment slot, or null.</summary>
    public Goods GetEquipment(EQUIP_POS pos)
    {
        foreach (Goods g in Package)
            if (g.IsEquip && g.PackegPos == (int)pos && g.GetRideEquipPos() == RIDE_GOODS_POS.RGP_UNKNOW)
                return g;
        return null;
    }

    public Goods GetEquipmentByID(uint id)
    {
        Goods g = GetGoods(id);
        return g != null && g.IsEquip ? g : null;
    }

    public bool BInEquip(uint id)
    {
        return GetEquipmentByID(id) != null;
    }

    public bool BInMoYinEquip(uint id)
    {
        return BInEquip(id);
    }

    public bool BInPeiShiEquip(uint id)
    {
        return BInEquip(id);
    }

    public bool BInRideEquip(uint id)
    {
        return BInEquip(id);
    }

    public bool HaveRideEquipByPos(RIDE_GOODS_POS pos)
    {
        return GetRideEquipmentByPos(pos) != null;
    }

    public Goods GetRideEquipmentByPos(RIDE_GOODS_POS pos)
    {
        return Package.Find(g => g.IsEquip && g.GetRideEquipPos() == pos);
    }

    /// <summary>True when the goods would give more power than what is worn in its slot (or the slot is empty).</summary>
    public bool BetterGoods(Goods g)
    {
        GoodsData gd = g == null ? null : g.Data;
        if (gd == null || gd.Type != GOODS_TYPE.GT_EQUIPMENT)
            return false;
        Goods worn = GetEquipment(gd.EquipPos);
        return worn == null || worn.GetGoodsFightPower() < g.GetGoodsFightPower();
    }

    /// <summary>Seconds left of the goods' use cooldown (whole seconds), shared by its cooldown type.</summary>
    public int GetGoodsCD(Goods g)
    {
        float end;
        if (g == null || g.Data == null || !goodsCD.TryGetValue(g.Data.CoolDownType, out end))
            return 0;
        return Mathf.Max(0, Mathf.CeilToInt(end - Time.time));
    }

    public void DeleteGoodsCD(Goods g)
    {
        if (g != null && g.Data != null)
            goodsCD.Remove(g.Data.CoolDownType);
    }

    /// <summary>Uses num of a goods of the bag: asks the server (MSGC2S_USEGOODS) and starts its cooldown.</summary>
    public void UseGoods(Goods g, int num, bool bQuick)
    {
        if (g == null)
            return;
        GoodsData gd = g.Data;
        if (gd != null && gd.LevelLimit > byLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90098));
            return;
        }
        MSGC2S_USEGOODS msg = new MSGC2S_USEGOODS();
        msg.nGoodID = g.ID;
        msg.nNum = num;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        if (g.GoodsCDTime > 0)
            goodsCD[gd.CoolDownType] = Time.time + g.GoodsCDTime;
    }

    #endregion

    #region Moling, rune skills, guardian

    public bool MolingIsEquipOnMol(int molID)
    {
        return Molings.Exists(m => m.molID == molID && m.IsEquip);
    }

    /// <summary>The level of one of the player's molings; 0 for an id he does not hold.</summary>
    public int GetMolLevelByID(int molID)
    {
        MyMolServerInfo mol = Molings.Find(m => m.molID == molID);
        return mol == null ? 0 : mol.MolLevel;
    }

    public PlayerYsSkillInfo GetmyYsSkillInfoByID(uint skillID)
    {
        return new PlayerYsSkillInfo();
    }

    public void GetYsSkillIDAndPosbyRuneID(uint runeID, ref uint skillID, ref int pos)
    {
    }

    public ServerSHSkillInfo GetSHSkillLvBySkillID(int skillID)
    {
        return skillList.Find(s => s.skillID == skillID) ?? new ServerSHSkillInfo { skillID = skillID };
    }

    #endregion

    #region Achievements

    /// <summary>Progress per achievement script.</summary>
    public Dictionary<ACHIEVE_SCRIPT, int> achieveValue = new Dictionary<ACHIEVE_SCRIPT, int>();

    /// <summary>Achievements whose reward waits to be claimed.</summary>
    public List<AchieveIdInfo> achieveReward = new List<AchieveIdInfo>();

    readonly List<AchieveIdInfo> achieveFinish = new List<AchieveIdInfo>();

    static bool Same(AchieveIdInfo a, int script, int queue)
    {
        return a.nScriptIdx == script && a.nQueueIdx == queue;
    }

    public void SetAchieve(MSGS2C_ACHIEVE_INFO msg)
    {
        achieveValue.Clear();
        if (msg.values != null)
            foreach (AchieveValueInfo v in msg.values)
                achieveValue[(ACHIEVE_SCRIPT)v.nScriptIdx] = v.nValue;
        achieveFinish.Clear();
        if (msg.finished != null)
            achieveFinish.AddRange(msg.finished);
        achieveReward.Clear();
        if (msg.rewards != null)
            achieveReward.AddRange(msg.rewards);
    }

    /// <summary>An achievement reached: finished, with its reward waiting.</summary>
    public void ReachAchieve(int script, int queue, int value)
    {
        achieveValue[(ACHIEVE_SCRIPT)script] = Math.Max(value, GetAchieveValue(script));
        if (!HaveAchieveFinish(script, queue))
            achieveFinish.Add(new AchieveIdInfo { nScriptIdx = script, nQueueIdx = queue });
        if (!HaveAchieveReward(script, queue))
            achieveReward.Add(new AchieveIdInfo { nScriptIdx = script, nQueueIdx = queue });
    }

    public int GetAchieveValue(int script)
    {
        int v;
        return achieveValue.TryGetValue((ACHIEVE_SCRIPT)script, out v) ? v : 0;
    }

    public bool HaveAchieveReward(int script, int queue)
    {
        return achieveReward.Exists(a => Same(a, script, queue));
    }

    public bool HaveAchieveFinish(int script, int queue)
    {
        return achieveFinish.Exists(a => Same(a, script, queue));
    }

    /// <summary>Points of the finished achievements of a category.</summary>
    public int GetAchieveTypePoint(int achieveType)
    {
        int points = 0;
        foreach (AchieveIdInfo a in achieveFinish)
        {
            AchieveList list = UnitySingleton<DataManager>.Instance.GetAchieveList(a.nScriptIdx);
            if (list == null || list.AchieveSetType != achieveType)
                continue;
            AchievementQueue q = UnitySingleton<DataManager>.Instance.GetAchieveQueue(a.nScriptIdx, a.nQueueIdx);
            if (q != null)
                points += q.Point;
        }
        return points;
    }

    #endregion
}
