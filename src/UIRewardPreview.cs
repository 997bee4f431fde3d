/*
 * Shows the god tree reward preview. It splits the special reward table into rewards whose stage
 * range covers the current stage and rewards covering the stage six higher, and feeds each list to
 * its own wrap container. Show must run first, because InitComponent wires both callbacks once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRewardPreview : MonoBehaviour
{
    private Transform m_tfCurReward;
    private Transform m_tfNextReward;
    private UILabel m_labNextReward;

    private UIMyWrapContent m_uiWrapCurRewardList;
    private UIMyWrapContent m_uiWrapNextRewardList;

    private List<GodTreeSpecialReward> listCurReward = new List<GodTreeSpecialReward>();
    private List<GodTreeSpecialReward> listNextReward = new List<GodTreeSpecialReward>();
    private bool m_bInit = false;
    private void InitComponent()
    {
        if (m_bInit) return;
        m_bInit = true;
        m_tfCurReward = transform.FindChild("CurStageReward");
        m_tfNextReward = transform.FindChild("NextStageReward");
        m_labNextReward = transform.FindChild("Frame/_LabNext").GetComponent<UILabel>();
        m_uiWrapCurRewardList = transform.FindChild("CurStageReward").GetComponent<UIMyWrapContent>();
        m_uiWrapNextRewardList = transform.FindChild("NextStageReward").GetComponent<UIMyWrapContent>();
        m_uiWrapCurRewardList.onInitializeItem = OnUpdateCurRewardList;
        m_uiWrapNextRewardList.onInitializeItem = OnUpdateNextRewardList;
    }

    public void Show()
    {
        InitComponent();
        SetData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both lists are rebuilt on every call. A reward joins the current list when minStage &lt;=
    /// stage &lt;= maxStage, and the next list when stage + 6 falls in that range; at stage 8 a
    /// reward spanning 12 to 17 appears only in the next list, and a reward may land in both.
    /// </summary>
    public void SetData()
    {
        listCurReward.Clear();
        listNextReward.Clear();
        // At the last stage the label uses the current block, stage / 6; otherwise the one after
        // it.
        if (UIGodTree.m_nStage == UIGodTree.m_godTreeData.listStageInfo[UIGodTree.m_godTreeData.listStageInfo.Count - 1].lv)
        {
            m_labNextReward.text = UnitySingleton<DataManager>.Instance.Format(5600038, UIGodTree.m_nStage / 6);
        }
        else
        {
            m_labNextReward.text = UnitySingleton<DataManager>.Instance.Format(5600038, UIGodTree.m_nStage / 6 + 1);
        }
            
        for (int i = 0; i < UIGodTree.m_godTreeData.listSpecialReward.Count; i++)
        {
            GodTreeSpecialReward reward = UIGodTree.m_godTreeData.listSpecialReward[i];
            if (UIGodTree.m_nStage >= reward.minStage && UIGodTree.m_nStage <= reward.maxStage)
            {
                listCurReward.Add(reward);
            }

            if (UIGodTree.m_nStage + 6 >= reward.minStage && UIGodTree.m_nStage + 6 <= reward.maxStage)
            {
                listNextReward.Add(reward);
            }
        }
        // An empty list sets maxIndex to -1.
        m_uiWrapCurRewardList.maxIndex = listCurReward.Count - 1;
        m_uiWrapNextRewardList.maxIndex = listNextReward.Count - 1;

        m_uiWrapCurRewardList.MyUpdate();
        m_uiWrapNextRewardList.MyUpdate();
    }


    void OnUpdateCurRewardList(GameObject item, int nWrapIndex, int nRealIndex)
    {
        // Real indices can be negative, so Mathf.Abs turns them into list positions; a position
        // past the end hides the row.
        int index = Mathf.Abs(nRealIndex);

        if (index > listCurReward.Count - 1)
        {
            item.SetActive(false);
        }
        else
        {
            item.SetActive(true);
            item.GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(listCurReward[index].goodsID), 0, false);
        }
    }

    void OnUpdateNextRewardList(GameObject item, int nWrapIndex, int nRealIndex)
    {
        int index = Mathf.Abs(nRealIndex);

        if (index > listNextReward.Count - 1)
        {
            item.SetActive(false);
        }
        else
        {
            item.SetActive(true);
            item.GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(listNextReward[index].goodsID), 0, false);
        }
    }
}
