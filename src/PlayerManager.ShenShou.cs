/// <summary>The divine creatures' data: kept on the main player, then the open creature window redraws.</summary>
public partial class PlayerManager
{
    public void AddShenShouHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_MA_INFO>(msg =>
        {
            Main.SetShenShouInfo(msg);
            UIShenShou.refreshUI = true;
        });
    }
}
