/*
 * Hosts the two panels of a tree window, level (Dengji) and stage (Shengjie), and shares them, the
 * current level and stage, and a level-up particle through static fields that other classes read.
 * Show resolves children and data once, falls back to the level panel when no panel was requested,
 * reads level and stage from the main player, and switches panels. If the player has no tree data,
 * Show returns before base.Show. SetGoWayInfo can request a panel from outside, and FixedUpdate
 * applies the request and stops the particle once it has finished.
 */
using UnityEngine;

public enum UIXianTree_Type
{
    Null,
    Dengji,
    Shengjie
}

public class UIGodTree : UIWindow
{
    /// <summary>
    /// wantOpenUI holds the requested panel and curShowUIType the displayed one; Hide resets both
    /// to Null so the next Show opens a panel again.
    /// </summary>
    public static UIXianTree_Type wantOpenUI = UIXianTree_Type.Null;
    public static UIXianTree_Type curShowUIType = UIXianTree_Type.Null;
    public Transform m_tfToggleDJ;	//切换到等级修改界面
    public Transform m_tfToggleSJ;
    public static UIGodTreeLevel m_uiGodTreeLevel;
    public static UIGodTreeStage m_uiGodTreeStage;
    public static int m_nLevel=1;
    public static int m_nStage=1;
    private bool m_IsInitComponent = false;
    private bool m_IsInitData = false;
    private Transform m_tfCheckMark;
    private static bool m_bPlayingUpEffect=false;

    /// <summary>
    /// True when either panel reports a pending red tip.
    /// </summary>
    public static bool HaveRedTip {
        get {
            return UIGodTreeStage.HaveRedTip || UIGodTreeLevel.HaveRedTip;
        }
    }

    private static ParticleSystem m_particleUp;              // 升级粒子
    public static XmlGodTree m_godTreeData;
    public static bool bOpenUI = false;

    private void InitComponent()
    {
        if (m_IsInitComponent)
            return;

        m_IsInitComponent = true;

        m_uiGodTreeLevel = transform.FindChild("UIGodTreeLevel").GetComponent<UIGodTreeLevel>();
        m_uiGodTreeStage = transform.FindChild("UIGodTreeStage").GetComponent<UIGodTreeStage>();
        m_tfToggleDJ = transform.FindChild("Toggles/ToggleLevel");
        m_tfToggleSJ = transform.FindChild("Toggles/ToggleStage");
        m_tfCheckMark = transform.FindChild("Toggles/Checkmark");

        m_particleUp = transform.FindChild("effect_exp").GetComponent<ParticleSystem>(); 
    }

    private void InitData()
    {
        if (m_IsInitData)
        {
            return;
        }

        m_IsInitData = true;

        m_godTreeData = UnitySingleton<DataManager>.Instance.godTreeData;
    }

    public override void Show()
    { 
        InitComponent();
        InitData();
        // Null means no panel was requested, so the level panel is the default.
        if (wantOpenUI==UIXianTree_Type.Null) {
            wantOpenUI = UIXianTree_Type.Dengji;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData == null) {
            return;
        }
        m_nLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nLevel;
        m_nStage = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nStage;

        ShowUIByType(wantOpenUI);
        CheckRedTip();
        base.Show();
    }

    private void CheckRedTip() {
        m_uiGodTreeLevel.SetRedTip();
        m_uiGodTreeStage.SetRedTip();
    }

    public override void Hide() {
        curShowUIType = UIXianTree_Type.Null;
        wantOpenUI = UIXianTree_Type.Null;
        base.Hide();
    }

    public void _OnClick(string strBtnName) {
        switch (strBtnName) {//切换到等级界面
            case "ToggleLevel":
                ShowUIByType(UIXianTree_Type.Dengji);
                break;
            case "ToggleStage": //切换到阶级修改界面
                ShowUIByType(UIXianTree_Type.Shengjie);
                break;
            default:
                break;
        }
    }

    private void ShowUIByType(UIXianTree_Type uiXianTree_Type) {
        // Showing the panel already displayed does nothing; this check depends on Hide clearing
        // curShowUIType.
        if (curShowUIType==uiXianTree_Type)
        {
            return;
        }
        curShowUIType = uiXianTree_Type;
        CloseAllUI();
        switch (uiXianTree_Type)
        {
            case UIXianTree_Type.Null:
                break;
            case UIXianTree_Type.Dengji:
                m_uiGodTreeLevel.Show();
                // The shared checkmark is moved onto the chosen toggle's local position.
                m_tfCheckMark.localPosition = m_tfToggleDJ.localPosition;
                break;
            case UIXianTree_Type.Shengjie:
                m_uiGodTreeStage.Show();
                m_tfCheckMark.localPosition = m_tfToggleSJ.localPosition;
                break;
        }
    }

    private void CloseAllUI() {
        m_uiGodTreeLevel.Hide();
        m_uiGodTreeStage.Hide();
    }

    void FixedUpdate() {
        // The request flag is consumed once, and InitComponent runs first because this can happen
        // before Show.
        if (bOpenUI) {
            bOpenUI = false;
            InitComponent();
            ShowUIByType(wantOpenUI);
        }
        // After Play, this waits until the system reports it is no longer playing, then stops it
        // and clears the flag so PlayUpEffect can start it again.
        if (m_bPlayingUpEffect && !m_particleUp.isPlaying) {
            m_particleUp.Stop();
            m_bPlayingUpEffect = false;
        }
        
    }

    static internal void SetGoWayInfo(GoWayInfo gwInfo) {
        // SpecialType is cast directly: 1 gives Dengji, 2 gives Shengjie, and 0 gives Null, which
        // Show turns into Dengji.
        wantOpenUI = (UIXianTree_Type)(gwInfo.SpecialType);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITest)) {
            bOpenUI = true;
        }
    }

    /// <summary>
    /// Uses the particle that InitComponent found; calls made while it is still playing are
    /// ignored.
    /// </summary>
    public static void PlayUpEffect()
    {
        if (!m_bPlayingUpEffect)
        {
            m_particleUp.Play();
            m_bPlayingUpEffect = true; 
        }
    }
}
