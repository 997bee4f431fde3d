/// <summary>
/// The PVP window (opened by the HUD's Btn_PVP): the arena's rewards (UIArena_Reward) and its rules
/// (UIArena_Rule, for the player's rank).
/// </summary>
public class UIPVPActive : UIWindow
{
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_ArenaReward":
                transform.Find("UIArena_Reward").GetComponent<UIArena_Reward>().Show();
                break;
            case "Btn_ArenaRule":
                transform.Find("UIArena_Rule").GetComponent<UIArena_Rule>().Show(0, UnitySingleton<DataManager>.Instance.arenaRankInfo.rank);
                break;
        }
    }
}
