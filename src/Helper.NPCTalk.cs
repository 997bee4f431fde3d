using UnityEngine;

public partial class Helper
{
    /// <summary>Plays the talk sound of an NPC (sounds are blank placeholders here).</summary>
    public static void wantTalkSound(uint npcID)
    {
    }

    /// <summary>The size of a label's printed text.</summary>
    public static Vector2 GetPosLabel(UILabel label)
    {
        return new Vector2(label.width, label.height);
    }
}
