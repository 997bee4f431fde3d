using System;

/// <summary>One worn piece's transformation state: awakened (1) or not, and the skill it carries.</summary>
public class HuaShenGoodsInfo
{
	[Member(0)]
	public uint nGoodsID;

	[Member(1)]
	public int nState;

	[Member(2)]
	public int nSkillID;
}

/// <summary>The transformation state of the player's pieces (all of them, or those that changed).</summary>
public class MSGS2C_HUASHEN_GOODS : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_GOODS() : base(8)
	{
	}

	[Member(0, "data")]
	public int num;

	[Member(1)]
	public HuaShenGoodsInfo[] data;
}

public class HuaShenTianFuInfo
{
	[Member(0)]
	public int nTianfuID;

	[Member(1)]
	public int nLevel;
}

/// <summary>The player's talents and talent points.</summary>
public class MSGS2C_HUASHEN_TIANFU_INFO : MSGS2C_HUASHEN
{
	public MSGS2C_HUASHEN_TIANFU_INFO() : base(9)
	{
		this.nPoint = 0;
	}

	[Member(0)]
	public int nPoint;

	[Member(1, "data")]
	public int num;

	[Member(2)]
	public HuaShenTianFuInfo[] data;
}

/// <summary>Asks to be carried into a copy of a kind (the transformation dungeon's stage type).</summary>
public class MSGC2S_MISC_CHUANSONG : MSGC2S_MISC
{
	[Member(0)]
	public int type;

	public MSGC2S_MISC_CHUANSONG() : base(29)
	{
		type = 0;
	}
}
