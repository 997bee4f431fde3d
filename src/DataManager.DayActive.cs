using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>The daily activities' settings (ui_active.xml) and the player's progress on their vitality tasks.</summary>
public partial class DataManager
{
    readonly Dictionary<int, MyDayActiveInfo> dayActives = new Dictionary<int, MyDayActiveInfo>();

    public void SetMyDayActiveInfo(MyDayActiveInfo info)
    {
        dayActives[info.index] = info;
    }

    public MyDayActiveInfo GetMyDayActiveInfo(int vitalityIndex)
    {
        MyDayActiveInfo info;
        return dayActives.TryGetValue(vitalityIndex, out info) ? info : new MyDayActiveInfo();
    }

    /// <summary>A dungeon room's name: that of the daily activity leading to it (its RoomIndex); empty for none.</summary>
    public string GetRoomNameByRoomIndex(int roomIndex)
    {
        ActiveInfo act = activeConfig.list.Find(a => a.RoomIndex == roomIndex && a.NameIndex > 0);
        return act == null ? string.Empty : GetString(act.NameIndex);
    }

    /// <summary>Whether the vitality task gives its points per time done (IsPer) rather than once.</summary>
    public bool GetDayVitalityIsOneGet(int vitalityIndex)
    {
        VitalityInfo info = vitalityConfig.vitalitys.Find(v => v != null && v.Index == vitalityIndex);
        return info != null && info.IsOneGet == 1;
    }
}

/// <summary>A daily activity as the daily target list shows it.</summary>
public partial class ActiveInfo
{
    [XmlAttribute("NameIndex")] public int NameIndex;
    [XmlAttribute("spriteName")] public string spriteName;
    [XmlAttribute("LevelLimit")] public int LevelLimit;
    [XmlAttribute("Script")] public string Script;
    [XmlAttribute("MaxCount")] public int MaxCount;
    [XmlAttribute("buyData")] public string buyData;
    [XmlAttribute("ItemVar")] public string ItemVar;
    [XmlAttribute("cooldownscriptvar")] public string cooldownscriptvar;
    [XmlAttribute("VitalityIndex")] public int VitalityIndex;
    [XmlAttribute("HYDcount")] public int HYDcount;
    [XmlAttribute("timeDuration")] public int timeDuration;
    [XmlAttribute("iswantallday")] public int iswantallday;
    [XmlAttribute("SpecialType")] public int SpecialType;
    [XmlAttribute("AlwaysLock")] public int AlwaysLock;
    [XmlAttribute("CanEnterOutOfTime")] public int CanEnterOutOfTime;
    [XmlAttribute("RoomIndex")] public int RoomIndex;
    [XmlAttribute("BtnName")] public int BtnName;
    [XmlAttribute("AssistFightValue")] public int AssistFightValue;
    [XmlAttribute("HelpIndex")] public int HelpIndex;
    [XmlAttribute("IsCommunity")] public int IsCommunity;
    [XmlElement("Reward")] public ActiveRewardGoods rewardgoods = new ActiveRewardGoods();
    [XmlElement("GoWay")] public GoWayInfo goWay = new GoWayInfo();

    /// <summary>DayActiveState: below the level, open now, or not open at this hour.</summary>
    [XmlIgnore] public int ActiveState;
    [XmlIgnore] public bool isJoinState;
    /// <summary>An activity open all day (no times of its own).</summary>
    [XmlIgnore] public bool isOpenOneDay;
    /// <summary>1 go, 2 buy more, 3 over, 4 help fight.</summary>
    [XmlIgnore] public int btnState;

    /// <summary>Its state against the player's level and the server clock.</summary>
    public void SetState(int level)
    {
        isOpenOneDay = time.timeinfo.Count == 0;
        bool open = isOpenOneDay || UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(ID) > 0;
        ActiveState = level < LevelLimit ? (int)DayActiveState.NoActive : open ? (int)DayActiveState.Act : (int)DayActiveState.NotOpenState;
        isJoinState = ActiveState == (int)DayActiveState.Act;
    }

    /// <summary>Over once its count is used up: then buy more where it can be bought, help others where it gives help value.</summary>
    public void TrySetBtnState()
    {
        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int total = MaxCount + main.GetIntData(buyData) + main.GetIntData(ItemVar);
        if (MaxCount <= 0 || main.GetIntData(Script) < total)
            btnState = 1;
        else if (!string.IsNullOrEmpty(buyData))
            btnState = 2;
        else
            btnState = AssistFightValue > 0 ? 4 : 3;
    }
}

public class ActiveRewardGoods
{
    [XmlElement("Goods")] public List<ActiveGoodsItem> goodsitem = new List<ActiveGoodsItem>();
}

public class ActiveGoodsItem
{
    [XmlAttribute("Index")] public int Index;
    [XmlAttribute("num")] public int num;
}

/// <summary>The player's progress on a vitality task: its count and whether its points are in.</summary>
public class MyDayActiveInfo
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int curval;
    [Member(2)]
    public int state;
}

public enum DayActiveState
{
    NoActive = 0,
    NotOpenState = 1,
    Act = 2,
}

/// <summary>The daily activities the code treats on their own, by ID.</summary>
public enum EMyActive
{
    TradeTask = 101,
    GuildBattle = 102,
    HeroRoom = 103,
    OneTask = 104,
    KSWFRSL = 105,
}

public enum EMyVipCount
{
    HeroDay = 3,
}

public class MyTradeInfo
{
    public uint familyid;
}
