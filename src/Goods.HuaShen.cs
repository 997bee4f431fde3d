/// <summary>The goods' step, star and slot (of its template), as the transformation screens read them.</summary>
public partial class Goods
{
    public int GetAddValue(int type)
    {
        return GetAddValue((EGOODS_ADDON_PRO)type);
    }

    public int GetStepLV()
    {
        GoodsData gd = Data;
        return gd == null ? 0 : gd.StepLv;
    }

    public int GetStarLv()
    {
        GoodsData gd = Data;
        return gd == null ? 0 : gd.StarLv;
    }

    public int GetEquipType()
    {
        GoodsData gd = Data;
        return gd == null ? 0 : gd.EquipType;
    }
}
