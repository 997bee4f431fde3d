/*
 * Lists melee reward levels in a wrap-content scroll view and shows a preview of one level's
 * reward goods. SetData takes the level list from DataManager and sets the wrap range. The wrap
 * calls UpdateLevelRewardsDataList for each visible item, which passes that level's entry to the
 * item's MeleeLevelRewardList. ShowRewardPreview fills the preview slots for a 1-based level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 界面:乱斗场奖励界面
/// </summary>
public class UIMeleeReward : UIWindow
{
    private Transform m_tfRewardsInfo;
    private UIMyWrapContent m_wrap;
    private List<MeleeRewardList> m_meleeRewardLevelList;
    private Transform m_tfPreview;
    private Item_Good[] m_arrItemReward;
    private UILabel m_labTitle;
    private UIGrid m_grid;
    private bool m_bInit = false;

    public override void InitUI()
    {
        if (m_bInit)
        {
            return;
        }
        m_bInit = true;

        m_tfRewardsInfo = transform.FindChild("RewardsInfo");
        m_wrap = m_tfRewardsInfo.GetComponent<UIMyWrapContent>();
        m_wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(UpdateLevelRewardsDataList);

        m_tfPreview = transform.FindChild("UIPreview");
        m_labTitle = m_tfPreview.FindChild("LabTitle").GetComponent<UILabel>();
        m_arrItemReward = m_tfPreview.FindChild("RewardList").GetComponentsInChildren<Item_Good>(true);
        m_grid = m_tfPreview.FindChild("RewardList").GetComponent<UIGrid>();
    }

    public override void Show()
    {
        SetData();
        base.Show();
    }

    public void SetData()
    {
        // The list is fetched once and reused on later shows.
        if (m_meleeRewardLevelList == null)
        {
            m_meleeRewardLevelList = UnitySingleton<DataManager>.Instance.meleeRewardLevelList;
        }

        // The wrap counts indexes downward from 0, so minIndex is 1 - Count. E.g. 5 levels give
        // indexes 0 to -4, which UpdateLevelRewardsDataList turns into entries 0 to 4 through
        // Mathf.Abs.
        m_wrap.minIndex = -m_meleeRewardLevelList.Count + 1;
        m_wrap.MyUpdate();
    }

    /// <summary>
    /// 更新单个等级奖励信息
    /// </summary>
    /// <param name="goItem"></param>
    /// <param name="nWrap"></param>
    /// <param name="nRealIndex"></param>
    private void UpdateLevelRewardsDataList(GameObject goItem, int nWrap, int nRealIndex)
    {
        int nLevel = Mathf.Abs(nRealIndex);
        // An item is hidden when its wrap slot exceeds the child count or its level has no entry.
        if (nWrap > m_tfRewardsInfo.childCount || nLevel > m_meleeRewardLevelList.Count - 1)
        {
            goItem.SetActive(false);
            return;
        }
        if (!goItem.activeSelf)
        {
            goItem.SetActive(true);
        }
        goItem.GetComponent<MeleeLevelRewardList>().SetData(m_meleeRewardLevelList[nLevel]);
    }

    public void ShowRewardPreview(int nLevel)
    {
        m_tfPreview.gameObject.SetActive(true);
        // nLevel is 1-based here, unlike the 0-based entry index used for the list items.
        List<MeleeRewardGood> listRewardGoods = m_meleeRewardLevelList[nLevel - 1].listRewardGoods;
        m_labTitle.text = UnitySingleton<DataManager>.Instance.GetString(m_meleeRewardLevelList[nLevel - 1].nConditionDesc);
        for (int i = 0; i < m_arrItemReward.Length; i++)
        {
            // Slots beyond the level's reward count are hidden, and the grid is repositioned
            // afterwards.
            if (i < listRewardGoods.Count)
            {
                m_arrItemReward[i].gameObject.SetActive(true);
                m_arrItemReward[i].Init(GoodsPosType.OtherDefault, true);
                m_arrItemReward[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(listRewardGoods[i].nGoodsId), 0L, false);
                m_arrItemReward[i].SetNumShow((long)listRewardGoods[i].nGoodsNum, false);
            }
            else
            {
                m_arrItemReward[i].gameObject.SetActive(false);
            }
        }
        m_grid.Reposition();
    }

    public void HideRewardPreview()
    {
        m_tfPreview.gameObject.SetActive(false);
    }

}
