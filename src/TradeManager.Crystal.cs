/// <summary>The crystal battle's round and the seconds it has left (MSGS2C_CRYSTAL_ROUND).</summary>
public partial class TradeManager
{
    int warRound;
    int warEndSecond;

    public void SetTradeWarRound(int round, int lastTime)
    {
        warRound = round;
        warEndSecond = (int)Global.ServerTimeForSecond + lastTime;
    }

    /// <summary>The round, and the seconds it has left (0 when over).</summary>
    public int GetTradeWarRound(out int lastTime)
    {
        lastTime = System.Math.Max(0, warEndSecond - (int)Global.ServerTimeForSecond);
        return warRound;
    }
}
