/*
 * Declares the FVF server-to-client replies, built on a base that stores a sub-type byte under
 * MessageDefine's FVF ID, with sub-types from Fvf_SubMsgId. The replies carry owner and bid lists,
 * official updates, camp choice, map buffs, stronghold states, family rankings, room results,
 * league info and reward status. Arrays come in two forms: counted by a field the attribute names,
 * or fixed in size by a number in the attribute. The league-info reply adds a list, twsi, which
 * DisposData fills from the received data array and sorts by nFlag and then nRank. DisposData must
 * therefore run after data is set and before twsi is read.
 */
using System;
using System.Collections.Generic;

public class MSGS2C_NEWFVF : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_NEWFVF() : this(0) { }

    /// <summary>
    /// Every subclass below casts an Fvf_SubMsgId value to byte and passes it here as the sub-type.
    /// </summary>
    public MSGS2C_NEWFVF(byte type)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_FVF)
    {
        msgtype = type;
    }
}

public class MSGS2C_NEWFVF_ALLINFO : MSGS2C_NEWFVF
{
    [Member(0)]
    public uint nOwnerFamilyID;
    [Member(1, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string szOwnerFamilyName;
    [Member(2)]
    public uint nOccupyCount;              
    [Member(3)]
    public byte ucAssignStatus;        //分配资源状态 0未开始 1进行中 2已完成
    //家族长
    [Member(4)]
    public uint nRoleID;
    [Member(5, EnumDef.RoleNameMaxSize + 1)]
    public string szRoleName;

    /// <summary>
    /// num names data, a raw byte array whose contents this class does not interpret.
    /// </summary>
    [Member(6, "data")]
    public int num;
    [Member(7)]
    public byte[] data;

    /// <summary>
    /// Only nOwnerFamilyID is set here. The name strings stay null and the other numbers stay 0,
    /// unlike the league-war rows, which start with string.Empty.
    /// </summary>
    public MSGS2C_NEWFVF_ALLINFO()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_ALLINFO)
    {
        nOwnerFamilyID = 0;
    }
}
//////////////////////////////////////////////////////
public class TradeWarBidListInfo
{
    [Member(0)]
    public uint nFamilyID;
    [Member(1, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string szFamilyName;
    [Member(2)]
    public Int32 nTokenNum;

    /// <summary>
    /// The empty constructor leaves szFamilyName null and nFamilyID and nTokenNum at 0 until the
    /// row is filled.
    /// </summary>
    public TradeWarBidListInfo()
    {

    }
}
//////////////////////////////////////////////////////
public class TradeWarOffcialInfo
{
    [Member(0)]
    public byte ucPos;
    [Member(1)]
    public uint nRoleID;
    [Member(2, EnumDef.RoleNameMaxSize + 1)]
    public string szRoleName;

    /// <summary>
    /// As with the bid row, szRoleName stays null and the numbers stay 0 after construction.
    /// </summary>
    public TradeWarOffcialInfo()
    {

    }
}
//////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_BIDRANKLIST : MSGS2C_NEWFVF
{
    [Member(0)]
    public Int32 nSelfTokenNum;             //自己所在产出待令的令牌数量
    /// <summary>
    /// num names bidList as its array; nSelfTokenNum is signed and comes first.
    /// </summary>
    [Member(1, "bidList")]
    public int num;
    [Member(2)]
    public TradeWarBidListInfo[] bidList;

    public MSGS2C_NEWFVF_BIDRANKLIST()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_BIDRANKLIST)
    {
        nSelfTokenNum = 0;
        num = 0;
    }
}
//////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_UPDATEOFFICAL : MSGS2C_NEWFVF
{
    /// <summary>
    /// info is a single nested row rather than an array, and the constructor leaves it null until
    /// set.
    /// </summary>
    [Member(0)]
    public TradeWarOffcialInfo info;

    public MSGS2C_NEWFVF_UPDATEOFFICAL()

        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_UPDATEOFFICAL)
    {

    }
}
//////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_SELECTCAMP : MSGS2C_NEWFVF
{
    [Member(0)]
    public byte ucSelectCamp;

    public MSGS2C_NEWFVF_SELECTCAMP()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_SELECTCAMP)
    {
        ucSelectCamp = 0;
    }
}
///////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_MAPBUFFINFO : MSGS2C_NEWFVF
{
    [Member(0)]
    public Int32 nGainCamp;       //获取到增益的阵营
    [Member(1)]
    public Int32 buffType;

    public MSGS2C_NEWFVF_MAPBUFFINFO()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_MAPBUFFINFO)
    {
        // Both values are signed and start at 0 before the reply is filled.
        nGainCamp = 0;
        buffType = 0;
    }
}
///////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_SRONGHOLDINFO : MSGS2C_NEWFVF
{
    /// <summary>
    /// The attribute gives a fixed count of 5 instead of naming a count field, and the constructor
    /// does not allocate the array.
    /// </summary>
    [Member(0, 5)]
    public TradeWarJDInfo[] tradeJDInfo;

    public MSGS2C_NEWFVF_SRONGHOLDINFO()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_STRONGHOLDINFO)
    {
    }
}

public class TradeWarJDInfo
{
    [Member(0)]
    public Int32 id;
    [Member(1)]
    public uint occupyfamilyid;
    [Member(2, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string occupyfamilyname;
    [Member(3)]
    public Int32 hp;

    public TradeWarJDInfo()
    {
    }
}
///////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_FAMILYRANKLIST : MSGS2C_NEWFVF
{
    /// <summary>
    /// num names twsInfo, whose rows hold a family ID, a fixed-size name and a signed score.
    /// </summary>
    [Member(0, "twsInfo")]
    public int num;
    [Member(1)]
    public TradeWarScoreRInfo[] twsInfo;

    public MSGS2C_NEWFVF_FAMILYRANKLIST()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_FAMILYRANKLIST)
    {
        num = 0;
    }
}

public class TradeWarScoreRInfo
{
    [Member(0)]
    public uint familyid;
    [Member(1, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string familyname;
    [Member(2)]
    public Int32 score;

    public TradeWarScoreRInfo()
    {
    }
}

///////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_ROOMRESULT : MSGS2C_NEWFVF
{
    [Member(0)]
    public uint nCityMasterRoleID;
    [Member(1, EnumDef.RoleNameMaxSize + 1)]
    public string szCityMasterRoleName;
    [Member(2)]
    public uint nOccupyFamilyID;                   //王城占领者的家族ID
    [Member(3, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string szOccupyFamilyName;
    /// <summary>
    /// Both ranking arrays take their fixed size of FamilyDefine.MAXCOUNTRYSIZE from the attribute
    /// rather than from a count field, and neither array is allocated here.
    /// </summary>
    [Member(4, (int)EnumDef.FamilyDefine.MAXCOUNTRYSIZE)]
    public TradeWarScoreRInfo[] stScoreList;       //杀人名次

    [Member(5, (int)EnumDef.FamilyDefine.MAXCOUNTRYSIZE)]
    public TradeWarKillRInfo[] stKillList;         //杀戮名次

    public MSGS2C_NEWFVF_ROOMRESULT()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_ROOMRESULT)
    {
        nCityMasterRoleID = 0;
        nOccupyFamilyID = 0;
    }
}
///////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_SELECTCAMPRESULT : MSGS2C_NEWFVF
{
    /// <summary>
    /// The reply has no fields; its sub-type alone carries the meaning.
    /// </summary>
    public MSGS2C_NEWFVF_SELECTCAMPRESULT()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_SELECTCAMP_RESULT)
    {

    }
}
public class MSGS2C_NEWFVF_LEAGUEINFO : MSGS2C_NEWFVF
{
    [Member(0)]
    public byte type;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public TradeWarServerInfo[] data;
    /// <summary>
    /// twsi has no Member attribute and is created empty with each instance. Within this class it
    /// is filled only by DisposData.
    /// </summary>
    public List<TradeWarServerInfo> twsi = new List<TradeWarServerInfo>();
    public MSGS2C_NEWFVF_LEAGUEINFO() :
        base((byte)Fvf_SubMsgId.MSGS2C_FVF_LEAGUEINFO)
    {
        num = 0;
        type = 0;
    }

    /// <summary>
    /// Copies every data entry into twsi in index order and then sorts the list; when data is null,
    /// twsi is left unchanged. Each call appends again, so two calls on one message leave every
    /// entry in twsi twice.
    /// </summary>
    public void DisposData()
    {
        if (data == null)
            return;
        for (int i = 0; i < data.Length; i++)
        {
            twsi.Add(data[i]);
        }
        // For example, rows with (flag, rank) of (2, 1), (1, 5) and (1, 3) end up ordered as (1,
        // 3), (1, 5), (2, 1).
        twsi.Sort(SortList);
    }

    /// <summary>
    /// Orders the rows by ascending nFlag, and rows with the same flag by ascending nRank.
    /// </summary>
    int SortList(TradeWarServerInfo twA, TradeWarServerInfo twB)
    {
        if (twA.nFlag < twB.nFlag)
            return -1;
        else if (twA.nFlag == twB.nFlag)
        {
            // For equal flags, rank 3 against rank 2 gives 1, which places the rank-3 row after
            // the rank-2 row.
            return twA.nRank >= twB.nRank ? 1 : -1;
        }
        else
            return 1;
    }
}

public class TradeWarServerInfo
{
    [Member(0)]
    public Int32 nFlag;
    [Member(1)]
    public Int32 nRank;
    [Member(2, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string szFamilyName;
    [Member(3)]
    public byte winflag;        //胜利标识 0表示耍雷；1表示胜利；2表示失败

    public TradeWarServerInfo()
    {
    }
}
//////////////////////////////////////////////////////////////
public class MSGS2C_NEWFVF_UPDATECONDREWARD : MSGS2C_NEWFVF
{
    [Member(0)]
    public uint condwincount;
    [Member(1)]
    public byte status;

    /// <summary>
    /// condwincount is unsigned and status is a byte, and both start at 0 before the reply is
    /// filled.
    /// </summary>
    public MSGS2C_NEWFVF_UPDATECONDREWARD()
        : base((byte)Fvf_SubMsgId.MSGS2C_FVF_UPDATECONDREWARD)
    {
        condwincount = 0;
        status = 0;
    }
}

public class MSGS2C_NEWFVF_BEGINTIP : MSGS2C_NEWFVF
{
    [Member(0)]
    public Int32 round;

    /// <summary>
    /// round is a signed Int32 and starts at 0 until the reply is filled.
    /// </summary>
    public MSGS2C_NEWFVF_BEGINTIP() :
        base((byte)Fvf_SubMsgId.MSGS2C_FVF_BEGINTIP)
    {
        round = 0;
    }
}
