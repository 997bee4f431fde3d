using System.Collections.Generic;

/// <summary>The bag as the equipment screens read it.</summary>
public partial class Player
{
    /// <summary>The bag's goods of a type (not worn).</summary>
    List<Goods> BagOfType(GOODS_TYPE type)
    {
        return Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.Type == type);
    }

    /// <summary>The bag's equipment (the foundry's ride equipment recipes take them by name).</summary>
    public List<Goods> PackageSpecialNormal
    {
        get { return BagOfType(GOODS_TYPE.GT_EQUIPMENT); }
    }

    /// <summary>The bag's ornaments.</summary>
    public List<Goods> PackagePeiS
    {
        get { return BagOfType(GOODS_TYPE.GT_ORNAMENT); }
    }
}

public partial class MainPlayer
{
    /// <summary>
    /// The bag's pieces a foundry recipe takes (the recipe's quality, step, and position when it names
    /// one), less those already put in.
    /// </summary>
    public List<Goods> GetEqueFoundryList(List<uint> exclude, UISettingChild child)
    {
        return PackageSpecialNormal.FindAll(g => !exclude.Contains(g.ID) && g.Data.Quality == child.equipColor && g.Data.StepLv == child.equipStep
            && (child.equipPosition == 0 || (int)g.Data.EquipPos == child.equipPosition));
    }

    /// <summary>The bag's seals of the recipe's template, less those already put in.</summary>
    public List<Goods> GetEqueFoundryMoYinList(List<uint> exclude, UISettingChild child)
    {
        return PackageMoYin.FindAll(g => !exclude.Contains(g.ID) && g.GoodIndex == child.needEquipId);
    }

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
