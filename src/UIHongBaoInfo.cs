/*
 * Shows the outcome of grabbing a red packet. UIHongBao first stores the sender name and the
 * received message in static fields; Show then fills the header, the amount and the summary, and
 * marks the largest grab. Show also raises _up_list so that Update rebuilds the list of grabbers.
 * Hide clears the message, so a later Show without new data returns at once.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIHongBaoInfo :MonoBehaviour
{
    UILabel labName;
    UISprite head;

    UILabel labNoGet;
    UILabel labGet;

    UILabel labInfo;

    GameObject obj_item;
    Transform parent;

    UIGrid grid;

    /// <summary>
    /// Static so that the static network handler can set it before any instance is shown.
    /// </summary>
    static MSGS2C_REDPACKET_RECEIVED msg;

    public static void SetData(MSGS2C_REDPACKET_RECEIVED msg)
    {
        UIHongBaoInfo.msg = msg;
    }

    static string Name;
    public static void SetData(string name)
    {
        UIHongBaoInfo.Name = name;
    }

    bool bInit;
    void Init()
    {
        if (bInit) return;
        bInit = true;
        head = transform.FindChild("base/head").GetComponent<UISprite>();
        labName = transform.FindChild("base/lab").GetComponent<UILabel>();
        labNoGet = transform.FindChild("labNoGet").GetComponent<UILabel>();
        labGet = transform.FindChild("labGet").GetComponent<UILabel>();
        labInfo = transform.FindChild("labInfo").GetComponent<UILabel>();
        obj_item = transform.FindChild("item_get").gameObject;
        parent = transform.FindChild("Panel/Grid");
        grid = parent.GetComponent<UIGrid>();
    }

    List<ItemHongBaoGet> item_list = new List<ItemHongBaoGet>();

    /// <summary>
    /// Returns without changes when no message is stored.
    /// </summary>
    public void Show()
    {
        if (msg == null) return;
        Init();
        // A positive received amount shows the number; zero or less shows the not-received label.
        if (msg.receiveMoney > 0)
        {
            labGet.text = msg.receiveMoney.ToString();
            labNoGet.gameObject.SetActive(false);
            labGet.gameObject.SetActive(true);
        }
        else
        {
            labNoGet.gameObject.SetActive(true);
            labGet.gameObject.SetActive(false);
        }
        
        head.spriteName = Helper.GetHeadIcon(msg.occ, (int)msg.occstage);
        labName.text = Name;
        //领取完毕
        bool bOver = false;
        int total = 0;
        // The packet counts as finished once the entries reach nCount; for example, 5 entries with
        // nCount 5 is finished. Null data gives total 0 and is never finished.
        if (msg.data != null)
        {
            total = msg.data.Length;
            bOver = total >= msg.nCount;
        }
        string str;
        if (bOver)
        {
            str = string.Format(UnitySingleton<DataManager>.Instance.GetString(510671), msg.nCount, msg.nMoney);
            // Strict greater-than keeps the first of equal maxima; values 3, 7, 7 mark index 1. If
            // no value is above 0, index stays -1 and nothing is marked.
            int best = 0;
            int index = -1;
            for (int i = 0; i < msg.data.Length; i++)
            {
                HongBaoGetInfo info = msg.data[i];
                if (info.value > best)
                {
                    best = info.value;
                    index = i;
                }
            }
            if (index >= 0 && index < msg.data.Length)
                msg.data[index].IsBest = true;
        }
        else
        {
            // The third argument is the number left; nCount 5 with 2 entries gives 3.
            str = string.Format(UnitySingleton<DataManager>.Instance.GetString(510672), msg.nCount, msg.nMoney, msg.nCount - total);

        }
        labInfo.text = str;
        this.gameObject.SetActive(true);
        // The list is rebuilt in Update after the panel is active.
        _up_list = true;
    }

    public void _OnClick(string _name)
    {
        switch (_name)
        {
            case "btnClose":
                {
                    Hide();
                }
                break;
        }
    }

    public void Hide()
    {
        // Clearing the static message makes UpdateList and Show do nothing until new data arrives.
        msg = null;
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (_up_list)
        {
            _up_list = false;
            UpdateList();
        }
    }

    static bool _up_list;
    /// <summary>
    /// Pools rows the same way as the main packet list, hiding rows beyond the number of entries.
    /// </summary>
    void UpdateList()
    {
        if (msg == null) return;
        if (msg.data == null) return;
        int i = 0;
        foreach (var v in msg.data)
        {
            if (i >= item_list.Count)
            {
                GameObject obj = GameObject.Instantiate(obj_item) as GameObject;
                obj.transform.parent = parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                ItemHongBaoGet uih = obj.GetComponent<ItemHongBaoGet>();
                item_list.Add(uih);
            }
            item_list[i].gameObject.name = "in" + i;
            item_list[i].SetData(v);
            i++;
        }
        //隐藏多余的
        i = msg.data.Length;
        for (; i < item_list.Count; i++)
        {
            item_list[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }

}
