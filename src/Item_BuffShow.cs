/*
 * Shows one buff row (icon, name, description and remaining time) and counts that time down once
 * per second. SetData looks up the buff's level config, works out the remaining seconds and the
 * description, and activates the row. If no level config is found, the row is hidden. Update then
 * decrements the stored seconds while they are above zero.
 */
using System;
using UnityEngine;
/// <summary>
/// 单个状态信息显示
/// </summary>
public class Item_BuffShow : MonoBehaviour
{
    UISprite sprIcon;
    UILabel labTime;
    UILabel labDesc;
    UILabel labName;
    /// <summary>
    /// 剩余时间(秒)
    /// </summary>
    int lastTime;
    bool bInit;
    float time;

    /// <summary>
    /// The child lookups run only once. SetData calls this first, so the labels are already found
    /// by the time Update changes them.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        labDesc = transform.FindChild("labDesc").GetComponent<UILabel>();
        labName = transform.FindChild("labName").GetComponent<UILabel>();
    }

    public void Hide()
    {
        time = 0f;
        lastTime = 0;
        gameObject.SetActive(false);
    }

    public void SetData(BuffInfoMsg bInfo)
    {
        InitComponent();
        BuffLevel level = UnitySingleton<DataManager>.Instance.GetBuffData((int)bInfo.id).GetLevel(bInfo.Level);
        time = 0f;
        lastTime = 0;
        if (level != null)
        {
            if (level.VipBuff == 1)
            {
                // A VIP-flagged level ignores the message's times and counts down to the player's
                // VIP expiry, measured in server seconds.
                lastTime = (int)(UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime - Global.ServerTimeForSecond);
            }
            else
            {
                // Remaining time is lastTime minus begintime. For example, begintime 100 and
                // lastTime 400 give 300 seconds.
                lastTime = (int)(bInfo.lastTime - bInfo.begintime);
            }
            gameObject.SetActive(true);
            sprIcon.spriteName = level.IconName;
            if (!string.IsNullOrEmpty(level.OverlayPara) && bInfo.OverLayIndex >= 0)
            {
                // OverlayPara is split on the full-width comma. With "a，b，c" and OverLayIndex 1,
                // the description is formatted with "b". An index past the last entry leaves the
                // previous description text unchanged.
                string[] paras = level.OverlayPara.Split('，');
                if (paras != null && paras.Length > bInfo.OverLayIndex)
                {
                    labDesc.text = UnitySingleton<DataManager>.Instance.GetStringFormat(level.DescriptionID, paras[bInfo.OverLayIndex]);
                }
            }
            else if (string.IsNullOrEmpty(level.DescPara))
            {
                labDesc.text = UnitySingleton<DataManager>.Instance.GetString(level.DescriptionID);
            }
            else
            {
                labDesc.text = UnitySingleton<DataManager>.Instance.GetStringFormat(level.DescriptionID, level.DescPara);
            }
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
            // A tick happens once a full second has built up. Setting time back to zero drops any
            // fraction over one second. The countdown stops once lastTime reaches 0.
            if (time >= 1f)
            {
                time = 0f;
                lastTime--;
                UpdateTime();
            }
            time += Time.deltaTime;
        }
    }
}
