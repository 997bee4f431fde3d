/*
 * Shows one reward's goods name and a line that pairs the given current amount, in green, with the
 * most the reward can give; SetData dereferences the reward, so it needs a non-null one.
 */
using UnityEngine;

public class RewardInfoItem : MonoBehaviour
{
	private UILabel m_labRewardName = null;
	private UILabel m_labRewardCount = null;

	private bool m_bInitComponent = false;
	private int m_nIndex = 0;
	private GodTreeReward m_rewardInfo = null;
	
	private void InitComponent()
	{
		if(m_bInitComponent)
			return;
		m_bInitComponent = true;
		m_labRewardName = transform.FindChild ("_LabGetGood").GetComponent<UILabel> ();
		m_labRewardCount = transform.FindChild ("_LabCount").GetComponent<UILabel> ();
	}

	public void SetData(int nCount, GodTreeReward rewardInfo)
	{
		InitComponent ();

        string sSocre = Helper.GetNumShowString((ulong)nCount, 1);
        // The total is maxTime divided by unitTime, times count, evaluated left to right, e.g.
        // 3600 / 600 * 5 = 30.
        string sTotal = Helper.GetNumShowString((ulong)(rewardInfo.maxTime / rewardInfo.unitTime * rewardInfo.count), 1);

		m_labRewardName.text = UnitySingleton<GoodsManager>.Instance.GetGoods (rewardInfo.rewardGoodsID).GetName (true);
		m_labRewardCount.text = UnitySingleton<DataManager>.Instance.Format(5600023, new object[] {MyColor.GetColor(sSocre, EMyColor.Green), sTotal});
	}
}
