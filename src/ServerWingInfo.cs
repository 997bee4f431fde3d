/// <summary>A JL line of the player's wings as the server keeps it (MSGS2C_WING_INFO): its list id and level.</summary>
public class ServerWingInfo
{
    [Member(0)]
    public int listID;
    [Member(1)]
    public uint curLv;
}
