/*
 * Drives the auction window: a column of first-level tabs (buy, sell, selling, record) and, under
 * the buy tab, one second-level button per configured buy type. Each level has one checkmark
 * object, which is moved onto the selected button. Show and _OnClick choose a panel and send the
 * matching server request. Replies are signalled through the public static refresh flags, which
 * FixedUpdate polls to open the selling list, the record list or a goods search result.
 * bWaitSendMsg blocks a second selling, record or search request until one of those flags arrives,
 * and shortcutSell opens the window straight on the sell panel instead of buy type 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAuction : UIWindow
{
    bool bInit;

    UIAuctionBuy uiBuy;
    UIAuctionSell uiSell;
    UIAuctionTip uiTip;
    GameObject checkFbtn;
    GameObject checkSbtn;
    Transform btnBuyTween;
    GameObject item_Sbtn;

    /// <summary>
    /// Holds the tab transforms keyed by object name, filled from the children of Panel_FBtn/Tabel.
    /// CheckFBtn can only mark names registered here.
    /// </summary>
    Dictionary<string, Transform> FBtnCheckList = new Dictionary<string, Transform>();
    /// <summary>
    /// Holds the second-level buttons keyed by "Item_SecondBtn" plus the buy type, filled by SetBtn
    /// and read by CheckSBtn.
    /// </summary>
    Dictionary<string, Transform> SBtnCheckList = new Dictionary<string, Transform>();

    // 解决冲突，请求发出后只允许发出一次请求
    bool bWaitSendMsg = false;

    // 当前子类型
    public int lastButType = 0;

    private void Init()
    {
        if(bInit)
            return;
        bInit = true;

        uiBuy = base.transform.FindChild("UIBuy").GetComponent<UIAuctionBuy>();
        uiSell = base.transform.FindChild("UISell").GetComponent<UIAuctionSell>();
        uiTip = base.transform.FindChild("UITip").GetComponent<UIAuctionTip>();
        checkFbtn = base.transform.FindChild("Checkmark_f").gameObject;
        checkSbtn = base.transform.FindChild("Checkmark_s").gameObject;
        btnBuyTween = base.transform.FindChild("Panel_FBtn/Tabel/Btn_Buy/Tween");
        item_Sbtn = base.transform.FindChild("Panel_FBtn/Tabel/Btn_Buy/Item_SecondBtn").gameObject;
    }

    public override void Show()
    {
        Init();

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
        // Shortcut mode skips building the buy-type buttons and only registers the tabs, which
        // CheckFBtn needs before Btn_Sell can be marked.
        if(shortcutSell == false)
        {
            SetBtn();
            Buy(2);
        }
        else
        {
            var tabel = base.transform.FindChild("Panel_FBtn/Tabel");
            for (int i = 0; i < tabel.childCount; i++)
            {
                if(!FBtnCheckList.ContainsKey(tabel.GetChild(i).name))
                    FBtnCheckList.Add(tabel.GetChild(i).name, tabel.GetChild(i));
            }
            _OnClick("Btn_Sell");
        }
        base.Show();
    }

    private void SetBtn()
    {
        AuctionBuyInfo buyinfo = UnitySingleton<DataManager>.Instance.auctionConfig.BuyInfo;
        if (buyinfo == null)
            return;

        for(int i = 0; i < buyinfo.buyType.Count; i++)
        {
            // Buttons that already exist are skipped, so repeated calls from Show and Btn_Buy add
            // no duplicates. A new button is placed 65 units lower per index, e.g. index 0 at y
            // -25 and index 2 at y -155.
            if(SBtnCheckList.ContainsKey("Item_SecondBtn" + buyinfo.buyType[i].Type))
                continue;
            // Clones the template second-level button and places it under the buy tab's Tween.
            GameObject btn = GameObject.Instantiate(item_Sbtn);
            btn.transform.parent = this.btnBuyTween;
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = new Vector3(-10.6f, -25 - 65 * i, 0);
            btn.name = "Item_SecondBtn" + buyinfo.buyType[i].Type;
            btn.transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(buyinfo.buyType[i].StringID);
            if(!SBtnCheckList.ContainsKey(btn.name))
                SBtnCheckList.Add(btn.name, btn.transform);
        }
        var tabel = base.transform.FindChild("Panel_FBtn/Tabel");
        for (int i = 0; i < tabel.childCount; i++)
        {
            if(!FBtnCheckList.ContainsKey(tabel.GetChild(i).name))
                FBtnCheckList.Add(tabel.GetChild(i).name, tabel.GetChild(i));
        }
        SetBtnPos(true);
    }

    /// <summary>
    /// Opens or folds the buy-type list and restacks the tabs after the first one 80 units apart.
    /// When open, they are pushed down by a further 60 per Tween child; with three buy-type buttons
    /// open, offsetY is 180 and the second tab sits 260 below the first.
    /// </summary>
    void SetBtnPos(bool Open)
    {
        btnBuyTween.gameObject.SetActive(Open);
        btnBuyTween.transform.localScale = Open == false ?  Vector3.zero : Vector3.one;
        for(int i = 0; i < btnBuyTween.transform.childCount; i++)
            btnBuyTween.transform.GetChild(i).gameObject.SetActive(Open);
        float offsetY = 0;
        if(Open)
            offsetY = btnBuyTween.transform.childCount * 60;
        // 调整后面位置
        var tabel = base.transform.FindChild("Panel_FBtn/Tabel");
        var tempv = tabel.GetChild(0).localPosition;
        for (int i = 1; i < tabel.childCount; i++)
            tabel.GetChild(i).localPosition = new Vector3(tempv.x, tempv.y - 80*i - offsetY, tempv.z);
    }

    /// <summary>
    /// Shows the buy panel for a buy type, hides the sell panel, and marks the buy tab and that
    /// type's button. A type with no registered button leaves the second checkmark where it was.
    /// </summary>
    public void Buy(int type)
    {
        lastButType = type;
        uiBuy.ShowBuy(type, true);
        uiSell.Hide();
        CheckFBtn("Btn_Buy");
        CheckSBtn("Item_SecondBtn" + type);
    }

    /// <summary>
    /// Called only from FixedUpdate after a search reply. It opens the buy panel on the type of the
    /// goods held in UIAuctionSell.sellGoods and selects those goods there; when no goods are held,
    /// it shows a tip instead.
    /// </summary>
    void SelectByGoods()
    {
        if(UIAuctionSell.sellGoods == null)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150521));
            return;
        }
        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(UIAuctionSell.sellGoods.OrgName);
        uiBuy.ShowBuy(goodsData.G_Type, false);
        uiSell.Hide();
        uiBuy.SelectByGoods(UIAuctionSell.sellGoods);
        CheckFBtn("Btn_Buy");
        CheckSBtn("Item_SecondBtn" + goodsData.G_Type);
    }

    /// <summary>
    /// Unlike the other panel methods, this does not move the tab checkmark, because Btn_Sell does
    /// that itself.
    /// </summary>
    public void Sell()
    {
        uiBuy.Hide();
        uiSell.Show();
    }

    public void Selling()
    {
        uiBuy.ShowSelling();
        uiSell.Hide();
        CheckFBtn("Btn_Selling");
    }

    public void Record()
    {
        uiBuy.ShowRecord();
        uiSell.Hide();
        CheckFBtn("Btn_Record");
    }

    public void UpdateGoods(uint auctionid)
    {
        uiBuy.UpdateGoods(auctionid);
    }

    public void ShowTip(Goods goods, int sellNum, int Price, int type, int sellTime = 0, uint auctionid = 0, AuctionHandler handler = null)
    {
        uiTip.ShowTip(goods, sellNum, Price, type, sellTime, auctionid, handler);
    }

    /// <summary>
    /// A single checkmark is reparented onto the named tab, so only one tab is marked at a time.
    /// Names that are not registered are ignored.
    /// </summary>
    public void CheckFBtn(string name)
    {
        if(FBtnCheckList.ContainsKey(name))
        {
            checkFbtn.transform.parent = FBtnCheckList[name];
            checkFbtn.transform.localPosition = Vector3.zero;
            checkFbtn.SetActive(true);
        }
    }

    public void CheckSBtn(string name)
    {
        if(SBtnCheckList.ContainsKey(name))
        {
            checkSbtn.transform.parent = SBtnCheckList[name];
            checkSbtn.transform.localPosition = Vector3.zero;
            checkSbtn.SetActive(true);
        }
    }

    public void _OnClick(string name)
    {
        // The name suffix is the buy type, so "Item_SecondBtn3" opens type 3. Both cached auction
        // lists are cleared first, so the new type starts from an empty list.
        if(name.StartsWith("Item_SecondBtn") == true)
        {
            UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
            UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();
            int type = int.Parse(name.Replace("Item_SecondBtn", string.Empty));
            Buy(type);
            uiSell.Hide();
        }
        else
        {
            MSGC2S_PERSONALAUCTION Msg = null;
            switch(name)
            {
                case "Btn_Buy":
                    // In shortcut mode the buy side was never built, so this does the setup Show
                    // skipped and then leaves shortcut mode.
                    if(shortcutSell == true)
                    {
                        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
                        SetBtn();
                        Buy(2);
                        shortcutSell = false;
                    }
                    else
                    {
                        //最后购买
                        UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
                        if(btnBuyTween.gameObject.activeSelf == false)
                            SetBtnPos(true);
                        Buy(lastButType);
                    }
                break;
                case "Btn_Sell":
                    // Opening the sell panel sends no request. It therefore only returns silently
                    // while another request is pending, and it does not set the wait flag.
                    if( bWaitSendMsg == true)
                        return;
                    SetBtnPos(false);
                    CheckFBtn("Btn_Sell");
                    Sell();
                break;
                case "Btn_Selling":
                    if(bWaitSendMsg == true)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                        return;
                    }
                    // The flag stays set until FixedUpdate sees one of the refresh flags, so
                    // further selling, record or search clicks only show a tip until then.
                    bWaitSendMsg = true;

                    SetBtnPos(false);

                    Msg = new MSGC2S_PERSONALAUCTION();

                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
                break;
                case "Btn_Record":
                    if(bWaitSendMsg == true)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                        return;
                    }
                    bWaitSendMsg = true;
                    SetBtnPos(false);
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LOGAUCTION>();
                break;
                case "Btn_Close":
                    Hide();
                break;
                case "Btn_Search":
                    if(bWaitSendMsg == true)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
                        return;
                    }
                    bWaitSendMsg = true;
                    // 相当于点击 全部
                    startSelect = true;
                    UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
                    UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();
                    MSGC2S_QUESTAUCTION msg = new MSGC2S_QUESTAUCTION();
                    msg.nType = -1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
                default:  
                break;
            }
        }
    }

    /// <summary>
    /// These flags are public static, so every instance shares them. FixedUpdate clears each one it
    /// reads as soon as it acts on it.
    /// </summary>
    public static bool refreshAuc = false;
    public static bool refreshSelling = false;
    public static bool refreshLog = false;
    public static bool startSelect = false;  // 选择一个货物，购买下重置(清零)
    public static bool refreshSelect = false;  // 向服务器请求来了货物信息
    public static bool shortcutSell = false; // 快捷上架

    void FixedUpdate()
    {
        // Each reply flag also clears bWaitSendMsg, which lets the tabs that send requests work
        // again.
        if(refreshSelling == true)
        {
            refreshSelling = false;
            bWaitSendMsg = false;
            Selling();
        }
        if(refreshLog == true)
        {
            refreshLog = false;
            bWaitSendMsg = false;
            Record();
        }
        if(refreshSelect == true)
        {
            refreshSelect = false;
            startSelect = false;
            bWaitSendMsg = false;
            // The search result opens under the buy tab, so the buy-type list is unfolded first.
            SetBtnPos(true);
            SelectByGoods();
        }
    }

    /// <summary>
    /// Clears the held sell goods, the search state and both cached lists, so the next Show starts
    /// from an empty state. It also sets UI_Package.bCloseThisUI when the package window is open.
    /// </summary>
    public override void Hide()
    {
        //退出时候清零,刷新会正常
        UIAuctionSell.sellGoods = null;
        
        startSelect = false;
        UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
        UnitySingleton<DataManager>.Instance.AuctionAllList.Clear();

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPackage))
        {
            UI_Package.bCloseThisUI = true;
        }

        base.Hide();
    }
}
