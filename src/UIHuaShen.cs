/*
 * Hosts two tabbed subpanels and switches between them, moving the Spr_check marker onto the
 * chosen toggle. The static wantOpenHSUI selects the tab: 2 means UIHuaShenTF, and any other value
 * means UIHuaShenFB. SetGoWayInfo sets it from outside and, if the window already exists, raises
 * bOpenHSUI so the next FixedUpdate switches tabs. The static bHide flag likewise lets other code
 * close the window from FixedUpdate. Hide resets the tab choice to 1.
 */
using UnityEngine;

public class UIHuaShen : UIWindow
{
    bool bInit = false;
    UIHuaShenFB UIHuaShenFB;
    Transform ToggleHSFB;
    GameObject Lock_FB;
    GameObject SprRedTip_FB;
    UIHuaShenTF UIHuaShenTF;
    Transform ToggleHSTF;
    GameObject Lock_TF;
    GameObject SprRedTip_TF;
    Transform Spr_check;
    /// <summary>
    /// Static, so it survives between openings; Show and FixedUpdate read it.
    /// </summary>
    static int wantOpenHSUI = 1;
    static bool bOpenHSUI = false;
    /// <summary>
    /// UIHuaShenFB sets this after sending its request, so the window closes on the next
    /// FixedUpdate.
    /// </summary>
    public static bool bHide = false;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        ToggleHSFB = transform.FindChild("Toggles/ToggleHSFB");
        ToggleHSTF = transform.FindChild("Toggles/ToggleHSTF");

        Lock_FB = ToggleHSFB.FindChild("Lock").gameObject;
        SprRedTip_FB = ToggleHSFB.FindChild("SprRedTip").gameObject;
        Lock_TF = ToggleHSTF.FindChild("Lock").gameObject;
        SprRedTip_TF = ToggleHSTF.FindChild("SprRedTip").gameObject;
        UIHuaShenFB = transform.FindChild("UIHuaShenFB").GetComponent<UIHuaShenFB>();
        UIHuaShenTF = transform.FindChild("UIHuaShenTF").GetComponent<UIHuaShenTF>();
        Spr_check = transform.FindChild("Toggles/Spr_check");
    }

    public override void Show()
    {
        Init();
        // All lock and red-tip markers are hidden on every Show.
        Lock_FB.SetActive(false);
        SprRedTip_FB.SetActive(false);
        Lock_TF.SetActive(false);
        SprRedTip_TF.SetActive(false);
        if (wantOpenHSUI == 2)
        {
            SelectTF();
        }
        else
        {
            SelectFB();
        }
        base.Show();
    }

    /// <summary>
    /// Receives button names from UI events; names not listed are ignored.
    /// </summary>
    public void _Onclick(string name)
    {
        switch (name)
        {
            case "ToggleHSFB":
                SelectFB();
                break;
            case "ToggleHSTF":
                SelectTF();
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }

    void SelectFB()
    {
        Spr_check.position = ToggleHSFB.position;
        UIHuaShenFB.Show();
        UIHuaShenTF.Hide();
    }

    void SelectTF()
    {
        UIHuaShenTF.Show();
        UIHuaShenFB.Hide();

        Spr_check.position = ToggleHSTF.position;
    }

    static internal void SetGoWayInfo(GoWayInfo gwInfo)
    {
        wantOpenHSUI = gwInfo.SpecialType;
        // The flag is raised only when the window exists; otherwise the next Show reads
        // wantOpenHSUI directly.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIHuaShen))
        {
            bOpenHSUI = true;
        }
    }

    public override void Hide()
    {
        wantOpenHSUI = 1;
        base.Hide();
    }

    void FixedUpdate()
    {
        if (bHide)
        {
            // Each flag is cleared before acting, so each request is handled once.
            bHide = false;
            ClearReOpenInfo();
            this.Hide();
        }
        if (bOpenHSUI)
        {
            bOpenHSUI = false;
            switch (wantOpenHSUI)
            {
                default:
                    // Init is repeated so the child references exist even if Show has not run yet.
                    Init();
                    SelectFB();
                    break;
                case 2:
                    Init();
                    SelectTF();
                    break;
            }
        }
    }
}
