using System.Collections.Generic;

/// <summary>The pet's data on the player, filled by MSGS2C_PET_INFO.</summary>
public partial class Player
{
    public uint GenieLevel;
    public uint GenieUpExp;
    public uint GenieUseEvoID;
    public uint GenieEvoExp;
    readonly Dictionary<uint, uint> genieEvoLevels = new Dictionary<uint, uint>();
    readonly Dictionary<int, int> geniePros = new Dictionary<int, int>();
    readonly Dictionary<uint, int> genieSoulNums = new Dictionary<uint, int>();

    public void SetGenieInfo(MSGS2C_PET_INFO msg)
    {
        GenieLevel = msg.nLevel;
        GenieUpExp = msg.nExp;
        GenieUseEvoID = msg.nUseEvoID;
        GenieEvoExp = msg.nEvoExp;
        genieEvoLevels.Clear();
        if (msg.evos != null)
            foreach (PetEvoData e in msg.evos)
                genieEvoLevels[e.nEvoID] = e.nLevel;
        geniePros.Clear();
        if (msg.pros != null)
            foreach (PetProData p in msg.pros)
                geniePros[p.nType] = p.nValue;
        genieSoulNums.Clear();
        if (msg.souls != null)
            foreach (PetSoulData s in msg.souls)
                genieSoulNums[s.nSoulID] = s.nNum;
    }

    /// <summary>A form's level; 0 while it is locked.</summary>
    public uint GetGenieEvoLv(uint evoID)
    {
        uint lv;
        return genieEvoLevels.TryGetValue(evoID, out lv) ? lv : 0;
    }

    public int GetGenieProValue(int type)
    {
        int v;
        return geniePros.TryGetValue(type, out v) ? v : 0;
    }

    /// <summary>A fight property the pet's screen shows, by its type.</summary>
    public int GetPlayerFightProperty(int type)
    {
        return GetGenieProValue(type);
    }

    /// <summary>A rate the pet's screen shows (hundredths), as a percent.</summary>
    public float GetPlayerFightPropertyF(int type)
    {
        return GetGenieProValue(type) / 100f;
    }

    /// <summary>The level experience all the bag's goods would give the pet.</summary>
    public uint GetPlayerGenieLevelGoodExp()
    {
        uint exp = 0;
        foreach (Goods g in Package)
            if (!g.IsEquip)
                exp += UnitySingleton<DataManager>.Instance.GetGenieGoodsExp(g.GoodIndex, 1) * (uint)g.Amount;
        return exp;
    }

    /// <summary>The bag's goods that give evolution experience.</summary>
    public List<Goods> GetPlayerGenieEvoGoods()
    {
        return Package.FindAll(g => !g.IsEquip && UnitySingleton<DataManager>.Instance.GetGenieGoodsExp(g.GoodIndex, 2) > 0);
    }
}
