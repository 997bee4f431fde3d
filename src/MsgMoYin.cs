/// <summary>
/// The seal gold (EMoneyList.ECOIN_MOYIN_GOLD) the player holds, which the seal screens show and
/// strengthening costs; the seal answers of MsgBattley.cs carry no total of it.
/// </summary>
public class MSGS2C_MOYIN_MONEY : MSGS2C_MOYIN
{
	public MSGS2C_MOYIN_MONEY() : base(6)
	{
		this.money = 0U;
	}

	[Member(0)]
	public uint money;
}
