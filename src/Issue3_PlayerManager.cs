using UnityEngine;

/// <summary>
/// The players (smallest version, written for issue 3: the main player that entering a region puts
/// on the map; the lead reconciles it with the PlayerManager of issue 4).
/// </summary>
public class PlayerManager : UnitySingleton<PlayerManager>
{
    public MainPlayer MainPlayer;

    /// <summary>Makes the main player: the root object "MainPlayer".</summary>
    public MainPlayer CreateMainPlayer()
    {
        GameObject go = new GameObject("MainPlayer");
        MainPlayer = go.AddComponent<MainPlayer>();
        MainPlayer.Init(LoginInfo.AccID, ObjectType.NTYPE_PLAYER);
        return MainPlayer;
    }
}
