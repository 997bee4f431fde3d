/*
 * Shows a countdown for a timed activity together with five Item_Magic slots. Show clears the
 * static refresh flag and calls ShowData, which finds the activity, computes the seconds left and
 * fills the slots either from configured shape positions or with one shared wait time. FixedUpdate
 * then counts down once per second and reruns ShowData whenever bRefresh has been set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMagicTip : UIWindow
{
    private bool bInit = false;
    private UILabel labTime;
    /// <summary>
    /// Sized to five because Init binds exactly the children Item_Maigc0 to Item_Maigc4.
    /// </summary>
    private Item_Magic[] magic = new Item_Magic[5];
    private string strTimeTip = string.Empty;
    private int endTime;
    /// <summary>
    /// Seconds left until the next countdown tick; set back to 1 after each tick.
    /// </summary>
    private float updateTime = 1;
    private bool bTimeGo = true;

    /// <summary>
    /// Static so it can be raised without a reference to the window; the next FixedUpdate rebuilds
    /// the data and clears it.
    /// </summary>
    public static bool bRefresh = false;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        for (int i = 0;i < 5;i ++)
        {
            magic[i] = transform.FindChild("Grid/Item_Maigc"+i).GetComponent<Item_Magic>();
        }
    }

    public override void Show()
    {
        Init();
        bRefresh = false;
        ShowData();
        base.Show();
    }

    private void ShowData()
    {
        ActiveInfo info = UnitySingleton<ActiveManager>.Instance.GetActiveByID(UnitySingleton<DataManager>.Instance.miscConfig.magicInfo.ActiveID);
        if (info == null)
        {
            if (LOG.Log)
                Debug.LogError("未找到魔法门活动信息");
            Hide();
            return;
        }

        // Time left is the activity length minus the absolute seconds between server time and
        // nextActiveTime, e.g. LastTime 1800 with 600 seconds gone gives 1200; zero or less hides
        // the window.
        endTime =  info.LastTime - Mathf.Abs((int)(Helper.GetServerUTCTime() - info.nextActiveTime).TotalSeconds);
        if (endTime <= 0)
        {
            Hide();
            return;
        }

        bTimeGo = true;
        strTimeTip = UnitySingleton<DataManager>.Instance.GetString(150713);
        labTime.text = string.Format(strTimeTip, Helper.GetTimeShow(endTime));

        List<ShapePos> magic = new List<ShapePos>();
        // Gathers the positions under keys 2, 3 and 4 in that order, skipping keys that are
        // absent.
        for(int i = 2;i < 5;i ++)
        {
            if (!UnitySingleton<DataManager>.Instance.mapShapePos.ContainsKey(i))
                continue;
            for(int j = 0;j < UnitySingleton<DataManager>.Instance.mapShapePos[i].Count;j ++)
            {
                magic.Add(UnitySingleton<DataManager>.Instance.mapShapePos[i][j]);
            }
        }
        if (magic.Count > 0)
        {
            for(int i = 0;i < magic.Count;i ++)
            {
                // Only the first five positions have a slot; any further ones are left out.
                if (i < 5)
                    this.magic[i].SetData(magic[i]);
            }
        }
        else
        {
            //每次5个不同颜色的领主随机改变位置
            int time = 0;
            int low = 0;
            DateTime now = Helper.GetServerUTCTime();
            DateTime cur = new DateTime();
            // Stops at the first daily start time that began less than LastTime seconds ago; low
            // then holds the seconds since that start, or since the last start checked when none
            // matches.
            for (int i = 0; i < info.time.timeinfo.Count; i++)
            {
                TimeInfo timeInfo = info.time.timeinfo[i];
                cur = new DateTime(now.Year, now.Month, now.Day, timeInfo.Hour, timeInfo.Min, 0);
                low = (int)now.Subtract(cur).TotalSeconds;

                if (low < info.LastTime)
                    break;
            }

            // time becomes the distance to the first timediff still ahead of low, e.g. low 100 and
            // timediff 300 give 200; it stays 0 when none is ahead.
            for (int i = 0; i < info.doTime.timeDiffList.Count; i++)
            {
                if (low < info.doTime.timeDiffList[i].timediff)
                {
                    time = info.doTime.timeDiffList[i].timediff - low;
                    break;
                }
            }
            for(int i = 0;i < 5;i ++)
            {
                this.magic[i].SetData(null, time);
            }
        }
        magic.Clear();
        info = null;
    }

    private void FixedUpdate()
    {
        if (bRefresh)
        {
            ShowData();
            bRefresh = false;
        }

        if (bTimeGo)
        {
            updateTime -= Time.deltaTime;
            // A tick fires once the accumulated frame time brings updateTime within 0.01 of zero.
            if (updateTime <= 0.01f)
            {
                endTime--;
                // The window hides once the counter drops below zero, and bTimeGo stops further
                // ticks.
                if (endTime < 0)
                {
                    bTimeGo = false;
                    Hide();
                    return;
                }
                labTime.text = string.Format(strTimeTip, Helper.GetTimeShow(endTime));
                updateTime = 1;
            }
        }
    }
}
