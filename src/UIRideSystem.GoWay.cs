/// <summary>A way to the mount window (GoWayInfo.GoWay): its SpecialType is the panel to open with it (sub_type_id).</summary>
public partial class UIRideSystem
{
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        sub_type_id = gwInfo.SpecialType;
    }
}
