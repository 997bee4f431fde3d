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
    PosItem transferTarget;
    int transferFrom;

    public void FindRole(Vector3 pos, bool autoFight)
    {
        findPos = pos;
        findMap = MapID;
        findAutoFight = autoFight;
        bAutoMove = true;
        ShowFindWay(true);
    }

    /// <summary>A transfer: the player stands at x, z of this map at once and fights there.</summary>
    public void TransferTo(float x, float z)
    {
        moveController.StopMove();
        SetCurPos(x, z);
        Debug.Log("scene: " + name + " transferred to (" + x + ", " + z + ")");
        Arrived(true);
    }

    /// <summary>A transfer to another map, asked of the server: once its answer puts the player there, he fights there.</summary>
    public void TransferToMap(PosItem pos)
    {
        transferTarget = pos;
        transferFrom = MapID;
        UnitySingleton<NetManager>.Instance.SendMsg(new MSGC2S_MISC_TRANSFER { mapid = pos.mapid, x = pos.x, z = pos.z });
    }

    /// <summary>The HUD's find-way mark (with its move button), where the effect panel is up.</summary>
    public static void ShowFindWay(bool show)
    {
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null)
            effect.ShowFindWay(show);
    }

    /// <summary>There: the find-way mark goes; the player fights by himself when asked (the auto-fight mark).</summary>
    void Arrived(bool autoFight)
    {
        bAutoMove = false;
        ShowFindWay(false);
        if (autoFight)
            SetAutoFight(true, false);
    }

    void Update()
    {
        // Entering another map ends the walk.
        if (bAutoMove && MapID != findMap)
            bAutoMove = false;
        if (transferTarget != null && MapID != transferFrom)
        {
            if (MapID == (int)transferTarget.mapid)
                Arrived(true);
            transferTarget = null;
        }
        if (bAutoMove && !moveController.MoveTo(findPos))
            Arrived(findAutoFight);
    }
}
