/// <summary>
/// Another player's info window. The code reaches it only from the arena statue's talk, whose
/// statue no message of the build brings, so CheckInfo has nothing to ask for yet.
/// </summary>
public class UIOtherInfo : UIWindow
{
    public static void CheckInfo(uint id)
    {
    }
}
