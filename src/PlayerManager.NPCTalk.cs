using UnityEngine;

/// <summary>The arena statue (the champion the statue shows) and the main player's model clone of the NPC talk.</summary>
public partial class PlayerManager
{
    public Player ArenaStatue;

    /// <summary>A copy of the main player, as a model for a screen.</summary>
    public Player CreateMainPlayerClone(uint id, RoleState state, bool bShadow, ModelSpecialType type)
    {
        Player clone = new GameObject("MainPlayerClone").AddComponent<Player>();
        clone.ID = id;
        clone.szName = Main.szName;
        clone.byLevel = Main.byLevel;
        clone.byOccupation = Main.byOccupation;
        clone.RState = state;
        return clone;
    }
}
