using UnityEngine;

/// <summary>
/// The bounty window's way to the monsters: the main player walks to a place (the HUD's find-way mark
/// showing meanwhile) and fights there, or is transferred there at once.
/// </summary>
public partial class MainPlayer
{
    Vector3 findPos;
    int findMap;
    bool bFinding;

    public void FindRole(Vector3 pos, bool autoFight)
    {
        findPos = pos;
        findMap = MapID;
        bFinding = true;
        bAutoMove = autoFight;
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null)
            effect.ShowFindWay(true);
    }

    /// <summary>A transfer: the player stands at x, z of this map at once and fights there.</summary>
    public void TransferTo(float x, float z)
    {
        bFinding = false;
        moveController.StopMove();
        SetCurPos(x, z);
        Debug.Log("scene: " + name + " transferred to (" + x + ", " + z + ")");
        Arrived(true);
    }

    /// <summary>There: the find-way mark gives way to the auto-fight mark when the player fights.</summary>
    void Arrived(bool autoFight)
    {
        bAutoMove = autoFight;
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect == null)
            return;
        if (autoFight)
            effect.ShowAutoFight(true);
        else
            effect.ShowFindWay(false);
    }

    void Update()
    {
        // Entering another map ends the walk.
        if (bFinding && MapID != findMap)
            bFinding = false;
        if (bFinding && !moveController.MoveTo(findPos))
        {
            bFinding = false;
            Arrived(bAutoMove);
        }
    }
}
