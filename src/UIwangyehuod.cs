/*
 * Popup window that steps through the activities in the app config's Popup, one texture per
 * activity. Each texture loads through an AssetBundleManager coroutine started on App and appears
 * when LoadedHander receives it. Hide advances to the next activity and only truly closes after
 * the last one. Clicking the picture opens that activity's web page in a web view, and the no-tips
 * toggle reports its state to the server. On the map scene the UIBg background is enabled after a
 * six-tick delay.
 */
using UnityEngine;

public class UIwangyehuod : UIWindow
{
    public UIwangyehuod()
    {

    }

    private GameObject Gou;
    private UITexture Spr_Content;
    private string TexName;
    private int DlayFrame = 6;
    private Popup AllPopup;
    /// <summary>
    /// Index of the activity on display; it only returns to 0 after every activity has been shown.
    /// </summary>
    private int number;

    private bool UIBgIsSet;

    public static bool bInit;

    private void Init()
    {
        if (bInit)
            return;
        Gou = transform.FindChild("Btn_NoTips/Gou").gameObject;
        Gou.SetActive(false);
        Spr_Content = transform.FindChild("Spr_Content").GetComponent<UITexture>();
        AllPopup = DataManager.AppConfig.Popup;
    }
    public override void Show()
    {
        Init();

        ShowTex();

        base.Show();
    }

    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // The Unity null check catches a window destroyed before the asynchronous load finished.
        if (this != null && request != null)
        {
            Texture tex = request.GetAsset<Texture>();
            if (tex != null)
            {
                Spr_Content.mainTexture = tex;
                Spr_Content.enabled = true;
            }
        }
    }
    void ShowTex()
    {
        // When number is out of range, TexName keeps its earlier value; with no activities it
        // stays empty, so the shared AllPopup.Texture is loaded instead.
        if (AllPopup.activities.Count > number)
        {
            TexName = AllPopup.activities[number].Texture;
        }
        if (!string.IsNullOrEmpty(TexName))
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(TexName, LoadedHander));
        else
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(AllPopup.Texture, LoadedHander));
    }

    public override void Hide()
    {
        // With 3 activities, Hide at index 0 moves to 1 and shows the second texture, while Hide
        // at index 2 moves to 3, resets to 0 and really closes.
        ++number;
        if (number >= AllPopup.activities.Count)
        {
            number = 0;
            base.Hide();
        }
        else
        {
            ShowTex();
        }
    }

    private void OpenWebac()
    {
        string AC=string.Empty;

        // Region 1 URLs get the user and zone appended as a query, but only when both are known
        // and the URL is non-empty; other regions use the URL unchanged.
        if (AllPopup.activities[number].regionID==1)
        {
            AC = AllPopup.activities[number].WEBAC;

            if (UITopRight_Btn.userID != string.Empty && UITopRight_Btn.zoneID != 0 && !string.IsNullOrEmpty(AC))
            {
                AC = AC + "?userid=" + UITopRight_Btn.userID + "&&zoneid=" + UITopRight_Btn.zoneID;

            }
        }
        else
        {
            AC = AllPopup.activities[number].WEBAC;
        }
    
        
        if (AC != string.Empty)
        {
            //Webview 打开
            SDKManager.sdk.OpenWebView(AC);
        }
    }
    public void _OnClick(string name)
    {

        switch (name)
        {
            case "Spr_Content":
                OpenWebac();
                break;
            case "Btn_NoTips":
                {
                    // The message sends boolnum 1 when the tick is now visible and 0 when it is
                    // hidden, always with type 0.
                    Gou.SetActive(!Gou.activeSelf);
                    MSGC2S_MISC_IGNORETODAY Msg = new MSGC2S_MISC_IGNORETODAY();
                    Msg.boolnum = Gou.activeSelf == false ? 0 : 1;
                    Msg.type = 0;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
                }
                break;
            case "Btn_Close":
                Hide();
                break;
            default:
                if (LOG.LogError)
                    Debug.LogError("按钮点击错误");
                break;
        }
    }

    void FixedUpdate()
    {
        if (!UIBgIsSet && SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            // Same countdown as in other windows, so the background component is enabled only
            // after six fixed ticks on the map scene.
            DlayFrame--;
            if (DlayFrame <= 0)
            {
                UIBgIsSet = true;
                transform.FindChild("UIBg").GetComponent<UIBG>().enabled = true;
            }
        }
    }
}
