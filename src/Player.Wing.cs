using System.Collections.Generic;

/// <summary>
/// The main player's wing data (MSGS2C_WING_INFO): the system level, the JL lines (null until the
/// server sends them) and how often each wing soul was fed; and the goods the wing tabs offer.
/// </summary>
public partial class MainPlayer
{
    public List<ServerWingInfo> mySerWIList = null;
    public uint WingSystemUpLevel;
    public uint WingSystemExp;
    readonly Dictionary<uint, uint> wingSoulUse = new Dictionary<uint, uint>();

    public void SetWingInfo(MSGS2C_WING_INFO msg)
    {
        WingSystemUpLevel = msg.nSystemLevel;
        WingSystemExp = msg.nSystemExp;
        mySerWIList = new List<ServerWingInfo>(msg.jlList ?? new ServerWingInfo[0]);
        wingSoulUse.Clear();
        if (msg.souls != null)
            foreach (WingSoulUse s in msg.souls)
                wingSoulUse[s.nSoulID] = s.nUseNum;
    }

    /// <summary>The JL line of this list id, or null.</summary>
    public ServerWingInfo GetOneSWIByListID(int listID)
    {
        return mySerWIList == null ? null : mySerWIList.Find(s => s.listID == listID);
    }

    public uint GetWingSoulUseNum(uint soulID)
    {
        uint n;
        return wingSoulUse.TryGetValue(soulID, out n) ? n : 0u;
    }

    /// <summary>The wings of the bag of these goods indexes (a recipe uses them up).</summary>
    public List<Goods> GetWingMakeNeedW(List<int> wingIndex)
    {
        return Package.FindAll(g => !g.IsEquip && wingIndex.Contains(g.GoodIndex));
    }

    /// <summary>The equipment of the bag, not wings, that can go into a recipe and are not in it yet.</summary>
    public List<Goods> GetWingUpEquipList(List<Goods> inList)
    {
        return Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.Type == GOODS_TYPE.GT_EQUIPMENT
            && g.Data.EquipPos != EQUIP_POS.EPOS_WINGS && !inList.Exists(u => u.ID == g.ID));
    }

    /// <summary>The wings of the bag, to wear and refine.</summary>
    public List<Goods> GetMyWingToRefine()
    {
        return Package.FindAll(g => !g.IsEquip && g.Data != null && g.Data.EquipPos == EQUIP_POS.EPOS_WINGS);
    }
}
