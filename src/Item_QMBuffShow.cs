/*
 * Shows one server-wide activity effect as a row and counts its remaining seconds down, in the
 * same way as the single buff row. Level 1 of the effect's buff config always supplies the icon,
 * the name and the description template.
 */
using UnityEngine;
/// <summary>
/// 单个全民活动效果显示
/// </summary>
public class Item_QMBuffShow : MonoBehaviour
{
    float time;
    UISprite sprIcon;
    UILabel labTime;
    UILabel labDesc;
    UILabel labName;
    /// <summary>
    /// 剩余时间(秒)
    /// </summary>
    int lastTime;
    bool bInit;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        labDesc = transform.FindChild("labDesc").GetComponent<UILabel>();
        labName = transform.FindChild("labName").GetComponent<UILabel>();
    }

    public void SetData(ServerActiveBuffInfo bInfo)
    {
        InitComponent();
        BuffLevel level = UnitySingleton<DataManager>.Instance.GetBuffData(bInfo.buffID).GetLevel(1);
        time = 0f;
        lastTime = 0;
        if (level != null)
        {
            // Remaining seconds are endTime minus the current server seconds. An effect that has
            // already ended gives zero or less, so Update never ticks for it.
            lastTime = (int)(bInfo.endTime - Global.ServerTimeForSecond);
            gameObject.SetActive(true);
            sprIcon.spriteName = level.IconName;
            // The description text is a format template. Its {0}, {1} and {2} placeholders are
            // filled with value1, value2 and value3 in that order.
            labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(level.DescriptionID), bInfo.value1, bInfo.value2, bInfo.value3);
            labName.text = UnitySingleton<DataManager>.Instance.GetString(level.NameID);
            labTime.text = Helper.TimeToString(lastTime);
        }
        else
        {
            Hide();
        }
    }

    void UpdateTime()
    {
        labTime.text = Helper.TimeToString(lastTime);
    }

    void Update()
    {
        if (lastTime > 0)
        {
            if (time >= 1f)
            {
                time = 0f;
                lastTime--;
                UpdateTime();
            }
            time += Time.deltaTime;
        }
    }

    public void Hide()
    {
        time = 0f;
        lastTime = 0;
        gameObject.SetActive(false);
    }
}
