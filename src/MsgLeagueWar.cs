/*
 * Declares the LEAGUE_WAR server-to-client replies, built on a base that stores a sub-type byte
 * under MessageDefine's LEAGUE_WAR ID. The replies carry war lists, operation results, ID lists,
 * message-board entries, attack flags, kill rankings and NPC states. Most of them pair an Int32
 * count with an array through the count's Member attribute, and the row types defined here start
 * with zeroed numbers and empty strings. The screen reply passes the literal 1 as its sub-type,
 * while the others take theirs from LeagueWarS2CMessage.
 */
using System;
/// <summary>
/// 新版联盟战跨服逻辑-新版
/// </summary>
public class MSGS2C_LEAGUE_WAR : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// Chaining to sub-type 0 lets the base be constructed without a reply kind.
    /// </summary>
    public MSGS2C_LEAGUE_WAR() : this(0) { }

    public MSGS2C_LEAGUE_WAR(byte utype)
        : base((byte)MessageDefine.MSGSERVERTOCLIENT_LEAGUE_WAR)
    {
        msgtype = utype;
    }
}

///返回玩家所在服务器的战斗列表本服索引为0.
public class MSGS2C_LEAGUE_WAR_SCREEN : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// The league war's sub-ID 1 (LeagueWarS2CMessage starts at 3). num pairs with data by name.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public TradeLeagueWarInfo[] data;

    /// <summary>
    /// The sub-type is a literal, so it stays 1 even if LeagueWarS2CMessage is renumbered.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_SCREEN()
        : base(1)
    {
        num = 0;
    }
}

/// <summary>
/// A row of war data made of fifteen numeric fields followed by three fixed-size strings.
/// nAttackFlag is the only signed number, and each string size is a FamilyDefine constant plus one.
/// Both the screen and update replies use this row type, so a change here affects both.
/// </summary>
public class TradeLeagueWarInfo
{
    [Member(0)]
    public uint nID;
    [Member(1)]
    public uint nFamilyID;
    [Member(2)]
    public uint nServerID;
    [Member(3)]
    public uint nRank;
    [Member(4)]
    public uint nFamilyLevel;
    [Member(5)]
    public uint nGrade;
    [Member(6)]
    public uint nFamilyAllCount;
    [Member(7)]
    public uint nFamilyNowCount;
    [Member(8)]
    public uint nFamilyPower;
    [Member(9)]
    public uint nIntegral;
    [Member(10)]
    public uint nUnionID;
    [Member(11)]
    public uint nDeclareWarID;
    [Member(12)]
    public Int32 nAttackFlag;
    [Member(13)]
    public uint nBidding;
    [Member(14)]
    public uint nEnemyID;
    [Member(15, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string cFamilyName;
    [Member(16, (int)EnumDef.FamilyDefine.MASTERNAMESIZE + 1)]
    public string cChairName;
    [Member(17, (int)EnumDef.FamilyDefine.MAXSERVERNAMESIZE + 1)]
    public string cServerName;

    /// <summary>
    /// The strings start as string.Empty rather than null, so a fresh row's names can be read
    /// without a null check.
    /// </summary>
    public TradeLeagueWarInfo()
    {
        nID = 0;
        nFamilyID = 0;
        nServerID = 0;
        nRank = 0;
        nFamilyLevel = 0;
        nGrade = 0;
        nFamilyAllCount = 0;
        nFamilyNowCount = 0;
        nFamilyPower = 0;
        nIntegral = 0;
        nUnionID = 0;
        nDeclareWarID = 0;
        nAttackFlag = 0;
        nBidding = 0;
        nEnemyID = 0;
        cFamilyName = string.Empty;
        cChairName = string.Empty;
        cServerName = string.Empty;
    }
}

///操作数据
public class MSGS2C_LEAGUE_WAR_OPERATE_LIST : MSGS2C_LEAGUE_WAR
{
    [Member(0)]
    public Int32 nType; //操作类型
    [Member(1)]
    public uint nID;//返回操作的结构

    public MSGS2C_LEAGUE_WAR_OPERATE_LIST()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_OPERATE_LIST)
    {
        nType = 0;
        nID = 0;
    }
}

///玩家登陆之后需要同步的c阵营的联盟列表.
public class MSGS2C_LEAGUE_WAR_SYN_LIST : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// data is a plain uint array tied to num by name, and it stays null until filled.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public uint[] data;

    public MSGS2C_LEAGUE_WAR_SYN_LIST()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_SYN_LIST)
    {
        num = 0;
    }
}
//留言版
//- 跨服端返回留言板交易战家族联盟战留言板消息
//    -	子消息ID：0x05
//    -	消息结构：MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE

public class MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE : MSGS2C_LEAGUE_WAR
{

    [Member(0)]
    public Int32 nType; //请求留言版类型（1家族	2联盟）	, 返回的操作类型
    [Member(1)]
    public uint nMessageID;//回复的留言ID
    [Member(2)]
    public uint nID;
    /// <summary>
    /// cMessage is sized by MAX_MIND_DATA with no extra slot, unlike the name fields elsewhere that
    /// add one.
    /// </summary>
    [Member(3, (int)LeagueWarDefine.MAX_MIND_DATA)]
    public string cMessage;
    [Member(4)]
    public uint nTime;					//时间

    /// <summary>
    /// nTime is not set here and keeps its default of 0.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE)
    {
        nType = 0;
        nMessageID = 0;
        nID = 0;
        cMessage = string.Empty;
    }

}

///同步留言列表.
public class MSGS2C_LEAGUE_WAR_SYN_MESSAGE : MSGS2C_LEAGUE_WAR
{
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public TradeLeagueWarMessageInfo[] data;

    public MSGS2C_LEAGUE_WAR_SYN_MESSAGE()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_SYN_MESSAGE)
    {
        num = 0;
    }
}
/// <summary>
/// Rows of the message-board sync share cMessage's MAX_MIND_DATA size with the single-entry message
/// above.
/// </summary>
public class TradeLeagueWarMessageInfo
{
    [Member(0)]
    public uint nMessageID;
    [Member(1)]
    public uint nFromID;//自己的ID
    [Member(2, (int)LeagueWarDefine.MAX_MIND_DATA)]
    public string cMessage;
    [Member(3)]
    public uint nTime;					//时间
    /// <summary>
    /// nMessageID, nFromID and cMessage are set here, while nTime is left at its default of 0.
    /// </summary>
    public TradeLeagueWarMessageInfo()
    {
        nMessageID = 0;
        nFromID = 0;
        cMessage = string.Empty;
    }
}

///联盟列表数据更新.
public class MSGS2C_LEAGUE_WAR_UPDATE : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// nHaveSelfInfo is a signed value sent ahead of the count and rows, and it starts at 0.
    /// </summary>
    [Member(0)]
    public Int32 nHaveSelfInfo;
    [Member(1, "data")]
    public Int32 num;
    [Member(2)]
    public TradeLeagueWarInfo[] data;

    public MSGS2C_LEAGUE_WAR_UPDATE()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_UPDATE)
    {
        nHaveSelfInfo = 0;
        num = 0;
    }
}

///t同阵营自己的数据更新
public class MSGS2C_LEAGUE_WAR_FIGHT_ATTACK : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Each row pairs a player ID with a signed attack flag. num names data, and the constructor
    /// zeroes num but leaves data null.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public TradeLeagueCanAttack[] data;

    public MSGS2C_LEAGUE_WAR_FIGHT_ATTACK()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_ATTACK)
    {
        num = 0;
    }
}

public class TradeLeagueCanAttack
{
    [Member(0)]
    public uint nPlayerID;
    [Member(1)]
    public Int32 nAttackFlag;

    public TradeLeagueCanAttack()
    {
        nPlayerID = 0;
        nAttackFlag = 0;
    }
}

///玩家同步杀敌排行
public class MSGS2C_LEAGUE_WAR_KILL_RANK : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// num names data as its array of kill-rank rows, and data is null until filled.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public TradeLeagueSkillRank[] data;

    public MSGS2C_LEAGUE_WAR_KILL_RANK()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_KILL_RANK)
    {
        num = 0;
    }
}

/// <summary>
/// Player names are sized by RoleDefine.ROLENAMESIZE + 1 and family names by
/// FamilyDefine.FAMILYNAMESIZE + 1, the same family-name size that TradeLeagueWarInfo uses.
/// </summary>
public class TradeLeagueSkillRank
{
    [Member(0)]
    public uint nPlayerID;
    [Member(1)]
    public uint nRank;
    [Member(2)]
    public uint nKillNum;
    [Member(3, (int)EnumDef.RoleDefine.ROLENAMESIZE + 1)]
    public string cPlayerName;
    [Member(4, (int)EnumDef.FamilyDefine.FAMILYNAMESIZE + 1)]
    public string cFamilyName;
    public TradeLeagueSkillRank()
    {
        nPlayerID = 0;
        nRank = 0;
        nKillNum = 0;
        cPlayerName = string.Empty;
        cFamilyName = string.Empty;
    }
}

public class MSGS2C_LEAGUE_WAR_NPC_STATE : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Its rows are TradeLeagueNpcState entries, paired with num by name in the same way as the
    /// other counted replies.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public TradeLeagueNpcState[] data;

    public MSGS2C_LEAGUE_WAR_NPC_STATE()
        : base((byte)LeagueWarS2CMessage.MSGS2C_LEAGUE_WAR_NPC_STATE)
    {
        num = 0;
    }
}
