using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Make tab of the wing window: the wings that can be made (WingList/Item_Wing0...), and for the one
/// chosen its recipe: the wings and the material it needs (Item_WingMake slots, against what the
/// player owns), the equipment put in to raise its rate (Item_WingMUp slots) and the rate.
/// </summary>
public class UIWingMake : MonoBehaviour
{
    const int MaxNeedNum = 3;
    const int MaxUpNum = 4;

    /// <summary>Raised by a slot when its wing is taken out; the next FixedUpdate redraws the rate.</summary>
    public static bool bRefreshRatio = false;
    /// <summary>Raised by an answer to making; the next FixedUpdate redraws the recipe.</summary>
    public static bool bRefresh = false;
    /// <summary>Raised when goods came or went; the next FixedUpdate recounts the recipe's material.</summary>
    public static bool bRefreshGoods = false;
    /// <summary>The equipment put into the recipe.</summary>
    public static List<Goods> UpGoodList = new List<Goods>();

    bool bInit = false;
    List<WingMakeInfo> makeList;
    WingMakeInfo curInfo;
    Item_WingMake[] needItems = new Item_WingMake[MaxNeedNum];
    Item_WingMUp[] upItems = new Item_WingMUp[MaxUpNum];
    Item_Good itemResult;
    int stuffSlot = -1;
    UILabel labName;
    UILabel labRatio;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        itemResult = transform.FindChild("ItemResult").GetComponent<Item_Good>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labRatio = transform.FindChild("LabRatio").GetComponent<UILabel>();
        for (int i = 0; i < MaxNeedNum; i++)
        {
            needItems[i] = transform.FindChild("ItemNeed" + (i + 1)).GetComponent<Item_WingMake>();
            needItems[i].IntPos(i);
        }
        for (int i = 0; i < MaxUpNum; i++)
        {
            upItems[i] = transform.FindChild("ItemUp" + (i + 1)).GetComponent<Item_WingMUp>();
            upItems[i].IntPos(i);
        }
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        makeList = UnitySingleton<DataManager>.Instance.GetWingMakeList();
        Transform list = transform.FindChild("WingList");
        for (int i = 0; i < makeList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(makeList[i].ResultList[0]);
            list.FindChild("Item_Wing" + i + "/Label").GetComponent<UILabel>().text = gd == null ? string.Empty : gd.GetName(true);
        }
        SelectWing(makeList.Count > 0 ? makeList[0] : null);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Shows a recipe: its result, needed wings (put in when the player has them), material and empty equipment slots.</summary>
    void SelectWing(WingMakeInfo info)
    {
        curInfo = info;
        UpGoodList.Clear();
        if (info == null)
            return;
        GoodsData result = UnitySingleton<GoodsManager>.Instance.GetGoods(info.ResultList[0]);
        itemResult.SetData(result);
        labName.text = result == null ? string.Empty : result.GetName(true);
        int n = 0;
        foreach (int wing in info.NeedWingList)
        {
            if (n >= MaxNeedNum)
                break;
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(wing);
            needItems[n].ShowWingInfo(gd == null ? 0 : gd.WingGenerationByStepLv(), new List<int> { wing });
            needItems[n++].AutoPutIn();
        }
        stuffSlot = info.StuffID > 0 && n < MaxNeedNum ? n : -1;
        if (stuffSlot >= 0)
            needItems[n++].ShowGoodStuff(info.StuffID, info.StuffCount);
        for (; n < MaxNeedNum; n++)
            needItems[n].ShowLock();
        for (int i = 0; i < MaxUpNum; i++)
        {
            if (i < info.UpNum)
                upItems[i].ShowEmpty();
            else
                upItems[i].ShowLock();
        }
        ShowRatio();
    }

    void ShowRatio()
    {
        if (curInfo == null)
            return;
        int rate = curInfo.Rate;
        for (int i = 0; i < MaxUpNum; i++)
            rate += UnitySingleton<DataManager>.Instance.GetWingUpRate(upItems[i].GoodQuality);
        labRatio.text = UnitySingleton<DataManager>.Instance.Format(5509001, Mathf.Min(rate, 100));
    }

    /// <summary>A wing chosen in the picker goes into the needed-wing slot it was chosen for.</summary>
    public void PutWingIn(Goods gs, int pos)
    {
        if (pos >= 0 && pos < MaxNeedNum)
            needItems[pos].PutWingIn(gs);
    }

    /// <summary>An equipment chosen in the picker goes into its slot and raises the rate.</summary>
    public void PutEquipIn(Goods gs, int pos)
    {
        if (gs == null || pos < 0 || pos >= MaxUpNum)
            return;
        upItems[pos].PutOut();
        UpGoodList.Add(gs);
        upItems[pos].SetGoods(gs);
        ShowRatio();
    }

    public static void DelUpGood(uint id)
    {
        UpGoodList.RemoveAll(g => g.ID == id);
        bRefreshRatio = true;
    }

    /// <summary>Makes the wing when every slot is met; otherwise the first unmet slot tells what is missing.</summary>
    void MakeWing()
    {
        if (curInfo == null)
            return;
        uint wingID = 0;
        foreach (Item_WingMake item in needItems)
        {
            if (!item.isEnough)
            {
                item.ShowNoGoods();
                return;
            }
            if (wingID == 0)
                wingID = item.GetWingID();
        }
        MSGC2S_WING_COMPOSE msg = new MSGC2S_WING_COMPOSE();
        msg.nListID = (uint)curInfo.ListID;
        msg.nWingID = wingID;
        msg.nEquipID = UpGoodList.ConvertAll(g => g.ID).ToArray();
        msg.num = msg.nEquipID.Length;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void _OnClick(GameObject go)
    {
        if (go.name == "Btn_Make")
            MakeWing();
        else if (go.name.StartsWith("Item_Wing"))
        {
            int i;
            if (int.TryParse(go.name.Substring("Item_Wing".Length), out i) && i < makeList.Count)
                SelectWing(makeList[i]);
        }
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SelectWing(curInfo);
        }
        if (bRefreshGoods)
        {
            bRefreshGoods = false;
            if (curInfo != null && stuffSlot >= 0)
                needItems[stuffSlot].ShowGoodStuff(curInfo.StuffID, curInfo.StuffCount);
        }
        if (bRefreshRatio)
        {
            bRefreshRatio = false;
            ShowRatio();
        }
    }
}
