using UnityEngine;

/// <summary>The bounty window's way to the monsters: the main player walks to a place and fights there.</summary>
public partial class MainPlayer
{
    public void FindRole(Vector3 pos, bool autoFight)
    {
        if (moveController != null)
            moveController.MoveTo(pos);
        bAutoMove = autoFight;
    }
}
