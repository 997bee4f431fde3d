// The dungeon room's result, built like the code's own: fields in wire order, the id from MessageDefine.

/// <summary>A goods reward of a finished room.</summary>
public class RoomRewardGood
{
    [Member(0)]
    public int nRewardGoodIndex;
    [Member(1)]
    public int nRewardGoodCount;
}

/// <summary>
/// A dungeon room finished: the room (index), won (ucRet 1) or lost, the elder and map it unlocks,
/// the score (ucStageid, a ScoreType), the time taken (seconds), monsters killed, experience (and
/// the best before), rating experience, gold, souls, kill essence and up to six goods.
/// </summary>
public class MSGS2C_ROOMSTATISINFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nRoomIndex;
    [Member(1)]
    public byte ucRet;
    [Member(2)]
    public uint nElderidunlock;
    [Member(3)]
    public byte ucStageid;
    [Member(4)]
    public uint nCrossTime;
    [Member(5)]
    public int nKillMonsterCount;
    [Member(6)]
    public long nRewardPlayerExp;
    [Member(7)]
    public long nHighPlayerExp;
    [Member(8)]
    public long nRewardPlayerPJExp;
    [Member(9)]
    public long nRewardPlayerGold;
    [Member(10)]
    public uint nMapidunlock;
    [Member(11)]
    public long nRewardPlayerSoul;
    [Member(12)]
    public long nspecgold;
    [Member(13, "data")]
    public int num;
    [Member(14)]
    public RoomRewardGood[] data = new RoomRewardGood[0];

    public MSGS2C_ROOMSTATISINFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_ROOMSTATISINFO)
    {
    }
}
