/*
 * Fills one row of an achievement list with title and description text, two reward icons with
 * counts, and one of three status objects chosen from the main player's achievement state. SetData
 * stores the item and ends by calling SetState, which reads the static UIYBActive.type and the
 * stored item's ID. SetState and SentMsg therefore need SetData to have run first. SentMsg sends a
 * claim request built from that same type and ID.
 */
using UnityEngine;

public class Item_YBActive : MonoBehaviour {

    private bool bInit = false;

    private Item_Good Rewrad1;
    private Item_Good Rewrad2;
    private UILabel labTitle;
    private UILabel labText;
    private AchieveItem active;
    private GameObject objGet;
    private GameObject objNoGet;
    private GameObject objYesGet;

    /// <summary>
    /// Finds the child widgets only once. SetData and SetState both call it, so either can run
    /// first.
    /// </summary>
    void Init()
    {
        if (bInit)return;
        bInit = true;

        Rewrad1 = transform.FindChild("Reward1").GetComponent<Item_Good>();
        Rewrad2 = transform.FindChild("Reward2").GetComponent<Item_Good>();
        labTitle = transform.FindChild("LabTitle").GetComponent<UILabel>();
        labText = transform.FindChild("LabText").GetComponent<UILabel>();
        objGet = transform.FindChild("Btn_Get").gameObject;
        objNoGet = transform.FindChild("NoGet").gameObject;
        objYesGet = transform.FindChild("YesGet").gameObject;
        
    }

    public void SetData(AchieveItem item)
    {
        Init();
        active = item;
        labTitle.text = UnitySingleton<DataManager>.Instance.GetString(item.titleIndex);
        // Only this title index gets the main player's level formatted into the description.
        // Otherwise, while the static list type is 2, the count of dicYBHeros entries fills the
        // placeholder. Any other case shows the text unformatted.
        if (item.titleIndex == 121730)
        {
            labText.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(item.contentIndex), UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
        }
        else if (UIYBActive.type == 2)
        {
            labText.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(item.contentIndex), UnitySingleton<PlayerManager>.Instance.MainPlayer.myPlayerYBSystem.dicYBHeros.Count);
        }
        else
        {
            labText.text = UnitySingleton<DataManager>.Instance.GetString(item.contentIndex);
        }
        
        //奖励
        GoodsData g1= UnitySingleton<GoodsManager>.Instance.GetGoods(item.rewards[0].rewardIndex);
        // rewards must hold at least two entries, because indexes 0 and 1 are read with no bounds
        // check.
        Rewrad1.SetData(g1, 0, false);
        Rewrad1.SetNumShow( item.rewards[0].rewardCount,false);
        GoodsData g2 = UnitySingleton<GoodsManager>.Instance.GetGoods(item.rewards[1].rewardIndex);
        Rewrad2.SetData(g2, 0, false);
        Rewrad2.SetNumShow( item.rewards[1].rewardCount,false);
        
        //设置状态
        SetState();
    }
    //设置状态
    public void SetState()
    {
        Init();
        // All three status objects are hidden first, so exactly one is visible after the switch.
        ObjHide();
        int state = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBAchieventState(UIYBActive.type,active.ID);
        switch (state)
        {
            case 0:
                objNoGet.SetActive(true);
                break;
            case 1:
                objGet.SetActive(true);
                break;
            case 2:
                objYesGet.SetActive(true);
                break;
            // Any state outside 0 to 2 gets the same display as 0.
            default:
                objNoGet.SetActive(true);
                break;
        }
    }
    void ObjHide()
    {
        objGet.SetActive(false);
        objNoGet.SetActive(false);
        objYesGet.SetActive(false);
    }
    //领取奖励
    public void SentMsg()
    {
        MSGC2S_HEROHOUSE_GETREWARD msg = new MSGC2S_HEROHOUSE_GETREWARD();
        // active must already be set by SetData. The request pairs the current static list type
        // with this row's achievement ID.
        msg.taskType = UIYBActive.type;
        msg.taskID = active.ID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
