/*
 * Window whose TiaoZhuan opens the like page through DataManager, sends the server an evaluate
 * message of type 2 and then closes. On the map scene, FixedUpdate switches on its UIBg background
 * component after a short delay.
 */
using UnityEngine;

public class UIFBDianZan : UIWindow
{
    public UIFBDianZan()
    {

    }

    private bool UIBgIsSet;
    /// <summary>
    /// Number of FixedUpdate ticks on the map scene before UIBg is enabled; it counts down once and
    /// is never reset.
    /// </summary>
    private int DlayFrame = 6;


    public override void Show()
    {

        base.Show();
    }
    public override void Hide()
    {
        base.Hide();

    }
    public void TiaoZhuan()
    {
        UnitySingleton<DataManager>.Instance.OpenFBDianZhan();
        MSGC2S_MISC_EVALUATE Msg = new MSGC2S_MISC_EVALUATE();
        Msg.type = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
        Hide();
    }
    void FixedUpdate()
    {
        if (!UIBgIsSet && SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            DlayFrame--;
            if (DlayFrame <= 0)
            {
                UIBgIsSet = true;
                transform.FindChild("UIBg").GetComponent<UIBG>().enabled = true;
            }
        }
    }
}
