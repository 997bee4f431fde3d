using System.Collections.Generic;

/// <summary>A divine creature of the player: whether it assists and the pieces it wears.</summary>
public class ShenShouServerInfo
{
    public uint SSID;
    public bool IsAssist;
    public List<SSEquipServer> equips = new List<SSEquipServer>();

    /// <summary>The piece worn at the position, or null.</summary>
    public SSEquipServer GetEquipByPos(int pos)
    {
        return equips.Find(e => e.EquipPos == pos);
    }
}
