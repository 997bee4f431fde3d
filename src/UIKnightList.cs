using UnityEngine;

/// <summary>
/// The challenge screen's knight ranks: Btn_Knight opens the list (UIKnight), one Item_Knight row a
/// rank of the config, cloned from UIKnight/Item_Knight; a new rank of the player redraws the rows' states.
/// </summary>
public class UIKnightList : MonoBehaviour
{
    /// <summary>Set when the player's rank changes.</summary>
    public static bool bRefresh;

    Transform UIKnight;
    Transform Grid;

    void Init()
    {
        if (UIKnight != null) return;
        UIKnight = transform.FindChild("UIKnight");
        Grid = UIKnight.FindChild("Grid");
    }

    void ShowKnight()
    {
        Init();
        UIKnight.gameObject.SetActive(true);
        Transform template = UIKnight.FindChild("Item_Knight");
        template.gameObject.SetActive(false);
        var knights = UnitySingleton<DataManager>.Instance.knightConfig.knights;
        for (int i = 0; i < knights.Count; i++)
        {
            Transform row = Grid.FindChild("Item_Knight_" + (i + 1));
            if (row == null)
            {
                row = Instantiate(template) as Transform;
                row.name = "Item_Knight_" + (i + 1);
                row.parent = Grid;
                row.localScale = Vector3.one;
            }
            row.GetComponent<Item_Knight>().SetData(knights[i]);
        }
        bRefresh = false;
    }

    void Update()
    {
        if (!bRefresh || UIKnight == null || !UIKnight.gameObject.activeSelf) return;
        bRefresh = false;
        foreach (Item_Knight row in Grid.GetComponentsInChildren<Item_Knight>())
            row.UpdateState();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Knight":
                ShowKnight();
                break;
            case "Btn_CloseKnight":
                Init();
                UIKnight.gameObject.SetActive(false);
                break;
        }
    }
}
