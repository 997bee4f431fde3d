// The elders' messages: the data in their own group (MSGLOGIC_ELDER), the enchant request in the misc group.

/// <summary>The elders' answers (group MSGLOGIC_ELDER).</summary>
public class MSGS2C_ELDER : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_ELDER(byte type)
        : base((byte)MessageDefine.MSGLOGIC_ELDER)
    {
        msgtype = type;
    }
}

/// <summary>An enchant level of an elder.</summary>
public class ElderEnchantData
{
    [Member(0)]
    public uint nElderID;
    [Member(1)]
    public uint nEnchantID;
    [Member(2)]
    public uint nLevel;
}

/// <summary>The elders' data: the experience points (lilian) the enchants cost and the enchant levels; it replaces them.</summary>
public class MSGS2C_ELDER_INFO : MSGS2C_ELDER
{
    [Member(0)]
    public uint nLiLian;
    [Member(1, "enchants")]
    public int enchantNum;
    [Member(2)]
    public ElderEnchantData[] enchants;

    public MSGS2C_ELDER_INFO() : base(1) { }
}

/// <summary>Raises an elder's enchant a level, with the chosen material (0 for the required one).</summary>
public class MSGC2S_MISC_ELDER_ENCHANT : MSGC2S_MISC
{
    [Member(0)]
    public uint nElderID;
    [Member(1)]
    public uint nEnchantID;
    [Member(2)]
    public uint nGoodIndex;

    public MSGC2S_MISC_ELDER_ENCHANT() : base(170) { }
}
