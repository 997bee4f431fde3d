/*
 * Tip window for one SSEquipServer item. ShowCurEq shows the item in one UISSEqShow panel. If the
 * item is not worn and the beast selected in UISSInfo.CurSSid already wears something in the same
 * position, that worn item appears in the second panel for comparison. ShowGoods uses the plain
 * UISSNormal panel and offers only sale. Both store the item in curShowGD, which the button
 * handlers use to build the sale, equip and unequip messages; each send closes the window.
 * Confirmation prompts answer through OnMessageEvent, and the static HideMe flag lets child panels
 * request closing, which FixedUpdate carries out.
 */
using UnityEngine;

public class UISSGoodTip : MonoBehaviour
{
    GameObject btnEq;
    GameObject btnQh;
    UISSEqShow uiSSEC;
    UISSNormal uiSSnl;
    bool bInit = false;
    Transform tranBtns;
    GameObject btnUnEq;
    GameObject btnSale;
    UISSEqShow uiSSshow;
    Item_SSGoods myItems;
    SSEquipServer curShowGD;
    /// <summary>
    /// Raised by the child panels' _Hide; FixedUpdate clears it and hides the window, so each
    /// request is handled once.
    /// </summary>
    public static bool HideMe = false;
    void Init()
    {
        if (bInit)
            return;
        uiSSEC = transform.FindChild("objSSEqCompare").GetComponent<UISSEqShow>();
        uiSSshow = transform.FindChild("objSSEquip").GetComponent<UISSEqShow>();
        uiSSnl = transform.FindChild("objNormal").GetComponent<UISSNormal>();
        tranBtns = transform.FindChild("Buttons");
        btnSale = tranBtns.FindChild("Btn_SSSale").gameObject;
        btnEq = tranBtns.FindChild("Btn_SSEquip").gameObject;
        btnQh = tranBtns.FindChild("Btn_SSQH").gameObject;
        btnUnEq = tranBtns.FindChild("Btn_SSUnEquip").gameObject;
    }

    public void ShowCurEq(SSEquipServer myEQ)
    {
        Init();
        curShowGD = myEQ;
        uiSSshow.ShowThisUI(myEQ);
        uiSSnl.Hide();
        uiSSEC.Hide();
        // Shown alone, the panel sits at x 0; with a comparison panel it moves to x 170 beside
        // uiSSEC.
        uiSSshow.transform.localPosition = new Vector3(0, 87);

        if (!myEQ.IsEquip)
        {
            // Looks up what the selected beast wears at this item's EquipPos; a hit shows it in
            // the comparison panel.
            ShenShouServerInfo curShenshou = PlayerManager.Instance.MainPlayer.GetSSInfos(UISSInfo.CurSSid);
            SSEquipServer curE = curShenshou.GetEquipByPos(myEQ.EquipPos);
            if (curE!=null)
            {
                uiSSshow.transform.localPosition = new Vector3(170, 87);
                uiSSEC.ShowThisUI(curE);
            }
        }

        // All four buttons start hidden. A CurGType outside 0 to 2 leaves them hidden and the
        // button group where it was.
        btnEq.SetActive(false);
        btnSale.SetActive(false);
        btnUnEq.SetActive(false);
        btnQh.SetActive(false);
        // For CurGType 0, a worn item offers unequip and enhance, and an unworn one offers equip
        // and sale. 406-170 is 236, the x also used for types 1 and 2; the group shifts to 406
        // only when the comparison panel is present.
        if (UIShenShou.CurGType == 0)
        {
            if (myEQ.IsEquip)
            {
                tranBtns.transform.localPosition = new Vector3(406-170, -261, 0);
                SetAllButtonState(tranBtns.transform.localPosition, false, false, true, true);
            }
            else
            {
                ShenShouServerInfo curShenshou = PlayerManager.Instance.MainPlayer.GetSSInfos(UISSInfo.CurSSid);
                SSEquipServer curE = curShenshou.GetEquipByPos(myEQ.EquipPos);
                if (curE != null)
                {
                    tranBtns.transform.localPosition = new Vector3(406, -261, 0);
                    SetAllButtonState(tranBtns.transform.localPosition, true, true, false, false);
                }
                else
                {
                    tranBtns.transform.localPosition = new Vector3(406-170, -261, 0);
                    SetAllButtonState(tranBtns.transform.localPosition, true, true, false, false);
                }
                
            }
        }
        else if (UIShenShou.CurGType == 1)
        {
            tranBtns.transform.localPosition = new Vector3(236, -261, 0);
            SetAllButtonState(tranBtns.transform.localPosition, false, false, true, true);

        }
        else if (UIShenShou.CurGType == 2)
        {
            tranBtns.transform.localPosition = new Vector3(236, -261, 0);
            SetAllButtonState(tranBtns.transform.localPosition, false, false, true, true);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Stacks each shown button 70 units above the previous one, in the order sale, equip, unequip,
    /// enhance. With equip and sale shown, sale sits at y 0 and equip at y 70. Callers pass the
    /// group's current position, so the final assignment leaves it there.
    /// </summary>
    void SetAllButtonState(Vector3 pos,bool bShowEQ,bool bShowSale,bool bShowUnEQ,bool bShowQH)
    {
        int shownum = 0;
        btnEq.SetActive(bShowEQ);
        btnSale.SetActive(bShowSale);
        btnUnEq.SetActive(bShowUnEQ);
        btnQh.SetActive(bShowQH);
        if (bShowSale)
        {
            btnSale.transform.localPosition = GetButtonPos(shownum ++);
        }
        if (bShowEQ)
        {
            btnEq.transform.localPosition = GetButtonPos(shownum++);
        }
        if (bShowUnEQ)
        {
            btnUnEq.transform.localPosition = GetButtonPos(shownum++);
        }
        if(bShowQH)
        {
            btnQh.transform.localPosition = GetButtonPos(shownum++);
        }
        tranBtns.localPosition = pos;
    }

    Vector3 GetButtonPos(int sNum)
    {
        return new Vector3(0, sNum * 70);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_SSSale":
                {
                    // With SafeFlag 1 on the player and the goods marked isSafeLcok 1, the unlock
                    // window opens instead of the sale prompt.
                    if (PlayerManager.Instance.MainPlayer.GetIntData("SafeFlag") == 1 &&
                        GoodsManager.Instance.GetGoods((int)curShowGD.baseIndex).isSafeLcok == 1)
                    {
                        UIManager.Instance.Open(UI_ID_NAME.UIUnLock);
                        return;
                    }
                    if (curShowGD != null)
                    {
                        // The prompt names one unit of the goods; the answer returns to
                        // OnMessageEvent as SaleGood.
                        string strTip = string.Format(DataManager.Instance.GetString(100168), 1, GoodsManager.Instance.GetGoodsName(curShowGD.baseIndex, true));
                        UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strTip, MessageDisposType.SaleGood, OnMessageEvent);
                    }
                    break;
                }
            case "Btn_SSEquip":
                {
                    SendEquipMsg();
                    break;
                }
            case "Btn_SSUnEquip":
                {
                    // An SSID above 0 means a beast wears the item. If GetSSIsAssist is true, a
                    // UISSUnEQ confirmation comes first; if false, the item is unequipped at once.
                    // SSID 0 does nothing.
                    int curSSid = (int)curShowGD.SSID;
                    if (curSSid > 0)
                    {
                        //已有神兽装备这个位置的装备
                        if (PlayerManager.Instance.MainPlayer.GetSSIsAssist(curSSid))
                        {
                            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 900148, MessageDisposType.UISSUnEQ, OnMessageEvent);
                            break;
                        }
                        else
                            SendUnEquipMsg();
                    }
                    break;
                }
            case "Btn_SSQH":
                {
                    // Enhancement sets UIShenShou.IsOpenSSQHUI only when the wearing beast's
                    // GetSSIsAssist is true; otherwise a system tip appears. The window hides in
                    // every case.
                    int curSSid = (int)curShowGD.SSID;
                    //有神兽
                    if (curSSid > 0)
                    {
                        if (PlayerManager.Instance.MainPlayer.GetSSIsAssist(curSSid))
                        {
                            UIShenShou.IsOpenSSQHUI = curShowGD;
                        }
                        else
                        {
                            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900150));
                        }
                    }
                        
                    Hide();
                    break;
                }
        }
    }
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only an OK answer acts; any other button does nothing here.
        switch (messageType)
        {
            case MessageDisposType.SaleGood:
                {
                    if (Event == EBtnType.OK)
                    {
                        SendSale();
                    }
                    break;
                }
            case MessageDisposType.UISSUnEQ:
                {
                    if (Event == EBtnType.OK)
                    {
                        SendUnEquipMsg();
                    }
                    break;
                }
        }
    }

    private void SendSale()
    {
        MSGC2S_MA_SELL_GOODS data = new MSGC2S_MA_SELL_GOODS();
        // A sale identifies the item by EquipID alone.
        data.nID = curShowGD.EquipID;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(data));
        Hide();
    }
    private void SendEquipMsg()
    {
      
        MSGC2S_MA_EQUIP_UP data = new MSGC2S_MA_EQUIP_UP();
        // Equipping targets the selected beast in UISSInfo.CurSSid, not the item's own SSID, at
        // the item's EquipPos.
        data.nMAID = (uint)UISSInfo.CurSSid;
        data.nPos = curShowGD.EquipPos;
        data.nGoodsIndex =curShowGD.EquipID;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(data));
        Hide();
    }

    private void SendUnEquipMsg()
    {
        // Unequipping sends only the beast and the position, with no item ID.
        MSGC2S_MA_EQUIP_DOWN data = new MSGC2S_MA_EQUIP_DOWN();
        data.nMAID = (uint)UISSInfo.CurSSid;
        data.nPos = curShowGD.EquipPos;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(data));
        Hide();
    }

    public void ShowGoods(SSEquipServer myEQ)
    {
        Init();
        uiSSnl.SetData(myEQ);
        uiSSEC.Hide();
        uiSSshow.Hide();
        curShowGD = myEQ;
        // Plain view: both equipment panels are hidden and only the sale button shows, with the
        // group lowered to y -179.
        tranBtns.transform.localPosition = new Vector3(236, -179, 0);
        SetAllButtonState(tranBtns.transform.localPosition, false, true, false,false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Polls the static flag each physics step, so a child panel's request takes effect on the next
    /// FixedUpdate rather than at once.
    /// </summary>
    void FixedUpdate()
    {
        if (HideMe)
        {
            HideMe = false;
            Hide();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
