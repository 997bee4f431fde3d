using System.Collections.Generic;

/// <summary>The elders' enchant levels on the player, filled by MSGS2C_ELDER_INFO.</summary>
public partial class Player
{
    readonly Dictionary<long, int> elderEnchantLevels = new Dictionary<long, int>();

    /// <summary>An elder's enchant level; 0 when not raised.</summary>
    public int GetElderEnchantLv(int elderID, int enchantID)
    {
        int lv;
        return elderEnchantLevels.TryGetValue(((long)elderID << 32) | (uint)enchantID, out lv) ? lv : 0;
    }

    public void SetElderInfo(MSGS2C_ELDER_INFO msg)
    {
        SetCurrency((int)EMoneyList.EML_LILIAN, msg.nLiLian);
        elderEnchantLevels.Clear();
        if (msg.enchants != null)
            foreach (ElderEnchantData d in msg.enchants)
                elderEnchantLevels[((long)d.nElderID << 32) | d.nEnchantID] = (int)d.nLevel;
    }
}
