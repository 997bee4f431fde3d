using UnityEngine;

/// <summary>A packet of the red packet window's list: its sender, count and total, and whether it waits to be opened.</summary>
public class ItemHongBao : MonoBehaviour
{
    public uint id;

    public void SetData(MSGS2C_REDPACKET_STATE info)
    {
        id = info.Index;
        gameObject.SetActive(true);
        DataManager data = UnitySingleton<DataManager>.Instance;
        transform.FindChild("labName").GetComponent<UILabel>().text = info.szName;
        transform.FindChild("labInfo").GetComponent<UILabel>().text = data.Format(9160003, info.nCount, info.nMoney);
        transform.FindChild("labState").GetComponent<UILabel>().text = data.GetString(9160004 + info.state);
        transform.FindChild("RedTip").gameObject.SetActive(info.state == 1 || info.state == 2);
    }

    /// <summary>A click on the packet goes to the window's list handler.</summary>
    void OnClick()
    {
        UIHongBao window = GetComponentInParent<UIHongBao>();
        if (window != null)
            window._OnClickItem(this);
    }
}
