using UnityEngine;

/// <summary>
/// The trade battle window's kill ranking of the league war: the last MSGS2C_LEAGUE_WAR_KILL_RANK, one
/// Item_LkftRank row a player.
/// </summary>
public partial class UITradeBattle
{
    const int KillRankRows = 10;

    public static TradeLeagueSkillRank[] killRank = new TradeLeagueSkillRank[0];

    /// <summary>Keeps the ranking; the page redraws when it is showing.</summary>
    public static void OnKillRank(MSGS2C_LEAGUE_WAR_KILL_RANK msg)
    {
        killRank = msg.data ?? new TradeLeagueSkillRank[0];
        UITradeBattle ui = UnitySingleton<UIManager>.Instance.GetUI<UITradeBattle>(UI_ID_NAME.UITradeBattle);
        if (ui != null && ui.transform.Find("KillRank").gameObject.activeInHierarchy)
            ui.ShowKillRank();
    }

    /// <summary>The kill ranking page (its tab, Btn_KillRank, is wired to this by the prefab).</summary>
    public void ShowKillRank()
    {
        Transform list = transform.Find("KillRank");
        for (int i = 0; i < KillRankRows; i++)
        {
            Item_LkftRank row = list.Find("Item_LkftRank_" + (i + 1)).GetComponent<Item_LkftRank>();
            if (i < killRank.Length)
                row.Show(killRank[i]);
            else
                row.Hide();
        }
        list.gameObject.SetActive(true);
    }
}
