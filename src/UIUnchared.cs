/*
 * Shows the current map's secret-area info: its name, up to four boss drops and four normal drops
 * from its config, and the player's hidden-region experience against the cap, refreshed every 5
 * seconds. Show runs base.Show, looks up widgets once, then fills the data, and closes the window
 * if the map has no config.
 */
using UnityEngine;
using System;

public class UIUnchared : UIWindow
{
    bool bInit;

    UILabel labGetExp;
    UISlider sliExp;

    string strExp;
    /// <summary>
    /// Countdown to the next experience refresh; ShowExp resets it to 5.
    /// </summary>
    float RefreshTime = 5f;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labGetExp = transform.FindChild("Lab_MapExp").GetComponent<UILabel>();
        sliExp = transform.FindChild("ProExp").GetComponent<UISlider>();

        strExp = UnitySingleton<DataManager>.Instance.GetString(100397);
    }

    private void ShowBaseData()
    {
        MiJingInfo info = UnitySingleton<DataManager>.Instance.GetMijingInfo(SceneManager.CurMapID);
        if (info == null)
        {
            if(LOG.LogError)
                Debug.LogError("没有找到相应的配置信息，请联系策划");
            Hide();
            return;
        }
        string mapname = UnitySingleton<DataManager>.Instance.GetMapNameByID((int)SceneManager.CurMapID);
        transform.FindChild("Lab_MapName").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100396),mapname);

        // Slots Item_Goods1-4 hold boss drops and Item_Goods5-8 hold normal drops; a shorter list
        // leaves empty slots, so two boss drops leave slots 3 and 4 blank.
        for (int i = 0; i < 4; i++)
        {
            if (i >= info.bossGoods.Count)
                transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>().ShowEmpty(null);
            else
                transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.bossGoods[i].Index), info.bossGoods[i].num, false);
            if (i >= info.normal.Count)
                transform.FindChild("Item_Goods" + (i + 5)).GetComponent<Item_Good>().ShowEmpty(null);
            else
                transform.FindChild("Item_Goods" + (i + 5)).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.normal[i].Index), info.normal[i].num, false);
        }


        ShowExp();

    }

    private void ShowExp()
    {
        RefreshTime = 5f;
        int exp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("HideRegionGetExp");
        int maxexp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("HideRegionMaxExp");
        labGetExp.text = string.Format(strExp, exp.ToString() + "/" + maxexp.ToString());

        // 1f forces float division, so 30 of 120 gives 0.25.
        sliExp.value = 1f * exp / maxexp;
        
    }

    void FixedUpdate()
    {
        RefreshTime -= Time.deltaTime;
        // Refreshes once the countdown reaches 0.01 or below; ShowExp restarts it.
        if(RefreshTime <= 0.01f)
        {
            ShowExp();
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        // Widget lookup runs after base.Show and before ShowBaseData, which uses labGetExp and
        // sliExp.
        InitComponent();

        ShowBaseData();
        
    }
}
