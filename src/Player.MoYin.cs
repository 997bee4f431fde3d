using System.Collections.Generic;

/// <summary>
/// The player's seals (moyin): the seal goods of the bag and those worn in the ten seal slots (a worn
/// goods of type GT_MOYING sits in its template's MoYinPosType), the level of each slot
/// (MSGS2C_MOYIN_QIANGHUA) and the uses of each enhance soul (MSGS2C_MOYIN_FEED_SOULING).
/// </summary>
public partial class Player
{
    readonly Dictionary<uint, uint> moYinPosLv = new Dictionary<uint, uint>();
    readonly Dictionary<uint, uint> moYinJinPoLv = new Dictionary<uint, uint>();

    static bool IsMoYin(Goods g)
    {
        GoodsData gd = g.Data;
        return gd != null && gd.Type == GOODS_TYPE.GT_MOYING;
    }

    /// <summary>The seals of the bag (not worn).</summary>
    public List<Goods> PackageMoYin
    {
        get { return Package.FindAll(g => !g.IsEquip && IsMoYin(g)); }
    }

    /// <summary>The seal worn in a slot, or null.</summary>
    public Goods GetMoYinEquipmentByPos(EQUIP_MOYINPOS pos)
    {
        return Package.Find(g => g.IsEquip && IsMoYin(g) && g.GetMoYinPos() == pos);
    }

    public bool HaveMoYinEquipByPos(EQUIP_MOYINPOS pos)
    {
        return GetMoYinEquipmentByPos(pos) != null;
    }

    /// <summary>The strengthen level of a seal slot (0 before any).</summary>
    public uint GetMoYinPosLvByPos(uint pos)
    {
        uint lv;
        return moYinPosLv.TryGetValue(pos, out lv) ? lv : 0u;
    }

    public void SetMoYinPosLv(uint pos, uint lv)
    {
        moYinPosLv[pos] = lv;
    }

    /// <summary>How many times an enhance soul has been fed (0 before any).</summary>
    public uint GetMoYinJinPoLvByID(uint soulID)
    {
        uint n;
        return moYinJinPoLv.TryGetValue(soulID, out n) ? n : 0u;
    }

    public void SetMoYinJinPoLv(uint soulID, uint num)
    {
        moYinJinPoLv[soulID] = num;
    }
}
