/// <summary>
/// Defines server-to-client message classes grouped by feature. Most groups have a root class
/// deriving from MSGLOGIC2C, whose byte constructor passes a fixed group code to the base and
/// stores a subtype in msgtype. Each concrete message calls its root with its own subtype number.
/// Fields carry Member attributes with an index. Some count fields name a paired array field in
/// that attribute. The only logic is CurrResult, which picks one round's result from the round
/// number.
/// </summary>
public class MSGS2C_SEAL_ACTIVATE : MSGS2C_SEAL
{
	/// <summary>
	/// Passes subtype 1 to the seal base; the other seal messages below pass 2 through 7 the same
	/// way, so each class maps to one subtype.
	/// </summary>
	public MSGS2C_SEAL_ACTIVATE() : base(1)
	{
		this.nSealID = 0U;
		this.nLevel = 0;
	}

	/// <summary>
	/// Member indices restart at 0 in each derived class; nLevel is a signed int here, while
	/// MSGS2C_SEAL_USE carries its level as uint.
	/// </summary>
	[Member(0)]
	public uint nSealID;

	[Member(1)]
	public int nLevel;
}

public class MSGS2C_SEAL_USE : MSGS2C_SEAL
{
	public MSGS2C_SEAL_USE() : base(2)
	{
		// All three fields start at zero; roleid appears only in this seal message, alongside the
		// same seal id and level pair.
		this.roleid = 0U;
		this.nSealID = 0U;
		this.nLevel = 0U;
	}

	[Member(0)]
	public uint roleid;

	[Member(1)]
	public uint nSealID;

	[Member(2)]
	public uint nLevel;
}

public class MSGS2C_SEAL_INFO : MSGS2C_SEAL
{
	public MSGS2C_SEAL_INFO() : base(3)
	{
		this.nUseSealID = 0U;
		this.num = 0;
	}

	[Member(0)]
	public uint nUseSealID;

	/// <summary>
	/// num's attribute names the data field, linking this count to the DevilSealInfo array declared
	/// after it; the constructor sets num to 0 but leaves data unassigned, so data is null until
	/// filled.
	/// </summary>
	[Member(1, "data")]
	public int num;

	[Member(2)]
	public DevilSealInfo[] data;
}

/// <summary>
/// Element type for MSGS2C_SEAL_INFO.data: one seal id with its level, both zeroed by the
/// constructor.
/// </summary>
public class DevilSealInfo
{
	public DevilSealInfo()
	{
		this.nSealID = 0U;
		this.level = 0;
	}

	[Member(0)]
	public uint nSealID;

	[Member(1)]
	public int level;
}

/// <summary>
/// The equip and unequip replies share the same two-field layout, an index and a result, and differ
/// only in subtype, 4 versus 5.
/// </summary>
public class MSGS2C_SEAL_PSYCHIC_EQUIP : MSGS2C_SEAL
{
	public MSGS2C_SEAL_PSYCHIC_EQUIP() : base(4)
	{
		this.nPsychicIndex = 0;
		this.nResult = 0;
	}

	[Member(0)]
	public int nPsychicIndex;

	[Member(1)]
	public int nResult;
}

public class MSGS2C_SEAL_PSYCHIC_UNEQUIP : MSGS2C_SEAL
{
	public MSGS2C_SEAL_PSYCHIC_UNEQUIP() : base(5)
	{
		this.nPsychicIndex = 0;
		this.nResult = 0;
	}

	[Member(0)]
	public int nPsychicIndex;

	[Member(1)]
	public int nResult;
}

public class MSGS2C_SEAL_PSYCHIC_UPGRADE : MSGS2C_SEAL
{
	public MSGS2C_SEAL_PSYCHIC_UPGRADE() : base(6)
	{
		this.nSealID = 0U;
		this.nPos = 0;
		this.nLevel = 0;
	}

	[Member(0)]
	public uint nSealID;

	[Member(1)]
	public int nPos;

	[Member(2)]
	public int nLevel;
}

public class MSGS2C_SEAL_PSYCHIC_DECOMPOSE : MSGS2C_SEAL
{
	public MSGS2C_SEAL_PSYCHIC_DECOMPOSE() : base(7)
	{
		this.nResult = 0;
	}

	[Member(0)]
	public int nResult;
}

/// <summary>
/// Root of the charm group. The parameterless constructor chains to this(0), so msgtype is 0 and
/// the base still receives 132. Subclasses call the byte constructor with their subtype:
/// MSGS2C_CHARM_THUMB_UP runs base(1), which passes 132 to MSGLOGIC2C and stores 1 in msgtype.
/// </summary>
public class MSGS2C_CHARM : MSGLOGIC2C
{
	public MSGS2C_CHARM() : this(0)
	{
	}

	public MSGS2C_CHARM(byte type) : base(132)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_CHARM_THUMB_UP : MSGS2C_CHARM
{
	public MSGS2C_CHARM_THUMB_UP() : base(1)
	{
		this.value = 0L;
	}

	[Member(0)]
	public long value;
}

public class MSGS2C_PLACE_FLOWERS : MSGS2C_CHARM
{
	public MSGS2C_PLACE_FLOWERS() : base(2)
	{
		this.value = 0L;
		this.type = 0;
	}

	[Member(0)]
	public long value;

	[Member(1)]
	public int type;
}

/// <summary>
/// Same root pattern as the charm group, with base code 134 and subtypes 1 to 6 defined below.
/// </summary>
public class MSGS2C_POKEDEX : MSGLOGIC2C
{
	public MSGS2C_POKEDEX() : this(0)
	{
	}

	public MSGS2C_POKEDEX(byte type) : base(134)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_POKEDEX_LEVELUP : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_LEVELUP() : base(1)
	{
		this.id = 0U;
		this.nLevel = 0U;
		this.nRemainCount = 0;
	}

	[Member(0)]
	public uint id;

	[Member(1)]
	public uint nLevel;

	[Member(2)]
	public int nRemainCount;
}

public class MSGS2C_POKEDEX_BUY : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_BUY() : base(2)
	{
		this.id = 0U;
		this.nAmountLimit = 0;
	}

	[Member(0)]
	public uint id;

	[Member(1)]
	public int nAmountLimit;
}

/// <summary>
/// Has no fields of its own; only the inherited msgtype, set to 3, distinguishes it.
/// </summary>
public class MSGS2C_POKEDEX_SALE : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_SALE() : base(3)
	{
	}
}

public class MSGS2C_POKEDEX_STAGE : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_STAGE() : base(4)
	{
		this.nQuality = 0;
		this.nStage = 0;
	}

	[Member(0)]
	public int nQuality;

	[Member(1)]
	public int nStage;
}

public class MSGS2C_POKEDEX_BUY_OPEN : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_BUY_OPEN() : base(5)
	{
		this.num = 0;
	}

	/// <summary>
	/// This count is tied by its attribute to the Pokedex_BuyInfo array below; num starts at 0 and
	/// data starts null.
	/// </summary>
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public Pokedex_BuyInfo[] data;
}

public class Pokedex_BuyInfo
{
	public Pokedex_BuyInfo()
	{
		this.id = 0U;
		this.dwLimitType = 0;
		this.nAmountLimit = 0;
	}

	[Member(0)]
	public uint id;

	[Member(1)]
	public byte dwLimitType;

	[Member(2)]
	public int nAmountLimit;
}

public class MSGS2C_POKEDEX_SKILL_LEVELUP : MSGS2C_POKEDEX
{
	public MSGS2C_POKEDEX_SKILL_LEVELUP() : base(6)
	{
		this.quality = 0U;
	}

	[Member(0)]
	public uint quality;
}

/// <summary>
/// Root of the element-skill group, with base code 135 and subtypes 1 to 6.
/// </summary>
public class MSGS2C_ELESKILL : MSGLOGIC2C
{
	public MSGS2C_ELESKILL() : this(0)
	{
	}

	public MSGS2C_ELESKILL(byte type) : base(135)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_ELESKILL_INLAY : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_INLAY() : base(1)
	{
		this.runeid = 0U;
		this.skillid = 0U;
		this.position = 0;
	}

	[Member(0)]
	public uint runeid;

	[Member(1)]
	public uint skillid;

	[Member(2)]
	public int position;
}

public class MSGS2C_ELESKILL_DECOMPOSE : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_DECOMPOSE() : base(2)
	{
		this.runeid = 0U;
	}

	[Member(0)]
	public uint runeid;

	/// <summary>
	/// The constructor does not assign value, so it keeps the C# default of 0U.
	/// </summary>
	[Member(1)]
	public uint value;
}

public class MSGS2C_ELESKILL_REMOVE : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_REMOVE() : base(3)
	{
		this.skillid = 0U;
		this.position = 0U;
		// These field types differ from MSGS2C_ELESKILL_INLAY: here position is uint and runeid is
		// int, so values copied between the two messages need a conversion.
		this.runeid = 0;
	}

	[Member(0)]
	public uint skillid;

	[Member(1)]
	public uint position;

	[Member(2)]
	public int runeid;
}

public class MSGS2C_ELESKILL_INTENSIFY : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_INTENSIFY() : base(4)
	{
		this.runeid = 0U;
		this.level = 0;
		this.num = 0;
	}

	[Member(0)]
	public uint runeid;

	[Member(1)]
	public int level;

	/// <summary>
	/// This count is paired by name with the YsSkillProInfo array data; MSGS2C_ELESKILL_GETRUNE
	/// uses the same pairing.
	/// </summary>
	[Member(2, "data")]
	public int num;

	[Member(3)]
	public YsSkillProInfo[] data;
}

public class MSGS2C_ELESKILL_GETRUNE : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_GETRUNE() : base(5)
	{
		this.runeid = 0U;
		this.quailty = 0;
		this.nStar = 0;
		this.nameID = 0;
		// iconName starts as string.Empty rather than null, and its attribute carries 32 as a
		// second argument, the same value used on name strings elsewhere in these files.
		this.iconName = string.Empty;
		this.num = 0;
	}

	[Member(0)]
	public uint runeid;

	[Member(1)]
	public int quailty;

	[Member(2)]
	public int nStar;

	[Member(3)]
	public int nameID;

	[Member(4, 32)]
	public string iconName;

	[Member(5, "data")]
	public int num;

	[Member(6)]
	public YsSkillProInfo[] data;
}

/// <summary>
/// Shared element type for the intensify and get-rune messages, holding three ints that the
/// constructor zeroes.
/// </summary>
public class YsSkillProInfo
{
	public YsSkillProInfo()
	{
		this.Type = 0;
		this.Value = 0;
		this.YsRuneNextValue = 0;
	}

	[Member(0)]
	public int Type;

	[Member(1)]
	public int Value;

	[Member(2)]
	public int YsRuneNextValue;
}

public class MSGS2C_ELESKILL_ACTIVE : MSGS2C_ELESKILL
{
	public MSGS2C_ELESKILL_ACTIVE() : base(6)
	{
		this.skillid = 0U;
		this.skillindex = 0U;
		this.ElementType = 0;
		this.level = 0;
	}

	[Member(0)]
	public uint skillid;

	[Member(1)]
	public uint skillindex;

	[Member(2)]
	public int ElementType;

	[Member(3)]
	public int level;
}

/// <summary>
/// Root of the MOYIN group with base code 133, which sits between the charm and pokedex codes even
/// though it is declared after them.
/// </summary>
public class MSGS2C_MOYIN : MSGLOGIC2C
{
	public MSGS2C_MOYIN() : this(0)
	{
	}

	public MSGS2C_MOYIN(byte type) : base(133)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_MOYIN_FEED_SOULING : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_FEED_SOULING() : base(1)
	{
		this.nSoulID = 0U;
		this.num = 0U;
	}

	[Member(0)]
	public uint nSoulID;

	[Member(1)]
	public uint num;
}

public class MSGS2C_MOYIN_QIANGHUA : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_QIANGHUA() : base(2)
	{
		this.type = 0U;
		this.level = 0U;
	}

	[Member(0)]
	public uint type;

	[Member(1)]
	public uint level;
}

public class MSGS2C_MOYIN_DECOMPOSITION : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_DECOMPOSITION() : base(3)
	{
		// addMoYinExp is the only ulong field in this file.
		this.addMoYinExp = 0UL;
	}

	[Member(0)]
	public ulong addMoYinExp;
}

public class MSGS2C_MOYIN_ISAUTODEC : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_ISAUTODEC() : base(4)
	{
		this.isSave = 0;
	}

	[Member(0)]
	public int isSave;
}

public class MSGS2C_MOYIN_AUTOCOLOR : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_AUTOCOLOR() : base(5)
	{
		this.color = 0;
	}

	[Member(0)]
	public int color;
}

/// <summary>
/// Root of the god-tree group, with base code 136 and subtypes 1 to 5.
/// </summary>
public class MSGS2C_GODTREE : MSGLOGIC2C
{
	public MSGS2C_GODTREE() : this(0)
	{
	}

	public MSGS2C_GODTREE(byte type) : base(136)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_GODTREE_GET_REWARD : MSGS2C_GODTREE
{
	public MSGS2C_GODTREE_GET_REWARD() : base(1)
	{
		this.type = 0;
		this.result = 0;
	}

	[Member(0)]
	public int type;

	[Member(1)]
	public int result;

	/// <summary>
	/// The constructor does not set nNextID or nSecondID, so both keep the default 0.
	/// </summary>
	[Member(2)]
	public int nNextID;

	[Member(3)]
	public int nSecondID;
}

public class MSGS2C_GODTREE_LEVELUP : MSGS2C_GODTREE
{
	public MSGS2C_GODTREE_LEVELUP() : base(2)
	{
		this.level = 0;
	}

	[Member(0)]
	public int level;
}

public class MSGS2C_GODTREE_STAGEUP : MSGS2C_GODTREE
{
	public MSGS2C_GODTREE_STAGEUP() : base(3)
	{
		this.stage = 0;
		this.nCurStageExp = 0;
	}

	[Member(0)]
	public int stage;

	[Member(1)]
	public int nCurStageExp;
}

public class MSGS2C_GODTREE_CUMU_REWARD : MSGS2C_GODTREE
{
	public MSGS2C_GODTREE_CUMU_REWARD() : base(4)
	{
		this.num = 0;
	}

	/// <summary>
	/// This count is linked by name to the GodTreeRewardData array; each element is a goods id and
	/// a count.
	/// </summary>
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public GodTreeRewardData[] data;
}

public class MSGS2C_GODTREE_SPECIAL_TIME : MSGS2C_GODTREE
{
	public MSGS2C_GODTREE_SPECIAL_TIME() : base(5)
	{
		this.nCount = 0;
		this.time = 0;
	}

	[Member(0)]
	public int nCount;

	[Member(1)]
	public int time;
}

public class GodTreeRewardData
{
	public GodTreeRewardData()
	{
		this.nGoodsID = 0U;
		this.nCount = 0;
	}

	[Member(0)]
	public uint nGoodsID;

	[Member(1)]
	public int nCount;
}

/// <summary>
/// Root of the HUASHEN group with base code 137; subtypes 1, 3, 6 and 7 carry no fields beyond
/// msgtype.
/// </summary>
public class MSGS2C_HUASHEN : MSGLOGIC2C
{
	public MSGS2C_HUASHEN() : this(0)
	{
	}

	public MSGS2C_HUASHEN(byte type) : base(137)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_HUASHEN_EQUIP : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_EQUIP() : base(1)
	{
	}
}

public class MSGS2C_HUASHEN_SKILL : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_SKILL() : base(2)
	{
		this.HSSkillID = 0;
	}

	[Member(0)]
	public int HSSkillID;
}

public class MSGS2C_HUASHEN_DISMANTLE : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_DISMANTLE() : base(3)
	{
	}
}

public class MSGS2C_HUASHEN_TIANFU_ACTIVITE : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_TIANFU_ACTIVITE() : base(4)
	{
		this.nTianfuID = 0;
	}

	[Member(0)]
	public int nTianfuID;
}

public class MSGS2C_HUASHEN_TIANFU_LVUP : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_TIANFU_LVUP() : base(5)
	{
		this.nTianfuID = 0;
		this.nLevel = 0;
	}

	[Member(0)]
	public int nTianfuID;

	[Member(1)]
	public int nLevel;
}

public class MSGS2C_HUASHEN_TIANFU_RESET : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_TIANFU_RESET() : base(6)
	{
	}
}

public class MSGS2C_HUASHEN_BUY_ROOM_TIME : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_BUY_ROOM_TIME() : base(7)
	{
	}
}

/// <summary>
/// Root of the hero-house group, with base code 139 and subtypes 1 to 7.
/// </summary>
public class MSGS2C_HEROHOUSE : MSGLOGIC2C
{
	public MSGS2C_HEROHOUSE() : this(0)
	{
	}

	public MSGS2C_HEROHOUSE(byte type) : base(139)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_HEROHOUSE_UPHERO : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_UPHERO() : base(1)
	{
		// activite starts at -1 rather than 0, as does the same field in MSGS2C_HEROHOUSE_UPROOM
		// and state in MSGS2C_HEROHOUSE_GETREWARD; the other fields start at 0.
		this.activite = -1;
		this.Level = 0;
		this.LvExp = 0L;
	}

	[Member(0)]
	public int activite;

	[Member(1)]
	public int Level;

	[Member(2)]
	public long LvExp;
}

public class MSGS2C_HEROHOUSE_UPROOM : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_UPROOM() : base(2)
	{
		this.activite = -1;
		this.level = 0;
		this.lvExp = 0;
	}

	[Member(0)]
	public int activite;

	[Member(1)]
	public int level;

	/// <summary>
	/// lvExp is an int here, while MSGS2C_HEROHOUSE_UPHERO holds LvExp as a long.
	/// </summary>
	[Member(2)]
	public int lvExp;
}

public class MSGS2C_HEROHOUSE_ACTIVATION_BOOK : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_ACTIVATION_BOOK() : base(3)
	{
	}
}

public class MSGS2C_HEROHOUSE_GETREWARD : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_GETREWARD() : base(4)
	{
		this.state = -1;
		this.Typeid = 0;
	}

	[Member(0)]
	public int state;

	[Member(1)]
	public int Typeid;
}

public class MSGS2C_HEROHOUSE_UPPOINT : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_UPPOINT() : base(5)
	{
		this.point = 0;
	}

	[Member(0)]
	public int point;
}

public class MSGS2C_HEROHOUSE_ACTIVATION_HERO : MSGC2S_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_ACTIVATION_HERO() : base(6)
	{
	}
}

/// <summary>
/// Element type for MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT.data: an index and a status, both starting
/// at 0.
/// </summary>
public class YBActiveData
{
	public YBActiveData()
	{
		this.index = 0;
		this.status = 0;
	}

	[Member(0)]
	public int index;

	[Member(1)]
	public int status;
}

public class MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT : MSGS2C_HEROHOUSE
{
	public MSGS2C_HEROHOUSE_REFRESH_ACHIEVEMENT() : base(7)
	{
		this.num = 0;
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public YBActiveData[] data;
}

/// <summary>
/// Root of the hero-room group, with base code 140 and subtypes 1 to 7.
/// </summary>
public class MSGS2C_HEROROOM : MSGLOGIC2C
{
	public MSGS2C_HEROROOM() : this(0)
	{
	}

	public MSGS2C_HEROROOM(byte type) : base(140)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_HEROROOM_FIGHTWIN : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_FIGHTWIN() : base(1)
	{
		this.num = 0;
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public Win_Goods[] data;
}

/// <summary>
/// Win_Goods and Sresult have identical layouts, goodsindex then goodscount. Neither has a
/// constructor, so their fields hold C# defaults.
/// </summary>
public class Win_Goods
{
	[Member(0)]
	public int goodsindex;

	[Member(1)]
	public int goodscount;
}

public class MSGS2C_HEROROOM_FIGHTLOSE : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_FIGHTLOSE() : base(2)
	{
		this.num = 0;
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public Lose_Reason[] data;
}

public class Lose_Reason
{
	[Member(0)]
	public int type;

	[Member(1)]
	public int result;
}

public class MSGS2C_HEROROOM_RADISRESULT : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_RADISRESULT() : base(3)
	{
		this.num = 0;
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public Sresult[] data;
}

public class Sresult
{
	[Member(0)]
	public int goodsindex;

	[Member(1)]
	public int goodscount;
}

public class MSGS2C_HEROROOM_BUYCOUNTRESULT : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_BUYCOUNTRESULT() : base(4)
	{
	}
}

public class MSGS2C_HEROROOM_CONVOYINFO : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_CONVOYINFO() : base(5)
	{
		this.num = 0;
	}

	/// <summary>
	/// totalhurt sits at index 0, ahead of the count and array, and the constructor does not set
	/// it, so it stays 0L.
	/// </summary>
	[Member(0)]
	public long totalhurt;

	[Member(1, "data")]
	public int num;

	[Member(2)]
	public ConvoyInfo[] data;
}

/// <summary>
/// Element of MSGS2C_HEROROOM_CONVOYINFO.data; hurt is a long, matching totalhurt in the parent
/// message.
/// </summary>
public class ConvoyInfo
{
	[Member(0)]
	public int convoyindex;

	[Member(1)]
	public int level;

	[Member(2)]
	public long hurt;
}

public class MSGS2C_HEROROOM_PROFIC : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_PROFIC() : base(6)
	{
		this.heroindex = 0;
		this.profic = 0;
	}

	[Member(0)]
	public int heroindex;

	[Member(1)]
	public int profic;
}

public class MSGS2C_HEROROOM_CURHP : MSGS2C_HEROROOM
{
	public MSGS2C_HEROROOM_CURHP() : base(7)
	{
		this.convoyindex = 0;
		this.hurt = 0L;
		this.curhp = 0L;
	}

	[Member(0)]
	public int convoyindex;

	[Member(1)]
	public long hurt;

	[Member(2)]
	public long curhp;
}

/// <summary>
/// Root of the melee group with base code 138; its subtypes run 1 to 10, and 9 and 10 are declared
/// out of numeric order.
/// </summary>
public class MSGS2C_MELEE : MSGLOGIC2C
{
	public MSGS2C_MELEE() : this(0)
	{
	}

	public MSGS2C_MELEE(byte type) : base(138)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_OCCUPATION_MELEE_RANK : MSGS2C_MELEE
{
	public MSGS2C_OCCUPATION_MELEE_RANK() : base(1)
	{
		this.num = 0;
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public MeleeRankInfo[] data;
}

public class MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL : MSGS2C_MELEE
{
	public MSGS2C_MELEE_ROUNDBATTLE_FIGHTCTRL() : base(2)
	{
		this.round = 0;
		this.remaintime = 0;
	}

	[Member(0)]
	public int round;

	[Member(1)]
	public int remaintime;
}

public class MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT : MSGS2C_MELEE
{
	public MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT() : base(3)
	{
		this.round = 0;
		this.roundresult1 = 0;
		this.roundresult2 = 0;
		this.roundresult3 = 0;
		this.remaintime = 0;
	}

	/// <summary>
	/// Maps round to one of the three per-round fields: round 1, 2 or 3 returns roundresult1,
	/// roundresult2 or roundresult3, and any other round, such as 0 or 4, returns 0. For example,
	/// with round = 2 and roundresult2 = 5 it returns 5. It has no Member attribute and is computed
	/// from the fields.
	/// </summary>
	public int CurrResult
	{
		get
		{
			int num = this.round;
			if (num == 1)
			{
				return this.roundresult1;
			}
			if (num == 2)
			{
				return this.roundresult2;
			}
			// The test is != 3, so every value outside 1 to 3 falls through to 0.
			if (num != 3)
			{
				return 0;
			}
			return this.roundresult3;
		}
	}

	[Member(0)]
	public int round;

	[Member(1)]
	public int roundresult1;

	[Member(2)]
	public int roundresult2;

	[Member(3)]
	public int roundresult3;

	[Member(4)]
	public int remaintime;
}

public class MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT : MSGS2C_MELEE
{
	public MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT() : base(4)
	{
		this.result = 0;
		this.remaintime = 0;
	}

	[Member(0)]
	public int result;

	[Member(1)]
	public int remaintime;
}

public class MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO : MSGS2C_MELEE
{
	public MSGS2C_MELEE_ROUNDBATTLE_SUFFERINFO() : base(5)
	{
		this.level = 0U;
		this.occ = 0;
		this.headpic = 0;
		this.direction = 0;
	}

	/// <summary>
	/// The constructor does not assign rolename, so it stays null until set; the other fields start
	/// at 0.
	/// </summary>
	[Member(0, 32)]
	public string rolename;

	[Member(1)]
	public uint level;

	[Member(2)]
	public byte occ;

	[Member(3)]
	public byte headpic;

	[Member(4)]
	public int direction;
}

public class MSGS2C_MELEE_SCHEDULE : MSGS2C_MELEE
{
	public MSGS2C_MELEE_SCHEDULE() : base(6)
	{
		this.stage = 0;
		this.type = 0;
		this.num = 0;
	}

	[Member(0)]
	public int stage;

	[Member(1)]
	public int type;

	[Member(2, "data")]
	public int num;

	/// <summary>
	/// Array of AllPlayerInfo paired by name with num; each entry holds a name string, a group id,
	/// a column and a result.
	/// </summary>
	[Member(3)]
	public AllPlayerInfo[] data;
}

public class AllPlayerInfo
{
	[Member(0, 32)]
	public string strName;

	[Member(1)]
	public int groupid;

	[Member(2)]
	public int column;

	[Member(3)]
	public int result;
}

public class MSGS2C_MELEE_FIRSTPLAYER_DATA : MSGS2C_MELEE
{
	/// <summary>
	/// The constructor is private, so code outside the class cannot create this type with new;
	/// MSGS2C_MELEE_FLUSHBOX_TIME has the same restriction.
	/// </summary>
	private MSGS2C_MELEE_FIRSTPLAYER_DATA() : base(9)
	{
		this.stage = 0;
		this.type = 0;
		this.nLen = 0;
	}

	[Member(0)]
	public int stage;

	[Member(1)]
	public int type;

	/// <summary>
	/// Here the count attribute names equipdata, a byte array, rather than a field called data.
	/// </summary>
	[Member(2, "equipdata")]
	public int nLen;

	[Member(3)]
	public byte[] equipdata;
}

public class MSGS2C_MELEE_STAGE : MSGS2C_MELEE
{
	public MSGS2C_MELEE_STAGE() : base(7)
	{
		this.stage = 0;
		this.round = 0;
	}

	[Member(0)]
	public int stage;

	[Member(1)]
	public int round;
}

public class MSGS2C_MELEE_ROUNDBATTLE_TRANSFER : MSGS2C_MELEE
{
	public MSGS2C_MELEE_ROUNDBATTLE_TRANSFER() : base(8)
	{
		this.roleid = 0U;
		this.regionid = 0U;
		this.teamid = 0;
		this.remaintime = 0U;
	}

	[Member(0)]
	public uint roleid;

	[Member(1)]
	public uint regionid;

	[Member(2)]
	public int teamid;

	[Member(3)]
	public uint remaintime;
}

/// <summary>
/// Element type for MSGS2C_OCCUPATION_MELEE_RANK.data. It has no constructor, so strRoleName starts
/// null and the uint fields start at 0.
/// </summary>
public class MeleeRankInfo
{
	[Member(0, 32)]
	public string strRoleName;

	[Member(1)]
	public uint nPlayerID;

	[Member(2)]
	public uint nRank;

	[Member(3)]
	public uint nScore;
}

public class MSGS2C_MELEE_FLUSHBOX_TIME : MSGS2C_MELEE
{
	private MSGS2C_MELEE_FLUSHBOX_TIME() : base(10)
	{
		this.time = 0U;
	}

	[Member(0)]
	public uint time;
}

public class MSGS2C_NEICEFANLI : MSGLOGIC2C
{
	/// <summary>
	/// Unlike the other roots, the parameterless constructor passes 0 straight to MSGLOGIC2C
	/// instead of chaining to this(0). Only the byte constructor, which subclasses use, passes 250.
	/// </summary>
	public MSGS2C_NEICEFANLI() : base(0)
	{
		this.msgtype = 0;
	}

	public MSGS2C_NEICEFANLI(byte type) : base(250)
	{
		this.msgtype = type;
	}

	[Member(0)]
	public byte msgtype;
}

public class MSGS2C_NEICEFANLI_CONDITION : MSGS2C_NEICEFANLI
{
	public MSGS2C_NEICEFANLI_CONDITION() : base(1)
	{
		this.nGem = 0;
		this.nState = 0;
	}

	[Member(0)]
	public int nGem;

	[Member(1)]
	public int nState;
}

public class MSGS2C_NEICEFANLI_RECEIVE : MSGS2C_NEICEFANLI
{
	/// <summary>
	/// Has no fields; only msgtype 2 is set through the byte constructor.
	/// </summary>
	public MSGS2C_NEICEFANLI_RECEIVE() : base(2)
	{
	}
}
