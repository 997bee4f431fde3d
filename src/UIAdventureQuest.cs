using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The adventures window: a page of adventures (Item_AdQuest rows; a drag across one turns the
/// page) and the star rewards (Item_AdventureReward rows) of the one chosen. Redraws when the
/// player's adventures change.
/// </summary>
public class UIAdventureQuest : UIWindow
{
    const int PageSize = 3;

    static int page;
    static bool bUpdate;
    int selectID;
    List<Item_AdQuest> quests = new List<Item_AdQuest>();
    List<Item_AdventureReward> rewards = new List<Item_AdventureReward>();

    /// <summary>Turns the page (a drag to the right goes back).</summary>
    public static void changePage(bool back)
    {
        int count = UnitySingleton<DataManager>.Instance.adventureConfig.npcList.Count;
        int last = System.Math.Max(0, (count - 1) / PageSize);
        page = back ? System.Math.Max(0, page - 1) : System.Math.Min(last, page + 1);
        bUpdate = true;
    }

    public static void SetUpdate()
    {
        bUpdate = true;
    }

    public override void Show()
    {
        base.Show();
        bUpdate = true;
    }

    void FixedUpdate()
    {
        if (!bUpdate)
            return;
        bUpdate = false;
        List<AdventureNPC> list = UnitySingleton<DataManager>.Instance.adventureConfig.npcList;
        for (int i = 0; i < PageSize; i++)
        {
            Item_AdQuest item = Cell(quests, "Quests/Item_AdQuest", i);
            int n = page * PageSize + i;
            if (n < list.Count)
                item.SetData(list[n]);
            else
                item.Hide();
        }
        AdventureNPC npc = list.Find(a => a.id == selectID) ?? (list.Count > page * PageSize ? list[page * PageSize] : null);
        if (npc == null)
            return;
        selectID = npc.id;
        for (int i = 0; i < System.Math.Max(npc.starList.Count, rewards.Count); i++)
        {
            Item_AdventureReward row = Cell(rewards, "Rewards/Item_AdventureReward", i);
            if (i < npc.starList.Count)
                row.SetData(npc.id, npc.starList[i]);
            else
                row.Hide();
        }
    }

    T Cell<T>(List<T> cells, string path, int i) where T : Component
    {
        while (cells.Count <= i)
            cells.Add(transform.FindChild(path + (cells.Count + 1)).GetComponent<T>());
        return cells[i];
    }

    /// <summary>A click on an adventure's row shows its rewards.</summary>
    public void _OnClick(GameObject obj)
    {
        if (obj.name == "Btn_Close")
        {
            Hide();
            return;
        }
        int i = quests.FindIndex(q => q.gameObject == obj);
        List<AdventureNPC> list = UnitySingleton<DataManager>.Instance.adventureConfig.npcList;
        if (i >= 0 && page * PageSize + i < list.Count)
        {
            selectID = list[page * PageSize + i].id;
            bUpdate = true;
        }
    }
}
