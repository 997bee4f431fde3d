using UnityEngine;

/// <summary>
/// The message box (UIManager.ShowMyMessageTip): a text, OK and, by its type, Cancel and a
/// "do not ask again" box. A click hides it and hands the button (and the box's tick) to the callback.
/// </summary>
public class UIMessageTip : UIWindow
{
    UILabel labContent;
    GameObject btnOK;
    GameObject btnCancel;
    UIToggle toggleCheck;
    bool bInit;

    MessageTipType tipType;
    MessageDisposType disposType;
    MessageTipEvent callback;

    /// <summary>The data the caller gave with the box.</summary>
    public object Data;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labContent = transform.Find("Lab_Content").GetComponent<UILabel>();
        btnOK = transform.Find("Btn_OK").gameObject;
        btnCancel = transform.Find("Btn_Cancel").gameObject;
        toggleCheck = transform.Find("Toggle_Check").GetComponent<UIToggle>();
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public void SetData(MessageTipType type, string text, MessageDisposType dispos, MessageTipEvent onAnswer, object data)
    {
        Init();
        tipType = type;
        disposType = dispos;
        callback = onAnswer;
        Data = data;
        labContent.text = (text ?? string.Empty).Replace("\\n", "\n");
        btnOK.SetActive(true);
        btnCancel.SetActive(type == MessageTipType.MessageCanel || type == MessageTipType.TipCanel);
        toggleCheck.value = false;
        toggleCheck.gameObject.SetActive(type == MessageTipType.TipCanel);
        gameObject.SetActive(true);
    }

    public MessageTipType TipType
    {
        get { return tipType; }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_OK":
                Answer(EBtnType.OK);
                break;
            case "Btn_Cancel":
                Answer(EBtnType.Cancel);
                break;
            case "Btn_Close":
                Answer(EBtnType.Close);
                break;
        }
    }

    /// <summary>Hides the box, then calls back (the callback may open another box).</summary>
    void Answer(EBtnType button)
    {
        MessageTipEvent onAnswer = callback;
        bool bCheck = toggleCheck.gameObject.activeSelf && toggleCheck.value;
        callback = null;
        Hide();
        if (onAnswer != null)
            onAnswer(disposType, bCheck, button);
        // The enter-room prompt of the find-way mark (UIEffect.Move) comes without a callback: its OK
        // asks to be carried to the room it named.
        else if (disposType == MessageDisposType.EnterRoom && button == EBtnType.OK)
            TransferManager.Transfer_Quest(UIEffect.OrgName);
    }
}

/// <summary>Batch use (type 1) or split (type 2) of a stack: the count, and the request.</summary>
public class UIBatch : UIWindow
{
    UILabel labNum;
    UILabel labName;
    int type;
    uint goodsID;
    int max;
    int num;

    public void SetData(int batchType, uint id, int goodsIndex, int amount)
    {
        labNum = transform.Find("Lab_Num").GetComponent<UILabel>();
        labName = transform.Find("Lab_Name").GetComponent<UILabel>();
        type = batchType;
        goodsID = id;
        max = Mathf.Max(1, batchType == 2 ? amount - 1 : amount);
        num = batchType == 2 ? 1 : max;
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex);
        labName.text = gd == null ? string.Empty : gd.GetName(true);
        labNum.text = num.ToString();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Add":
                num = Mathf.Min(max, num + 1);
                break;
            case "Btn_Sub":
                num = Mathf.Max(1, num - 1);
                break;
            case "Btn_Max":
                num = max;
                break;
            case "Btn_OK":
                Send();
                Hide();
                return;
            case "Btn_Close":
                Hide();
                return;
        }
        labNum.text = num.ToString();
    }

    void Send()
    {
        if (type == 2)
        {
            MSGC2S_SPLITGOODS msg = new MSGC2S_SPLITGOODS();
            msg.nGoodID = goodsID;
            msg.nNum = num;
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
        }
        else
        {
            MSGC2S_USEGOODS msg = new MSGC2S_USEGOODS();
            msg.nGoodID = goodsID;
            msg.nNum = num;
            UnitySingleton<NetManager>.Instance.SendMsg(msg);
        }
    }
}
