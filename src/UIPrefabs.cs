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
            case "UIYBSystem":
                // The all-properties panel's names: health, attack, defence.
                for (int j = 0; j < 3; j++)
                    t.Find("UIYBShowAllPro/Panel/Grid/Item_pro" + (j + 1) + "/_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(new[] { 20003, 20001, 20002 }[j]) + ":";
                break;
            case "UIMessageTip":
                Hidden(t, "Toggle_Check");
                break;
            case "UIRideSystem":
                t.Find("UIRideFashion/Panel_Illusion").GetComponent<UIMyWrapContent>().itemSize = 90;
                Hidden(t, "UIRideJP");
                Hidden(t, "UIRideFashion");
                Hidden(t, "UIRideIllusion");
                break;
            case "UIRideSkill":
                t.Find("Right").GetComponent<UIMyWrapContent>().itemSize = 110;
                for (int r = 1; r <= 3; r++)
                    for (int c = 1; c <= 3; c++)
                        t.Find("Right/Item_RideSkillList_" + r + "/Item_SKill_" + c).gameObject.AddComponent<RideSkillButton>();
                break;
            case "UIRideEquipSystem":
                t.Find("UIReEquip/UIMyGoodsPanel").GetComponent<UIMyWrapContent>().itemSize = 90;
                t.Find("UIReForge/Panel").GetComponent<UIMyWrapContent>().itemSize = 40;
                t.Find("UIReAddEquip/Panel").GetComponent<UIMyWrapContent>().itemSize = 100;
                break;
            case "UIHuaShen":
                // The dungeon's monster cells and output goods; the stage button copied for each
                // stage; the talent tree's 4 rows of 3. Unity gives the cells' serialized config
                // fields an empty instance, which the code reads on cells left unset.
                for (int i = 1; i <= 3; i++)
                {
                    t.Find("UIHuaShenFB/Panel/Item_FB_" + i).gameObject.AddComponent<Item_HuaShenFB>().TheMonsterInfo = new MonsterInfo_HuaShenFuBen();
                    t.Find("UIHuaShenFB/GoodsList/Item_Goods" + i);
                }
                Hidden(t, "UIHuaShenFB/ObjOperaQ/Btn_Q");
                Hidden(t, "UIHuaShenFB/ObjOperaQ");
                Hidden(t, "UIHuaShenFB/Tips_NoLave");
                Hidden(t, "UIHuaShenFB/Tips_Help");
                t.Find("UIHuaShenTF/HSTF_Left/HSTFView").GetComponent<UIMyWrapContent>().itemSize = 110;
                for (int i = 0; i < 12; i++)
                {
                    Transform item = t.Find("UIHuaShenTF/HSTF_Left/HSTFView/ItemHSTF_Grid" + (i / 3 + 1) + "/Item_HSTF" + (i % 3 + 1));
                    item.gameObject.AddComponent<Item_HuaShenTF>().TheTianFu = new HuaShenTianFu();
                    item.localPosition = new Vector3(150 * (i % 3), 0, 0);
                }
                Hidden(t, "UIHuaShenTF/Tips_Reset");
                break;
            case "UIRoleMain":
                // The equipment page's awaken tab (UIEquipment's "UIToGod", shown by its Btn_HS).
                Add<UIToGod>(t, "UIToGod");
                t.Find("UIToGod/Panel_HS").GetComponent<UIMyWrapContent>().itemSize = 100;
                break;
            case "UIWingSystem":
                foreach (string tab in new[] { "UIWingMake", "UIWingUP", "UIChoseEquip", "UIWingSystemUp", "UIWingSystemJL", "UIWingAdvance" })
                    Hidden(t, tab);
                break;
            case "UIMelee":
                // The brackets: a scrolling name slot per player of each round, and the champion.
                Transform phase = t.Find("PhaseInfo");
                int[][] rounds = { new[] { 8, 4, 2 }, new[] { 6, 2 } };
                for (int page = 0; page < 2; page++)
                {
                    Transform info = phase.Find("PagePhase" + (page + 2) + "/RoundInfo");
                    for (int r = 0; r < rounds[page].Length; r++)
                        for (int i = 0; i < rounds[page][r]; i++)
                            ScrollSlot(info.Find("Round" + (r + 1)), "Lab" + i);
                    ScrollSlot(info, "Champion");
                }
                break;
            case "UIMelee_Top":
                Hidden(t, "ObjWait");
                Hidden(t, "ObjWaitEnemy");
                break;
            case "UIMeleeReward":
                Items(t.Find("RewardsInfo"), "Item_Level", 4);
                for (int i = 0; i < 4; i++)
                    Items(t.Find("RewardsInfo/Item_Level" + i + "/RewardList"), "Item", 4);
                for (int i = 0; i < 4; i++)
                    Add<Item_Good>(t, "UIPreview/RewardList/Item" + i);
                break;
            case "UINPCTalk":
                for (int i = 0; i < 5; i++)
                    Add<TalkButton>(t, "Right/Grid/BtnTalk" + i);
                break;
            case "UIGodTree":
                Items(t.Find("UIGodTreeLevel/LevelPanel/GetGoodsListScroll"), "Item", 3);
                Items(t.Find("UIGodTreeLevel/NextLevelPanel/GetGoodsListScroll"), "Item", 3);
                Items(t.Find("UIGodTreeStage/Attribute"), "Item", 3);
                for (int i = 0; i < 3; i++)
                    Add<StageUpCost>(t, "UIGodTreeStage/ItemCosts/Cost" + i);
                Hidden(t, "UIGodTreeLevel/LevelMaxTip");
                Hidden(t, "UIGodTreeStage");
                Hidden(t, "UIGodTreeStage/Btn_UpRank/Btn_UpRankStopAuto");
                Hidden(t, "UIGodTreeStage/Panel_RewardList");
                break;
        }
    }

    /// <summary>A mount skill cell's button: the prefab wires it to UIRideSkill._OnclickID with the cell's skillID and islock.</summary>
    public class RideSkillButton : MonoBehaviour
    {
        void OnClick()
        {
            UIRideSkill_Item item = GetComponent<UIRideSkill_Item>();
            GetComponentInParent<UIRideSkill>()._OnclickID(item.skillID, item.islock);
        }
    }

    /// <summary>A talk option: the prefab wires its click to UINPCTalk.OnClick with the option's name.</summary>
    public class TalkButton : MonoBehaviour
    {
        void OnClick()
        {
            GetComponentInParent<UINPCTalk>().OnClick(name);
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

    /// <summary>A name slot that scrolls a long name (ScrollText): its panel, its Label and a hidden "jingji" mark.</summary>
    static void ScrollSlot(Transform parent, string name)
    {
        Transform slot = parent.Find(name);
        Add<ScrollText>(slot, "");
        Add<UIPanel>(slot, "");
        slot.Find("Label").GetComponent<UILabel>();
        slot.Find("Label").GetComponent<TweenPosition>();
        Hidden(slot, "jingji");
    }

    /// <summary>count item children named prefix0, prefix1 ... under a list.</summary>
    static void Items(Transform list, string prefix, int count)
    {
        for (int i = 0; i < count; i++)
            list.Find(prefix + i);
    }
}
