/*
 * Shows the preview of a newly unlocking function, chosen by DataManager.newFunctionID, with its
 * name, texts and either its own icon or a reward item's icon and quality frame. _SetBtnShow then
 * uses the player's level or a quest state to pick between the not-reached panel, a plain confirm
 * button and a claim button. Both buttons end in GetReward, which sends the function id to the
 * server and closes the window.
 */
using UnityEngine;

public class UINewFunction : UIWindow
{
    int rewardGoodIndex = 0;
    int showFunctionID = 0;
    public override void Show()
    {
        // Without a matching entry, the window closes without touching its children.
        NewFunction info = UnitySingleton<DataManager>.Instance.GetNewFunction(UnitySingleton<DataManager>.Instance.newFunctionID);
        if (info == null)
        {
            Hide();
            return;
        }

        showFunctionID = info.ID;
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.NameID);
        transform.FindChild("ObjNoReach/Lab_Des").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.DesID);
        transform.FindChild("Lab_Tip").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.DesID1);

        rewardGoodIndex = info.GoodIndex;

        // GoodIndex 0 means no reward item, so the function's own icon is shown and the quality
        // frame is hidden.
        if (info.GoodIndex == 0)
        {
            transform.FindChild("Icon").GetComponent<UISprite>().spriteName = info.Icon;
            transform.FindChild("sprQuality").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(rewardGoodIndex);
            // A missing reward item logs an error and closes the window.
            if (goods == null)
            {
                if (LOG.LogError)
                    UnityEngine.Debug.LogError("没有找到预告奖励物品 " + rewardGoodIndex);
                Hide();
            }
            else
            {
                transform.FindChild("Icon").GetComponent<UISprite>().spriteName = goods.IconName;
                Helper.SetGoodQualityName(transform.FindChild("sprQuality").GetComponent<UISprite>(), goods.Quality);
            }
        }

        _SetBtnShow(info);
    }

    private void _SetBtnShow(NewFunction info)
    {
        // FinishType 1 compares the level with openLvl. With openLvl 30, level 25 shows
        // ObjNoReach; level 30 shows Btn_Reach when there is no reward item and Btn_Get when there
        // is.
        if (info.FinishType == 1)
        {
            transform.FindChild("ObjNoReach").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.openLvl);
            transform.FindChild("Btn_Reach").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.openLvl && rewardGoodIndex == 0);
            transform.FindChild("Btn_Get").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.openLvl&&rewardGoodIndex > 0);
        }
        else if (info.FinishType == 2)
        {
            // FinishType 2 counts the goal as reached while the quest state value is at or below
            // info.QuestState. Any other FinishType leaves all three objects as they were.
            int questState = (int)UnitySingleton<QuestManager>.Instance.GetQuestState(info.QuestID,info.GroupID);
            transform.FindChild("ObjNoReach").gameObject.SetActive(questState > info.QuestState);
            transform.FindChild("Btn_Reach").gameObject.SetActive(questState <= info.QuestState && rewardGoodIndex == 0);
            transform.FindChild("Btn_Get").gameObject.SetActive(questState <= info.QuestState && rewardGoodIndex > 0);
        }
        
    }

    public void ShowGoods()
    {
        // Does nothing when the function has no reward item.
        if (rewardGoodIndex > 0)
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardGoodIndex), GoodsPosType.OtherDefault);
    }

    public void GoNextFunction()
    {
        GetReward();
    }

    public void GetReward()
    {
        MSGC2S_MISC_NEWFUNC_ACHIEVE changeMsg = new MSGC2S_MISC_NEWFUNC_ACHIEVE();
        // Sends the id of the function on show; the message is the same whether or not a reward
        // item is attached.
        changeMsg.nID = (uint)showFunctionID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(changeMsg));
        Hide();
    }
    public override void Hide()
    {
        base.Hide();
    }
}
