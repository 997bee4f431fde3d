/// <summary>
/// Two logon commands. Both inherit byCmd 104 from LogonUserCmd and set their own byParam: 31 for
/// the one carrying a ServerInfo array counted by num, and 32 for the one carrying accid, zone and
/// game-type values plus nettype.
/// </summary>
public class LoginReturnServerListCmd : LogonUserCmd
{
	public LoginReturnServerListCmd()
	{
		this.byParam = 31;
		this.accid = 0U;
		this.num = 0;
	}

	[Member(0)]
	public uint accid;

	[Member(1, "data")]
	public int num;

	[Member(2)]
	public ServerInfo[] data;
}

public class ServerInfo
{
	public ServerInfo()
	{
		this.state = 0;
		this.mark = 0;
		this.userNum = 0;
		this.szName = string.Empty;
		this.szZoneName = string.Empty;
	}

	[Member(0)]
	public int zoneid;

	[Member(1)]
	public int gametype;

	[Member(2)]
	public int zoneindex;

	[Member(3)]
	public int state;

	[Member(4)]
	public int showindex;

	[Member(5, 32)]
	public string szName;

	[Member(6)]
	public int mark;

	[Member(7)]
	public int sign;

	[Member(8, 32)]
	public string szZoneName;

	/// <summary>
	/// userNum has no Member attribute, unlike every other ServerInfo field.
	/// </summary>
	public int userNum;
}

public class SelectServerQuestCmd : LogonUserCmd
{
	public SelectServerQuestCmd()
	{
		this.byParam = 32;
		this.accid = 0U;
		this.zoneindex = 0;
		this.zoneid = 0;
		this.gametype = 0;
	}

	[Member(0)]
	public uint accid;

	[Member(1)]
	public int zoneindex;

	[Member(2)]
	public int zoneid;

	[Member(3)]
	public int gametype;

	[Member(4)]
	public int nettype;
}
