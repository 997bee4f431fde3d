/// <summary>Accepts a quest at an NPC (the story movie sends it when a quest's talk ends).</summary>
public class MSGC2S_ACCEPTQUEST : MSGC2LOGIC
{
    [Member(0)]
    public uint groupID;
    [Member(1)]
    public uint questID;
    [Member(2)]
    public uint npcID;
    [Member(3)]
    public uint npcType;

    public MSGC2S_ACCEPTQUEST()
        : base((byte)MessageDefine.MSGCLIENTTOSERVER_ACCEPTQUEST)
    {
    }
}
