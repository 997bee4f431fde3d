/*
 * Help window whose checkbox mirrors hot key slot 9 of the main player: Show loads it, and Hide
 * sends the checkbox state back as 1 or 0.
 */
using UnityEngine;

public class UIGoldIslandHelp : UIWindow
{
    public override void Show()
    {
        transform.FindChild("Check").GetComponent<UIToggle>().Set(UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[9] == 1);

        base.Show();
    }

    public override void Hide()
    {
        int key = transform.FindChild("Check").GetComponent<UIToggle>().value ? 1 : 0;
        PlayerManager.SendSetKey(9, (uint)key);
        base.Hide();
    }
}
