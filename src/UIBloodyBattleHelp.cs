/*
 * Help window whose check box mirrors player hot-key slot 10: Show ticks it when the stored value
 * is 1, and Hide sends 1 or 0 back.
 */
using UnityEngine;

public class UIBloodyBattleHelp : UIWindow 
{
    public UIBloodyBattleHelp()
    {

    }

    public override void Show()
    {
        transform.FindChild("Check").GetComponent<UIToggle>().Set(UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[10] == 1);

        base.Show();
    }

    public override void Hide()
    {
        int num = transform.FindChild("Check").GetComponent<UIToggle>().value ? 1 : 0;
        PlayerManager.SendSetKey(10, (uint)num);

        base.Hide();
    }
}
