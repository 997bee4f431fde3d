/*
 * Rebuilds the player's moling list from each MSGS2C_MOLING_INFO message; the handler
 * PlayerManager registers then redraws the moling window only if it is showing.
 */
using System.Collections.Generic;

/// <summary>The player's molings, filled by MSGS2C_MOLING_INFO; the moling window redraws on it.</summary>
public partial class Player
{
    public readonly List<MyMolServerInfo> Molings = new List<MyMolServerInfo>();

    public void SetMolings(MSGS2C_MOLING_INFO msg)
    {
        // Replaced rather than merged: null data leaves the list empty, and only a bEquip of 1
        // counts as equipped.
        Molings.Clear();
        if (msg.data != null)
            foreach (MolingData m in msg.data)
                Molings.Add(new MyMolServerInfo { molID = m.nID, MolIndex = m.nIndex, MolLevel = m.nLevel, IsEquip = m.bEquip == 1 });
    }
}

public partial class PlayerManager
{
    public void AddMolingHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MOLING_INFO>(msg =>
        {
            Main.SetMolings(msg);
            UIMol mol = UnitySingleton<UIManager>.Instance.GetUI<UIMol>(UI_ID_NAME.UIMol);
            // A hidden window isn't redrawn here; the list is still updated.
            if (mol != null && mol.IsShow)
                mol.Show();
        });
    }
}
