/*
 * Draws the daily activity page and stores the daily progress the server sends. The handler
 * registered by AddHandlers passes each MyDayActiveInfo of MSGS2C_DAYACTIVE_INFO to DataManager.
 * ShowDayActive sets each named activity's state for the player's level, sorts by state and then
 * id, and fills a pool of rows cloned from the grid's hidden template.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activity window; its daily page lists the daily activities (Item_DayTargetactive) with the
/// player's progress, those open now first. It keeps the daily progress the server sends.
/// </summary>
public partial class UIGameActive : UIWindow
{
    public static UIGACITVE_TYPE wanShowUI = UIGACITVE_TYPE.DAYACTIVE;
    public static UIGACITVE_TYPE curShowUIType = UIGACITVE_TYPE.DAYACTIVE;

    readonly List<Item_DayTargetactive> items = new List<Item_DayTargetactive>();

    public static void AddHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_DAYACTIVE_INFO>(msg =>
        {
            // A message with no data array updates nothing.
            foreach (MyDayActiveInfo info in msg.data ?? new MyDayActiveInfo[0])
                UnitySingleton<DataManager>.Instance.SetMyDayActiveInfo(info);
        });
    }

    public override void Show()
    {
        base.Show();
        // The requested page becomes the current one on every Show.
        curShowUIType = wanShowUI;
        ShowDayActive();
    }

    void ShowDayActive()
    {
        int level = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        // Activities with a NameIndex of 0 or below are not listed.
        List<ActiveInfo> list = UnitySingleton<DataManager>.Instance.activeConfig.list.FindAll(a => a.NameIndex > 0);
        foreach (ActiveInfo act in list)
            act.SetState(level);
        // Higher ActiveState comes first, then lower ID. For example, states 2, 1, 2 with IDs 5,
        // 3, 4 sort as IDs 4, 5, 3.
        list.Sort((a, b) => a.ActiveState != b.ActiveState ? b.ActiveState.CompareTo(a.ActiveState) : a.ID.CompareTo(b.ID));
        Transform grid = transform.FindChild("DayActive/Grid");
        GameObject template = grid.FindChild("Item_Active").gameObject;
        template.SetActive(false);
        for (int i = 0; i < list.Count; i++)
        {
            if (i == items.Count)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, template);
                items.Add(go.GetComponent<Item_DayTargetactive>());
            }
            items[i].SetData(list[i]);
            // Sibling order follows the sorted list, one place past the template.
            items[i].transform.SetSiblingIndex(i + 1);
        }
        for (int i = list.Count; i < items.Count; i++)
            items[i].Hide();
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void _OnClick(string name)
    {
        if (name == "Btn_CloseActive")
            Close();
    }
}
