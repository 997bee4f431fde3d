using UnityEngine;

/// <summary>
/// The bounty window's way to the monsters: the main player walks to a place, the main screen's
/// find-way sign showing on the way, and fights there by itself when asked.
/// </summary>
public partial class MainPlayer
{
    Vector3 findPos;
    bool findAutoFight;

    public void FindRole(Vector3 pos, bool autoFight)
    {
        findPos = pos;
        findAutoFight = autoFight;
        bAutoMove = true;
        UIEffect effect = Effect;
        if (effect != null)
            effect.ShowFindWay(true);
    }

    static UIEffect Effect
    {
        get { return UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect); }
    }

    void Update()
    {
        if (!bAutoMove || moveController == null || moveController.MoveTo(findPos))
            return;
        bAutoMove = false;
        UIEffect effect = Effect;
        if (effect != null)
            effect.ShowFindWay(false);
        if (findAutoFight)
            SetAutoFight(true, false);
    }
}
