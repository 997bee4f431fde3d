using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The trade league war: the leagues of the war (MSGS2C_LEAGUE_WAR_SCREEN gives the list,
/// MSGS2C_LEAGUE_WAR_UPDATE changes or adds entries by nID), the player's own league (the one of his
/// guild), and the war's state and each grade's fight time by the server clock (the LeagueWar rows of
/// ui_misc.xml, each naming an event of ui_active.xml).
/// </summary>
public partial class TradeManager
{
    List<TradeLeagueWarInfo> leagues = new List<TradeLeagueWarInfo>();

    public void AddLeagueWarHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_LEAGUE_WAR_SCREEN>(msg => leagues = new List<TradeLeagueWarInfo>(msg.data ?? new TradeLeagueWarInfo[0]));
        net.AddHandler<MSGS2C_LEAGUE_WAR_UPDATE>(msg =>
        {
            foreach (TradeLeagueWarInfo info in msg.data ?? new TradeLeagueWarInfo[0])
            {
                leagues.RemoveAll(l => l.nID == info.nID);
                leagues.Add(info);
            }
        });
    }

    /// <summary>The league of the player's guild; null when he has none in the war.</summary>
    public TradeLeagueWarInfo myTradeLWInfo
    {
        get { return GetMainTradeID() == 0 ? null : leagues.Find(l => l.nFamilyID == GetMainTradeID()); }
    }

    /// <summary>The state whose event runs now (3: the fight); 0 between them.</summary>
    public int LeagueState
    {
        get
        {
            LeagueWarTime state = UnitySingleton<DataManager>.Instance.miscConfig.leagueWar.states.Find(s => s.IsOn());
            return state == null ? 0 : state.ID;
        }
    }

    public int GetCurrTimeLeagueState()
    {
        return LeagueState;
    }

    /// <summary>The fight time of a grade; null for a grade the config does not list.</summary>
    public KFGHZFightTimeInfo GetKFZFightTimeInfoByID(int grade)
    {
        return UnitySingleton<DataManager>.Instance.miscConfig.leagueWar.grades.Find(g => g.ID == grade);
    }

    /// <summary>The league of that id; a league of no grade (no fight) when the war lists none, e.g. a
    /// league in no union (its caller reads the grade at once).</summary>
    public TradeLeagueWarInfo GetTradeLeagueInfoByID(uint id)
    {
        return leagues.Find(l => l.nID == id) ?? new TradeLeagueWarInfo();
    }
}

public partial class MiscConfig
{
    [XmlElement("LeagueWar")] public LeagueWarConfig leagueWar = new LeagueWarConfig();
}

public class LeagueWarConfig
{
    [XmlElement("State")] public List<LeagueWarTime> states = new List<LeagueWarTime>();
    [XmlElement("Grade")] public List<KFGHZFightTimeInfo> grades = new List<KFGHZFightTimeInfo>();
}

/// <summary>A period of the league war (a state, or a grade's fight) and the event of ui_active.xml that times it.</summary>
public class LeagueWarTime
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("ActiveID")] public int ActiveID;

    public bool IsOn()
    {
        return UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(ActiveID) > 0;
    }
}

/// <summary>Fight times of a cross-server guild war grade.</summary>
public class KFGHZFightTimeInfo : LeagueWarTime
{
    public bool CheckCanJoin()
    {
        return IsOn();
    }
}
