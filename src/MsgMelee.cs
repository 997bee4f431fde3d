/// <summary>
/// Another player on the map (the opponent of a melee duel): id, name, level, occupation, HP and
/// place. Sent again for the same id it replaces the player (new HP).
/// </summary>
public class MSGS2C_ADDPLAYER : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint dwID;
    [Member(1, EnumDef.RoleNameMaxSize + 1)]
    public string szName;
    [Member(2)]
    public int byLevel;
    [Member(3)]
    public byte byOccupation;
    [Member(4)]
    public int Hp;
    [Member(5)]
    public int MaxHP;
    [Member(6)]
    public float fX;
    [Member(7)]
    public float fZ;
    [Member(8)]
    public int dir;

    public MSGS2C_ADDPLAYER()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ADDPLAYER)
    {
        szName = string.Empty;
    }
}
