/*
 * Fills one reward row with the current reward's amount per time unit and, when a next reward
 * exists, that reward's name and amount, with the extra label and sprite shown only in that case.
 * SetData caches its child labels on first use through InitComponent. It builds each amount text
 * by nesting the 5600026 minute text inside the 5600023 amount text.
 */
using UnityEngine;

public class NextRewardInfoItem : MonoBehaviour
{
	private UILabel m_labNextRewardName = null;

	private UILabel m_labCurRewardCount = null;

	private UILabel m_labNextRewardCount = null;

	private GameObject m_goSprite = null;

	private bool m_bInitComponent = false;

	/// <summary>
	/// Looks the child objects up once; the flag makes later calls return at once, so SetData can
	/// call it every time.
	/// </summary>
	private void InitComponent()
	{
		if (m_bInitComponent)
			return;
		m_bInitComponent = true;
		m_labNextRewardName = transform.FindChild ("Label_Name").GetComponent<UILabel>();
		m_labCurRewardCount = transform.FindChild ("Label_Cur").GetComponent<UILabel>();
		m_labNextRewardCount = transform.FindChild ("Label_Add").GetComponent<UILabel>();
		m_goSprite = transform.FindChild ("Sprite").gameObject;
	}

	public void SetData(GodTreeReward rewardInfo, GodTreeReward nextRewardInfo)
	{
		InitComponent ();

		string sMinute = "0";
		string sCount = "0";
		if (rewardInfo != null)
		{
			// A unit time of exactly 60 leaves the minute text empty, so the minute formatter gets
			// no number; 120 gives "2".
			if(1 == rewardInfo.unitTime / 60)
			{
				sMinute = string.Empty;
			}
			else
			{
				sMinute = (rewardInfo.unitTime / 60).ToString();
			}
			// Amounts above 1000 are shown scaled down by a thousand through text 500003, e.g.
			// 2500 becomes 2.5; 1000 itself is printed as it is.
			if(1000 < rewardInfo.count)
			{
				float count = rewardInfo.count / 100;
				count = count / 10;

				sCount = UnitySingleton<DataManager>.Instance.Format(500003, new object[] {count.ToString()});
			}
			else
			{
				sCount = rewardInfo.count.ToString();
			}
		}
		m_labCurRewardCount.text = UnitySingleton<DataManager>.Instance.Format(5600023,
		                                                                       new object[] {sCount, UnitySingleton<DataManager>.Instance.Format(5600026,
		                                                                                                    new object[] {sMinute})});

		// Without a next reward the name label shows the current reward's goods; if both rewards
		// are null the name keeps its old text.
		if (nextRewardInfo == null)
		{
			m_labNextRewardCount.gameObject.SetActive(false);

			m_goSprite.SetActive(false);

			if (rewardInfo != null)
				m_labNextRewardName.text = UnitySingleton<GoodsManager>.Instance.GetGoods (rewardInfo.rewardGoodsID).GetName(true);
		}
		else
		{
			m_labNextRewardCount.gameObject.SetActive(true);

			m_goSprite.SetActive(true);

			m_labNextRewardName.text = UnitySingleton<GoodsManager>.Instance.GetGoods (nextRewardInfo.rewardGoodsID).GetName(true);

			sMinute = "0";
			sCount = "0";

			if(1 == nextRewardInfo.unitTime / 60)
			{
				sMinute = string.Empty;
			}
			else
			{
				sMinute = (nextRewardInfo.unitTime / 60).ToString();
			}
			if(1000 < nextRewardInfo.count)
			{
				float count = nextRewardInfo.count / 100;
				count = count / 10;

				sCount = UnitySingleton<DataManager>.Instance.Format(500003, new object[] {count.ToString()});
			}
			else
			{
				sCount = nextRewardInfo.count.ToString();
			}

			m_labNextRewardCount.text = UnitySingleton<DataManager>.Instance.Format(5600023,
			                                                                        new object[] {sCount, UnitySingleton<DataManager>.Instance.Format(5600026,
			                                                                                                     new object[] {sMinute})});
		}
	}
}
