using System.Collections.Generic;

/// <summary>
/// A player read from packed player data (the melee's champion, UIMeleeRole): the sections of
/// ECBINARYDATAWITHCLIENT, each as BinarySerializer writes it:
/// base (id uint, name string, level int, occupation byte, occupation stage int, VIP level int),
/// equipment (count int, then per goods: id uint, template int, slot int, quality int, upgrade level int),
/// battle (HP int, max HP int, power int),
/// snapshot (count int, then per slot: slot int, template int).
/// </summary>
public partial class Player
{
    public bool NeedHead = true;
    public bool isStatue = false;
    public ModelSpecialType SpecialType = ModelSpecialType.Type_Normal;
    /// <summary>The look of the worn goods: template index by slot.</summary>
    public Dictionary<int, int> EquipSnapshot = new Dictionary<int, int>();

    public string DisName
    {
        get { return szName; }
    }

    public void SetSpecialType(ModelSpecialType type)
    {
        SpecialType = type;
    }

    public void SetBaseInfo(byte[] data)
    {
        BinarySerializer bin = new BinarySerializer(data);
        dwID = bin.ReadUInt();
        szName = bin.ReadString();
        byLevel = bin.ReadInt();
        byOccupation = bin.ReadByte();
        OccStage = bin.ReadInt();
        vipLevel = bin.ReadInt();
    }

    public void DeserializeEquipment(byte[] data)
    {
        BinarySerializer bin = new BinarySerializer(data);
        Package.RemoveAll(g => g.IsEquip);
        int count = bin.ReadInt();
        for (int i = 0; i < count; i++)
        {
            GoodsInfo info = new GoodsInfo();
            info.nID = bin.ReadUInt();
            info.nGoodsIndex = bin.ReadInt();
            info.nPos = bin.ReadInt();
            info.nQuality = bin.ReadInt();
            info.nUpgradeLevel = bin.ReadInt();
            info.nAmount = 1;
            info.bEquip = 1;
            Package.Add(new Goods(info));
        }
    }

    public void SetFightBaseInfo(byte[] data)
    {
        BinarySerializer bin = new BinarySerializer(data);
        Hp = bin.ReadInt();
        MaxHP = bin.ReadInt();
        PowerValue = bin.ReadInt();
    }

    public void DeserializeEquipQuick(byte[] data)
    {
        BinarySerializer bin = new BinarySerializer(data);
        EquipSnapshot.Clear();
        int count = bin.ReadInt();
        for (int i = 0; i < count; i++)
        {
            int pos = bin.ReadInt();
            EquipSnapshot[pos] = bin.ReadInt();
        }
    }

    public bool HaveEquipByPos(EQUIP_POS pos)
    {
        return GetEquipment(pos) != null;
    }
}

/// <summary>What a player may do in a duel (melee, arena): move, use skills, fight by itself.</summary>
public partial class Player
{
    public bool CanMove = true;
    public bool CanUseSkill = true;
    public bool AutoFight = false;

    public void SetMove()
    {
        CanMove = true;
    }

    public void SetBanMove()
    {
        CanMove = false;
    }

    public void SetSkill()
    {
        CanUseSkill = true;
    }

    public void SetBanSkill()
    {
        CanUseSkill = false;
    }

    /// <summary>Turns fighting by itself on or off (bShowTip: whether to say so).</summary>
    public void SetAutoFight(bool bAuto, bool bShowTip)
    {
        AutoFight = bAuto;
        // The main screen's auto-fight sign is the main player's.
        UIEffect effect = UnitySingleton<UIManager>.Instance.GetUI<UIEffect>(UI_ID_NAME.UIEffect);
        if (effect != null && this == UnitySingleton<PlayerManager>.Instance.MainPlayer)
            effect.ShowAutoFight(bAuto);
    }
}
