/*
 * Declares two server-to-client messages and one row type. The first is a region-enter message
 * that carries map and region IDs, a level limit, an X/Z position, a facing, camera angles, a
 * login type and a line-switch ID. The second is a switch-info message that holds a map and region
 * plus a counted array of FLine rows, each pairing a line index with a room ID. Every field
 * carries a Member attribute whose index starts at 0 within its own class.
 */
using System;

public class MSGS2C_RGNENTER : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nMapID;
    [Member(1)]
    public Int32 nMapResID;
    [Member(2)]
    public Int32 nRegionID;
    [Member(3)]
    public Int32 nRegionResID;
    [Member(4)]
    public Int32 nMaxLevelControl;      // 等级限制
    [Member(5)]
    public float fX;                    // 位置
    [Member(6)]
    public float fZ;
    [Member(7)]
    public uint usage;                  //地图的用途 参考地图定义文件中的值
    [Member(8)]
    public byte occupationcountry;      //占领的国家
    [Member(9)]
    public int dir;                     //传送之后的朝向
    [Member(10)]
    public Int32 mindis;                //允许跳转的最短距离 配表
    [Member(11)]
    public Int32 cHAngle;               // 摄像机角度
    [Member(12)]
    public Int32 cVAngle;               // 摄像机角度
    [Member(13)]
    public Int32 loginType;             // 登陆类型
    [Member(14)]
    public Int32 switchid;              //分线选择相关逻辑用的可能是地图ID或者房间ID

    /// <summary>
    /// Each field is set to zero explicitly, so an unfilled message reads as map 0, region 0 at
    /// position (0, 0). loginType is assigned last here, although its Member index is 13 and
    /// switchid's is 14.
    /// </summary>
    public MSGS2C_RGNENTER()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_RGNENTER)
    {
        nMapID = 0;
        nMapResID = 0;
        nRegionID = 0;
        nRegionResID = 0;
        nMaxLevelControl = 0;
        fX = 0;
        fZ = 0;
        usage = 0;
        occupationcountry = 0;
        dir = 0;
        mindis = 0;
        cHAngle = 0;
        cVAngle = 0;
        switchid = 0;
        loginType = 0;
    }
}
//======================================================================

public class MSGS2C_SWITCHINFO : MSGS2C_NEWMOVE
{
    [Member(0)]
    public Int32 nMapid;
    [Member(1)]
    public Int32 nRegionid;
    /// <summary>
    /// The attribute's second argument names fLines as the array this count goes with. The
    /// constructor sets neither, so num is 0 and fLines is null until the sender fills both.
    /// </summary>
    [Member(2, "fLines")]
    public Int32 num;
    [Member(3)]
    public FLine[] fLines;

    /// <summary>
    /// The base here is MSGS2C_NEWMOVE, not MSGS2C_BASEMSG, so this message takes whatever that
    /// class adds on top of the ID byte.
    /// </summary>
    public MSGS2C_SWITCHINFO()
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_SWITCHINFO)
    {
        nMapid = 0;
        nRegionid = 0;
    }
}

public class FLine
{
    [Member(0)]
    public Int32 nIndex;       //分线Id
    [Member(1)]
    public Int32 nRoomid;      //房间Id

    public FLine()
    {
        nIndex = 0;
        nRoomid = 0;
    }
}
