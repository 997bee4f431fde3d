using System.Collections.Generic;

/// <summary>The bag as the equipment screens read it.</summary>
public partial class MainPlayer
{
    /// <summary>The goods in the bag (not worn).</summary>
    public List<Goods> PackegGoods
    {
        get { return Package.FindAll(g => !g.IsEquip); }
    }

    /// <summary>The bag's size, the player's named number "MaxPackegItem_N".</summary>
    public int MaxPackegItem_N
    {
        get { return GetIntData("MaxPackegItem_N"); }
    }
}
