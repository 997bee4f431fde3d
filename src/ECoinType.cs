/// <summary>The money kinds as the story movie names them (bound gems: the coupons).</summary>
public enum ECoinType
{
    ECoinType_Bind_Gem = EMoneyList.Coupons,
}
