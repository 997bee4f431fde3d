/// <summary>
/// A summon the server places on the map: its id, template (OrgName, a monster of
/// data/monsters.xml), place and facing, and its data, read by Summon.SerializerData in this order:
/// level (int), HP (ulong), max HP (ulong), master type (int), master id (uint), as BinarySerializer
/// writes them.
/// </summary>
public class MSGS2C_ADDSUMMON : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint dwID;
    [Member(1)]
    public uint nMonsterType;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string szOrgName;
    [Member(3)]
    public float fX;
    [Member(4)]
    public float fZ;
    [Member(5)]
    public int dir;
    [Member(6)]
    public byte canAttactBySelf;
    [Member(7)]
    public byte[] data;

    public MSGS2C_ADDSUMMON()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ADDSUMMON)
    {
        dwID = 0;
        nMonsterType = 0;
        szOrgName = string.Empty;
        fX = 0;
        fZ = 0;
        dir = 0;
        canAttactBySelf = 0;
    }
}

/// <summary>A summon walks from a start point to an end point (Summon.AutotoMoveByMsg).</summary>
public class MSGS2C_SUMMONMOVE : MSGS2C_NEWMOVE
{
    [Member(0)]
    public uint dwID;
    [Member(1)]
    public float fStartX;
    [Member(2)]
    public float fStartZ;
    [Member(3)]
    public float fEndX;
    [Member(4)]
    public float fEndZ;

    public MSGS2C_SUMMONMOVE()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SUMMONMOVE)
    {
        dwID = 0;
        fStartX = 0;
        fStartZ = 0;
        fEndX = 0;
        fEndZ = 0;
    }
}

/// <summary>The header of a request to the game server: the game command group and the message id.</summary>
public class MSGC2S_BASEMSG : NullUserCmd
{
    public MSGC2S_BASEMSG(byte id)
    {
        byCmd = GAME_CMD;
        byParam = id;
    }
}

/// <summary>Hands in a quest (Quest.SetData sends it for a deliverable elder quest).</summary>
public class MSGC2S_SHELLOUTQUEST : MSGC2S_BASEMSG
{
    [Member(0)]
    public uint groupID;
    [Member(1)]
    public uint questID;
    [Member(2)]
    public uint npcID;
    [Member(3)]
    public byte doublereward;
    [Member(4)]
    public int goodsSelect;

    public MSGC2S_SHELLOUTQUEST()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_SHELLOUTQUEST)
    {
        groupID = 0;
        questID = 0;
        npcID = 0;
        doublereward = 0;
        goodsSelect = 0;
    }
}

/// <summary>
/// A direct-purchase offer the server opens: the recharge product it is for, how many a day, and its
/// reward goods (RechargeConfig.SetGameZGRechargeInfo).
/// </summary>
public class MSGS2C_MC_REALMONEYBUY_INFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public int productId;
    [Member(1)]
    public int maxcount;
    [Member(2, "rewardgood")]
    public int num;
    [Member(3)]
    public RechargeGoodI[] rewardgood;

    public MSGS2C_MC_REALMONEYBUY_INFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_MC_REALMONEYBUY_INFO)
    {
        productId = 0;
        maxcount = 0;
        num = 0;
        rewardgood = new RechargeGoodI[0];
    }
}

/// <summary>
/// The room's times: the seconds it has left (Global.LifeTime, sent before entering it) and, when
/// above 0, the seconds until the player is taken out of it (the HUD's exit countdown).
/// </summary>
public class MSGS2C_ROOMTIME : MSGS2C_BASEMSG
{
    [Member(0)]
    public int lifetime;
    [Member(1)]
    public int exitcountdown;

    public MSGS2C_ROOMTIME()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ROOMTIME)
    {
    }
}

/// <summary>Where the scene's wandering bosses stand now, each with its kind (DataManager.mapShapePos).</summary>
public class MSGS2C_SHAPEPOS : MSGS2C_BASEMSG
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public ShapePos[] data;

    public MSGS2C_SHAPEPOS()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SHAPEPOS)
    {
    }
}

/// <summary>A value the region's script keeps, by its name (SceneManager.SceneRegionValues: the blood war's counters).</summary>
public class MSGS2C_REGIONVALUE : MSGS2C_BASEMSG
{
    [Member(0, 32)]
    public string szName;
    [Member(1)]
    public int nValue;

    public MSGS2C_REGIONVALUE()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_REGIONVALUE)
    {
        szName = string.Empty;
    }
}

/// <summary>The devil brothers of the room (map 403) on entering it: those the room holds (ScSwRoomManager.Npcs).</summary>
public class MSGS2C_DEVILLACEY_NPCS : MSGS2C_BASEMSG
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public ScSwNpcInfo[] data;

    public MSGS2C_DEVILLACEY_NPCS()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_DEVILLACEY_NPCS)
    {
        data = new ScSwNpcInfo[0];
    }
}

/// <summary>One devil brother's HP changed.</summary>
public class MSGS2C_DEVILLACEY_NPCHP : MSGS2C_BASEMSG
{
    [Member(0)]
    public ScSwNpcInfo npc;

    public MSGS2C_DEVILLACEY_NPCHP()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_DEVILLACEY_NPCHP)
    {
        npc = new ScSwNpcInfo();
    }
}
