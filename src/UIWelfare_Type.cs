/// <summary>
/// The welfare window's tabs. A way's SpecialType (GoWayInfo) is cast to it, so the numbers are the
/// links' numbers.
/// </summary>
public enum UIWelfare_Type
{
    NULL = 0,
    MONTHSIGN = 1,
    LEVELREWARD = 2,
    POWERREWARD = 3,
    LINEREWARD = 4,
    _7DAYTARGET = 5,
    GIFTBAG = 6,
    INVITATION = 7,
    PRAY = 8,
    BANGDINGZH_TW = 9,
    MONDAY = 10,
    NIGHT = 11,
    SHARE = 12,
    NCREBATE = 13,
}
