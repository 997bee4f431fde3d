/// <summary>
/// Function ids of the welfare tabs: unlocked by data/ui_newfunction.xml (DataManager.FunctionCanUse)
/// or switched on for the build by data/config/AppConfig.xml (AppConfig.FunctionCanUse).
/// </summary>
public enum FunctionEventDefine
{
    SignIn = 76,
    OnlineReward = 77,
    SevenDayWelfare = 78,
    LevelReward = 79,
    DailyPrayerAwarad = 80,
    GiftCode = 81,
    Invite = 82,
    BindingID = 83,
    Monday = 84,
    Night = 85,
    NCRebate = 86,
    PowerReward = 2003,
}
