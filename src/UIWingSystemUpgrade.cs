/*
 * Drives the wing window's upgrade tab, switching between the system-level page and the soul page
 * and sending the level-up request. Show resolves the child widgets once through InitComponent,
 * then picks the page from the static wantOpenSpecial. SetUpgradeInfo fills the level, experience,
 * property rows and goods cells, and keeps a selected goods ID that SendUpgrade sends and clicks
 * on cells change. FixedUpdate polls the static bRefresh and bRefreshNum flags and redraws at the
 * next physics step. CheckUpRed and UIWingSystemJP.CheckJPRed compute the static flags that
 * ShowRed turns into the two tab dots.
 */
using UnityEngine;

/// <summary>
/// Upgrade tab of the wing window, with two pages: the system level (its properties now and at the
/// next level, the experience, the goods that feed it: Item_WingSUpCost) and the wing souls
/// (UIWingSystemJP). wantOpenSpecial 2 opens the soul page.
/// </summary>
public class UIWingSystemUpgrade : MonoBehaviour
{
    const int MaxProNum = 5;

    public static int wantOpenSpecial = 0;
    public static bool HaveUpRedTip = false;
    /// <summary>Raised when the wing data changes; the next FixedUpdate redraws the level page.</summary>
    public static bool bRefresh = false;
    /// <summary>Raised when goods came or went; the next FixedUpdate recounts the goods cells.</summary>
    public static bool bRefreshNum = false;

    bool bInit = false;
    Transform tranUp;
    UIWingSystemJP ujp;
    UILabel labLevel;
    UILabel labExp;
    Item_WingSUpInfo[] proItems = new Item_WingSUpInfo[MaxProNum];
    Item_WingSUpCost[] costItems;
    uint selectID = 0;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        tranUp = transform.FindChild("Upgrade");
        ujp = transform.FindChild("UIWingSystemJP").GetComponent<UIWingSystemJP>();
        labLevel = tranUp.FindChild("LabLevel").GetComponent<UILabel>();
        labExp = tranUp.FindChild("LabExp").GetComponent<UILabel>();
        for (int i = 0; i < MaxProNum; i++)
            proItems[i] = tranUp.FindChild("Item_WingSUpInfo" + i).GetComponent<Item_WingSUpInfo>();
        // The array is sized from upGoodList, so the scene needs one Item_WingSUpCost child per
        // goods entry, numbered from 0. A missing child makes GetComponent on a null Transform
        // throw.
        costItems = new Item_WingSUpCost[UnitySingleton<DataManager>.Instance.wingConfig.upGoodList.Count];
        for (int i = 0; i < costItems.Length; i++)
            costItems[i] = tranUp.FindChild("Item_WingSUpCost" + i).GetComponent<Item_WingSUpCost>();
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        if (wantOpenSpecial == 2)
            ShowSoul();
        else
            ShowUpgrade();
        // The request is cleared after use, so a later Show without a new request opens the level
        // page.
        wantOpenSpecial = 0;
        ShowRed();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void ShowSoul()
    {
        tranUp.gameObject.SetActive(false);
        ujp.Show();
    }

    void ShowUpgrade()
    {
        ujp.Hide();
        tranUp.gameObject.SetActive(true);
        SetUpgradeInfo();
    }

    /// <summary>The level, its properties against the next level's, the experience and the goods that feed it.</summary>
    void SetUpgradeInfo()
    {
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        DataManager dm = UnitySingleton<DataManager>.Instance;
        WingSystemLevelInfo cur = dm.GetWingSystemLevelInfo((int)player.WingSystemUpLevel);
        WingSystemLevelInfo next = dm.GetWingSystemLevelInfo((int)player.WingSystemUpLevel + 1);
        labLevel.text = dm.Format(5509003, player.WingSystemUpLevel);
        // At the last level, where no next entry exists, the label shows the text for that key
        // instead of a count. Otherwise it shows experience over the current level's NeedExp, for
        // example 30/100.
        labExp.text = next == null ? dm.GetString(5509004) : player.WingSystemExp + "/" + (cur == null ? 0 : cur.NeedExp);
        // Rows follow the next level's property list, or the current one at the last level. With
        // neither, every row hides.
        WingSystemLevelInfo shown = next ?? cur;
        for (int i = 0; i < MaxProNum; i++)
        {
            if (shown == null || i >= shown.wpi.Count)
            {
                proItems[i].Hide();
                continue;
            }
            wingPropInfo p = shown.wpi[i];
            wingPropInfo now = cur == null ? null : cur.wpi.Find(w => w.Type == p.Type);
            int curV = now == null ? 0 : now.Value;
            // Each row gets the current value of the same type and the gain to the next level.
            // With current 100 and next 150, that is 100 and 50. At the last level the gain is 0,
            // and a type that is new at the next level starts from 0.
            proItems[i].SetUpgradeData(p.Type, curV, next == null ? 0 : p.Value - curV);
        }
        for (int i = 0; i < costItems.Length; i++)
        {
            costItems[i].SetData(dm.wingConfig.upGoodList[i]);
            // selectID persists across redraws. Only while it is 0 does the first goods the player
            // owns become selected, with the first cell as fallback. An earlier choice is kept
            // even after its count drops to zero.
            if (selectID == 0 && costItems[i].GethaveNum() > 0)
                selectID = costItems[i].GetUpGoodID();
        }
        if (selectID == 0 && costItems.Length > 0)
            selectID = costItems[0].GetUpGoodID();
        foreach (Item_WingSUpCost c in costItems)
            c.SetSelect(selectID);
    }

    /// <summary>Feeds the chosen goods: not at the last level, and only when the player has one.</summary>
    void SendUpgrade()
    {
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (UnitySingleton<DataManager>.Instance.GetWingSystemLevelInfo((int)player.WingSystemUpLevel + 1) == null)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5509004));
            return;
        }
        if (player.GetSameGoodsNum((int)selectID) == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(selectID);
            return;
        }
        MSGC2S_WING_SYSTEM_UPGRADE msg = new MSGC2S_WING_SYSTEM_UPGRADE();
        msg.nStuffID = selectID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void _OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "ToggleUp":
                ShowUpgrade();
                break;
            case "ToggleSoul":
                ShowSoul();
                break;
            case "Btn_Up":
                SendUpgrade();
                break;
            default:
                // Any other click selects a goods cell when the clicked object carries
                // Item_WingSUpCost. Other objects are ignored.
                Item_WingSUpCost cost = go.GetComponents<Item_WingSUpCost>().Length > 0 ? go.GetComponent<Item_WingSUpCost>() : null;
                if (cost != null)
                {
                    selectID = cost.GetUpGoodID();
                    foreach (Item_WingSUpCost c in costItems)
                        c.SetSelect(selectID);
                }
                break;
        }
    }

    /// <summary>The red dots of the two pages.</summary>
    public void ShowRed()
    {
        transform.FindChild("Toggles/ToggleUp/objRed").gameObject.SetActive(HaveUpRedTip);
        transform.FindChild("Toggles/ToggleSoul/objRed").gameObject.SetActive(UIWingSystemJP.HaveRedTip);
    }

    /// <summary>Red when the system can rise a level and the player has a goods that feeds it.</summary>
    public static void CheckUpRed()
    {
        HaveUpRedTip = false;
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        DataManager dm = UnitySingleton<DataManager>.Instance;
        // With no player, or at the last level, the dot stays off.
        if (player == null || dm.GetWingSystemLevelInfo((int)player.WingSystemUpLevel + 1) == null)
            return;
        HaveUpRedTip = dm.wingConfig.upGoodList.Exists(u => player.GetSameGoodsNum((int)u.stuffID) > 0);
    }

    void FixedUpdate()
    {
        if (bRefreshNum)
        {
            bRefreshNum = false;
            // Only the owned counts are redrawn. The selection and the property rows stay as they
            // are.
            foreach (Item_WingSUpCost c in costItems)
                c.ShowMyHaveNum();
        }
        if (bRefresh)
        {
            bRefresh = false;
            // The level page is redrawn only while it is visible, but the dots are always updated.
            if (tranUp.gameObject.activeSelf)
                SetUpgradeInfo();
            ShowRed();
        }
    }
}
