using UnityEngine;

/// <summary>
/// Base of the game's windows. UIManager makes a window's object from its prefab under the UI root,
/// calls InitUI and then Show; Hide deactivates it (the next Open makes a fresh copy) and shows again
/// the window that opened it (UIManager.SetUIReOpenData) as it was.
/// </summary>
public class UIWindow : MonoBehaviour
{
    /// <summary>The id this window was opened with (UI_ID_NAME.None for a window made otherwise).</summary>
    public UI_ID_NAME uiID = UI_ID_NAME.None;

    bool bInitUI;

    public bool IsInit
    {
        get { return bInitUI; }
    }

    /// <summary>True while the window shows (UINPCTalk cancels a box still open).</summary>
    public bool showWindow
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>True while the window's object is active.</summary>
    public bool IsShow
    {
        get { return gameObject.activeSelf; }
    }

    public virtual void InitUI()
    {
        bInitUI = true;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        UIManager ui = UnitySingleton<UIManager>.Instance;
        // A window still there (showing underneath, or hidden to open this one) is shown again as
        // it is; a closed one opens anew.
        ui.ShowUIByID(ui.TakeReOpen(uiID));
    }

    /// <summary>Forgets the window that closing this one would open again.</summary>
    protected void ClearReOpenInfo()
    {
        UnitySingleton<UIManager>.Instance.TakeReOpen(uiID);
    }

    /// <summary>Hides the window and destroys its object; the next Open makes it anew.</summary>
    public virtual void Close()
    {
        UnitySingleton<UIManager>.Instance.CloseUIByID(uiID);
    }
}
