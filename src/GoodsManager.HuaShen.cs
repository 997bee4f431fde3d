/// <summary>Template lookups the transformation screens use.</summary>
public partial class GoodsManager
{
    /// <summary>
    /// Goods that aren't found give an empty string rather than a name.
    /// </summary>
    public string GetGoodsName(uint goodIndex)
    {
        GoodsData gd = GetGoods(goodIndex);
        return gd == null ? string.Empty : gd.GetName(true);
    }

    /// <summary>
    /// Unknown goods give step level 0; this overload takes an int index, where GetGoodsName takes
    /// a uint.
    /// </summary>
    public int GetGoodsStepLv(int goodIndex)
    {
        GoodsData gd = GetGoods(goodIndex);
        return gd == null ? 0 : gd.StepLv;
    }

    /// <summary>
    /// Looks goods up by orgName rather than by index; unknown names give 0, which callers can't
    /// tell apart from a real equip type 0.
    /// </summary>
    public int GetGoodsEquipType(string orgName)
    {
        GoodsData gd = GetGoods(orgName);
        return gd == null ? 0 : gd.EquipType;
    }
}
