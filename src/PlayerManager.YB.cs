/// <summary>
/// The hero house answers (MSGS2C_HEROHOUSE_*): each lands in the main player's myPlayerYBSystem and
/// raises the flags by which the open hero screens redraw. A level or book answer is for the hero the
/// screens show (UIYBSystem.curHero, UIYBShow.curHeroID), the one the request was sent for.
/// </summary>
public partial class PlayerManager
{
    /// <summary>Called from App.Awake, so the data lands before any hero screen is open.</summary>
    public void AddYBHandlers()
    {
        NetManager net = UnitySingleton<NetManager>.Instance;
        net.AddHandler<MSGS2C_HEROHOUSE_INFO>(OnYBInfo);
        net.AddHandler<MSGS2C_HEROHOUSE_UPHERO>(OnYBUpHero);
        net.AddHandler<MSGS2C_HEROHOUSE_UPROOM>(OnYBUpRoom);
        net.AddHandler<MSGS2C_HEROHOUSE_ACTIVATION_BOOK>(OnYBBook);
        net.AddHandler<MSGS2C_HEROHOUSE_GETREWARD>(OnYBReward);
        net.AddHandler<MSGS2C_HEROHOUSE_UPPOINT>(OnYBPoint);
        net.AddHandler<MSGS2C_HEROHOUSE_ACTIVATION_HERO>(OnYBActivate);
        net.AddHandler<MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT>(OnYBAchieve);
    }

    PlayerYBSystem YB
    {
        get { return Main.myPlayerYBSystem; }
    }

    void OnYBInfo(MSGS2C_HEROHOUSE_INFO msg)
    {
        YB.cmapLv = msg.roomLevel;
        YB.cmapExp = (ulong)msg.roomExp;
        YB.dicYBHeros.Clear();
        if (msg.heros != null)
            foreach (YBHeroData h in msg.heros)
            {
                YBHeroClientData hero = YB.GetHero(h.heroID, true);
                hero.heroLv = h.level;
                hero.heroExp = h.lvExp;
                hero.bookState = h.bookState;
            }
        UIYBCmap.refreshdata = true;
        UIYBSystem.RefreshRedTip = true;
    }

    /// <summary>Training answer: the shown hero's new level and experience; activite 1 when it went up a level.</summary>
    void OnYBUpHero(MSGS2C_HEROHOUSE_UPHERO msg)
    {
        YBHeroClientData hero = YB.GetHero(UIYBSystem.curHero.heroID, true);
        hero.heroLv = msg.Level;
        hero.heroExp = msg.LvExp;
        UIYBExercise.isUpgrade = msg.activite == 1;
        UIYBExercise.refreshData = true;
        UIYBSystem.RefreshRedTip = true;
    }

    /// <summary>Camp answer: its new level and experience; activite 1 when it went up a level.</summary>
    void OnYBUpRoom(MSGS2C_HEROHOUSE_UPROOM msg)
    {
        YB.cmapLv = msg.level;
        YB.cmapExp = (ulong)msg.lvExp;
        if (msg.activite == 1)
            UIYBCmap.isUpgrade = true;
        else
            UIYBCmap.isAddCount = true;
        UIYBCmap.refreshdata = true;
        UIYBSystem.RefreshRedTip = true;
    }

    void OnYBBook(MSGS2C_HEROHOUSE_ACTIVATION_BOOK msg)
    {
        YB.GetHero(UIYBSystem.curHero.heroID, true).bookState = 1;
        UIYBShengDian.isUpgrade = true;
        UIYBShengDian.refreshData = true;
        UIYBSystem.RefreshRedTip = true;
    }

    /// <summary>Claim answer: the achievement (Typeid, its task id) and its new state.</summary>
    void OnYBReward(MSGS2C_HEROHOUSE_GETREWARD msg)
    {
        YB.achieveStates[msg.Typeid] = msg.state;
        UIYBActive.refreshData = true;
        UIYBSystem.RefreshRedTip = true;
    }

    void OnYBPoint(MSGS2C_HEROHOUSE_UPPOINT msg)
    {
        UIYBCmap.curCmapScore = msg.point;
        if (UIYBCmap.cmapScore != null)
            UIYBCmap.cmapScore.text = msg.point.ToString();
    }

    /// <summary>Activation answer: the hero of the show window is owned from level 1.</summary>
    void OnYBActivate(MSGS2C_HEROHOUSE_ACTIVATION_HERO msg)
    {
        if (UIYBShow.curHeroID == 0)
            return;
        YBHeroClientData hero = YB.GetHero(UIYBShow.curHeroID, true);
        if (hero.heroLv < 1)
            hero.heroLv = 1;
        UIYBShow.refreshData = true;
        UIYBSystem.RefreshRedTip = true;
    }

    void OnYBAchieve(MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT msg)
    {
        if (msg.data != null)
            foreach (YBActiveData a in msg.data)
                YB.achieveStates[a.index] = a.status;
        UIYBActive.refreshData = true;
        UIYBSystem.RefreshRedTip = true;
    }
}
