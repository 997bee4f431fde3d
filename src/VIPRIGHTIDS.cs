/// <summary>VIP privileges: the function index (Func Index of the VIP config) each is kept under.</summary>
public enum VIPRIGHTIDS
{
    PRIVILEGE_HEROROOM_COUNT = 12,
}
