/*
 * Shows one star tier of an adventure NPC's rewards. SetData hides every state object, fills up to
 * three goods slots from the tier's reward list, then reads the manager's progress record. From
 * it, it shows exactly one of not-reached, claimable (button plus red tip) or claimed; with no
 * record, none of them shows. GetReward sends the NPC id and tier level stored by the last
 * SetData.
 */
using UnityEngine;

public class Item_AdventureReward : MonoBehaviour
{
    int curID = 0;
    UISprite star;
    int curStar;
    GameObject objNo;
    GameObject objBtn;
    GameObject objGet;
    bool bInit = false;
    GameObject objRedTip;

    /// <summary>
    /// Fixed three slots; rewards past the third are not shown, and unused slots show empty.
    /// </summary>
    Item_Good[] goods = new Item_Good[3];

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        star = transform.FindChild("star").GetComponent<UISprite>();
        objBtn = transform.FindChild("btn_Get").gameObject;
        objGet = transform.FindChild("sprIsGet").gameObject;
        objNo = transform.FindChild("btn_No").gameObject;
        objRedTip = transform.FindChild("btn_Get/RedTip").gameObject;
        for (int i = 0; i < 3; ++i)
        {
            goods[i] = transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(int id, NPCStarInfo info)
    {
        Init();
        this.gameObject.SetActive(true);
        objBtn.SetActive(false);
        objGet.SetActive(false);
        objNo.SetActive(false);
        objRedTip.SetActive(false);
        curID = id;
        curStar = info.level;
        // 35 width units per star level, e.g. level 2 gives 70.
        star.width = 35 * info.level;

        for (int i = 0; i < 3; ++i)
        {
            if (i < info.rewardList.Count)
            {
                goods[i].SetData(GoodsManager.Instance.GetGoods(info.rewardList[i].index), (int)info.rewardList[i].count, false);
            }
            else
            {
                goods[i].ShowEmpty();
            }
        }

        AdventureInfo aInfo = QuestManager.Instance.GetAdventureInfo(id);
        if (aInfo == null)
            return;

        // A tier above the reached stars is not yet earned, and a level still listed in the
        // progress reward list counts as claimable. Any other reached level is shown as claimed.
        if (aInfo.star < info.level)
        {
            objNo.SetActive(true);
        }
        else if (aInfo.rewardList.Contains(info.level))
        {
            objBtn.SetActive(true);
            objRedTip.SetActive(true);
        }
        else
        {
            objGet.SetActive(true);
        }

        aInfo = null;
    }

    public void GetReward()
    {
        MSGC2S_MISC_ADVENTURE_GETREWARD sendMsg = new MSGC2S_MISC_ADVENTURE_GETREWARD();
        sendMsg.id = curID;
        // The tier level goes out as a single byte.
        sendMsg.star = (byte)curStar;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
    }

    public void ShowTip()
    {
        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(150793));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
