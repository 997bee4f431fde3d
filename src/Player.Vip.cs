/// <summary>The player's accumulated VIP value (MSGS2C_VIP_INFO).</summary>
public partial class Player
{
    public int m_Vip;
}
