/// <summary>Asks to raise the level of a seal's psychic slot (the answer is MSGS2C_SEAL_PSYCHIC_UPGRADE).</summary>
public class MSGC2S_SEAL_PSYCHIC_UPGRADE : MSGC2S_SEAL
{
    [Member(0)]
    public uint nSealID;
    [Member(1)]
    public int nPos;

    public MSGC2S_SEAL_PSYCHIC_UPGRADE() : base(6) { }
}

/// <summary>One psychic slot of a seal: the goods template in it (0 when empty) and the slot's level.</summary>
public class PsychicEquipInfo
{
    [Member(0)]
    public uint nSealID;
    [Member(1)]
    public int nPos;
    [Member(2)]
    public int nPsychicIndex;
    [Member(3)]
    public int nLevel;
}

/// <summary>The player's psychic slots, all of them.</summary>
public class MSGS2C_SEAL_PSYCHIC_INFO : MSGS2C_SEAL
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public PsychicEquipInfo[] data;

    public MSGS2C_SEAL_PSYCHIC_INFO() : base(8) { }
}

/// <summary>A seal currency (EMoneyList.xingu1 on) and how much of it the player has.</summary>
public class PsychicMoneyInfo
{
    [Member(0)]
    public int nType;
    [Member(1)]
    public uint nValue;
}

/// <summary>The player's seal currencies; each entry replaces the amount of its type.</summary>
public class MSGS2C_SEAL_PSYCHIC_MONEY : MSGS2C_SEAL
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public PsychicMoneyInfo[] data;

    public MSGS2C_SEAL_PSYCHIC_MONEY() : base(9) { }
}
