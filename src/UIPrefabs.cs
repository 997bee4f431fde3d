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

    /// <summary>
    /// The buttons a prefab held that its window's code handles by name (its _OnClick) but never finds,
    /// by prefab: the host and the tests find them and make nothing.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, string> Buttons = new System.Collections.Generic.Dictionary<string, string>
    {
        { "UIAchievement", "Btn_CloseUI" },
        { "UIAdventureQuest", "Btn_Close" },
        { "UIAuction", "Btn_Close UISell/Btn_Search UISell/Btn_SellGoods UISell/Btn_SubNum UISell/Btn_AddNum UISell/Btn_SubPrice UISell/Btn_AddPrice UITip/Btn_OK UITip/Btn_Cancel" },
        { "UIBatch", "Btn_OK Btn_Sub" },
        { "UIBeginActive", "UIBeginGift/Btn_Close" },
        { "UIDevilSealed", "Seal_1 Seal_2 UILingMei/BtnLMPackage UILingMei/BtnLMSkill" },
        { "UIElderSkillUP", "Btn_Close Btn_Up" },
        { "UIEquFoundry", "Btn_CloseUI" },
        { "UIEquipment", "UIToGod/Btn_Help UIToGod/HsSKill_pro/Btn_Close UIToGod/Tog/Btn_HS_3" },
        { "UIGameActive", "UIArena_Mercenary/ObjChallenge/Btn_AddNum UIArena_Mercenary/ObjChallenge/Btn_Attribute UIArena_Mercenary/ObjChallenge/Btn_Enter UIArena_Mercenary/ObjChallenge/Btn_Help UIArena_Mercenary/ObjChallenge/BuyInfo/btn_buy UIArena_Mercenary/ObjChallenge/UIEnterSD/BtnEnterSD UIArena_Mercenary/ObjChallenge/UIEnterSD/Result/Btn_SDAgain UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/AreYouSure/btn_No UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/AreYouSure/btn_Sure UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/btn_Fate UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/btn_IntoFuben UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/Select_Mer/ObjArenaType/Btn_Type0 UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/Select_Mer/ObjArenaType/Btn_Type1 UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/Select_Mer/ObjArenaType/Btn_Type2 UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/Select_Mer/ObjArenaType/Btn_Type3 UIArena_Mercenary/ObjChallenge/UIMercenaryTeam/Select_Mer/ObjArenaType/Btn_Type4 Btn_CloseActive DayActive/Grid/Item_Active/ObjHelp" },
        { "UIGenie", "Btn_CloseUI Btn_TabEvo Btn_TabUp" },
        { "UIGoldIsland", "Btn_Help" },
        { "UIGoodsTips", "CloseTip" },
        { "UIHongBao", "btnClose btnHelp btnSend UIInfo/btnClose UISend/btnSend UISend/btnClose UISend/Item_Num/btnAddNum UISend/Item_Num/btnSubNum UISend/Item_Value/btnSubValue UISend/Item_Value/btnAddValue" },
        { "UIHuaShen", "UIHuaShenFB/Btn_Help UIHuaShenFB/Tips_Help/Btn_OK UIHuaShenFB/Tips_NoLave/Btn_Buy UIHuaShenFB/Tips_NoLave/Btn_TipsClose UIHuaShenTF/Btn_Reset UIHuaShenTF/Tips_Reset/Btn_OK UIHuaShenTF/Tips_Reset/Btn_TipsClose" },
        { "UILottery", "BtnList/Btn_Record UIGoods/Btn_CloseUI UIRecord/Btn_CloseRecord Btn_Close Btn_return ObjHelp UIGoods/Btn_Again" },
        { "UIMessageTip", "Btn_Close" },
        { "UIMol", "Btn_Close" },
        { "UINewPlayerGift", "Btn_Close" },
        { "UIOfflineExp", "Item_Active_N/Btn_Get_N Item_Active_G/Btn_Get_G Item_Active_C/Btn_Get_C btn_CloseUI" },
        { "UIPVPActive", "Btn_ArenaReward Btn_ArenaRule UIArena_Reward/Btn_Close UIArena_Reward/Btn_Reward UIArena_Reward/Btn_Score" },
        { "UIRecActives", "Btn_RechargeRank Btn_CostRank Btn_MyRank Btn_RankHelp Btn_CloseActives" },
        { "UIRechargeSyetem", "Btn_TabVip Btn_TabVipInvest Btn_CloseRecharge UIVipSystem/NoVip/Btn_dredge Btn_TabRecharge UIVipSystem/Btn_Close UIVipSystem/Btn_YesRecharge UIVipSystem/HaveVip/Btn_Renewal UIVipSystem/HaveVip/ObjPreview/ObjClosePre" },
        { "UIRideEquipSystem", "UIReEquip/Btn_ZZ UIReEquip/ObjHelp" },
        { "UIShenShou", "Btn_CloseUI" },
        { "UIShop", "Btn_Close Buy/Btn_Add Buy/Btn_Buy Buy/Btn_Sub" },
        { "UIGodTree", "UIGodTreeLevel/Btn_up UIGodTreeStage/Btn_RewardList" },
        { "UITopLeft_New", "UIBuffs/CloseBuffShow" },
        { "UIUnrealColor", "Btn_Cancel Btn_Confirm" },
        { "UIwangyehuod", "Btn_Close" },
        { "UIWelfare", "Btn_Close" },
        { "UIWingSystem", "Toggles/ToggleMake Toggles/ToggleRefine UIWingMake/Btn_Make UIWingSystemJL/Btn_JL UIWingSystemJL/Btn_Line2 UIWingSystemUp/Upgrade/Btn_Up" },
        { "UIYBSystem", "UIAchievement/Btn_1 UIAchievement/Btn_2 UIAchievement/Btn_3 UIYBPackage/BtnClose UIYBPackage/Btn_Rest" },
        { "UIYinji", "UIMoyinSystem/Btn_HC UIMoyinSystem/Btn_FJ UIMoyinSystem/Btn_Help UIMoyinSystem/Btn_QHJD UIMoyinSystem/Btn_TZ UIMoyinSystem/Btn_ZL UIMoyinSystem/UIMoyinFJ/BtnClose UIMoyinSystem/UIMoyinFJ/Btn_Up UIMoyinSystem/UIMoyinFJ/ObjStage/Btn_S3 UIMoyinSystem/UIMoyinFJ/ObjStage/Btn_S4 UIMoyinSystem/UIMoyinFJ/ObjStage/Btn_S5 UIMoyinSystem/UIMoyinFJ/ObjStage/Btn_S6 UIMoyinSystem/UIMoyinFJ/ObjStage/SpriteClose UIMoyinSystem/UIMoyinQH/BtnClose UIMoyinSystem/UIMoyinQH/Btn_Up" },
    };

    public static void Build(string name, GameObject prefab)
    {
        Transform t = prefab.transform;
        if (prefab.GetComponents<Built>().Length > 0)
            return;
        prefab.AddComponent<Built>();
        string held;
        if (Buttons.TryGetValue(name, out held))
            foreach (string path in held.Split(' '))
                t.Find(path);
        switch (name)
        {
            case "UIGameActive":
                BuildArenaMercenary(t.Find("UIArena_Mercenary"));
                break;
            case "UILeft_new":
                for (int i = 1; i <= 4; i++)
                    Add<Item_MerInfo>(t, "Left_Arena_Mercenary/Panel_HeroRoom/Item_MerInfo" + i);
                Add<Left_Arena_Mercenary>(t, "Left_Arena_Mercenary");
                Hidden(t, "Left_Arena_Mercenary");
                break;
            case "UITradeBattle":
                Hidden(t, "KillRank");
                break;
            case "UIPVPActive":
                for (int i = 1; i <= 10; i++)
                    Add<Item_ArenaReward>(t, "UIArena_Reward/Reward/Item_Reward" + i);
                Add<UIArena_Reward>(t, "UIArena_Reward");
                Hidden(t, "UIArena_Reward");
                Add<UIArena_Rule>(t, "UIArena_Rule");
                Hidden(t, "UIArena_Rule");
                break;
            case "UIGoodsTips":
                Add<UIGoodsTipNormal>(t, "objNormal");
                Add<UIGoodsTipEquip>(t, "objEquip");
                Add<UIGoodsTipEquip>(t, "ObjCompare");
                Add<UIGoodsTipMoling>(t, "objMolling");
                Add<UIGoodsTipTherion>(t, "objTherion");
                Add<UIGoodsTipNormal>(t, "objMoYin");
                Add<UIGoodsTipFuShi>(t, "objFuShi");
                foreach (string panel in new[] { "ObjCompare", "objMolling", "objTherion", "objMoYin", "objFuShi" })
                    Hidden(t, panel);
                break;
            case "UITopLeft_New":
                Items(t.Find("UIBuffs/List/Wrap"), "Item_Buff", 6);
                t.Find("UIBuffs/List/Wrap").GetComponent<UIMyWrapContent>().itemSize = 90;
                Hidden(t, "UIBuffs");
                Hidden(t, "ExperienceVIP");
                Hidden(t, "Btn_PreGift");
                Hidden(t, "Btns/Btn_VIP/Icon_red");
                Art(t, "Btns/Btn_VIP/Icon_red", "Frame/Icon_red");
                break;
            case "UITopRight_Btn":
                // Each button the HUD's OnClick takes, in the list the code shows it with; the system
                // buttons the code never finds stand with the function buttons of Btn_All.
                foreach (string path in HudButtons.Split(' '))
                    Wire(t, path, b => b.GetComponentInParent<UITopRight_Btn>().OnClick(b.name));
                Wire(t, "FunctionBtnList/Btn_Base/Btn_RecActive", b => b.GetComponentInParent<UITopRight_Btn>().ShowRecAvtive());
                Hidden(t, "RoomBtnList");
                Hidden(t, "RoomBtnList/ObjBloodRecord");
                // Shown while a new-player gift is on offer (UIManager.SetNewPlayerGift).
                Hidden(t, "FunctionBtnList/Btn_All/Btn_NewPlayerGift");
                // The icons of the room, awaken and league war buttons (the prefab's art, named after them).
                Art(t, "RoomBtnList/Btn_RoomPower", "RoomBtnList/Btn_RoomBlessing", "RoomBtnList/Btn_RoomGuWu", "RoomBtnList/Btn_RoomYanShi", "RoomBtnList/Btn_HSFBYanShi", "RoomBtnList/BloodRoomBtn/Btn_GoldGun", "RoomBtnList/BloodRoomBtn/Btn_StartBlood", "RoomBtnList/BloodRoomBtn/Btn_SurplusGun", "RoomBtnList/BloodRoomBtn/Btn_CallBoss", "FunctionBtnList/Btn_Base/Btn_Awake", "FunctionBtnList/Btn_All/Btn_KFActive/effect_xuanzhuan");
                // The recharge, opening gift and welfare buttons and their red dots.
                Art(t, "FunctionBtnList/Btn_Base/Icon_red", "FunctionBtnList/Btn_Base/Btn_Recharge", "FunctionBtnList/Btn_Base/Btn_FirstRecharge", "FunctionBtnList/Btn_Base/Btn_FirstRecharge/Icon_red", "FunctionBtnList/Btn_Base/Btn_BeginActive", "FunctionBtnList/Btn_Base/Btn_BeginActive/Icon_red", "FunctionBtnList/Btn_All/Btn_Welfare", "FunctionBtnList/Btn_All/Btn_Welfare/Icon_red");
                break;
            case "UIDevilSealed":
                // The psychic screen's skill and upgrade panels and drop-downs start hidden; the bag and
                // the decompose panel start showing (their item rows are taken while showing, on first
                // fill). Their lists hold rows of eight items, the skill list rows of three, the
                // decompose preview a row a seal.
                foreach (string panel in new[] { "UIPsychicSkill", "UIPsychicUpgrade", "UILMPackage/ObjStage", "UIPsychicDecompose/ObjStage", "UIPsychicDecompose/DecomposePreview" })
                    Hidden(t, "UILingMei/" + panel);
                foreach (string list in new[] { "UILingMei/UILMPackage/Panel", "UILingMei/UIPsychicDecompose/Panel" })
                    for (int r = 0; r < 4; r++)
                        for (int i = 1; i <= 8; i++)
                            Add<Item_Psychic>(t, list + "/Row" + r + "/Item_" + i);
                Items(t.Find("UILingMei/UIPsychicSkill/Right"), "Row", 3);
                Items(t.Find("UILingMei/UIPsychicDecompose/DecomposePreview/Panel"), "Item", 4);
                // The pickers: the bag's seal filter (a row for all and one a seal, named by the
                // code after the seal) and the decompose qualities (none, 3 to 6), each opened by its ItemChoseStage.
                Wire(t, "UILingMei/UILMPackage/ItemChoseStage", b => b.SendMessageUpwards("OnClickChoseStage"));
                Wire(t, "UILingMei/UIPsychicDecompose/ItemChoseStage", b => b.SendMessageUpwards("OnClickChoseStage"));
                for (int i = 0; i <= UnitySingleton<DataManager>.Instance.GetAllDevilSealed().Count; i++)
                    Wire(t, "UILingMei/UILMPackage/ObjStage/Panel/Item_Stage" + i, b => b.GetComponentInParent<UIPsychicPackage>().OnSelectSealIDClick(b.name));
                Add<WrapStart>(t, "UILingMei/UILMPackage/ObjStage/Panel");
                foreach (int q in new[] { 0, 3, 4, 5, 6 })
                    Wire(t, "UILingMei/UIPsychicDecompose/ObjStage/Btn_S" + q, b => b.GetComponentInParent<UIPsychicDecompose>().OnSelectQualityClick(b.name));
                break;
            case "UIWelfare":
                t.Find("UILevelWelfare/PanelReward").GetComponent<UIMyWrapContent>().itemSize = 128;
                t.Find("UIPowerWelfare/PanelReward").GetComponent<UIMyWrapContent>().itemSize = 128;
                foreach (string tab in new[] { "UIDayWelfare", "UILevelWelfare", "UIPowerWelfare", "UIOnlineWelfare", "UIGiftWelfare", "UI7thTarget", "UIWelfarePray", "UIInviteFriend", "UIShare", "UIBindingID", "UITimingWelfare", "UINCRebate" })
                    Hidden(t, tab);
                foreach (string tab in new[] { "Toggle_LevelR", "Toggle_PowerR", "Toggle_DayPray", "Toggle_MondayWel", "Toggle_NightWel", "Toggle_Invite", "Toggle_NCRebate" })
                    Art(t, "Toggles/" + tab + "/sprRedTip");
                break;
            case "UIBeginActive":
                // The days and the day's goods run across.
                t.Find("UIBeginGift/Panel_Info").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
                t.Find("UIBeginGift/GoodsList").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
                Items(t.Find("UIBeginGift/Panel_Info/drag"), "DayInfo", 4);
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
                Art(t, "SprFindWay", "SprAutoFight");
                Hidden(t, "Btn_WantOneHongBao");
                Wire(t, "SprFindWay/Move_Btn", b => UIEffect.OnClickNGG());
                break;
            case "UIAuction":
                // The tab buttons in their order, the buy types' button copied for each type, the
                // panels and their row templates, the tip.
                foreach (string tab in new[] { "Btn_Buy", "Btn_Sell", "Btn_Selling", "Btn_Record" })
                    t.Find("Panel_FBtn/Tabel/" + tab);
                Hidden(t, "Panel_FBtn/Tabel/Btn_Buy/Item_SecondBtn");
                Hidden(t, "Checkmark_f");
                Hidden(t, "Checkmark_s");
                Add<UIAuctionBuy>(t, "UIBuy");
                Add<UIAuctionSell>(t, "UISell");
                Add<UIAuctionTip>(t, "UITip");
                Hidden(t, "UIBuy/Item_Auction");
                Hidden(t, "UISell/Item_SellSList");
                Hidden(t, "UISell");
                Hidden(t, "UITip");
                break;
            case "UIHongBao":
                Add<UIHongBaoSend>(t, "UISend");
                // The send panel's inputs: each shows on its Label and hands a change to UIHongBaoSend.
                HongBaoInput(t, "UISend/Item_Num/InputNum", s => s.OnNumChange());
                HongBaoInput(t, "UISend/Item_Value/InputValue", s => s.OnValueChange());
                HongBaoInput(t, "UISend/InputTips", s => s.OnTipsChange());
                Add<UIHongBaoInfo>(t, "UIInfo");
                Hidden(t, "obj_item");
                Hidden(t, "UIInfo/item_get");
                Hidden(t, "UISend");
                Hidden(t, "UIInfo");
                break;
            case "UIXuanShang":
                Hidden(t, "UIBox");
                Hidden(t, "UIGoods");
                Hidden(t, "g1");
                break;
            case "UIQMBuffSHow":
                t.Find("Panel").GetComponent<UIMyWrapContent>().itemSize = 90;
                break;
            case "UIYBSystem":
                // The all-properties panel's names: health, attack, defence.
                for (int j = 0; j < 3; j++)
                    t.Find("UIYBShowAllPro/Panel/Grid/Item_pro" + (j + 1) + "/_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(new[] { 20003, 20001, 20002 }[j]) + ":";
                for (int j = 1; j <= 5; j++)
                    Wire(t, "UIAchievement/activePanel/Item" + j + "/Btn_Get", b => b.GetComponentInParent<Item_YBActive>().SentMsg());
                // The tabs, the hero types (0: all) with the camp's all-properties button, the package, the close.
                for (int j = 1; j <= 4; j++)
                    Wire(t, "TopMenu/Btn_YB_" + j, YBClick);
                for (int j = 0; j <= 4; j++)
                    Wire(t, "Left/Bottom/BtnLists/BtnYB_" + j, YBClick);
                foreach (string btn in new[] { "Left/Bottom/BtnLists/BtnShow", "Left/Bottom/btn_YBPackage", "btn_CloseAcitve" })
                    Wire(t, btn, YBClick);
                break;
            case "UIYBShow":
                // The story's back button shows with the story.
                foreach (string btn in new[] { "Btn_CloseUI", "btnstory", "btnComplate", "UIHeroStory/Btn_Back" })
                    Wire(t, btn, YBClick);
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
                        Wire(t, "Right/Item_RideSkillList_" + r + "/Item_SKill_" + c, b =>
                        {
                            UIRideSkill_Item item = b.GetComponent<UIRideSkill_Item>();
                            b.GetComponentInParent<UIRideSkill>()._OnclickID(item.skillID, item.islock);
                        });
                Wire(t, "btn_study", b => b.GetComponentInParent<UIRideSkill>()._Onclick(b.name));
                break;
            case "UIRideEquipSystem":
                t.Find("UIReEquip/UIMyGoodsPanel").GetComponent<UIMyWrapContent>().itemSize = 90;
                t.Find("UIReForge/Panel").GetComponent<UIMyWrapContent>().itemSize = 40;
                t.Find("UIReAddEquip/Panel").GetComponent<UIMyWrapContent>().itemSize = 100;
                for (int i = 1; i <= 6; i++)
                    Wire(t, "UIReAddEquip/Panel/Item_ReAddEquip_" + i, b => b.GetComponentInParent<UIReAddEquip>().SetCheck(b.GetComponent<Item_ReAddEquip>().CurrPos));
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
                foreach (string button in new[] { "Toggles/ToggleHSFB", "Toggles/ToggleHSTF", "Btn_Close" })
                    Wire(t, button, b => b.GetComponentInParent<UIHuaShen>()._Onclick(b.name));
                break;
            case "UIEquipment":
                // The tabs' panels start hidden; the tab shown first is opened by Show.
                foreach (string tab in new[] { "UIUpgrade", "UIInlay", "UIRefine", "UISuit", "UISagecraft", "UIMastery", "UIToGod", "UIEquipHelp" })
                    Hidden(t, tab);
                t.Find("UIToGod/Panel_HS").GetComponent<UIMyWrapContent>().itemSize = 100;
                break;
            case "UIEquFoundry":
                // The list rows' templates (copied by the code), the position button's template, the effect.
                foreach (string tmpl in new[] { "BtnList/Tabel/btn1", "PanelGoods/b1", "PanelGoods/b2", "PanelPos/Item_Btn", "ef_wingmix" })
                    Hidden(t, tmpl);
                break;
            case "UIGenie":
                // The evolution tab, the level-up pop-up and the soul panel start hidden; the form list's rows.
                Hidden(t, "UIGenieEvolution");
                Hidden(t, "UIGenieUp/UIPetUpInfo");
                Hidden(t, "UIGenieUp/UIGenieJP");
                t.Find("UIGenieEvolution/Panels").GetComponent<UIMyWrapContent>().itemSize = 100;
                break;
            case "UIUnrealColor":
                // The split preview's three result cells, each with its hidden "random" mark.
                for (int i = 0; i < 3; i++)
                {
                    Add<Item_Good>(t, "Result/Item_Good" + i);
                    t.Find("Result/Item_Good" + i + "/_Lab");
                }
                break;
            case "UIWingSystem":
                foreach (string tab in new[] { "UIWingMake", "UIWingUP", "UIChoseEquip", "UIWingSystemUp", "UIWingSystemJL", "UIWingAdvance" })
                    Hidden(t, tab);
                foreach (string button in new[] { "UIWingAdvance/Btn_Advance", "UIWingAdvance/Btn_WingHelp" })
                    Wire(t, button, b => b.GetComponentInParent<UIWingAdvance>().Onclick(b.name));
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
                for (int i = 1; i <= 3; i++)
                    Wire(t, "Btn/Btn_Phase" + i, b => b.GetComponentInParent<UIMelee>().OnPhase(b.name));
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
                Hidden(t, "UIPreview");
                break;
            case "UIYinji":
                Rows(t.Find("UIMoyinSystem/UIMyGoodsPanel"), "Item_MoyinList_", 7);
                Rows(t.Find("UIMoyinSystem/UIMoyinFJ/Panel"), "Item_MoyinFJList_", 5);
                Rows(t.Find("UIMoyinSystem/UIMoyinJP/UIPanel_JP"), "Item_MoyinJP_", 5);
                Rows(t.Find("UIMoyinSystem/UIMoyinTZ/CheckPanel"), "Item_MoYinTZ_", 7);
                Hidden(t, "UIMoyinSystem/UIMoyinFJ/ObjStage");
                Hidden(t, "UIMoyinSystem/Fx_FengJie");
                break;
            case "UILottery":
                // Each pool's level buttons (3), prize board (8 places around the frame) and ten
                // reward slots (a grid that counts its hidden slots too); the pools' panels, the result, the record and the log start hidden.
                string[] pools = { "ObjNormal", "ObjTotem", "ObjRelEquip", "ObjMoLing" };
                string[] levels = { "BtnLottey_", "BtnTotem_", "BtnRelEquip_", "BtnMoLing_" };
                for (int p = 0; p < 4; p++)
                {
                    for (int i = 0; i < 3; i++)
                        t.Find(pools[p] + "/Select_Level/" + levels[p] + i).localPosition = new Vector3(0, -60 * i, 0);
                    for (int i = 0; i < 8; i++)
                        t.Find(pools[p] + "/Item_Lottery/Item_Lottery" + i).localPosition = new Vector3(100 * (i % 4), i < 4 ? 100 : -100, 0);
                    Items(t.Find(pools[p] + "/Reward_Container"), "Item_lotteryReward", 10);
                    t.Find(pools[p] + "/Reward_Container").GetComponent<UIGrid>().hideInactive = false;
                    Hidden(t, pools[p]);
                }
                foreach (string h in new[] { "UIGoods", "UIRecord", "UIXBLog", "effect_start" })
                    Hidden(t, h);
                break;
            case "UIRechargeSyetem":
                // The investment rows' claim and the buy button, wired to Item_VipInvest.SendGet and UIVipInvest.TryBuy.
                for (int i = 1; i <= 4; i++)
                    Wire(t, "UIVipInvest/PanelReward/item_Reward" + i + "/btn_Get", b => b.GetComponentInParent<Item_VipInvest>().SendGet());
                Wire(t, "UIVipInvest/btn_Buy", b => b.GetComponentInParent<UIVipInvest>().TryBuy());
                break;
            case "UIShop":
                Hidden(t, "Buy");
                break;
            case "UITalkMovie":
                // The accept panel's button (UITalkMovie._OnClick "BtnAccGet").
                Add<UIButton>(t, "Accept/BtnAccGet");
                break;
            case "UINPCTalk":
                for (int i = 0; i < 5; i++)
                    Wire(t, "Right/Grid/BtnTalk" + i, b => b.GetComponentInParent<UINPCTalk>().OnClick(b.name));
                break;
            case "UIGodTree":
                Items(t.Find("UIGodTreeLevel/LevelPanel/GetGoodsListScroll"), "Item", 3);
                Items(t.Find("UIGodTreeLevel/NextLevelPanel/GetGoodsListScroll"), "Item", 3);
                Items(t.Find("UIGodTreeStage/Attribute"), "Item", 3);
                foreach (string list in new[] { "CurStageReward", "NextStageReward" })
                {
                    Transform rewards = t.Find("UIGodTreeStage/Panel_RewardList/" + list);
                    rewards.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
                    Items(rewards, "Item", 3);
                }
                for (int i = 0; i < 3; i++)
                    Add<StageUpCost>(t, "UIGodTreeStage/ItemCosts/Cost" + i);
                Hidden(t, "UIGodTreeLevel/LevelMaxTip");
                Hidden(t, "UIGodTreeStage");
                Hidden(t, "UIGodTreeStage/Btn_UpRank/Btn_UpRankStopAuto");
                Hidden(t, "UIGodTreeStage/Panel_RewardList");
                break;
        }
    }

    /// <summary>A wrap content that the code never updates: NGUI's lays out and fills its items when it starts.</summary>
    public class WrapStart : MonoBehaviour
    {
        void Start()
        {
            GetComponent<UIMyWrapContent>().MyUpdate();
        }
    }

    const string HudButtons = "FunctionBtnList/Btn_Base/Btn_Scale FunctionBtnList/Btn_Base/Btn_Recharge FunctionBtnList/Btn_Base/Btn_CumuRecharge " +
        "FunctionBtnList/Btn_Base/Btn_FirstRecharge FunctionBtnList/Btn_Base/Btn_BeginActive FunctionBtnList/Btn_Base/Btn_IosCZ FunctionBtnList/Btn_Base/Btn_Awake " +
        "FunctionBtnList/Btn_Base/Btn_LuckyDial FunctionBtnList/Btn_Base/Btn_Seckilling FunctionBtnList/Btn_All/Btn_Auction FunctionBtnList/Btn_All/Btn_QCT " +
        "FunctionBtnList/Btn_All/Btn_MyBoss FunctionBtnList/Btn_All/Btn_Welfare FunctionBtnList/Btn_All/Btn_Lottery FunctionBtnList/Btn_All/Btn_TradeBattleCity " +
        "FunctionBtnList/Btn_All/Btn_Rank FunctionBtnList/Btn_All/Btn_CloudBuy FunctionBtnList/Btn_All/Btn_DianZan FunctionBtnList/Btn_All/Btn_DianWangZhan " +
        "FunctionBtnList/Btn_All/Btn_WEBAC FunctionBtnList/Btn_All/Btn_DirectPurchase FunctionBtnList/Btn_All/Btn_KFActive FunctionBtnList/Btn_All/Btn_MoneyPurchase " +
        "FunctionBtnList/Btn_All/Btn_NewPlayerGift FunctionBtnList/Btn_All/Btn_HeadShow FunctionBtnList/Btn_All/Btn_Forging FunctionBtnList/Btn_All/Btn_Room " +
        "FunctionBtnList/Btn_All/Btn_Pet FunctionBtnList/Btn_All/Btn_Social FunctionBtnList/Btn_All/Btn_Achieve FunctionBtnList/Btn_All/Btn_DayTarget " +
        "FunctionBtnList/Btn_All/Btn_PVP FunctionBtnList/Btn_All/Btn_ShenMo FunctionBtnList/Btn_All/Btn_Mall FunctionBtnList/Btn_All/Btn_Ride " +
        "FunctionBtnList/Btn_All/Btn_Totem FunctionBtnList/Btn_All/Btn_MeleeSchedule FunctionBtnList/Btn_All/Btn_MeleeReward " +
        "RoomBtnList/Btn_leave RoomBtnList/Btn_RoomPower RoomBtnList/Btn_RoomBlessing RoomBtnList/Btn_RoomGuWu RoomBtnList/Btn_RoomYanShi " +
        "RoomBtnList/Btn_HSFBYanShi RoomBtnList/BtnRoomHelp RoomBtnList/Btn_LeaveArena RoomBtnList/Btn_KFActive RoomBtnList/Time/bg " +
        "RoomBtnList/BloodRoomBtn/Btn_GoldGun RoomBtnList/BloodRoomBtn/Btn_StartBlood RoomBtnList/BloodRoomBtn/Btn_CallBoss RoomBtnList/BloodRoomBtn/Btn_BloodRecord " +
        "RoomBtnList/ObjBloodRecord/ObjCloseRecord RoomBtnList/SCSWRoomBtn/Btn_SC_Sz_1 RoomBtnList/SCSWRoomBtn/Btn_SC_Sz_2 RoomBtnList/SCSWRoomBtn/Btn_SC_Sz_3 " +
        "RoomBtnList/KFQYRoomBtn/UIKFQY_QA RoomBtnList/MeleeBtn/Btn_leave";

    /// <summary>A button's click as the prefab wires it: to a method of the window or cell above it, given the button.</summary>
    public class WiredButton : MonoBehaviour
    {
        public System.Action<GameObject> onClick;

        void OnClick()
        {
            onClick(gameObject);
        }
    }

    static void Wire(Transform root, string path, System.Action<GameObject> onClick)
    {
        Add<WiredButton>(root, path);
        root.Find(path).GetComponent<WiredButton>().onClick = onClick;
    }

    /// <summary>A hero window or hero show button: the prefab wires its click to the window's _Onclick with the button's name.</summary>
    static void YBClick(GameObject button)
    {
        UIYBShow show = button.GetComponentInParent<UIYBShow>();
        if (show != null)
            show._Onclick(button.name);
        else
            button.GetComponentInParent<UIYBSystem>()._Onclick(button.name);
    }

    static void Add<T>(Transform root, string path) where T : Component
    {
        GameObject go = root.Find(path).gameObject;
        foreach (T c in go.GetComponents<T>())
            if (c.GetType() == typeof(T))
                return;
        go.AddComponent<T>();
    }

    static void HongBaoInput(Transform root, string path, System.Action<UIHongBaoSend> onChange)
    {
        UIInput input = root.Find(path).GetComponent<UIInput>();
        input.label = root.Find(path + "/Label").GetComponent<UILabel>();
        input.onChange.Add(new EventDelegate(() => onChange(UIInput.current.GetComponentInParent<UIHongBaoSend>())));
    }

    /// <summary>The prefab's art on these objects (buttons' icons, red dots): a sprite named after each.</summary>
    static void Art(Transform root, params string[] paths)
    {
        foreach (string path in paths)
            root.Find(path).GetComponent<UISprite>().spriteName = path.Substring(path.LastIndexOf('/') + 1);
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

    /// <summary>
    /// The hero boss challenge page, hidden: six boss items, the six quick-clear result items (which
    /// tween in), the drop cell cloned for each drop, and the team panel with its four slots, six hero
    /// rows and eight fates; its panels and tips start hidden.
    /// </summary>
    static void BuildArenaMercenary(Transform page)
    {
        Transform c = page.Find("ObjChallenge");
        for (int i = 1; i <= 6; i++)
        {
            Add<Item_MerBoss>(c, "MerBossList/Item_MerBoss_" + i);
            Add<Item_Good>(c, "UIEnterSD/Result/DL_Container/Item_DL" + i);
            Add<TweenScale>(c, "UIEnterSD/Result/DL_Container/Item_DL" + i);
            Add<Item_PlayerMer>(c, "UIMercenaryTeam/Select_Mer/MyArena_List/Item_PlayerMer_" + i);
        }
        for (int i = 1; i <= 4; i++)
            Add<Item_ArenaMer>(c, "UIMercenaryTeam/One/MercenaryList/Item_ArenaMer_" + i);
        for (int i = 1; i <= 8; i++)
            Add<Item_MerFate>(c, "UIMercenaryTeam/Fate/Content/Fate_" + i);
        Add<Item_Good>(c, "UIDrop/Item_Goods");
        Add<UIMercenaryTeam>(c, "UIMercenaryTeam");
        Add<UIArena_Mercenary>(page, "");
        foreach (string path in new[] { "UIDrop/Item_Goods", "UIAttribute", "UIDrop", "BuyInfo", "UIEnterSD", "Tips_Help", "UIMercenaryTeam",
            "UIMercenaryTeam/Fate", "UIMercenaryTeam/Select_Mer", "UIMercenaryTeam/Select_Mer/ObjArenaType", "UIMercenaryTeam/AreYouSure" })
            Hidden(c, path);
        page.gameObject.SetActive(false);
    }
}
