/// <summary>The pet's data: kept on the main player, then its open screens redraw.</summary>
public partial class PlayerManager
{
    public void AddGenieHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_PET_INFO>(OnPetInfo);
        net.AddHandler<MSGS2C_GOODS_LIST>(msg =>
        {
            UIGenieUp.CheckUp();
            UIGenieUp.refreshUI = true;
            UIGenieEvolution.refreshUI = true;
        });
    }

    void OnPetInfo(MSGS2C_PET_INFO msg)
    {
        uint oldLevel = Main.GenieLevel;
        Main.SetGenieInfo(msg);
        UIGenieUp.CheckUp();
        UIGenieEvolution.CheckRed();
        // A level-up redraws through the pop-up, which shows the old values against the new.
        if (oldLevel > 0 && Main.GenieLevel > oldLevel)
            UIGenieUp.bGenieUp = true;
        else
            UIGenieUp.refreshUI = true;
        UIGenieEvolution.refreshUI = true;
        UIRideJP.bRefresh = true;
    }
}
