using UnityEngine;

/// <summary>
/// JL tab of the wing window: the well lines' bonus (Itme_GWCQP), the chosen line (Btn_Line0..2)
/// with its level now and next, the goods that raise it (Item_WingJLGood0...) and Btn_JL.
/// </summary>
public class UIWingSystemJL : MonoBehaviour
{
    public static bool HaveRedTip = false;
    /// <summary>Raised when the wing data changes; the next FixedUpdate redraws the tab.</summary>
    public static bool bRefresh = false;
    /// <summary>Raised when goods came or went; the next FixedUpdate recounts the goods cells.</summary>
    public static bool bRefreshNum = false;

    bool bInit = false;
    int curLine = 0;
    uint selectID = 0;
    Itme_GWCQP itemGW;
    UILabel labName;
    UILabel labLevel;
    UILabel labPro;
    Item_WingJLGood[] goodItems;

    static WingJL Config
    {
        get { return UnitySingleton<DataManager>.Instance.wingConfig.wJL; }
    }

    static uint CurLv(WingJLPro line)
    {
        ServerWingInfo swi = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(line.listID);
        return swi == null ? 0u : swi.curLv;
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        itemGW = transform.FindChild("Itme_GWCQP").GetComponent<Itme_GWCQP>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLevel = transform.FindChild("LabLevel").GetComponent<UILabel>();
        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        goodItems = new Item_WingJLGood[Config.needGoods.Count];
        for (int i = 0; i < goodItems.Length; i++)
            goodItems[i] = transform.FindChild("Item_WingJLGood" + i).GetComponent<Item_WingJLGood>();
    }

    public void ShowUI()
    {
        InitComponent();
        gameObject.SetActive(true);
        SetInfo();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>The chosen line's name, its level, its value and chapter now and at the next level, and the goods.</summary>
    void SetInfo()
    {
        DataManager dm = UnitySingleton<DataManager>.Instance;
        itemGW.SetData();
        if (curLine >= Config.wJLProList.Count)
            return;
        WingJLPro line = Config.wJLProList[curLine];
        uint lv = CurLv(line);
        WingJLLevel cur = line.GetOneWingJLLevelByLv((int)lv);
        WingJLLevel next = line.GetOneWingJLLevelByLv((int)lv + 1);
        labName.text = dm.GetString(line.nameID);
        labLevel.text = dm.Format(5509003, lv);
        labPro.text = dm.Format(5509005, (cur == null ? 0 : cur.value) / 10f, (cur == null ? 0 : cur.chapter) / 10f)
            + "\n" + (next == null ? dm.GetString(5509004) : dm.Format(5509006, next.value / 10f, next.chapter / 10f, next.needNum));
        for (int i = 0; i < goodItems.Length; i++)
        {
            goodItems[i].SetData(Config.needGoods[i]);
            if (selectID == 0 && goodItems[i].GethaveNum() > 0)
                selectID = goodItems[i].GetUpGoodID();
        }
        if (selectID == 0 && goodItems.Length > 0)
            selectID = goodItems[0].GetUpGoodID();
        foreach (Item_WingJLGood g in goodItems)
            g.SetSelect(selectID);
    }

    /// <summary>Raises the chosen line with the chosen goods: not at its last level, and only with enough of it.</summary>
    void SendJL()
    {
        WingJLPro line = Config.wJLProList[curLine];
        WingJLLevel next = line.GetOneWingJLLevelByLv((int)CurLv(line) + 1);
        if (next == null)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5509004));
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)selectID) < next.needNum)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(selectID);
            return;
        }
        MSGC2S_WING_JL msg = new MSGC2S_WING_JL();
        msg.nListID = (uint)line.listID;
        msg.nStuffID = selectID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void _OnClick(GameObject go)
    {
        if (go.name == "Btn_JL")
        {
            SendJL();
            return;
        }
        if (go.name.StartsWith("Btn_Line"))
        {
            int.TryParse(go.name.Substring("Btn_Line".Length), out curLine);
            SetInfo();
            return;
        }
        Item_WingJLGood good = go.GetComponents<Item_WingJLGood>().Length > 0 ? go.GetComponent<Item_WingJLGood>() : null;
        if (good != null)
        {
            selectID = good.GetUpGoodID();
            foreach (Item_WingJLGood g in goodItems)
                g.SetSelect(selectID);
        }
    }

    /// <summary>Red when a line can rise a level with goods the player has.</summary>
    public static void CheckRedTip()
    {
        MainPlayer player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        HaveRedTip = player != null && Config.wJLProList.Exists(line =>
        {
            WingJLLevel next = line.GetOneWingJLLevelByLv((int)CurLv(line) + 1);
            return next != null && Config.needGoods.Exists(g => player.GetSameGoodsNum((int)g.gdID) >= next.needNum);
        });
    }

    void FixedUpdate()
    {
        if (bRefreshNum)
        {
            bRefreshNum = false;
            foreach (Item_WingJLGood c in goodItems)
                c.ShowMyHaveNum();
        }
        if (bRefresh)
        {
            bRefresh = false;
            SetInfo();
        }
    }
}
