using System.Collections.Generic;

/// <summary>The divine creatures and their equipment on the player, filled by MSGS2C_MA_INFO.</summary>
public partial class Player
{
    readonly List<ShenShouServerInfo> shenShous = new List<ShenShouServerInfo>();

    /// <summary>The player's creatures, in the order the server sent them.</summary>
    public List<ShenShouServerInfo> ShenShouList
    {
        get { return shenShous; }
    }
    /// <summary>The creature equipment pieces of the bag.</summary>
    public readonly List<SSEquipServer> SSEquipBag = new List<SSEquipServer>();

    public void SetShenShouInfo(MSGS2C_MA_INFO msg)
    {
        shenShous.Clear();
        SSEquipBag.Clear();
        if (msg.creatures != null)
            foreach (MAData d in msg.creatures)
                shenShous.Add(new ShenShouServerInfo { SSID = d.nMAID, IsAssist = d.bAssist == 1 });
        if (msg.equips == null)
            return;
        foreach (MAEquipData d in msg.equips)
        {
            SSEquipServer eq = new SSEquipServer(d);
            ShenShouServerInfo ss = eq.IsEquip ? GetSSInfos((int)eq.SSID) : null;
            if (ss != null)
                ss.equips.Add(eq);
            else
                SSEquipBag.Add(eq);
        }
    }

    /// <summary>The creature with the id; one with no pieces when the player has none of that id.</summary>
    public ShenShouServerInfo GetSSInfos(int ssid)
    {
        ShenShouServerInfo ss = shenShous.Find(s => s.SSID == ssid);
        return ss ?? new ShenShouServerInfo { SSID = (uint)ssid };
    }

    public bool GetSSIsAssist(int ssid)
    {
        ShenShouServerInfo ss = shenShous.Find(s => s.SSID == ssid);
        return ss != null && ss.IsAssist;
    }
}
