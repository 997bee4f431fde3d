using UnityEngine;

/// <summary>
/// The pet's window (the HUD's Btn_Pet): the level tab UIGenieUp (Btn_TabUp) and the evolution tab
/// UIGenieEvolution (Btn_TabEvo); Btn_Up feeds the bag's level experience goods (MSGC2S_PET_LEVELUP).
/// </summary>
public class UIGenie : UIWindow
{
    /// <summary>1 opens the level tab's soul panel on its next Show.</summary>
    public static int SpecialID2;

    UIGenieUp uiUp;
    UIGenieEvolution uiEvo;

    public override void InitUI()
    {
        uiUp = transform.Find("UIGenieUp").GetComponent<UIGenieUp>();
        uiEvo = transform.Find("UIGenieEvolution").GetComponent<UIGenieEvolution>();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        uiEvo.Hide();
        uiUp.Show();
    }

    /// <summary>A way to the pet: SpecialType2 1 opens the level tab's soul panel.</summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        SpecialID2 = gwInfo.SpecialType2;
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_TabUp":
                uiEvo.Hide();
                uiUp.Show();
                break;
            case "Btn_TabEvo":
                uiUp.Hide();
                uiEvo.Show();
                break;
            case "Btn_Up":
                UIGenieUp.CheckUp();
                if (UIGenieUp.HaveRedTip)
                    UnitySingleton<NetManager>.Instance.SendMsg(new MSGC2S_PET_LEVELUP());
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(9170032));
                break;
            case "Btn_CloseUI":
                Hide();
                break;
        }
    }
}
