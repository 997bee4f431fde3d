using UnityEngine;

/// <summary>The bottom bar of the main screen; the melee's duel bar sets which chat button it shows.</summary>
public class UIBottom_new : UIWindow
{
    public static int ShowChatBtn = 0;
    /// <summary>Raised when the guild's red packets change (its red dot).</summary>
    public static bool _up_hongbao = false;
}
