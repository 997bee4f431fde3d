/*
 * Shows the player's points for one achievement type against that type's total, as text and as a
 * slider fill. The type comes from the public ahieveType field, and a value of 0 or less leaves
 * the bar untouched.
 */
using UnityEngine;

public class Item_AchieveBar : MonoBehaviour
{
	private bool bInit;

	private UILabel labPoint;

	private UISlider sliPoint;

	public int ahieveType;

	private void initComponet()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labPoint = base.transform.FindChild("LabPoint").GetComponent<UILabel>();
		this.sliPoint = base.transform.FindChild("Bar").GetComponent<UISlider>();
	}

    public void RefreshValue()
    {
        initComponet();
        if (ahieveType > 0)
        {
            int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetAchieveTypePoint(ahieveType);
            int totalPoint = UnitySingleton<DataManager>.Instance.GetAhieveTypePoint(ahieveType);
            this.labPoint.text = value + "/" + totalPoint;
            // The label keeps the raw total, but a total of 0 becomes 1 for the division. So 0 of
            // 0 gives a fill of 0 instead of a division by zero.
            if (totalPoint == 0)
            {
                totalPoint = 1;
            }
            this.sliPoint.value = (float)value / (float)totalPoint;
        }
    }
}
