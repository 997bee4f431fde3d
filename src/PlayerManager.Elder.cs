/// <summary>The elders' data: kept on the main player, then the open enchant panel redraws.</summary>
public partial class PlayerManager
{
    public void AddElderHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_ELDER_INFO>(msg =>
        {
            Main.SetElderInfo(msg);
            UIElderSkillUP.refreshUI = true;
        });
        net.AddHandler<MSGS2C_GOODS_LIST>(msg => UIElderSkillUP.refreshUI = true);
    }
}
