using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero boss challenge, the arena match, the crystal battle and the league war's kill ranking:
/// their server messages land where the screens read them (the main player's data, the screens'
/// pending statics and flags).
/// </summary>
public partial class PlayerManager
{
    /// <summary>Called from App.Awake, so the data lands before the screens open.</summary>
    public void AddHeroRoomHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_HEROROOM_PROFIC>(OnProfic);
        net.AddHandler<MSGS2C_HEROROOM_RADISRESULT>(OnRadisResult);
        net.AddHandler<MSGS2C_HEROROOM_BUYCOUNTRESULT>(m => UIArena_Mercenary.bSetSDlave = true);
        net.AddHandler<MSGS2C_PLAYER_INTDATA>(m => UIArena_Mercenary.bSetSDlave = true);
        net.AddHandler<MSGS2C_HEROROOM_CONVOYINFO>(OnConvoyInfo);
        net.AddHandler<MSGS2C_HEROROOM_CURHP>(OnCurHp);
        net.AddHandler<MSGS2C_HEROROOM_FIGHTWIN>(m => ShowHeroRoomResult(m, true));
        net.AddHandler<MSGS2C_HEROROOM_FIGHTLOSE>(m => ShowHeroRoomResult(m, false));
        net.AddHandler<MSGS2C_RGNENTER>(OnHeroRoomEnter);
        net.AddHandler<MSGS2C_NEWARENA_RANKINFO>(m => UnitySingleton<DataManager>.Instance.arenaRankInfo = m);
        net.AddHandler<MSGS2C_NEWARENA_SUFFERINFO>(OnArenaSuffer);
        net.AddHandler<MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS>(m => { UIBattle_ResP.info = m; ShowPanel(UI_ID_NAME.UIBattle_ResP); });
        net.AddHandler<MSGS2C_CRYSTAL_SYNC_TEAMSTATUS>(m => { UIBattle_TInfo.infoMsg = m; ShowPanel(UI_ID_NAME.UIBattle_TInfo); });
        net.AddHandler<MSGS2C_CRYSTAL_KILLRANKLIST>(m => { UIBattle_TInfo.killRank = m; ShowPanel(UI_ID_NAME.UIBattle_TInfo); });
        net.AddHandler<MSGS2C_LEAGUE_WAR_KILL_RANK>(UITradeBattle.OnKillRank);
        net.AddHandler<MSGS2C_CRYSTAL_ROUND>(m => UnitySingleton<TradeManager>.Instance.SetTradeWarRound(m.round, m.lasttime));
    }

    /// <summary>The proficiency at a boss; the challenge screen's bar redraws when it shows that boss.</summary>
    void OnProfic(MSGS2C_HEROROOM_PROFIC msg)
    {
        Main.myMerProficData.dicPlayerMerProficData[msg.heroindex] = msg.profic;
        if (UIArena_Mercenary.ShowMerBoss != null && UIArena_Mercenary.ShowMerBoss.TargetHeroIndex == msg.heroindex)
            UIArena_Mercenary.bRefreshProfic = true;
    }

    /// <summary>The goods of a quick clear, for the challenge screen's result.</summary>
    void OnRadisResult(MSGS2C_HEROROOM_RADISRESULT msg)
    {
        Sresult[] data = msg.data ?? new Sresult[0];
        UIArena_Mercenary.RadisIndex = System.Array.ConvertAll(data, r => r.goodsindex);
        UIArena_Mercenary.RadisNum = System.Array.ConvertAll(data, r => r.goodscount);
        UIArena_Mercenary.RadisResultNum = data.Length;
        UIArena_Mercenary.bRadisOver = true;
    }

    void OnConvoyInfo(MSGS2C_HEROROOM_CONVOYINFO msg)
    {
        Left_Arena_Mercenary.ConvoyInfo = msg;
        Left_Arena_Mercenary.bChangeHurt = true;
    }

    void OnCurHp(MSGS2C_HEROROOM_CURHP msg)
    {
        Left_Arena_Mercenary.CurhpInfo = msg;
        Left_Arena_Mercenary.bChangeHp = true;
    }

    /// <summary>
    /// Entering the region of the boss entered last shows the side panel beside the quest tracker and,
    /// after a challenge sent, the start countdown (UITop); leaving it closes them.
    /// </summary>
    void OnHeroRoomEnter(MSGS2C_RGNENTER msg)
    {
        HeroRoom room = Left_Arena_Mercenary.MerBoss_Index == 0 ? null : UnitySingleton<DataManager>.Instance.GetHeroRoomById(Left_Arena_Mercenary.MerBoss_Index);
        Left_Arena_Mercenary panel = LeftArenaPanel();
        if (room != null && room.RegionID == msg.nRegionID)
        {
            UI.AddOpenEvent((int)UI_ID_NAME.UILeft_new, id => LeftArenaPanel().Show());
            // The challenge just sent: no skills until the top bar has counted the fight in.
            if (UIManager.bHideHeroRoomSkill)
                Main.SetBanSkill();
            if (UITop.bHeroRoomCountDown)
                UI.Open(UI_ID_NAME.UITop);
            return;
        }
        if (panel != null && panel.gameObject.activeSelf)
            Left_Arena_Mercenary.bClose = true;
        UI.HideUIByID(UI_ID_NAME.UITop);
    }

    static Left_Arena_Mercenary LeftArenaPanel()
    {
        GameObject left = UI.GetUIByID(UI_ID_NAME.UILeft_new);
        return left == null ? null : left.transform.Find("Left_Arena_Mercenary").GetComponent<Left_Arena_Mercenary>();
    }

    /// <summary>The opponent of a match: the match header shows both fighters and starts its countdown.</summary>
    void OnArenaSuffer(MSGS2C_NEWARENA_SUFFERINFO msg)
    {
        UnitySingleton<DataManager>.Instance.arenaSufferInfo = msg;
        if (UI.HasThisUI(UI_ID_NAME.UIArena_Top))
            UIArena_Top.bRefreshData = true;
        else
            UI.Open(UI_ID_NAME.UIArena_Top);
        UIArena_Top.bstartCountdown = true;
    }

    /// <summary>The hero room's fight ended: the dungeon result screen shows the win's goods or the loss's reasons.</summary>
    static void ShowHeroRoomResult(MSGS2C_HEROROOM msg, bool win)
    {
        UINoCardResult.ShowDataMsg = null;
        UINoCardResult.ShowHeroRoomMsg = msg;
        UINoCardResult.bHeroRoomWin = win;
        UI.Open(UI_ID_NAME.UINoCardResult);
    }

    /// <summary>Opens a battle panel that is not showing; a showing one draws the pending message itself.</summary>
    static void ShowPanel(UI_ID_NAME id)
    {
        if (!UI.HasThisUI(id))
            UI.Open(id);
    }
}
