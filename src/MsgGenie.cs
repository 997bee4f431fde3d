// The companion creature's (pet, genie) messages, in the mount's group (MSGC2S_PET_FEED_SOUL is there)
// and built like its own.

/// <summary>Feeds the bag's level experience goods to the pet.</summary>
public class MSGC2S_PET_LEVELUP : MSGC2S_RIDES
{
    public MSGC2S_PET_LEVELUP() : base(12) { }
}

/// <summary>Raises a form with the evolution experience.</summary>
public class MSGC2S_PET_EVOLUTION : MSGC2S_RIDES
{
    [Member(0)]
    public uint nEvoID;

    public MSGC2S_PET_EVOLUTION() : base(13) { }
}

/// <summary>Unlocks a form.</summary>
public class MSGC2S_PET_EVOUNLOCK : MSGC2S_RIDES
{
    [Member(0)]
    public uint nEvoID;

    public MSGC2S_PET_EVOUNLOCK() : base(14) { }
}

/// <summary>Shows the pet as another unlocked form.</summary>
public class MSGC2S_PET_CHANGE_EVO : MSGC2S_RIDES
{
    [Member(0)]
    public uint nModelID;

    public MSGC2S_PET_CHANGE_EVO() : base(15) { }
}

/// <summary>A form the pet has unlocked, and its level.</summary>
public class PetEvoData
{
    [Member(0)]
    public uint nEvoID;
    [Member(1)]
    public uint nLevel;
}

/// <summary>A property the pet's screen shows (the pet's attack 2516/2517, the player's fight properties), by type.</summary>
public class PetProData
{
    [Member(0)]
    public int nType;
    [Member(1)]
    public int nValue;
}

/// <summary>A soul fed to the pet, and how many times.</summary>
public class PetSoulData
{
    [Member(0)]
    public uint nSoulID;
    [Member(1)]
    public int nNum;
}

/// <summary>
/// The pet's data: level and its experience, the form shown, the evolution experience, the forms
/// unlocked, the properties and the souls fed. It replaces all of them.
/// </summary>
public class MSGS2C_PET_INFO : MSGS2C_RIDES
{
    [Member(0)]
    public uint nLevel;
    [Member(1)]
    public uint nExp;
    [Member(2)]
    public uint nUseEvoID;
    [Member(3)]
    public uint nEvoExp;
    [Member(4, "evos")]
    public int evoNum;
    [Member(5)]
    public PetEvoData[] evos;
    [Member(6, "pros")]
    public int proNum;
    [Member(7)]
    public PetProData[] pros;
    [Member(8, "souls")]
    public int soulNum;
    [Member(9)]
    public PetSoulData[] souls;

    public MSGS2C_PET_INFO() : base(2) { }
}
