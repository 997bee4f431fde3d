using System.Collections.Generic;

/// <summary>
/// The main player's psychic items: what each seal's slots hold (MSGS2C_SEAL_PSYCHIC_INFO, then the
/// equip, unequip and upgrade answers), the psychic bag, and the seal in use.
/// </summary>
public partial class MainPlayer
{
    /// <summary>The special bag of the psychic items (GetSpecialPackageByType).</summary>
    public const int PsychicPackageType = 11;

    /// <summary>Seal id, then slot (1 to 4): what the slot holds.</summary>
    public Dictionary<uint, Dictionary<uint, EquipPsychic>> m_dictEquipPsychic = new Dictionary<uint, Dictionary<uint, EquipPsychic>>();

    /// <summary>The seal the player shows (MSGS2C_SEAL_INFO, MSGS2C_SEAL_USE).</summary>
    public uint nUseSealID;

    /// <summary>A seal's slots, or null when the player has none of it.</summary>
    public Dictionary<uint, EquipPsychic> GetEquipPsychicBySealID(uint nSealID)
    {
        Dictionary<uint, EquipPsychic> slots;
        return m_dictEquipPsychic.TryGetValue(nSealID, out slots) ? slots : null;
    }

    EquipPsychic PsychicSlot(uint nSealID, uint nPos)
    {
        Dictionary<uint, EquipPsychic> slots = GetEquipPsychicBySealID(nSealID);
        if (slots == null)
            m_dictEquipPsychic[nSealID] = slots = new Dictionary<uint, EquipPsychic>();
        EquipPsychic slot;
        if (!slots.TryGetValue(nPos, out slot))
            slots[nPos] = slot = new EquipPsychic();
        return slot;
    }

    /// <summary>All slots anew (the same dictionary, which the screens keep).</summary>
    public void SetEquipPsychic(PsychicEquipInfo[] data)
    {
        m_dictEquipPsychic.Clear();
        if (data == null)
            return;
        foreach (PsychicEquipInfo info in data)
        {
            EquipPsychic slot = PsychicSlot(info.nSealID, (uint)info.nPos);
            slot.nPsychicGoodsID = (uint)info.nPsychicIndex;
            slot.nLevel = (uint)info.nLevel;
        }
    }

    /// <summary>A psychic item (goods template) put on: into its seal's slot of its type; the slot keeps its level.</summary>
    public void EquipPsychicGoods(int nGoodsIndex)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(nGoodsIndex);
        if (gd != null)
            PsychicSlot(gd.SealID, gd.PsychicPosType).nPsychicGoodsID = (uint)nGoodsIndex;
    }

    /// <summary>A psychic item (goods template) taken off: its slot is empty.</summary>
    public void UnEquipPsychicGoods(int nGoodsIndex)
    {
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(nGoodsIndex);
        if (gd == null)
            return;
        EquipPsychic slot = PsychicSlot(gd.SealID, gd.PsychicPosType);
        if (slot.nPsychicGoodsID == (uint)nGoodsIndex)
            slot.nPsychicGoodsID = 0;
    }

    public void SetPsychicLevel(uint nSealID, int nPos, int nLevel)
    {
        PsychicSlot(nSealID, (uint)nPos).nLevel = (uint)nLevel;
    }
}
