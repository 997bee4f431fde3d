using UnityEngine;

/// <summary>The main player's transformation data: talents, and suit pieces worn.</summary>
public partial class MainPlayer
{
    public HuaShenTianFuData myHuaShenTianFuData = new HuaShenTianFuData();

    /// <summary>How many worn pieces belong to a suit.</summary>
    public int GetSameSuitCount(int suitID)
    {
        int n = 0;
        foreach (Goods g in Package)
        {
            GoodsData gd = g.Data;
            if (g.IsEquip && gd != null && suitID > 0
                && (gd.SuitID1 == suitID || gd.SuitID2 == suitID || gd.SuitID3 == suitID || gd.SuitID4 == suitID))
                n++;
        }
        return n;
    }
}
