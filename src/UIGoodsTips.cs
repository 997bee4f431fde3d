/*
 * Shows a tooltip window for one item and the action buttons that fit where the tooltip was opened
 * from. The ShowTip overloads and the ShowMolingGood, ShowTherionGood, ShowMoyingGood and
 * ShowYsFuShiGood methods store the item's data in shared fields (gs, gd, myMolInfo, CurrYsFsGD)
 * and record the entry context in curEnterType. They then fill one of the seven sub-panels.
 * SetUIPos and SetBtnState(int) lay out the panels and the buttons. SetBtnState starts by hiding
 * every button, shows those that fit the context, and stacks them through GetButtonPos. A click
 * comes back through _OnClick by button name, and confirmation dialogs call back into
 * OnMessageEvent, OnEvnetSend or OnMessageNeedGoodsEvent. Those handlers read the same shared
 * fields, so an item must be shown before buttons are set or clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGoodsTips : UIWindow
{

    /// <summary>
    /// The seven sub-panels are found and given a back-reference in InitUI. _OnClick and the Show
    /// methods cast some of them to specific subclasses, so the component on each prefab child must
    /// be of that type.
    /// </summary>
    UIGoodsTipBase tipEquip;
    UIGoodsTipBase tipEquipCompare;
    UIGoodsTipBase tipNormal;
    UIGoodsTipBase tipMoling;
    UIGoodsTipBase tipTherion;
    UIGoodsTipBase tipMoYing;
    UIGoodsTipBase tipYsFuShi;

    /// <summary>
    /// The concrete item instance. ShowTip(GoodsData) sets it to null, so handlers and button rules
    /// that need an instance either check it or are not reached in that case.
    /// </summary>
    Goods gs;
    /// <summary>
    /// Static data for the shown item. Many click handlers and SetBtnState read it without a null
    /// check, so it must be set by a Show call first.
    /// </summary>
    GoodsData gd;
    /// <summary>
    /// Set by InitUI. Hide checks it so that a Hide call before InitUI does not touch sub-panel
    /// fields that are not yet assigned.
    /// </summary>
    bool bInit = false;

    /// <summary>
    /// Extra data passed to ShowTip. Only the Btn_DH handler reads it, and it unboxes the value as
    /// uint, so a caller using that context must pass a boxed uint or the cast throws.
    /// </summary>
    object add_data = null; // 添加数据 ， 具体像什么数据 自己判定

    // 魔灵
    bool molingIsEquip;
    /// <summary>
    /// Instance ID of the shown moling. It is 0 when the moling was shown from item data, and then
    /// it counts as not equipped. It is sent in the equip, decompose and split messages.
    /// </summary>
    int myMolID;
    /// <summary>
    /// Set from MolIsEquipMax in ShowMolingGood. When true, SetMolButtonShow keeps the upgrade
    /// button hidden.
    /// </summary>
    bool molIsLevelMax;
    /// <summary>
    /// Config for the shown moling, looked up in ShowMolingGood. Btn_MolMake, Btn_MolFJ and
    /// SetMolButtonShow dereference it without a null check.
    /// </summary>
    MolDInfo myMolInfo;

    // 魅影
    bool moyingIsEquip;
    int myMoyID;
    bool moyIsLevelMax;
    MolDInfo myMoyInfo;

    // 元素符石
    GoodsData CurrYsFsGD;

    /// <summary>
    /// Source goods ID for the inherit request built in SendInheritWithSuit. The tip's own instance
    /// is the destination.
    /// </summary>
    uint quickInheritID;

    /// <summary>
    /// 当前进入Tip的方式
    /// </summary>
    public GoodsPosType curEnterType = GoodsPosType.OtherDefault;

    /// <summary>
    /// Count passed to MainPlayer.UseGoods on the single-use path of UseGoods. It starts at 1.
    /// </summary>
    int curUseNum = 1;

    // TIP 按钮们
    //--------------------------
    Transform tranAllBtn;

    /// <summary>
    /// Each button below is a child of tranAllBtn, found by name in InitUI. _OnClick receives the
    /// same names, so a rename must be made in both places.
    /// </summary>
    GameObject btnPM;			//拍卖
    GameObject btnSale;			//出售
    GameObject btnUse;			//使用
    GameObject btnEquip;		//装备
    GameObject btnMake;		    //打造
    GameObject btnHC;		    //合成
    GameObject btnXQ;		    //镶嵌
    GameObject btnEnchant;		//附魔
    GameObject btnReBuy;		//续费

    GameObject btnCF;		    //Split
    GameObject btnJX;		    // 精选
    GameObject btnQuick;

    GameObject btnDH;		    //兑换
    GameObject btnJS;		    //竞拍
    GameObject btnCompose;		//炼化
    GameObject btnForging;		//锻造

    // 装备按钮 显示状态
    UILabel labBtnEquip;


    // 仓库
    GameObject btnPut;			//放入
    GameObject btnOut;			//取出

    // 分解
    GameObject btnDecompose;

    // 魔灵
    GameObject btnMolEQ;        //装备
    GameObject btnMolUnEQ;        //卸下
    GameObject btnMolUp;        //升级
    GameObject btnMolMake;        //制造
    GameObject btnMolFJ;        //分解
    GameObject btnMolCF;

    UILabel labMolMake;

    // 配饰
    GameObject btnPSput;			//配饰放入
    GameObject btnPSout;			//配饰取出
    GameObject btnPSadd;			//配饰培养
    GameObject btnPSstepUp;			//配饰升阶
    GameObject btnUnrealColor;			//幻彩附加
    #region 元素符石

    GameObject btnYsFs_XQ;
    GameObject btnYsFs_ZC;
    GameObject btnYsFs_FJ;
    GameObject btnYsFs_QH;

    #endregion

    #region 魅影按钮对象
    GameObject btnMoYin_ZB;       //装备魅影
    GameObject btnMoYin_QH;       //强化魅影
    GameObject btnMoYin_HC;       //魅影合成
    GameObject btnMoYin_XX;       //魅影卸下
    GameObject btnMoYin_SJ;       //魅影售卖
    GameObject btnMoYin_FJ;     //魅影分解
    #endregion

    // 按钮显示控制
    int btnoffset;
    /// <summary>
    /// Set by SetUIPos to half the height difference when the compare panel is taller than the main
    /// panel. This keeps the buttons aligned with the shifted main panel.
    /// </summary>
    int UIoffset;
    #region 初始化
    /// <summary>
    /// Looks up every sub-panel and button by child name. A missing child makes FindChild return
    /// null, and the following GetComponent or gameObject access then throws. It must run before
    /// any Show or SetBtnState call.
    /// </summary>
    public override void InitUI()
    {
        base.InitUI();
        bInit = true;
        tipNormal = transform.FindChild("objNormal").GetComponent<UIGoodsTipBase>();
        tipEquip = transform.FindChild("objEquip").GetComponent<UIGoodsTipBase>();
        tipEquipCompare = transform.FindChild("ObjCompare").GetComponent<UIGoodsTipBase>();
        tipMoling = transform.FindChild("objMolling").GetComponent<UIGoodsTipBase>();
        tipTherion = transform.FindChild("objTherion").GetComponent<UIGoodsTipBase>();
        tipMoYing = transform.FindChild("objMoYin").GetComponent<UIGoodsTipBase>();
        tipYsFuShi = transform.FindChild("objFuShi").GetComponent<UIGoodsTipBase>();
        // Each sub-panel gets a reference back to this window.
        tipNormal.Init(this);
        tipEquip.Init(this);
        tipEquipCompare.Init(this);
        tipMoling.Init(this);
        tipTherion.Init(this);
        tipMoYing.Init(this);
        tipYsFuShi.Init(this);


        // All action buttons sit under this container. SetUIPos moves the container as a whole,
        // and GetButtonPos places buttons relative to it.
        tranAllBtn = transform.FindChild("Bottons");
        btnEquip = tranAllBtn.FindChild("Btn_Equip").gameObject;
        // This caption is switched between the equip and unequip texts by SetBtnState, because the
        // same button unequips in the EquipUI context.
        labBtnEquip = tranAllBtn.FindChild("Btn_Equip/LabT").GetComponent<UILabel>();
        btnPM = tranAllBtn.FindChild("Btn_PM").gameObject;		//拍卖
        btnSale = tranAllBtn.FindChild("Btn_Sale").gameObject;		//出售
        btnUse = tranAllBtn.FindChild("Btn_Use").gameObject;		//使用
        btnMake = tranAllBtn.FindChild("Btn_DZ").gameObject;		//打造
        btnPut = tranAllBtn.FindChild("Btn_Put").gameObject;		//放入
        btnOut = tranAllBtn.FindChild("Btn_Out").gameObject;		//取出
        btnDecompose = tranAllBtn.FindChild("Btn_Decompose").gameObject;		//分解
        btnEnchant = tranAllBtn.FindChild("Btn_Enchant").gameObject;		//附魔
        btnCompose = tranAllBtn.FindChild("Btn_Compose").gameObject;		//炼化
        btnForging = tranAllBtn.FindChild("Btn_Forging").gameObject;		//锻造
        btnHC = tranAllBtn.FindChild("Btn_HC").gameObject;		//合成
        btnXQ = tranAllBtn.FindChild("Btn_XQ").gameObject;		//镶嵌
        btnReBuy = tranAllBtn.FindChild("Btn_XF").gameObject;		//续费
        btnJX = tranAllBtn.FindChild("Btn_JX").gameObject;		    //交易所寄售
        btnDH = tranAllBtn.FindChild("Btn_DH").gameObject;		    //兑换	
        btnCF = tranAllBtn.FindChild("Btn_CF").gameObject;		    //分割
        btnJS = tranAllBtn.FindChild("Btn_JS").gameObject;		    //竞拍
        btnQuick = tranAllBtn.FindChild("Btn_Quick").gameObject;
        btnMolEQ = tranAllBtn.FindChild("Btn_MolEquip").gameObject;    //魔灵装备
        btnMolUnEQ = tranAllBtn.FindChild("Btn_MolUnEquip").gameObject;    //魔灵卸下
        btnMolUp = tranAllBtn.FindChild("Btn_MolUp").gameObject;    //魔灵升级
        btnMolMake = tranAllBtn.FindChild("Btn_MolMake").gameObject;    //魔灵制造
        btnMolFJ = tranAllBtn.FindChild("Btn_MolFJ").gameObject;     //分解
        btnMolCF = tranAllBtn.FindChild("Btn_MolCF").gameObject;     //炼化

        // Its text is chosen from myMolInfo.MakeType in SetMolButtonShow.
        labMolMake = btnMolMake.transform.FindChild("LabBtn").GetComponent<UILabel>();
        btnPSput = tranAllBtn.FindChild("Btn_PSput").gameObject;	//配饰放入
        btnPSout = tranAllBtn.FindChild("Btn_PSout").gameObject;	//配饰取出
        btnPSadd = tranAllBtn.FindChild("Btn_PSadd").gameObject;	//配饰追加
        btnPSstepUp = tranAllBtn.FindChild("Btn_PSstepUp").gameObject;	//配饰升阶
        btnUnrealColor = tranAllBtn.Find("Btn_HCFJ").gameObject;	//缤纷分解

        btnYsFs_XQ = tranAllBtn.FindChild("Btn_YsFs_XQ").gameObject;
        btnYsFs_ZC = tranAllBtn.FindChild("Btn_YsFs_ZC").gameObject;
        btnYsFs_FJ = tranAllBtn.FindChild("Btn_YsFs_FJ").gameObject;
        btnYsFs_QH = tranAllBtn.FindChild("Btn_YsFs_QH").gameObject;


        btnMoYin_ZB = tranAllBtn.FindChild("Btn_MoYin_ZB").gameObject;  //装备魅影
        btnMoYin_QH = tranAllBtn.FindChild("Btn_MoYin_QH").gameObject;  //强化魅影
        btnMoYin_HC = tranAllBtn.FindChild("Btn_MoYin_HC").gameObject;  //魅影合成
        btnMoYin_XX = tranAllBtn.FindChild("Btn_MoYin_XX").gameObject;  //魅影卸下
        btnMoYin_SJ = tranAllBtn.FindChild("Btn_MoYin_SJ").gameObject;  //魅影售卖
        btnMoYin_FJ = tranAllBtn.FindChild("Btn_MoYin_FJ").gameObject;  //魅影分解
    }

    #endregion
    #region 显示与隐藏

    /// <summary>
    /// Hides every sub-panel, not only the visible one, so the next Show call starts without a
    /// panel left over from a different item type. It then deactivates the window.
    /// </summary>
    public override void Hide()
    {
        if (bInit)
        {
            tipEquip.Hide();
            tipNormal.Hide();
            tipMoling.Hide();
            tipEquipCompare.Hide();
            tipTherion.Hide();
            tipMoYing.Hide();
            tipYsFuShi.Hide();
        }
        gameObject.SetActive(false);
        base.Hide();
    }
    #endregion

    /// <summary>
    /// Dispatches a button click by name. Most item actions first run the same safe-lock check: if
    /// the account's SafeFlag is 1 and the item is locked, the unlock window opens instead. Most
    /// cases close the tip with Hide after acting. A few cases leave it open when a function gate
    /// fails.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "CloseTip":
                Hide();
                break;
            case "Btn_Sale":
                // Both conditions must hold to divert to the unlock window. gd is dereferenced
                // here, so a tip must already be shown.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                    WantSaleGood();
                break;

            case "Btn_PM":
                // 出售前寄售
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    // Asks the server for the personal auction count. It then sets the static
                    // fields that the auction sell panel reads before opening the auction window,
                    // so they are in place when the window opens.
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PERSONALAUCTIONCOUNT>();
                    UIAuctionSell.sellGoods = gs;
                    UIAuctionSell.bShortcut = true;
                    UIAuction.shortcutSell = true;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAuction);
                    Hide();
                }
                break;
            //续费
            case "Btn_XF":
                // A RebuyGIndex of 0 means the item renews under its own index. For example,
                // RebuyGIndex 0 with GoodIndex 1001 passes 1001, while RebuyGIndex 2002 passes
                // 2002.
                UIRebuyGood.OpenRebuy(gs.ID, (gd.RebuyGIndex == 0) ? gd.GoodIndex : gd.RebuyGIndex);
                Hide();
                break;
                // 装备
            case "Btn_Equip":
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    // In the EquipUI context the item is the one being worn, so the button
                    // unequips it. SetBtnState gives the button the matching caption.
                    if (curEnterType == GoodsPosType.EquipUI)
                    {
                        SendEquipDown();
                    }
                    else
                    {
                        // When the equip panel reports error type 3, it shows its own tip instead
                        // of sending the equip request. The window closes in both branches.
                        if (((UIGoodsTipEquip)tipEquip).EquipErrType() != 3)
                        {
                            SendEquip();
                        }
                        else
                        {
                            ((UIGoodsTipEquip)tipEquip).ShowEquipTip();
                        }
                    }

                    Hide();
                }
                break;
            // 使用
            case "Btn_Use":
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                    UseGoods();
                break;
                // 分割
            case "Btn_CF":
                // Mode 2 of ShowBatch is used for splitting the stack, while UseGoods uses mode 1
                // for batch use.
                UnitySingleton<UIManager>.Instance.ShowBatch(2, gs.ID, gd.GoodIndex, gs.Amount, null);
                Hide();
                break;
                // 锻造
            case "Btn_DZ":
                /// 安全锁判断
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    // Wings go to the wing system behind function 64. Other gear goes to the
                    // equipment upgrade view behind function 10. If the gate fails, the tip stays
                    // open.
                    if (gd != null && gd.EquipPos == EQUIP_POS.EPOS_WINGS)
                    {
                        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(64, true))
                        {
                            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWIngSystem);
                            Hide();
                        }
                    }
                    else
                    {
                        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(10, true))
                        {
                            UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Upgrade);
                            Hide();
                        }
                    }
                }
                break;
            // 取出
            case "Btn_Out":											// 交易所取出
                /// 安全锁判断
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    // The Out button serves three contexts: the decompose list, the depot, and
                    // drawing compose. In any other context it only closes the tip.
                    if (curEnterType == GoodsPosType.Decompose)
                    {
                        UIDecompose.OutEquip(gs.ID);
                    }
                    else if (curEnterType == GoodsPosType.Depot)
                    {
                        // Takes the whole stack (gs.Amount) out of the depot. ucAutoFind is 1 and
                        // the backpack index is 0.
                        MSGC2S_DEPOT_OUT req = new MSGC2S_DEPOT_OUT();
                        req.nGoodID = gs.ID;
                        req.ucAutoFind = 1;
                        req.nBackPackPosIndex = 0;
                        req.bNum = gs.Amount;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
                    }
                    else if (curEnterType == GoodsPosType.DrawingCompose_)
                    {
                        UIDrawingCompose.outID = gs.ID;
                        UIDrawingCompose.bRefreshOut = true;
                    }
                    Hide();
                }
                break;
            // 放入
            case "Btn_Put":											// 交易所放入
                // The Put button mirrors Out: it goes to the decompose list, the depot, or the
                // equipment list, depending on the context the tip was opened from.
                if (curEnterType == GoodsPosType.Packet_Decompose)
                {
                    UIDecompose.PutEquip(gs);
                }
                else if (curEnterType == GoodsPosType.Packet_Depot)
                {
                    // Moves the whole stack into the depot with ucAutoFind 1 and depot index 0.
                    MSGC2S_DEPOT_IN req = new MSGC2S_DEPOT_IN();
                    req.nGoodID = gs.ID;
                    req.ucAutoFind = 1;
                    req.nDepotPosIndex = 0;
                    req.nNum = gs.Amount;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
                }
                else if (curEnterType == GoodsPosType.DuanZao)
                {
                    // Only records the ID in a static field for the equipment list to pick up.
                    UIEquipmentList.WantPutInGoodID = gs.ID;
                }
                Hide();
                break;

                // 分解
            case "Btn_Decompose":
                // Quality is checked before the upgrade level, so an item with quality 5 and
                // upgrade level 3 shows only the first warning. Either warning's OK goes through
                // OnEvnetSend, which sends the decompose and closes the tip.
                if (gd.Quality >= 4)
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150332, MessageDisposType.Decompose, OnEvnetSend, null);
                else
                {
                    if (gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0)
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150603, MessageDisposType.Decompose, OnEvnetSend, null);
                    else
                    {
                        UIDecompose.DecomposeMsg(gs.ID);
                        Hide();
                    }
                }
                break;

            case "Btn_Quick":
                if (gd != null)
                {
                    // Binds quick slot 6 to the item's GoodIndex. The tip closes only when gd is
                    // present.
                    PlayerManager.SendSetKey(uint.Parse("6"), (uint)(gd.GoodIndex));

                    Hide();

                }
                break;
            //合成
            case "Btn_HC":
                /// 安全锁判断
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    if (gd != null)
                    {
                        // Opens the synthesis window on this item's GoodIndex.
                        UIHeCheng.Open(gd.GoodIndex);
                        Hide();
                    }
                }
                break;
            //精选
            case "Btn_JX":
                if (gs != null)
                {
                    // Asks the trade depot about this instance by its ID.
                    UITradeDepot.AskJX(gs.ID);
                    Hide();
                }
                break;
            //兑换
            case "Btn_DH":
                if (add_data != null)
                {
                    // Unboxes add_data as the uint ID that the exchange request expects.
                    UITradeDepot.AskDH((uint)add_data);
                    Hide();
                }
                break;
            //竞拍
            case "Btn_JS":
                // 竞拍前寄售
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && gd.isSafeLcok == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                {
                    if (gs != null)
                    {
                        // Unlike Btn_PM, this opens no window. It hands the instance to the
                        // auction sell panel through statics and raises its refresh flag.
                        UIAuctionSell.sellGoods = gs;
                        UIAuctionSell.bRefreshPut = true;
                        Hide();
                    }
                }
                break;
            case "Btn_XQ":
                // The inlay view opens only if function 26 can be used. Otherwise the tip stays
                // open.
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(26, true))
                {
                    UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Inlay);
                    Hide();
                }
                break;
            // 魔灵装备
            case "Btn_MolEquip":
                OnMolingEquip(true);
                break;
            // 魔灵取下
            case "Btn_MolUnEquip":
                OnMolingEquip(false);
                break;
            // 魔灵升级
            case "Btn_MolUp":
                ShowMolingUp();
                break;
            // 魔灵制造
            case "Btn_MolMake":
                // Uses the moling's UseForMakeID. SetBtnState shows this button only when that ID
                // is above 0.
                UIMol.WantShowMakeID = myMolInfo.UseForMakeID;
                Hide();
                break;
            // 魔灵分解
            case "Btn_MolFJ":
                /// 安全锁判断
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && myMolInfo.isSafteLock == 1)
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                else
                    OnMolingFJ();
                break;
            // 魔灵炼化
            case "Btn_MolCF":
                OnMolingCF();
                break;


            case "Btn_PSput":
                SendPeiShiEquip();
                break;
            case "Btn_PSout":
                SendPeiShiEquipOut();
                break;
            case "Btn_PSadd":
                // The ornament add and step-up windows receive the instance ID through a static
                // field set before they open.
                UIPeiShiAdd.CurrWantAddGoodsID = gs.ID;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPeiShiAdd);
                Hide();
                break;
            case "Btn_PSstepUp":
                UIPeiShiStepUp.CurrWantStepUpGoodsID = gs.ID;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPeiShiStepUp);
                Hide();
                break;
            case "Btn_HCFJ":
                // Passes the instance and the entry context to the color split window before
                // opening it.
                UIUnrealColor.SetData(gs.ID, curEnterType);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHuanCai);
                Hide();//缤纷分解
                break;
            #region 元素符石按钮响应
            case "Btn_YsFs_XQ":
                SendYsXQ();
                break;
            case "Btn_YsFs_FJ":
                SendYsFJ();
                break;
            case "Btn_YsFs_QH":
                SendYsQH();
                break;
            case "Btn_YsFs_ZC":
                SendYsZC();
                break;
            #endregion

            #region 魅影按钮响应
            case "Btn_MoYin_ZB":
                SendMoYinZB();
                break;
            case "Btn_MoYin_QH":
                OpenMoYinQH();
                break;
            case "Btn_MoYin_HC":
                // 魅影合成
                UIEquFoundry.SetBigType(EQUF_MENU_TYPE.EQUFMT_WASHEQU);
                Hide();
                break;
            case "Btn_MoYin_XX":
                SendMoYinXX();
                break;
            case "Btn_MoYin_SJ":
                // 魅影售卖    在TIP中的售卖按钮和详细界面中的售卖按钮，逻辑和功能是一样的
                break;
            case "Btn_MoYin_FJ":
                SendMoYinFJ();
                break;
            #endregion
        }
    }
    #region 魔灵
    /// <summary>
    /// Builds the split confirmation text. It joins the moling's name, each material moling's name,
    /// then gold, bound gold, exp and coins with '_', and splits the result into format arguments.
    /// For example, name A, one material B, gold 100, bound gold 0, exp 50 and coins 0 give
    /// "A_B_100_0_50_0", which becomes six arguments for template 503123. With more than one
    /// material, template 503105 is used.
    /// </summary>
    void OnMolingCF()
    {
        if (myMolInfo == null)
        {
            Hide();
            return;
        }
        // Without moling info or a make recipe for its ComListID, the tip just closes.
        MolMakeInfo makeInfo = UnitySingleton<DataManager>.Instance.GetMolMakeInfoByID(myMolInfo.ComListID);
        if (makeInfo == null)
        {
            Hide();
            return;
        }

        string CheckMessage = string.Empty;
        CheckMessage += myMolInfo.GetNameWithQuality() + "_";
        int i = 0;
        for (i = 0; i < makeInfo.needMoling.Count; i++)
        {
            // 魔灵材料名
            CheckMessage += UnitySingleton<DataManager>.Instance.GetMyMolNameByID(makeInfo.needMoling[i].MolIndex) + "_";
        }
        uint gold = 0; uint gb = 0; uint exp = 0; uint coins = 0;
        for (i = 0; i < makeInfo.needCurrency.Count; i++)
        {
            // Cost types 13, 14 and 21 fill gold, bound gold and coins. Other cost types are
            // ignored, and a later entry of the same type overwrites an earlier one.
            if (makeInfo.needCurrency[i].CostType == 13)
                gold = (uint)makeInfo.needCurrency[i].CostValue;
            if (makeInfo.needCurrency[i].CostType == 14)
                gb = (uint)makeInfo.needCurrency[i].CostValue;
            if (makeInfo.needCurrency[i].CostType == 21)
                coins = (uint)makeInfo.needCurrency[i].CostValue;
        }
        // The exp figure is the decompose exp at the player's current level of this moling
        // instance.
        exp = (uint)myMolInfo.GetLevelFJExp(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMolLevelByID(myMolID));
        // 金币绑定金币经验
        CheckMessage += gold + "_" + gb + "_" + exp + "_" + coins;
        string showMsg = makeInfo.needMoling.Count == 1 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(503123), CheckMessage.Split('_')) : string.Format(UnitySingleton<DataManager>.Instance.GetString(503105), CheckMessage.Split('_'));
        // OK in this dialog reaches _SendMoLingCF through OnMessageEvent.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, showMsg, MessageDisposType.MolingCF, OnMessageEvent);
    }

    void ShowMolingUp()
    {
        // Passes the moling ID to the moling info window through a static field, then closes.
        UIMolInfo.ShowMolUpID = myMolID;
        Hide();
    }

    void OnMolingFJ()
    {
        // Molings of quality 4 or more, except type 1, need confirmation. OK then reaches
        // _SendMoLingFJ through OnMessageEvent.
        if (myMolInfo.Quality >= 4 && myMolInfo.MolingType != 1)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 503104, MessageDisposType.MolingFJ, OnMessageEvent);
        }
        else
        {
            _SendMoLingFJ();
        }
    }

    void _SendMoLingFJ()
    {
        // The decompose message carries a list; here it holds only this moling, so num is 1.
        MSGC2S_MOLING_DECOMPOSE req = new MSGC2S_MOLING_DECOMPOSE();
        req.num = 1;
        req.nOtherID = new int[1];
        req.nOtherID[0] = myMolID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        Hide();
    }

    void _SendMoLingCF()
    {
        MSGC2S_MOLING_SPLIT req = new MSGC2S_MOLING_SPLIT();
        req.nID = myMolID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        Hide();
    }

    void OnMolingEquip(bool isEquip)
    {
        MSGC2S_MOLING_EQUIP req = new MSGC2S_MOLING_EQUIP();
        req.nID = myMolID;
        // nType 0 requests equip and 1 requests unequip.
        req.nType = isEquip ? 0 : 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        Hide();
    }
    /// <summary>
    /// Called only from the InheritSuitWarn branch of OnMessageEvent, for any button. OK sets
    /// issuit to 1 and any other button to 0. Upgrade, inlay and polish are always carried over.
    /// </summary>
    void SendInheritWithSuit(bool bSuit)
    {
        MSGC2S_INHERIT_GOODS req = new MSGC2S_INHERIT_GOODS();
        req.srcgoodsid = quickInheritID;
        req.dstgoodsid = this.gs.ID;
        req.isupgrade = 1;
        req.isinlay = 1;
        req.ispolish = 1;
        req.issuit = bSuit ? (byte)1 : (byte)0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }
    #endregion

    /// <summary>
    /// Chooses the use path by the item's OrgName. The three blood-pool potion names open the HP
    /// pool window, and if that function is locked the method returns without closing. The VIP
    /// trial card opens its own window. A batch item with more than one unit opens the batch
    /// dialog; for example, Batch 1 with Amount 5 opens it, while Amount 1 uses the item directly.
    /// </summary>
    void UseGoods()
    {
        if (gs.OrgName.Equals("初级血池药水") || gs.OrgName.Equals("中级血池药水") || gs.OrgName.Equals("高级血池药水"))
        {
            if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FUNCTION_ID.HPPOOL, true))
                return;
            // The role window is hidden before the HP pool window opens.
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleMain) != null)
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoleMain).GetComponent<UIRoleMainCtrl>().Hide();
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHPPool);
        }
        else if (gs.OrgName.Equals("体验VIP卡"))//体验VIP卡
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExperienceVip);
        }
        else if (gd.Batch == 1 && gs.Amount > 1)// 批量使用
        {
            UnitySingleton<UIManager>.Instance.ShowBatch(1, gs.ID, gd.GoodIndex, gs.Amount, null);
        }
        else
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(gs, curUseNum, false);

        Hide();
    }

    void _changeSalePrice()
    {

    }

    public void _OnInputChange(string text)
    {
    }

    #region 逻辑处理函数


    // 装备卸下
    void SendEquipDown()
    {
        // The slot comes from DataManager.equipPos, not from the item data.
        MSGC2S_UNEQUIP req = new MSGC2S_UNEQUIP();
        req.nGoodID = gs.ID;
        req.nPos = (uint)UnitySingleton<DataManager>.Instance.equipPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }

    void SendSale()
    {
        // Sells the whole stack in one request and closes the tip.
        MSGC2S_SHOPSELL req = new MSGC2S_SHOPSELL();
        req.nGoodsID = gs.ID;
        req.nGoodsNum = (uint)gs.Amount;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        Hide();
    }
    /// <summary>
    /// 想出售的物品
    /// </summary>
    void WantSaleGood()
    {
        // Formats the confirmation with the stack size and the quality-colored name. OK reaches
        // SendSale through OnMessageEvent.
        if (gs == null || gd == null)
            return;

        string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(100168), gs.Amount, gd.GetName(true));
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str, MessageDisposType.SaleGood, OnMessageEvent);
    }

    /// <summary>
    /// Callback for this window's message tips. Each branch acts only on OK, except
    /// InheritSuitWarn, which always sends and passes whether OK was chosen.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.MolingFJ:
                if (Event == EBtnType.OK)
                    _SendMoLingFJ();
                break;
            case MessageDisposType.MolingCF:
                if (Event == EBtnType.OK)
                    _SendMoLingCF();
                break;
            case MessageDisposType.InheritSuitWarn:
                SendInheritWithSuit(Event == EBtnType.OK);
                break;
            case MessageDisposType.SaleGood:
                if (Event == EBtnType.OK)
                    SendSale();
                break;

        }
    }

    /// <summary>
    /// 包裹或背包装备
    /// </summary>
    void SendEquip()
    {
        // Equips from the item's backpack position.
        MSGC2S_EQUIP msgc = new MSGC2S_EQUIP();
        msgc.nGoodID = gs.ID;
        msgc.nBackPackPosIndex = gs.PackegPos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc));
    }

    void SendPeiShiEquip()
    {
        if (gs == null || gd == null)
            return;

        // 判断当前配饰性格是否符合可装备配饰
        if (gd.CondRoomCanUP == 0)
        {
            // Shows a system tip and returns without closing the window.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532134));
            return;
        }

        // 判断是否已装备
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID))
        {
            // The request is sent only if the ornament is not already worn. The window closes
            // either way.
            MSGC2S_ORNAMENT_EQUIP msgc = new MSGC2S_ORNAMENT_EQUIP();

            msgc.nGoodID = gs.ID;
            msgc.nBackPackPosIndex = (uint)gs.PackegPos;

            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc));
        }
        Hide();
    }

    void SendPeiShiEquipOut()
    {
        if (gs == null || gd == null)
            return;

        // Unequip uses the slot stored in the static data (OrnamentPos).
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID))
        {
            MSGC2S_ORNAMENT_UNEQUIP msg = new MSGC2S_ORNAMENT_UNEQUIP();
            msg.nGoodID = gs.ID;
            msg.nPos = (uint)gd.OrnamentPos;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        Hide();
    }



    #endregion

    /// <summary>
    /// 显示装备详细信息面板
    /// </summary>
    /// <param name="gdata"></param>
    /// <param name="itemType"></param>
    /// <param name="adddata"></param>
    public void ShowTip(GoodsData gdata, GoodsPosType itemType, object adddata = null)
    {
        // Shows an item from its static data alone. gs is cleared, so button rules that need an
        // instance stay off. Therion and moling items go to their own methods. Equipment and
        // ornaments are compared with the item worn in the same slot, unless the synthesis window
        // is open with SubType 403.
        if (gdata == null)
            return;
        add_data = adddata;

        gd = gdata;
        curEnterType = itemType;
        gs = null;

        if (gd.Type == GOODS_TYPE.GT_Therion)
        {
            ShowTherionGood(gd, itemType);
            return;
        }
        if (gd.Type == GOODS_TYPE.GT_MOLING)
        {
            // The moling is shown by its GoodIndex with level 1 and ID 0, so it counts as not
            // equipped.
            ShowMolingGood(gdata.GoodIndex, 1, 0, itemType);
            return;
        }

        if (gd.Type == GOODS_TYPE.GT_MOYING)
        {
            tipMoYing.SetData(gd, null);
            tipNormal.Hide();
            tipMoYing.SetMoling();
            tipMoYing.transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);
        }
        // 装备信息
        else if (gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_ORNAMENT)
        {
            tipEquip.SetData(gd);

            tipNormal.Hide();

            Goods compareEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(gd.EquipPos);

            // When true, no comparison panel is shown.
            bool bCompare = (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIHeCheng) && UIHeCheng.SubType == 403);
            if (compareEquip != null && !bCompare)
            {
                int exPower = gd.GetGoodsFightPower(0);
                int curPower = compareEquip.GetGoodsFightPower();

                tipEquipCompare.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(compareEquip.OrgName), compareEquip, false);
                // With a comparison, the main panel moves right by 170. SetUIPos later sets the
                // final layout.
                tipEquip.transform.localPosition = new Vector3(170, 0, 0);
            }
            else
            {
                tipEquip.transform.localPosition = new Vector3(0, 0, 0);
                tipEquipCompare.Hide();
            }
            gameObject.SetActive(true);
        }
        // 通用物品
        else
        {
            tipNormal.SetData(gd);
            tipEquip.Hide();
            gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// 显示装备详细信息面板
    /// </summary>
    /// <param name="Good"></param>
    /// <param name="itemType"></param>
    /// <param name="adddata"></param>
    public void ShowTip(Goods Good, GoodsPosType itemType, object adddata = null)
    {
        // Shows a concrete instance. The static data is looked up by OrgName, and if it is missing
        // the method returns without showing anything. A comparison is added only when this
        // instance is not worn and the slot holds a different item.
        if (Good == null)
            return;
        add_data = adddata;

        curEnterType = itemType;
        gs = Good;
        gd = UnitySingleton<GoodsManager>.Instance.GetGoods(Good.OrgName);
        if (gd == null)
            return;

        // 装备信息
        if (gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_ORNAMENT)
        {
            tipEquip.SetData(gd, Good);
            tipNormal.Hide();
            // Resets the default layout first, so a previous comparison does not leave the panel
            // shifted.
            tipEquip.transform.localPosition = new Vector3(0, 0, 0);
            tipEquipCompare.Hide();

            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID))
            {
                Goods compareEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(gd.EquipPos);
                if (compareEquip != null && compareEquip.ID != gs.ID)
                {
                    int exPower = gs.GetGoodsFightPower();
                    int curPower = compareEquip.GetGoodsFightPower();

                    tipEquipCompare.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(compareEquip.OrgName), compareEquip, false);
                    tipEquip.transform.localPosition = new Vector3(170, 0, 0);
                }
            }
        }
        // 通用物品
        else
        {
            tipNormal.SetData(gd, Good);
            tipEquip.Hide();
            tipEquipCompare.Hide();
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示魔灵信息
    /// </summary>
    public void ShowMolingGood(int molingIndex, int molingLv, int molID, GoodsPosType itemType)
    {
        // The level and instance ID come from the caller. An ID of 0 marks the moling as not owned
        // and not equipped; otherwise the player is asked whether it is equipped.
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        myMolInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(molingIndex);
        ((UIGoodsTipMoling)tipMoling).SetMolingData(myMolInfo, molingLv, molID);
        myMolID = molID;
        // Reads myMolInfo without a null check, so the index must resolve to moling info.
        molIsLevelMax = myMolInfo.MolIsEquipMax(molingLv);
        if (molID == 0)
            molingIsEquip = false;
        else
            molingIsEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol(molID);
        // The buttons are laid out from the state above.
        tipMoling.SetMoling();
        tipMoling.transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示图腾信息
    /// </summary>
    public void ShowTherionGood(GoodsData gdata, GoodsPosType itemType)
    {
        // The therion panel fills itself from the data, and the window is then activated at the
        // origin.
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        ((UIGoodsTipTherion)tipTherion).SetTherionData(gdata);
        tipTherion.SetMoling();
        tipTherion.transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示魅影
    /// </summary>
    public void ShowMoyingGood(GoodsData mYGoodsDdata, Goods mYGoods, GoodsPosType itemType)
    {
        // Unlike ShowTip(GoodsData), this sets both gs and gd, which the moying button handlers
        // require.
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        gs = mYGoods;
        gd = mYGoodsDdata;
        tipMoYing.SetData(mYGoodsDdata, mYGoods);
        tipMoYing.SetMoling();
        tipMoYing.transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }


    #region 元素符石
    /// <summary>
    /// 符石信息
    /// </summary>
    public void ShowYsFuShiGood(GoodsData gd, GoodsPosType itemType)
    {
        // The parameter shadows the gd field. Only CurrYsFsGD is set, and the rune handlers read
        // that field.
        tipEquip.Hide();
        tipNormal.Hide();
        curEnterType = itemType;
        CurrYsFsGD = gd;
        ((UIGoodsTipFuShi)tipYsFuShi).SetThisData(gd);
        tipYsFuShi.SetMoling();
        tipYsFuShi.transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
    }

    void SetYsFuShiButtonShow()
    {
        // UIYsSkillFJ activates no rune buttons. Visible buttons stack upward in the order inlay,
        // remove, decompose, enhance. For example, UIYsSkillBBPlayer places remove at slot 0,
        // decompose at 1 and enhance at 2, that is y -350, -290 and -230 plus btnoffset.
        int offset = 0;
        switch (curEnterType)
        {
            case GoodsPosType.UIYsSkillBB:
                btnYsFs_QH.SetActive(true);
                break;
            case GoodsPosType.UIYsSkillBBPlayer:
                btnYsFs_QH.SetActive(true);
                btnYsFs_ZC.SetActive(true);
                btnYsFs_FJ.SetActive(true);
                break;
            case GoodsPosType.UIYsSkillBBLittle:
                btnYsFs_XQ.SetActive(true);
                btnYsFs_QH.SetActive(true);
                break;
        }

        if (btnYsFs_XQ.activeSelf)
            btnYsFs_XQ.transform.localPosition = GetButtonPos(offset++);
        if (btnYsFs_ZC.activeSelf)
            btnYsFs_ZC.transform.localPosition = GetButtonPos(offset++);
        if (btnYsFs_FJ.activeSelf)
            btnYsFs_FJ.transform.localPosition = GetButtonPos(offset++);
        if (btnYsFs_QH.activeSelf)
            btnYsFs_QH.transform.localPosition = GetButtonPos(offset++);
    }

    #endregion

    #region 魅影设置按钮可见性
    /// <summary>
    /// 设置魅影界面按钮可见性
    /// </summary>
    void SetMoYinButtonShow()
    {
        // In the pack context, buttons are shown only when both gd and gs are set. Visible buttons
        // stack from the bottom: sale, decompose, sell, unequip, compose, enhance, equip.
        int offset = 0;

        switch (curEnterType)
        {
            case GoodsPosType.UIMoYinEquUI:       //在魅影主界面的魅影信息展示界面的
                btnMoYin_QH.SetActive(true);
                btnMoYin_XX.SetActive(true);
                break;
            case GoodsPosType.UIMoYinPack:        //在魅影主界面的仓库中的魅影信息展示界面的
                if (gd != null && gs != null)
                {
                    btnMoYin_ZB.SetActive(true);
                    btnMoYin_HC.SetActive(gd.MoYinCanHeCheng == 1);
                    btnMoYin_SJ.SetActive(true);
                    btnMoYin_FJ.SetActive(true);
                    // The shared sale button appears only for a sellable moying that is not worn.
                    btnSale.SetActive(gd.CanBeSale && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInMoYinEquip(gs.ID));
                }
                break;

        }

        if (btnSale.activeSelf)
            btnSale.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_FJ.activeSelf)
            btnMoYin_FJ.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_SJ.activeSelf)
            btnMoYin_SJ.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_XX.activeSelf)
            btnMoYin_XX.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_HC.activeSelf)
            btnMoYin_HC.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_QH.activeSelf)
            btnMoYin_QH.transform.localPosition = GetButtonPos(offset++);
        if (btnMoYin_ZB.activeSelf)
            btnMoYin_ZB.transform.localPosition = GetButtonPos(offset++);
    }

    /// <summary>
    /// 魅影装备
    /// </summary>
    void SendMoYinZB()
    {
        if (gs == null || gd == null)
            return;

        // Below the item's level limit, a system tip is shown and the window stays open.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < gd.LevelLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90098));
            return;
        }

        // 判断是否已装备
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInMoYinEquip(gs.ID))
        {
            MSGC2S_MOYIN_EQUIP msgc = new MSGC2S_MOYIN_EQUIP();
            msgc.nGoodID = gs.ID;
            msgc.nBackPackPosIndex = (uint)gs.PackegPos;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc));
        }
        Hide();

    }

    /// <summary>
    /// 魅影卸下
    /// </summary>
    void SendMoYinXX()
    {
        if (gs == null || gd == null)
            return;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInMoYinEquip(gs.ID))
        {
            MSGC2S_MOYIN_UNEQUIP req = new MSGC2S_MOYIN_UNEQUIP();
            req.nGoodID = gs.ID;
            req.nPos = (uint)gd.MoYinPosType;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        }
        Hide();

    }

    /// <summary>
    /// 魅影分解
    /// </summary>
    void SendMoYinFJ()
    {
        if (gs == null || gd == null)
            return;

        MSGC2S_MOYIN_AUTO_DECOMPOSITIOND spMessage = new MSGC2S_MOYIN_AUTO_DECOMPOSITIOND();

        // The array length follows sum, so the request carries exactly this one instance ID.
        spMessage.sum = 1;
        uint[] thedata = new uint[spMessage.sum];
        thedata[0] = gs.ID;
        spMessage.data = thedata;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(spMessage));
        Hide();
    }

    /// <summary>
    /// 打开增幅界面
    /// </summary>
    void OpenMoYinQH()
    {
        if (gs == null || gd == null)
            return;

        // The enhance view takes its slot from the instance. Its refresh flag is raised only if
        // the UIYinji window already exists.
        UIMoyinQH.ChoisePos = (int)gs.GetMoYinPos();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIYinji))
            UIMoyinSystem.bRefreshOpenMyQH = true;
        Hide();

    }
    #endregion

    #region 灵兽装备按钮

    /// <summary>
    /// Checks the player's ride level against the item's limit. Below the limit it shows a tip and
    /// stays open; otherwise it sends an equip request from the backpack position.
    /// </summary>
    void SendBtn_RideE_ZB()
    {
        if (gs == null || gd == null)
            return;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel < gd.RideEquipLevelLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(533012));
            return;
        }

        // 判断是否已装备
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInMoYinEquip(gs.ID))
        {
            MSGC2S_RIDE_EQUIP msgc = new MSGC2S_RIDE_EQUIP();
            msgc.nGoodID = gs.ID;
            msgc.nBackPackPosIndex = (uint)gs.PackegPos;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc));
        }
        Hide();
    }

    void SendBtn_RideE_QH()
    {
        if (gs == null || gd == null)
            return;

        // Chooses the forge page and slot through statics. bOpenUI is raised only if the ride
        // equipment window already exists.
        UIReAddEquip.ChoisePos = (int)gd.RideEquipPosType;
        UIRideEquipSystem.wantOpenUI = UIRideEquip_Type.Re_Forge;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRideEquipSystem))
            UIRideEquipSystem.bOpenUI = true;
        Hide();
    }

    void SendBtn_RideE_XX()
    {
        if (gs == null || gd == null)
            return;

        // Unequips only if the ride equipment check reports the instance as worn, using the slot
        // from the static data.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInRideEquip(gs.ID))
        {
            MSGC2S_RIDE_UNEQUIP req = new MSGC2S_RIDE_UNEQUIP();
            req.nGoodID = gs.ID;
            req.nPos = (uint)gd.RideEquipPosType;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        }
        Hide();
    }

    /// <summary>
    /// 灵兽装备制造
    /// </summary>
    void SendBtn_RideE_ZZ()
    {
        // Sets the foundry's menu type to 21 and closes.
        UIEquFoundry.SetBigType(21);
        Hide();
    }
    void SendBtn_RideE_MK()
    {
        if (gs == null || gd == null)
            return;

        UIReAddEquip.ChoisePos = (int)gd.RideEquipPosType;
        // Same as the forge path, but selects the engrave page.
        UIRideEquipSystem.wantOpenUI = UIRideEquip_Type.Re_Engrave;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRideEquipSystem))
            UIRideEquipSystem.bOpenUI = true;
        Hide();
    }

    #endregion
    #region 灵魅装备按钮

    void SendPsychicEquip()
    {
        // Sends the equip by instance ID and flags the psychic package window to close.
        MSGC2S_SEAL_PSYCHIC_EQUIP msg = new MSGC2S_SEAL_PSYCHIC_EQUIP();
        msg.nID = gs.ID;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        UIPsychicPackage.bCloseUI = true;
        Hide();
    }

    void SendPsychicUnEquip()
    {
        MSGC2S_SEAL_PSYCHIC_UNEQUIP msg = new MSGC2S_SEAL_PSYCHIC_UNEQUIP();
        // Unequip is addressed by the seal ID and slot from the static data, not by the instance.
        msg.nSealID = gd.SealID;
        msg.nPos = (int)gd.PsychicPosType;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Hide();
    }

    void OpenPsychicUpgrade()
    {
        UIDevilSealed.m_uiLingMeiSystem.OpenLingMeiUpgrade(gd.SealID, gd.PsychicPosType);
        Hide();
    }

    void SendPsychicDecompose()
    {
        MSGC2S_SEAL_PSYCHIC_DECOMPOSE msg = new MSGC2S_SEAL_PSYCHIC_DECOMPOSE();
        msg.num = 1;
        // Decomposes one unit, identified by the item's GoodIndex.
        msg.data = new PsychicDecompose[] { new PsychicDecompose((uint)gd.GoodIndex, 1) };
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Hide();
    }
    #endregion

    #region 元素符石按钮响应

    /// <summary>
    /// 晶石镶嵌符石
    /// </summary>
    void SendYsXQ()
    {
        // The inlay target is the skill and slot currently selected in UIYsSkill. It aborts if
        // that skill resolves to ID 0 or if no rune is stored.
        MSGC2S_ELESKILL_INLAY msg = new MSGC2S_ELESKILL_INLAY();
        msg.position = UIYsSkill.ShowCurrSkillPos;

        PlayerYsSkillInfo thisskillinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(UIYsSkill.CurrCheckSkillID);

        if (thisskillinfo.ID == 0) return;

        msg.skillid = thisskillinfo.ID;

        if (CurrYsFsGD == null)
            return;
        msg.runeid = CurrYsFsGD.YsRuneID;

        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Hide();

    }

    void SendYsFJ()
    {
        MSGC2S_ELESKILL_DECOMPOSE msg = new MSGC2S_ELESKILL_DECOMPOSE();

        uint thisSkillID = 0;
        int thisPos = 0;
        // Both values start at 0 and are filled by the player lookup from the rune ID.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDAndPosbyRuneID(CurrYsFsGD.YsRuneID, ref thisSkillID, ref thisPos);

        msg.skillid = thisSkillID;
        msg.position = thisPos;
        msg.num = 1;
        msg.runeid = new uint[1];
        msg.runeid[0] = CurrYsFsGD.YsRuneID;

        UnitySingleton<NetManager>.Instance.SendMsg(msg);
        Hide();
    }

    void SendYsQH()
    {
        // Only works while the skill window exists. Otherwise nothing happens and the tip stays
        // open.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
        {
            UIYsFuShi_Add.ThisGD = this.CurrYsFsGD;
            UIYsSkill.bSetCheckQHadd = true;
            Hide();
        }

    }

    /// <summary>
    /// Filled by SendYsZC and read by YsRuneZC after the player confirms. The tip is already hidden
    /// by then, so these fields carry the target across the dialog.
    /// </summary>
    uint type1skillid;   //送去炼化的时候这两个数据会改变
    int type1position;

    void SendYsZC()
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsSkillIDAndPosbyRuneID(CurrYsFsGD.YsRuneID, ref type1skillid, ref type1position);

        YsSkillRuneInfoUpGrade zcdata = new YsSkillRuneInfoUpGrade();
        // Runes of quality 3 or more use the cost row one quality lower; lower qualities use their
        // own row. For example, quality 4 reads row 3 and quality 2 reads row 2.
        if (CurrYsFsGD.Quality >= 3)
            zcdata = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(CurrYsFsGD.Quality - 1);
        else
            zcdata = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(CurrYsFsGD.Quality);

        List<TNGGoodsInfo> m_data = new List<TNGGoodsInfo>();

        TNGGoodsInfo zcGoods = new TNGGoodsInfo();
        // The dialog lists a single cost: the row's item index with removeCost units.
        zcGoods.GoodsIndex = zcdata.goodsIndex;
        zcGoods.GoodsNum = (uint)zcdata.removeCost;
        m_data.Add(zcGoods);

        UnitySingleton<UIManager>.Instance.ShowMyMessageNeedGoodsTip(UnitySingleton<DataManager>.Instance.GetString(532925), m_data, MessageNeedGoodsType.YUSKILLRUNEZC, OnMessageNeedGoodsEvent);
        Hide();
    }

    void OnMessageNeedGoodsEvent(MessageNeedGoodsType messageType, EBtnType Event)
    {
        // Only the rune removal dialog is handled, and only OK sends the request.
        switch ((MessageNeedGoodsType)messageType)
        {
            case MessageNeedGoodsType.YUSKILLRUNEZC:
                {
                    if (Event == EBtnType.OK)
                        YsRuneZC();
                }
                break;
        }
    }

    void YsRuneZC()
    {
        MSGC2S_ELESKILL_REMOVE msg = new MSGC2S_ELESKILL_REMOVE();
        msg.skillid = type1skillid;
        msg.position = type1position;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);

        // Cleared after sending, so a later confirmation cannot reuse an old target.
        type1skillid = 0;
        type1position = 0;
    }

    #endregion

    #region 按钮显示
    /// <summary>
    /// Sets each general button from its flag and item rules, then stacks the visible ones upward
    /// in a fixed order starting with sale. Equip needs an effective instance and rebuy needs an
    /// expired one, so they never show together. One enchant flag drives both enchant and compose.
    /// Inlay follows gd.AuxType regardless of the flags.
    /// </summary>
    void SetButtonShow(bool bShowEquip, bool bShowUse, bool bShowDZ, bool bShowHC, bool bShowPM, bool bShowSale, bool bShowEnchant, bool bShowQuick, bool bShowForging, bool bShowReBuy, bool bCanCF, bool bShowUCDecompose)
    {
        int offset = 0;
        btnPM.SetActive(bShowPM);
        btnEquip.SetActive(bShowEquip && gs != null && gs.GoodsIsEffective);
        btnReBuy.SetActive(bShowReBuy && gs != null && !gs.GoodsIsEffective);
        btnUse.SetActive(bShowUse);
        btnCF.SetActive(bCanCF);
        btnMake.SetActive(bShowDZ);
        btnHC.SetActive(bShowHC);
        btnEnchant.SetActive(bShowEnchant);
        btnCompose.SetActive(bShowEnchant);
        btnForging.SetActive(bShowForging);
        btnQuick.SetActive(bShowQuick);
        // The color split button also needs DataManager.CanSplit to accept the item's split value.
        btnUnrealColor.SetActive(bShowUCDecompose && UnitySingleton<DataManager>.Instance.CanSplit(gd.split));

        // A worn instance never shows the sale button.
        if (gs != null)
            btnSale.SetActive(bShowSale && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID));
        else
            btnSale.SetActive(bShowSale);

        if (!gd.CanBeSale)
            HideSale();

        if (btnSale.activeSelf)
            btnSale.transform.localPosition = GetButtonPos(offset++);
        if (btnUnrealColor.activeSelf)
            btnUnrealColor.transform.localPosition = GetButtonPos(offset++);
        if (btnPM.activeSelf)
            btnPM.transform.localPosition = GetButtonPos(offset++);
        if (btnCF.activeSelf)
            btnCF.transform.localPosition = GetButtonPos(offset++);
        // These positions test the flags rather than activeSelf; both agree because the buttons
        // were just set from the same flags.
        if (bShowHC)
            btnHC.transform.localPosition = GetButtonPos(offset++);
        if (bShowUse)
            btnUse.transform.localPosition = GetButtonPos(offset++);
        if (gd.AuxType == 1)
            btnXQ.transform.localPosition = GetButtonPos(offset++);
        btnXQ.SetActive(gd.AuxType == 1);
        if (btnEquip.activeSelf)
            btnEquip.transform.localPosition = GetButtonPos(offset++);
        if (btnReBuy.activeSelf)
            btnReBuy.transform.localPosition = GetButtonPos(offset++);
        if (bShowDZ)
            btnMake.transform.localPosition = GetButtonPos(offset++);
        if (bShowEnchant)
            btnEnchant.transform.localPosition = GetButtonPos(offset++);
        if (bShowEnchant)
            btnCompose.transform.localPosition = GetButtonPos(offset++);
        if (bShowForging)
            btnForging.transform.localPosition = GetButtonPos(offset++);
        if (bShowQuick)
            btnQuick.transform.localPosition = GetButtonPos(offset++);
    }

    /// <summary>
    /// Equip is hidden for MolingType 1 and while equipped. Decompose is hidden while equipped.
    /// Upgrade is hidden at max level. Visible buttons stack upward in field order.
    /// </summary>
    void SetMolButtonShow(bool IsEquip, bool bShowMake, bool bShowUp, bool showFJ, bool showCF)
    {
        int offset = 0;
        btnMolEQ.SetActive(!IsEquip && myMolInfo.MolingType != 1);
        btnMolUnEQ.SetActive(IsEquip);
        btnMolMake.SetActive(bShowMake);
        btnMolUp.SetActive(bShowUp && !molIsLevelMax);
        // MakeType chooses between two captions for the make button.
        labMolMake.text = myMolInfo.MakeType != 0 ? UnitySingleton<DataManager>.Instance.GetString(503122) : UnitySingleton<DataManager>.Instance.GetString(503121);
        btnMolFJ.SetActive(showFJ && !IsEquip);
        btnMolCF.SetActive(showCF);

        if (btnMolEQ.activeSelf)
            btnMolEQ.transform.localPosition = GetButtonPos(offset++);
        if (btnMolUnEQ.activeSelf)
            btnMolUnEQ.transform.localPosition = GetButtonPos(offset++);
        if (btnMolUp.activeSelf)
            btnMolUp.transform.localPosition = GetButtonPos(offset++);
        if (btnMolMake.activeSelf)
            btnMolMake.transform.localPosition = GetButtonPos(offset++);
        if (btnMolFJ.activeSelf)
            btnMolFJ.transform.localPosition = GetButtonPos(offset++);
        if (btnMolCF.activeSelf)
            btnMolCF.transform.localPosition = GetButtonPos(offset++);
    }
    #endregion

    #region 配饰
    /// <summary>
    /// With no instance, the put and take-out buttons stay hidden and sale follows the flag alone.
    /// </summary>
    void SetPeiShiButtonShow(bool bPm, bool bShowSale)
    {
        int offset = 0;
        btnPM.SetActive(bPm);

        if (gs != null)
        {
            btnSale.SetActive(bShowSale && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));
            btnPSput.SetActive(!UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));
            btnPSout.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.BInPeiShiEquip(gs.ID));
        }
        else
        {
            btnSale.SetActive(bShowSale);
            btnPSput.SetActive(false);
            btnPSout.SetActive(false);
        }
        if (gd != null && gs != null)
        {
            // Add and step-up use complementary upgrade-level tests, so they never show together.
            // For example, with a maximum level of 10 and a step below its maximum, level 4 shows
            // add and level 10 shows step-up.
            btnPSadd.SetActive(gd.OrnamentCanAdd == 1 && gd.StepLv <= UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(2) && gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1));
            btnPSstepUp.SetActive(gd.OrnamentCanAdd == 1 && gd.StepLv != UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(2) && (!(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1))));
        }
        else
        {
            btnPSadd.SetActive(false);
            btnPSstepUp.SetActive(false);
        }

        if (btnPM.activeSelf)
            btnPM.transform.localPosition = GetButtonPos(offset++);
        if (btnSale.activeSelf)
            btnSale.transform.localPosition = GetButtonPos(offset++);
        if (btnPSput.activeSelf)
            btnPSput.transform.localPosition = GetButtonPos(offset++);
        if (btnPSout.activeSelf)
            btnPSout.transform.localPosition = GetButtonPos(offset++);
        if (btnPSadd.activeSelf)
            btnPSadd.transform.localPosition = GetButtonPos(offset++);
        if (btnPSstepUp.activeSelf)
            btnPSstepUp.transform.localPosition = GetButtonPos(offset++);
    }



    #endregion
    public void SetBtnState(int btnoffset)
    {
        // The caller's offset is added to UIoffset, so SetUIPos must run first for the comparison
        // shift to reach the buttons.
        this.btnoffset = btnoffset + UIoffset;
        // Moling, rune and moying-pack contexts pass no item data, because their button rules read
        // their own fields. Every other context, including UIMoYinEquUI, reads gd.
        if (curEnterType == GoodsPosType.UIMoling || curEnterType == GoodsPosType.UIMolingDefault)
        {
            SetBtnState(false, false, null);
        }
        else if (curEnterType == GoodsPosType.UIYsSkillBB || curEnterType == GoodsPosType.UIYsSkillFJ || curEnterType == GoodsPosType.UIYsSkillBBLittle || curEnterType == GoodsPosType.UIYsSkillBBPlayer)
        {
            SetBtnState(false, false, null);
        }
        else if (curEnterType == GoodsPosType.UIMoYinPack)
        {

            SetBtnState(false, false, null);
        }
        else
            SetBtnState(gd.Type == GOODS_TYPE.GT_EQUIPMENT, gd.CanBeUse, gd);
    }


    /// <summary>
    /// Resets to the single-panel layout. With a comparison, the panels sit at x -240 and 170 and
    /// the buttons at 402. The shorter panel is raised by half the height difference; for example,
    /// compare 400 and main 300 put the main panel at y 50 and set UIoffset to 50. Only a taller
    /// compare panel shifts the buttons.
    /// </summary>
    public void SetUIPos()
    {
        tipEquip.transform.localPosition = new Vector3(0, 0, 0);
        UIoffset = 0;
        tranAllBtn.localPosition = new Vector3(232, 170, 0);
        if (tipEquipCompare.gameObject.activeSelf)
        {
            int compareSize = tipEquipCompare.ItemSize;
            int tipSize = tipEquip.ItemSize;
            tipEquipCompare.transform.localPosition = new Vector3(-240, 0, 0);
            tipEquip.transform.localPosition = new Vector3(170, 0, 0);
            tranAllBtn.localPosition = new Vector3(402, 170, 0);
            if (compareSize > tipSize)
            {
                tipEquip.transform.localPosition = new Vector3(170, (compareSize - tipSize) / 2, 0);
                UIoffset = (compareSize - tipSize) / 2;
            }
            else if (compareSize < tipSize)
            {
                tipEquipCompare.transform.localPosition = new Vector3(-240, (tipSize - compareSize) / 2, 0);
            }
        }
    }

    Vector3 GetButtonPos(int sNum)
    {
        // Each slot is 60 units above the previous one. For example, slot 2 with btnoffset 50
        // gives y -350 + 120 + 50 = -180.
        return new Vector3(0, -350 + 60 * sNum + btnoffset, 0);
    }


    void HideSale()
    {
    }

    /// <summary>
    /// Deactivates every button. SetBtnState and several helpers call it first, because most of
    /// them only activate buttons and would otherwise leave those from the previous item visible.
    /// </summary>
    void HideAllBtn()
    {
        btnEquip.SetActive(false);		//装备
        btnSale.SetActive(false);		//出售
        btnUnrealColor.SetActive(false);//缤纷分解
        btnUse.SetActive(false);		//使用
        btnMake.SetActive(false);		//打造
        btnHC.SetActive(false);		//合成
        btnXQ.SetActive(false);		//镶嵌
        btnPut.SetActive(false);		//放入
        btnOut.SetActive(false);		//取出
        btnMolEQ.SetActive(false);    //魔灵装备
        btnMolUnEQ.SetActive(false);    //魔灵卸下
        btnMolMake.SetActive(false);    //魔灵制造
        btnMolUp.SetActive(false);    //魔灵升级
        btnMolFJ.SetActive(false);    //魔灵分解
        btnMolCF.SetActive(false);
        btnDecompose.SetActive(false);//分解
        btnEnchant.SetActive(false);	//附魔
        btnCompose.SetActive(false);	//炼化
        btnReBuy.SetActive(false);		//续费
        btnForging.SetActive(false);	//锻造
        btnJX.SetActive(false);		    //精选
        btnQuick.SetActive(false);
        btnDH.SetActive(false);		    //兑换
        btnCF.SetActive(false);		    //Spilt
        btnPM.SetActive(false);
        btnJS.SetActive(false);		    // 竞拍
        btnPSput.SetActive(false);
        btnPSout.SetActive(false);
        btnPSadd.SetActive(false);
        btnPSstepUp.SetActive(false);
        btnYsFs_XQ.SetActive(false);
        btnYsFs_FJ.SetActive(false);
        btnYsFs_QH.SetActive(false);
        btnYsFs_ZC.SetActive(false);
        btnMoYin_ZB.SetActive(false);
        btnMoYin_QH.SetActive(false);
        btnMoYin_HC.SetActive(false);
        btnMoYin_XX.SetActive(false);
        btnMoYin_SJ.SetActive(false);
        btnMoYin_FJ.SetActive(false);
    }

    /// <summary>
    /// 设置交易所按钮显示状态
    /// </summary>
    /// <param name="bShowOut"></param>
    /// <param name="bShowPut"></param>
    void SetDepotBtnShow(bool bShowOut, bool bShowPut)
    {
        // 设置取出按钮
        int offset = 0;
        // The Out button is shared with the decompose list, so its caption is reset for each
        // context (150466 here, 150329 there).
        btnOut.transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150466);
        btnOut.SetActive(bShowOut);
        btnPut.SetActive(bShowPut);

        if (bShowOut)
            btnOut.transform.localPosition = GetButtonPos(offset++);
        if (bShowPut)
            btnPut.transform.localPosition = GetButtonPos(offset++);

    }

    void SetDecomposeBtnShow(bool bShowOut, bool bShowPut, bool bShowDecompose)
    {
        HideAllBtn();

        int offset = 0;
        btnOut.transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150329);
        btnOut.SetActive(bShowOut);
        btnPut.SetActive(bShowPut);
        btnDecompose.SetActive(bShowDecompose);

        if (bShowOut)
            btnOut.transform.localPosition = GetButtonPos(offset++);
        if (bShowPut)
            btnPut.transform.localPosition = GetButtonPos(offset++);
        if (bShowDecompose)
            btnDecompose.transform.localPosition = GetButtonPos(offset++);
    }

    void SetAuctionBtnShow()
    {
        // Only the bid button is shown, in the lowest slot.
        HideAllBtn();
        btnJS.SetActive(true);
        int offset = 0;
        btnJS.transform.localPosition = GetButtonPos(offset++);
    }

    #region Tips绑定安全锁
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        // Callback for the decompose warnings. OK sends the decompose and closes. QuickInherit
        // only closes on OK.
        switch ((MessageDisposType)mType)
        {
            case MessageDisposType.Decompose:
                if (Event == EBtnType.OK)
                {
                    UIDecompose.DecomposeMsg(gs.ID);
                    Hide();
                }
                break;
            case MessageDisposType.QuickInherit:
                if (Event == EBtnType.OK)
                {
                    Hide();
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// 根据装备状态，设置tips按钮的显示状态
    /// </summary>
    /// <param name="bEquip">是否是装备</param>
    /// <param name="canUse">是否是可使用的物品</param>
    /// <param name="gData">物品数据</param>
    void SetBtnState(bool bEquip, bool canUse, GoodsData gData)
    {
        // Clears all buttons, then chooses the rules by entry context. ChatShow, Forging,
        // UIMolingDefault and OtherDefault leave everything hidden.
        HideAllBtn();

        switch (curEnterType)
        {
            case GoodsPosType.EquipUI: // 装备界面
                {
                    labBtnEquip.text = UnitySingleton<DataManager>.Instance.GetString(100080);
                    // Synthesis also excludes two specific good indices. The make button is shown
                    // except for the EPOS_FLY slot.
                    bool canHC = DataManager.CanHeCheng(gd.GoodIndex) && gd.GoodIndex != 540002 && gd.GoodIndex != 9300485;
                    SetButtonShow(bEquip, canUse, gd.EquipPos != EQUIP_POS.EPOS_FLY, canHC, false, gd.CanBeSale, false, gd.CanSetQuick, gd.ManuType == 1, (gd.XFCost > 0), false,false);
                }
                break;
            case GoodsPosType.UIPeiShiPackage:
                HideAllBtn();
                // Auction is offered for an ornament instance whose auction state is 1 and whose
                // RecPrice is above 0.
                SetPeiShiButtonShow((gs != null && (gs.GetAuctionState() == 1) && gd.Type == GOODS_TYPE.GT_ORNAMENT && gd.RecPrice > 0), gd.CanBeSale);
                break;
            case GoodsPosType.UIPeiShiEquUI:
                HideAllBtn();
                SetPeiShiButtonShow(false, gd.CanBeSale);
                break;
            case GoodsPosType.Packet:	// 包裹
                {
                    labBtnEquip.text = UnitySingleton<DataManager>.Instance.GetString(100079);
                    bool canHC = DataManager.CanHeCheng(gd.GoodIndex) && gd.GoodIndex != 540002 && gd.GoodIndex != 9300485;
                    // In the backpack, auction needs an equipment or material instance with
                    // auction state 1 and a positive RecPrice. Enchant needs a non-zero
                    // SchemeType, split needs more than one unit, and color split needs quality 7.
                    SetButtonShow(bEquip, canUse, false, canHC, (gs != null && gs.GetAuctionState() == 1 && (gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_MATERIAL) && gd.RecPrice > 0),
                                  gd.CanBeSale, gd.SchemeType != 0,
                                  gd.CanSetQuick, gd.ManuType == 1, (gd.XFCost > 0), (gs != null && gs.Amount > 1), gd.Quality == 7);
                }
                break;
            case GoodsPosType.UIMoling:
                HideAllBtn();
                // Upgrade is offered only for an equipped moling. FJType 1 offers decompose and
                // FJType 2 offers split.
                SetMolButtonShow(molingIsEquip, myMolInfo.UseForMakeID > 0, molingIsEquip, myMolInfo.FJType == 1, myMolInfo.FJType == 2);
                break;
            case GoodsPosType.ChatShow:// 聊天界面
            case GoodsPosType.Forging:	// 锻造界面
            case GoodsPosType.UIMolingDefault:
            case GoodsPosType.OtherDefault:
                break;
            case GoodsPosType.Auction: // 拍卖
                {
                    SetAuctionBtnShow();
                }
                break;
            case GoodsPosType.Packet_Decompose:// 从包裹调出去分解
                {
                    SetDecomposeBtnShow(false, true, true);
                }
                break;
            case GoodsPosType.Decompose:
                {
                    SetDecomposeBtnShow(true, false, false);
                }
                break;
            case GoodsPosType.Packet_Depot:// 从包里调出去交易所
                {
                    SetDepotBtnShow(false, true);
                }
                break;
            case GoodsPosType.Depot:// 交易所
            case GoodsPosType.DrawingCompose_:
                {
                    SetDepotBtnShow(true, false);
                }
                break;
            case GoodsPosType.DuanZao:
                {
                    SetDepotBtnShow(false, true);
                }
                break;
            case GoodsPosType.UITradeDonor: //兑换
                {
                    ShowTradeDonor();
                }
                break;
            case GoodsPosType.UITradeExchang: //兑换
                {
                    ShowTradeExchange();
                }
                break;

            case GoodsPosType.UIYsSkillBB:
            case GoodsPosType.UIYsSkillFJ:
            case GoodsPosType.UIYsSkillBBLittle:
            case GoodsPosType.UIYsSkillBBPlayer:
                SetYsFuShiButtonShow();
                break;
            case GoodsPosType.UIMoYinEquUI:      //魅影主界面的魅影信息展示界面的
            case GoodsPosType.UIMoYinPack:       //魅影主界面的仓库中的魅影信息展示界面的
                SetMoYinButtonShow();
                break;
        }
    }

    void ShowTradeDonor()
    {
        // The donor context shows only the select button, in the lowest slot.
        btnJX.SetActive(true);
        btnJX.transform.localPosition = GetButtonPos(0);
    }

    void ShowTradeExchange()
    {
        // The exchange context shows only the exchange button, in the lowest slot. Its handler
        // needs add_data to hold a uint.
        btnDH.SetActive(true);//兑换
        btnDH.transform.localPosition = GetButtonPos(0);

    }


}
