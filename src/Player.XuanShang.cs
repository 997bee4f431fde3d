using UnityEngine;

/// <summary>
/// The bounty window's way to the monsters: the main player walks to a place (the HUD's find-way mark
/// showing meanwhile) and fights there by himself when asked, or is transferred there at once.
/// </summary>
public partial class MainPlayer
{
    Vector3 findPos;
    int findMap;
    bool findAutoFight;

    public void FindRole(Vector3 pos, bool autoFight)
    {
        findPos = pos;
        findMap = MapID;
        findAutoFight = autoFight;
        bAutoMove = true;
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null)
            effect.ShowFindWay(true);
    }

    /// <summary>A transfer: the player stands at x, z of this map at once and fights there.</summary>
    public void TransferTo(float x, float z)
    {
        moveController.StopMove();
        SetCurPos(x, z);
        Debug.Log("scene: " + name + " transferred to (" + x + ", " + z + ")");
        Arrived(true);
    }

    /// <summary>There: the find-way mark goes; the player fights by himself when asked (the auto-fight mark).</summary>
    void Arrived(bool autoFight)
    {
        bAutoMove = false;
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null)
            effect.ShowFindWay(false);
        if (autoFight)
            SetAutoFight(true, false);
    }

    void Update()
    {
        // Entering another map ends the walk.
        if (bAutoMove && MapID != findMap)
            bAutoMove = false;
        if (bAutoMove && !moveController.MoveTo(findPos))
            Arrived(findAutoFight);
    }
}
