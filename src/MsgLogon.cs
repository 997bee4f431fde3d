/// <summary>
/// Logon command classes that share one base. LogonUserCmd sets byCmd to 104, and because the base
/// constructor runs first, each subclass then sets only its own byParam: 120, 16, 30, 39 or 43. The
/// three login variants differ in fields: 30 has a byte array mac, 39 and 43 use a mac string with
/// attribute argument 64, and 43 adds szIDFA, szIMEI and nettype.
/// </summary>
public class LogonUserCmd : NullUserCmd
{
	public LogonUserCmd()
	{
		this.byCmd = 104;
	}
}

public class UserVerifyVerCmd : LogonUserCmd
{
	public UserVerifyVerCmd()
	{
		this.byParam = 120;
		// version is read from LoginInfo.GameVersion each time an instance is constructed; reserve
		// is left at 0.
		this.version = LoginInfo.GameVersion;
	}

	[Member(0)]
	public uint reserve;

	[Member(1)]
	public uint version;
}

public class ReturnClientIP : LogonUserCmd
{
	public ReturnClientIP()
	{
		this.byParam = 16;
	}

	[Member(0, 16)]
	public string pstrIP;
}

public class UserLoginInLoginCmd : LogonUserCmd
{
	public UserLoginInLoginCmd()
	{
		this.byParam = 30;
		this.nettype = 0;
	}

	[Member(0, 48)]
	public string pstrName;

	[Member(1, 16)]
	public string pstrPassword;

	[Member(2)]
	public int gmaetype;

	[Member(3)]
	public byte[] mac;

	[Member(4)]
	public int nettype;
}

public class UserLoginBaseInLoginCmd : LogonUserCmd
{
	public UserLoginBaseInLoginCmd()
	{
		this.byParam = 39;
	}

	[Member(0, 48)]
	public string pstrName;

	[Member(1, 48)]
	public string pstrPassword;

	[Member(2, 16)]
	public string pstrIP;

	[Member(3)]
	public int gmaetype;

	[Member(4, 64)]
	public string mac;

	[Member(5, 48)]
	public string pstrAccountID;
}

public class UserLoginnewInLoginCmd : LogonUserCmd
{
	public UserLoginnewInLoginCmd()
	{
		this.byParam = 43;
		this.nettype = 0;
	}

	[Member(0, 48)]
	public string pstrName;

	[Member(1, 48)]
	public string pstrPassword;

	[Member(2, 16)]
	public string pstrIP;

	[Member(3)]
	public int gmaetype;

	[Member(4, 64)]
	public string mac;

	[Member(5, 48)]
	public string pstrAccountID;

	[Member(6, 48)]
	public string szIDFA;

	[Member(7, 48)]
	public string szIMEI;

	[Member(8)]
	public int nettype;
}
