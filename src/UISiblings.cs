using UnityEngine;

// Panels and cells the main screen and the shared screens name that the first commit lacks, with the
// members the code calls.

/// <summary>One lord of the magic-gate event in the magic tip: where it stands, or when it next moves.</summary>
public class Item_Magic : MonoBehaviour
{
    UILabel labPos;
    UILabel labTime;
    bool bInit;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labPos = transform.Find("Lab_Pos").GetComponent<UILabel>();
        labTime = transform.Find("Lab_Time").GetComponent<UILabel>();
    }

    /// <summary>With a position, where the lord stands; without one, the seconds until it moves.</summary>
    public void SetData(ShapePos pos, int time = 0)
    {
        Init();
        gameObject.SetActive(true);
        if (pos != null)
        {
            labPos.text = (int)pos.x + "," + (int)pos.z;
            labTime.text = string.Empty;
        }
        else
        {
            labPos.text = string.Empty;
            labTime.text = Helper.GetTimeShow(time);
        }
    }
}

/// <summary>The question-and-answer button of the HUD: shown while a quiz is on.</summary>
public class UIQABtn : MonoBehaviour
{
    public static bool HaveQA = false;

    public void Show()
    {
        gameObject.SetActive(HaveQA);
    }
}

/// <summary>The top-right HUD's window: which set of buttons the current scene type wants.</summary>
public class UITopRight : UIWindow
{
    /// <summary>Room buttons in copies, rooms and cross-server scenes; the arena's own in the arena; function buttons elsewhere.</summary>
    public static TopRightBtnType GetBtnType()
    {
        switch (SceneManager.CurServerSceneType)
        {
            case ServerSceneType.EMPTY:
            case ServerSceneType.REGIONAI_TYPE_SINGLE:
            case ServerSceneType.REGIONAI_TYPE_FAMILY:
            case ServerSceneType.REGIONAI_TYPE_UNCHARTED:
                return TopRightBtnType.Btn_Function;
            case ServerSceneType.REGIONAI_TYPE_NEWARENA:
                return TopRightBtnType.Btn_Arena;
            default:
                return TopRightBtnType.Btn_Room;
        }
    }
}

// Windows and panels whose statics the HUD buttons, goods cells and goods tips set or read.

public class UIFirstRecharge : UIWindow
{
    /// <summary>0 not recharged, 1 reward to claim, 2 claimed.</summary>
    public static int State = 0;
}

public class UIRevelry : UIWindow
{
    public static bool HaveRevelryRedTip = false;
}

public class UIRollover : UIWindow
{
    public static bool HaveRedTip = false;
}

public partial class UITradeBattle : UIWindow
{
    public static bool HaveRedTip = false;
}

public class UIRankTitle : UIWindow
{
    public static bool RedTip = false;
}

public class UIBeginActive : UIWindow
{
    /// <summary>The opening gift (its page here) still has a day to claim, now or later.</summary>
    public static bool CheckBeginActive
    {
        get { return UIBeginGift.bHaveActive; }
    }

    /// <summary>A day of the opening gift is ready to claim.</summary>
    public static bool HaveRedTip
    {
        get { return UIBeginGift.bHaveReword; }
    }

    /// <summary>The opening events' window; its page here is the opening gift.</summary>
    public override void Show()
    {
        base.Show();
        transform.FindChild("UIBeginGift").GetComponent<UIBeginGift>().Show();
    }
}

public class UISeckilling : UIWindow
{
    public static bool bHaveActive = false;

    public static void CheckHaveActive()
    {
    }
}

public class UIQmKamPo : UIWindow
{
    public static int HaveThisActive = 0;
}

public class MoneyPurchaseMSG
{
    public static int HaveThisActive = 0;
}

public class UIExpRoomBuy : UIWindow
{
    public static int wantShowType = 0;
}

public class UIKFQA : UIWindow
{
    public static bool NeedClear = false;
}

public class UISocialMail : UIWindow
{
    public static void Open()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISocialMail);
    }
}

/// <summary>The role window: opens on a page.</summary>
public class UIRoleMainCtrl : UIWindow
{
    public static EMainUIType CurType = EMainUIType.UIRoleProperty;
    /// <summary>The page to show when the window opens again (set by a window it opened).</summary>
    public static EMainUIType OpenUIOnShow = EMainUIType.UIRoleProperty;

    public static void OpenUIByType(EMainUIType type)
    {
        CurType = type;
    }
}

/// <summary>The compose window, opened on a goods.</summary>
public class UIHeCheng : UIWindow
{
    public static int SubType = 0;
    public static int WantGoodsIndex = 0;

    public static void Open(int goodsIndex)
    {
        WantGoodsIndex = goodsIndex;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHeCheng);
    }
}

/// <summary>Renewing a timed goods.</summary>
public class UIRebuyGood : UIWindow
{
    public static uint GoodsID;
    public static int GoodsIndex;

    public static void OpenRebuy(uint goodsID, int goodsIndex)
    {
        GoodsID = goodsID;
        GoodsIndex = goodsIndex;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRenewalReco);
    }
}

/// <summary>The decompose window: the goods put in and the request.</summary>
public class UIDecompose : UIWindow
{
    public static System.Collections.Generic.List<uint> PutList = new System.Collections.Generic.List<uint>();

    public static void DecomposeMsg(uint goodsID)
    {
        MSGC2S_DECOMPOSE msg = new MSGC2S_DECOMPOSE();
        msg.nGoodID = new uint[] { goodsID };
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public static void PutEquip(Goods goods)
    {
        if (goods != null && !PutList.Contains(goods.ID))
            PutList.Add(goods.ID);
    }

    public static void OutEquip(uint goodsID)
    {
        PutList.Remove(goodsID);
    }

    public static void changePage(bool bPageUp)
    {
    }
}

public class UIDepot : UIWindow
{
    public static void changePage(bool bPageUp)
    {
    }
}

public class UIChat : UIWindow
{
    public static void UpdateGoodsPage(bool bPageUp)
    {
    }
}

/// <summary>The bag: the page a drag asked for and the slot to unlock.</summary>
public class UI_Package : UIWindow
{
    /// <summary>1 page up, 2 page down, 0 none.</summary>
    public static int PageType = 0;
    /// <summary>Asks the open bag to close (the auction closing).</summary>
    public static bool bCloseThisUI = false;
    public static PackageTYPE wantlockType = PackageTYPE.Package;
    public static int WantUnlockEnd = -1;
}

public class UISaoDangThousand : UIWindow
{
    public static int PageType = 0;
}

public class UIGenieDecompose : UIWindow
{
    public static int pageType = 0;
}

public class UIDrawingCompose : UIWindow
{
    public static Goods putGoods;
    public static bool bRefreshPut = false;
    public static uint outID;
    public static bool bRefreshOut = false;
}

/// <summary>The guild's member list and the guild window: their red packet dots.</summary>
public class UITradeMembers : UIWindow
{
    public static bool _up_hongbao = false;
}

public class UIMyTrade : UIWindow
{
    public static bool _up_hongbao = false;
}

public class UITradeDepot : UIWindow
{
    public static void AskJX(uint goodsID)
    {
    }

    public static void AskDH(uint id)
    {
    }
}

public class UIMolDecompose : UIWindow
{
    public static void SetMolingNotDecompose(int molID)
    {
    }
}

public class UIMolInfo : UIWindow
{
    public static int ShowMolUpID;
}

public class UIPeiShiAdd : UIWindow
{
    public static uint CurrWantAddGoodsID;
}

public class UIPeiShiStepUp : UIWindow
{
    public static uint CurrWantStepUpGoodsID;
}

public class UIYsSkill : MonoBehaviour
{
    public static int ShowCurrSkillPos;
    public static uint CurrCheckSkillID;
    public static bool bSetCheckQHadd = false;
}

public class UIYsFuShi_Add : MonoBehaviour
{
    public static GoodsData ThisGD;
}

public class Item_swGoods : MonoBehaviour
{
    public static uint goodID;
}

/// <summary>The player's scripted auto-play; while it runs the find-way and auto-fight marks stay off.</summary>
public static class MyScriptController
{
    public static bool startScript = false;
    /// <summary>How long the script waits for the talk it played (ms) and that it should read it again.</summary>
    public static int talkTime;
    public static bool bRefreshTalk;

    /// <summary>Ends the running script (the story movie's skip).</summary>
    public static void Stop(bool bSkip)
    {
        startScript = false;
    }
}

/// <summary>Transfers: the main player is put at a target of this map at once, to fight there.</summary>
public static class TransferManager
{
    /// <summary>A transfer to the scene monster of this name (the find-way mark's move button): on this map at once, on another one by asking the server.</summary>
    public static void Transfer_Quest(string orgName)
    {
        PosItem pos = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(orgName);
        if (pos.mapid == SceneManager.CurMapID)
            UnitySingleton<PlayerManager>.Instance.MainPlayer.TransferTo(pos.x, pos.z);
        else if (pos.mapid != 0)
            UnitySingleton<PlayerManager>.Instance.MainPlayer.TransferToMap(pos);
    }

    /// <summary>A transfer to a quest's target (group, quest; type 1 by the flying item).</summary>
    public static void Transfer_Quest(int groupID, int questID, int type)
    {
        string target = QuestManager.QuestTarget(groupID, questID);
        if (target != null)
            Transfer_Quest(target);
    }
}

/// <summary>The three brother bosses of the demon-slaying room, by index (1 to 3).</summary>
public class ScSwNpcInfo
{
    [Member(0)]
    public int index;
    [Member(1)]
    public ulong ulHP;
    [Member(2)]
    public ulong ulMaxHP;
}

public static class ScSwRoomManager
{
    public static System.Collections.Generic.Dictionary<int, ScSwNpcInfo> Npcs = new System.Collections.Generic.Dictionary<int, ScSwNpcInfo>();

    public static ScSwNpcInfo GetNpsInfoByIndex(int index)
    {
        ScSwNpcInfo info;
        return Npcs.TryGetValue(index, out info) ? info : null;
    }
}

/// <summary>Named numbers of the player's data.</summary>
public static class PlayerBaseData
{
    public enum PlayerBaseDataType
    {
        REDP_ATYBUF = 1,
        NewAreaStatis = 2,
    }
}

/// <summary>The player's team.</summary>
public class TeamManager : UnitySingleton<TeamManager>
{
    public bool IsLeader = false;

    public bool MainIsLeader()
    {
        return IsLeader;
    }
}

/// <summary>A building the player rides.</summary>
public class Building
{
    public string Head = string.Empty;
    public int Hp;
    public int MaxHp;

    public string GetBuildingHead()
    {
        return Head;
    }

    public float curHpBarValue()
    {
        return MaxHp <= 0 ? 0f : Hp / (float)MaxHp;
    }
}

public class BuildingManager : UnitySingleton<BuildingManager>
{
    public Building MainBuilding;
}

/// <summary>The trade league war: its state and the player's league.</summary>
public partial class TradeManager : UnitySingleton<TradeManager>
{
    public MyTradeInfo myTradeInfo = new MyTradeInfo();

    /// <summary>The player's guild (0 for none).</summary>
    public uint GetMainTradeID()
    {
        return myTradeInfo.familyid;
    }
}

/// <summary>The timed events by the server clock.</summary>
public class ActiveManager : UnitySingleton<ActiveManager>
{
    /// <summary>The event, with nextActiveTime set to today's latest start that has come (or the first, before any has).</summary>
    public ActiveInfo GetActiveByID(int id)
    {
        ActiveInfo info = UnitySingleton<DataManager>.Instance.activeConfig.list.Find(a => a.ID == id);
        if (info == null || info.time.timeinfo.Count == 0)
            return null;
        System.DateTime now = Helper.GetServerUTCTime();
        System.DateTime best = System.DateTime.MinValue;
        System.DateTime first = System.DateTime.MaxValue;
        foreach (TimeInfo t in info.time.timeinfo)
        {
            System.DateTime start = new System.DateTime(now.Year, now.Month, now.Day, t.Hour, t.Min, 0);
            if (start <= now && start > best)
                best = start;
            if (start < first)
                first = start;
        }
        info.nextActiveTime = best != System.DateTime.MinValue ? best : first;
        return info;
    }

    /// <summary>Seconds until the event's current run ends; 0 when it is not on.</summary>
    /// <summary>The VIP's extra count for an activity, as the daily list shows it ("" without one).</summary>
    public string GetVipCountStr(int id)
    {
        int add = MyVip.GetVipCountByIndex(id);
        return add > 0 ? UnitySingleton<DataManager>.Instance.Format(191040, add) : string.Empty;
    }

    public int GetActiveEndTime(int id)
    {
        ActiveInfo info = GetActiveByID(id);
        if (info == null)
            return 0;
        int passed = (int)(Helper.GetServerUTCTime() - info.nextActiveTime).TotalSeconds;
        return passed < 0 ? 0 : Mathf.Max(0, info.LastTime - passed);
    }
}
