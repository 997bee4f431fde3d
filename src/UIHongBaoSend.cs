/*
 * Form for sending a red packet with a count (num) and a value. SetNum and SetValue keep the count
 * between 1 and 30, keep the value at or above the count, and keep the value plus usedMoney within
 * maxnum. A system packet bypasses these bounds. Show with a packet state prefills the form and
 * locks it. usedMoney and _up_used come from UIHongBao.OnLimitMoney, and UpdateUsed then refreshes
 * the quota text and clamps the value.
 */
using UnityEngine;


public class UIHongBaoSend : MonoBehaviour
{
    UILabel labLimit;

    UILabel labNum;
    UILabel labValue;
    UILabel labTotal;
    UILabel labTips;

    UIInput inpNum;
    UIInput inpValue;
    UIInput inpTips;

    GameObject objLock;

    bool bInit;
    void Init()
    {
        if (bInit) return;
        bInit = true;

        labLimit = transform.FindChild("labLimit").GetComponent<UILabel>();

        labNum = transform.FindChild("Item_Num/InputNum/Label").GetComponent<UILabel>();
        inpNum = transform.FindChild("Item_Num/InputNum").GetComponent<UIInput>();

        labValue = transform.FindChild("Item_Value/InputValue/Label").GetComponent<UILabel>();
        inpValue = transform.FindChild("Item_Value/InputValue").GetComponent<UIInput>();

        labTotal = transform.FindChild("labTotal").GetComponent<UILabel>();

        labTips = transform.FindChild("InputTips/Label").GetComponent<UILabel>();
        inpTips = transform.FindChild("InputTips").GetComponent<UIInput>();

        objLock=transform.FindChild("lock").gameObject;
    }
    public uint id;
    public int num = 1;
    public int value = 1;
    public int total = 1;
    public string strTips = string.Empty;
    //系统红包
    static bool isSystem;


    public void Show(MSGS2C_REDPACKET_STATE info=null)
    {
        Init();
        // Makes the next Update refresh the quota label and usedOver.
        _up_used = true;
        InitData(info);
        this.gameObject.SetActive(true);
    }

    public void InitData(MSGS2C_REDPACKET_STATE data)
    {
        isSystem = false;
        // Reloaded here so the cap check in SetValue below uses the current VIP quota.
        maxnum = MyVip.GetVipCountByIndex(1123);
        if (data == null)
        {
            id = 0;
            num = 1;
            value = 1;
            strTips = UnitySingleton<DataManager>.Instance.GetString(510669);//恭喜发财，大吉大利
            objLock.SetActive(false);
        }
        else
        {
            // Only state 2 counts as a system packet; every prefilled packet gets the lock.
            isSystem=data.state==2;
            id = data.Index;
            num = data.nCount;
            value = data.nMoney;
            // A positive languageid selects a localized greeting; otherwise the stored free text
            // is used.
            if (data.languageid > 0)
            {
                strTips = UnitySingleton<DataManager>.Instance.GetString(data.languageid);
            }
            else
            {
                strTips = data.congratulations;
            }
            objLock.SetActive(true);
        }
        // The value is applied first; if it is below the stored count, SetValue lowers the count
        // to match, and SetNum then writes the count labels.
        SetValue(value);
        SetNum(num);
        inpTips.value = strTips;
        // Lets NGUI parse colour tags inside the greeting.
        labTips.supportEncoding = true;
        labTips.text = strTips;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void _OnClick(GameObject obj)
    {
        if (obj == null) return;
        switch (obj.name)
        {
            case "btnClose":
                {
                    Hide();
                }
                break;
            case "btnSubValue"://减少胡椒石
                {
                    SetValue(value - 1);
                }
                break;
            case "btnAddValue"://增加胡椒石
                {
                    SetValue(value + 1);
                }
                break;
            case "btnSubNum"://减少红包数量
                {
                    SetNum(num - 1);
                }
                break;
            case "btnAddNum"://增加红包数量
                {
                    SetNum(num + 1);
                }
                break;
            case "btnSend"://发送
                {
                    // A system packet skips the quota, empty-text and word checks.
                    if (isSystem)
                    {
                        UIHongBao.SendHongBao(id, num, value, strTips);
                        Hide();
                        return;
                    }
                    // usedOver is set by UpdateUsed once the used amount reaches the quota.
                    if (usedOver)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510679));
                        return;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(strTips))
                        {
                            //cannot redpackage with empty info
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100015);
                            return;
                        }
                        else if (MySingleton<Helper>.Instance.CheckWords(strTips))
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016);
                            return;
                        }
                        else
                        {
                            UIHongBao.SendHongBao(id, num, value, strTips);
                            Hide();
                        }
                    }
                }
                break;
            case "lock":
                {
                    if (isSystem)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510677));
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510679));
                    }
                }
                break;
        }
    }


    //当前可用红包个数
    public static int maxnum = 1;
    //当前已用红包总价值
    public static int usedMoney = 1;

    //设置红包个数
    bool SetNum(int _num)
    {

        // Because && binds tighter than ||, a system packet accepts any count. If the count
        // exceeds the value, the value is raised first; for example, value 3 with count 5 tries
        // SetValue(5), and the count stays unchanged if that fails.
        if (_num >= 1 && _num <= 30 || isSystem)
        {

            if (_num > value)
            {//大于胡椒石个数时修改胡椒石
                if (!SetValue(_num))
                {
                    return false;
                }
            }
            num = _num;
            labNum.text = _num.ToString();
            inpNum.value = _num.ToString();
            return true;
        }
        // Only counts above 30 show a tip; counts below 1 are rejected silently.
        if (_num > 30)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510684));
        }
        return false;
    }
    //设置胡椒石
    bool SetValue(int _value)
    {

        // The value is accepted when it is at least 1 and fits the remaining quota; maxnum 100
        // with usedMoney 90 allows up to 10. Lowering the count through SetNum(value) cannot call
        // back here, because the new count equals the value.
        if ((_value >= 1 && (_value + usedMoney) <= maxnum) || isSystem)
        {
            value = _value;
            labValue.text = _value.ToString();
            inpValue.value = _value.ToString();
            if (value < num)
            {//小于红包个数时向下修改红包个数
                SetNum(value);
            }
            // The total shown is the value itself.
            SetTotal(value);
            return true;
        }
        // A tip appears only when the value exceeds the quota; values below 1 are rejected
        // silently.
        if ((_value + usedMoney) > maxnum)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,  UnitySingleton<DataManager>.Instance.GetString(510679));
        }
        return false;
    }

    void SetTotal(int i)
    {
        total = i;
        labTotal.text = total.ToString();
    }

    public void OnNumChange()
    {
        int n = 0;
        // Unparsable text leaves 0, which SetNum rejects, so the labels fall back to the previous
        // count.
        int.TryParse(labNum.text, out n);
        if (!SetNum(n))
        {//修改失败，还原个数
            labNum.text = num.ToString();
            inpNum.value = num.ToString();
        }
    }

    public void OnValueChange()
    {
        int v = 0;
        // Same fallback for the value: a rejected entry restores the last accepted value.
        int.TryParse(labValue.text, out v);
        if (!SetValue(v))
        {
            labValue.text = value.ToString();
            inpValue.value = value.ToString();
        }
    }

    public void OnTipsChange()
    {
        strTips = labTips.text;
    }

    //红包可用更新
    static public bool _up_used;
    void Update()
    {
        if (_up_used)
        {
            _up_used = false;
            UpdateUsed();
        }
    }
    static bool usedOver;
    /// <summary>
    /// Recomputes maxnum from the VIP count. At or over quota, the text turns red and usedOver is
    /// set. Otherwise a personal value larger than the remaining quota is clamped; for example,
    /// maxnum 100, used 95 and value 8 becomes 5.
    /// </summary>
    void UpdateUsed()
    {
        maxnum = MyVip.GetVipCountByIndex(1123);
        string str= string.Empty;
        if (usedMoney >= maxnum)
        {
            str = string.Format(UnitySingleton<DataManager>.Instance.GetString(510678), usedMoney, maxnum).GetColor(EMyColor.Red);
            usedOver = true;
        }
        else
        {
            str = string.Format(UnitySingleton<DataManager>.Instance.GetString(510678), usedMoney, maxnum);
            usedOver = false;
            if (!isSystem && (maxnum - usedMoney) < value)
            {//小于已用胡椒石长度时重设胡椒石
                SetValue((maxnum - usedMoney));
            }
        }
        labLimit.text = str;
        // For a system packet the limit text is replaced by string 510685, and the lock keeps the
        // state set in InitData.
        if (isSystem)
        {
            str = UnitySingleton<DataManager>.Instance.GetString(510685);
        }
        else
        {
            objLock.SetActive(usedOver);
        }
        labLimit.text = str;
    }
}
