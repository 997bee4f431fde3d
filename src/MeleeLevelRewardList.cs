/*
 * Fills one row of a melee reward list from a MeleeRewardList entry. A lazy Init caches the level
 * and condition labels, plus one Item_Good per child under RewardList. SetData then writes the
 * entry's sequence number and condition text, and shows only as many reward slots as the entry has
 * goods.
 */
using UnityEngine;

public class MeleeLevelRewardList : MonoBehaviour
{
    private int m_nLevel;
    public int Level
    {
        get { return m_nLevel; }
    }

    private UILabel m_labLevel;
    private UILabel m_labCondition;
    private Transform m_tfRewardList;
    private Item_Good[] m_arrItemReward;

    private bool m_bInit = false;
    /// <summary>
    /// Guarded by m_bInit so repeated SetData calls reuse the cached components; the number of
    /// reward slots is fixed here by how many children RewardList has.
    /// </summary>
    private void Init()
    {
        if (m_bInit)
            return;
        m_bInit = true;

        m_labLevel = transform.FindChild("Lab_Level").GetComponent<UILabel>();
        m_labCondition = transform.FindChild("Lab_Condition").GetComponent<UILabel>();

        m_tfRewardList = transform.FindChild("RewardList");
        m_arrItemReward = new Item_Good[m_tfRewardList.childCount];
        for (int i = 0; i < m_tfRewardList.childCount; i++)
        {
            m_arrItemReward[i] = m_tfRewardList.GetChild(i).GetComponent<Item_Good>();
        }
    }

    public void SetData(MeleeRewardList rewardLevelList)
    {
        Init();

        // The row's Level comes from the entry's nSeq, which is also the text shown on the level
        // label.
        m_nLevel = rewardLevelList.nSeq;
        m_labLevel.text = m_nLevel.ToString();
        m_labCondition.text = UnitySingleton<DataManager>.Instance.GetString(rewardLevelList.nConditionDesc);

        // Slots and goods are matched by index: with 4 slots and 2 goods, slots 0 and 1 are filled
        // and shown while 2 and 3 are hidden; goods beyond the last slot are not displayed.
        for (int i = 0; i < m_arrItemReward.Length; i++)
        {
            if (i < rewardLevelList.listRewardGoods.Count)
            {
                m_arrItemReward[i].gameObject.SetActive(true);
                m_arrItemReward[i].Init(GoodsPosType.OtherDefault, true);
                m_arrItemReward[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)rewardLevelList.listRewardGoods[i].nGoodsId), 0, false);
                m_arrItemReward[i].SetNumShow((long)(rewardLevelList.listRewardGoods[i].nGoodsNum), false);
            }
            else
            {
                m_arrItemReward[i].gameObject.SetActive(false);
            }
        }

    }

}
