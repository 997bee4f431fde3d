using UnityEngine;

/// <summary>
/// What the windows' prefabs held that the code cannot make by itself, written out here in place of
/// the prefabs (which the engine stand-in gives as empty placeholders): panels the code reaches by a
/// base class (the goods tip's panels), list items a wrap content lays out, settings of components,
/// and children that start hidden. UIManager builds a window's prefab once, before its first copy.
/// </summary>
public static class UIPrefabs
{
    /// <summary>Marks a prefab already built.</summary>
    public class Built : MonoBehaviour
    {
    }

    public static void Build(string name, GameObject prefab)
    {
        Transform t = prefab.transform;
        if (prefab.GetComponents<Built>().Length > 0)
            return;
        prefab.AddComponent<Built>();
        switch (name)
        {
            case "UIGoodsTips":
                Add<UIGoodsTipNormal>(t, "objNormal");
                Add<UIGoodsTipEquip>(t, "objEquip");
                Add<UIGoodsTipEquip>(t, "ObjCompare");
                Add<UIGoodsTipMoling>(t, "objMolling");
                Add<UIGoodsTipTherion>(t, "objTherion");
                Add<UIGoodsTipNormal>(t, "objMoYin");
                Add<UIGoodsTipFuShi>(t, "objFuShi");
                break;
            case "UITopLeft_New":
                Items(t.Find("UIBuffs/List/Wrap"), "Item_Buff", 6);
                t.Find("UIBuffs/List/Wrap").GetComponent<UIMyWrapContent>().itemSize = 90;
                Hidden(t, "UIBuffs");
                Hidden(t, "ExperienceVIP");
                Hidden(t, "Btn_PreGift");
                break;
            case "UITopRight_Btn":
                Hidden(t, "RoomBtnList");
                Hidden(t, "RoomBtnList/ObjBloodRecord");
                break;
            case "UIAchievement":
                for (int j = 0; j < 7; j++)
                    t.Find("ObjTotalBase/ItemAhceiveBar" + (j + 1)).GetComponent<Item_AchieveBar>().ahieveType = j + 2;
                t.Find("Panel_Achieve").GetComponent<UIMyWrapContent>().itemSize = 110;
                Hidden(t, "Item_FirstBtn");
                Hidden(t, "Item_FirstBtn/Tween/Item_SecondBtn");
                break;
            case "UIEffect":
                Hidden(t, "SprFindWay");
                Hidden(t, "SprAutoFight");
                Hidden(t, "Btn_WantOneHongBao");
                break;
            case "UIQMBuffSHow":
                t.Find("Panel").GetComponent<UIMyWrapContent>().itemSize = 90;
                break;
            case "UIMessageTip":
                Hidden(t, "Toggle_Check");
                break;
            case "UIYinji":
                Rows(t.Find("UIMoyinSystem/UIMyGoodsPanel"), "Item_MoyinList_", 7);
                Rows(t.Find("UIMoyinSystem/UIMoyinFJ/Panel"), "Item_MoyinFJList_", 5);
                Rows(t.Find("UIMoyinSystem/UIMoyinJP/UIPanel_JP"), "Item_MoyinJP_", 5);
                Rows(t.Find("UIMoyinSystem/UIMoyinTZ/CheckPanel"), "Item_MoYinTZ_", 7);
                Hidden(t, "UIMoyinSystem/UIMoyinFJ/ObjStage");
                Hidden(t, "UIMoyinSystem/Fx_FengJie");
                break;
        }
    }

    static void Add<T>(Transform root, string path) where T : Component
    {
        GameObject go = root.Find(path).gameObject;
        foreach (T c in go.GetComponents<T>())
            if (c.GetType() == typeof(T))
                return;
        go.AddComponent<T>();
    }

    static void Hidden(Transform root, string path)
    {
        root.Find(path).gameObject.SetActive(false);
    }

    /// <summary>count rows named prefix1, prefix2 ... under a wrap content.</summary>
    static void Rows(Transform list, string prefix, int count)
    {
        for (int i = 1; i <= count; i++)
            list.Find(prefix + i);
    }

    /// <summary>count item children named prefix0, prefix1 ... under a list.</summary>
    static void Items(Transform list, string prefix, int count)
    {
        for (int i = 0; i < count; i++)
            list.Find(prefix + i);
    }
}
