/*
 * Pops up completed achievements one at a time from a static queue shared by all instances.
 * AddAchieveReach appends an entry and starts the display only when nothing is showing. SetData
 * removes the front entry, fills the texts and shows the window for five seconds. FixedUpdate then
 * calls SetData again, which shows the next entry or hides the window when the queue is empty. A
 * click skips straight to the next entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAchieveReach : UIWindow
{
    public static List<AchievementQueue> showList = new List<AchievementQueue>();

    private bool bInit;

    private UILabel labName;

    private UILabel labReward;

    private UILabel labPoint;

    private UISprite Icon;

    private bool bShow;

    private bool NowIsTemporarilyHide;

    private float showtime = 5f;

    private void Init()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        this.labReward = base.transform.FindChild("Lab_Reward").GetComponent<UILabel>();
        this.labPoint = base.transform.FindChild("Lab_Point").GetComponent<UILabel>();
        this.Icon = base.transform.FindChild("Icon").GetComponent<UISprite>();
    }

    public void AddAchieveReach(AchievementQueue info)
    {
        if (info == null)
        {
            return;
        }
        UIAchieveReach.showList.Add(info);
        if (this.bShow)
        {
            return;
        }
        this.SetData();
    }

    public void SetData()
    {
        this.Init();
        AchievementQueue achievementQueue = null;
        if (UIAchieveReach.showList.Count > 0)
        {
            achievementQueue = UIAchieveReach.showList[0];
            // A null entry is dropped and the window hides. The rest of the queue waits until the
            // next AddAchieveReach or click.
            if (achievementQueue == null)
            {
                UIAchieveReach.showList.RemoveAt(0);
                this.Hide();
            }
            else
            {
                this.showtime = 5f;
                this.bShow = true;
                this.labName.text = UnitySingleton<DataManager>.Instance.GetString(achievementQueue.StringID);
                this.labPoint.text = achievementQueue.Point.ToString();
                this.labReward.text = UnitySingleton<DataManager>.Instance.GetString(achievementQueue.TextID);
                this.Icon.spriteName = achievementQueue.Icon;
                UIAchieveReach.showList.RemoveAt(0);
                base.Show();
            }
        }
        else
        {
            this.Hide();
        }
    }

	private void FixedUpdate()
	{
		if (this.bShow)
		{
			this.showtime -= Time.deltaTime;
			if (this.showtime < 0f)
			{
				this.SetData();
			}
		}
	}

	/// <summary>
	/// Hides through the base class only and leaves bShow and the queue as they are. The override
	/// Hide also clears bShow.
	/// </summary>
	public void TemporarilyHide()
	{
		base.Hide();
	}

	public void TryShow()
	{
		base.Show();
		this.OnClick();
	}

	public override void Hide()
	{
		this.bShow = false;
		this.NowIsTemporarilyHide = false;
		base.Hide();
	}

	public void OnClick()
	{
		this.SetData();
	}
}
