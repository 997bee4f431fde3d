/*
 * Runs xUnit facts that check the config tables loaded by DataTests.Data() through the lookup
 * methods each config class provides. The checks cover hits, misses, derived strings and computed
 * values. Every fact reads the same DataManager field. Some facts first set state on the main
 * player or on MyKFBattleFieldInfo, because those lookups read that state as well as the tables.
 * The order of steps inside those facts therefore matters.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Each config class's own lookups (its Get... methods) answer from data/config/.</summary>
public class ConfigLookupTests
{
    /// <summary>
    /// xUnit creates a new class instance for each fact, so this field is filled again before every
    /// fact runs.
    /// </summary>
    readonly DataManager data = DataTests.Data();

    /// <summary>
    /// Fetched from the PlayerManager singleton on every read, so values set here are the ones the
    /// recharge and VIP lookups see.
    /// </summary>
    MainPlayer Player
    {
        get { return UnitySingleton<PlayerManager>.Instance.MainPlayer; }
    }

    [Fact]
    public void HuaShen()
    {
        // Occupation 1 has a talent list, while occupation 9 has none and the lookup answers null
        // rather than throwing.
        HuaShenTianFuList warrior = data.xmlHSTFData.GetHSTFSByOcc(1);
        Assert.Null(data.xmlHSTFData.GetHSTFSByOcc(9));
        Assert.Equal(1, warrior.GetHuaShenTianFuByID(2).PreTianFuID);
        Assert.Equal(2, warrior.MaxPos);
        HuaShenTianFu second;
        // Position lookup follows the try pattern: true with talent 2 for position 2, and false
        // for position 7, which is past MaxPos of 2.
        Assert.True(warrior.GetHuaShenTianFuByPos(2, out second));
        Assert.Equal(2, second.id);
        Assert.False(warrior.GetHuaShenTianFuByPos(7, out second));
        // The per-level description comes back as the string "10", not a number.
        Assert.Equal("10", warrior.GetHuaShenTianFuByID(1).GetHuaShenTianFuLvInFoByLv(2).SkillLvDescPro);
        Assert.Equal(2, data.xmlHSTFData.BuyCostLists.GetBuyCostByCount(2).NeedGoodsCount);

        XMLHuaShen hs = data.huaShenConfig;
        // StarLv is unsigned, so the expected value is written as 1u.
        Assert.Equal(1u, hs.GetHuaShenByStepLv(2).StarLv);
        Assert.Equal(500, hs.GetHuaShenPosInfo(1, 1).SpendMoney);
        // Position 5 has no row, and the result is null.
        Assert.Null(hs.GetHuaShenPosInfo(5, 1));
        // A skill step keeps its skill IDs as one comma-joined string rather than a list.
        Assert.Equal("601,602", hs.GetHSSkillStep(1, 2).HSSkillID);
        Assert.Equal("10", hs.GetHSSkillInfoByID(601).HSSkilleff.EffectParam);
        Assert.Equal(3, hs.skillConnection[0].GetHSStepInfo(1, 2).HSSkillCount);
    }

    [Fact]
    public void KfBattleField()
    {
        XMLKfBattleField kf = data.kfBattleFieldConfig;
        // The day-based and ID-based season lookups agree on season 1.
        Assert.Equal(1, kf.GetSeasonInfoByDay(7).SeasonID);
        Assert.Equal(7, kf.GetSeasonInfoByID(1).SeasonTime);
        // A score of 1500 sits in dan 2, and the next dan is 3. For 2500 the next-dan lookup also
        // answers 3, not null.
        Assert.Equal(2, kf.kfScoreDanList.GetKfScoreDanInfo(1500).ID);
        Assert.Equal(3, kf.kfScoreDanList.GetKfScoreNextDanInfo(1500).ID);
        Assert.Equal(3, kf.kfScoreDanList.GetKfScoreNextDanInfo(2500).ID);
        Assert.Equal("dan_bronze", kf.kfScoreDanList.GetKfScoreDanIconByScore(10));
        // The ByID icon lookup is given 2000 here and still returns an icon name.
        Assert.Equal("dan_gold", kf.kfScoreDanList.GetKfScoreDanIconByID(2000));
        Assert.Equal(50, kf.kfScoreDayQuest.GetKFDayTargetByID(1).RewardHonor);
        KFSeaHonorTarget honor = kf.kfSeasonList[0].kfSeaHonorReward.kfSeaHonorTarget[0];
        // RewardState is derived from static honour state. With 50 honour the target is not
        // reached (0), at 100 it becomes claimable (1), and once ID 1 is in HonourList it reads as
        // claimed (2).
        MyKFBattleFieldInfo.CurrKFHonour = 50;
        Assert.Equal(0, honor.RewardState);
        MyKFBattleFieldInfo.CurrKFHonour = 100;
        Assert.Equal(1, honor.RewardState);
        MyKFBattleFieldInfo.HonourList.Add(1);
        Assert.Equal(2, honor.RewardState);
        // Puts the static honour state back so later facts start from zero honour and an empty
        // list.
        MyKFBattleFieldInfo.HonourList.Clear();
        MyKFBattleFieldInfo.CurrKFHonour = 0;
        KFSeaSeasonTarget season = kf.kfSeasonList[0].kfSeaSeasonTarget;
        // GetGoods picks a reward row from its two arguments: (2, 0) gives goods 1001, (0, 1500)
        // gives 3001, and (0, 10) matches nothing and returns an empty list.
        Assert.Equal(1001, season.GetGoods(2, 0)[0].Index);
        Assert.Equal(3001, season.GetGoods(0, 1500)[0].Index);
        Assert.Empty(season.GetGoods(0, 10));
    }

    [Fact]
    public void MedalAndOccupationStages()
    {
        MedalInfo medal = data.medalConfig.MedalList[0];
        // Medal level 2 needs 300 exp. Level 9 is past MaxLv of 3 and answers 0 instead of
        // failing.
        Assert.Equal(300, medal.GetNeedExpMedalLv(2));
        Assert.Equal(0, medal.GetNeedExpMedalLv(9));
        Assert.Equal(18, medal.GetAddValueByLv(3, 1));
        Assert.Equal(302, medal.GetSkillIDByOrder(2));
        Assert.Equal(3, medal.GetSkillLvByID(302));
        Assert.Equal(3, medal.MaxLv());
        Assert.Equal(2, medal.myMadalSkillList.Count);

        XMLOccstageup occ = data.occstageupConfig;
        // Awake step 2 has a level limit of 50 and step 3 has 70. Step 8 has no row, so the result
        // is null.
        Assert.Equal(50, occ.GetNowAwakeStepInfo(2).LevelLimit);
        Assert.Equal(70, occ.GetNowAwakeStepInfo(3).LevelLimit);
        Assert.Null(occ.GetNowAwakeStepInfo(8));
        Assert.Equal(30, occ.GetFirstOccLv());
        Assert.Equal(1101, occ.GetMyModel(1).ModelID);
        Assert.Equal("Warlord", occ.FourStageInfo.GetAfterName);
        Assert.Equal(10000ul, occ.FourStageInfo.GetFSInfo(1).UpCostExp);
        // Property names and values are joined with newlines, and each value is prefixed with a
        // plus sign.
        Assert.Equal("Attack\nDefence", occ.FourStageInfo.GetAddTypeName());
        Assert.Equal("+150\n+60", occ.FourStageInfo.GetAddTypeValue(3));
        Assert.Equal("Ram", occ.FourStageInfo.GetFSLabName(1));
        // GetUpLab puts both requirements in the same colour markup and joins them with "and".
        Assert.Equal("Needs [ff0000]Soul Stone(0/5)[-] and [ff0000]Experience 0/1w[-]", occ.FourStageInfo.GetFSInfo(1).GetUpLab());
    }

    [Fact]
    public void MoYin()
    {
        XMLMoYinConfig moyin = data.moYinConfig;
        Assert.Equal(680002, moyin.GetMoYinPosConfigInfo(2).DesID);
        // DataManager exposes the same position lookup and returns the same row.
        Assert.Equal(680002, data.GetMoYinPosConfigInfo(2).DesID);
        // Here a missing position yields an object whose DesID is 0, while the missing suit below
        // yields null.
        Assert.Equal(0, moyin.GetMoYinPosConfigInfo(9).DesID);
        Assert.Equal(3002, moyin.moYinJinPoConfig.GetMoYinJinPoConfigInfo(1).Stuffid);
        Assert.Equal(10, moyin.moYinUpgradeConfig.GetMoYinPosConfigByPos(1).MaxLv);
        Assert.Equal(200, moyin.moYinUpgradeConfig.GetMoYinPosConfigByPosLv(1, 2).NeedCoinNum);
        Assert.Equal(12, moyin.moYinUpgradeConfig.GetMoYinPosConfigByPos(1).GetMoYinPosConfigByLv(1).GetProperty(1));
        UpgradeActCondition next = null;
        // A value of 15 returns the condition that needs 10 and fills next through the ref
        // argument with the one that needs 20.
        Assert.Equal(10, moyin.UpgradeActListConfig.GetMoYinUpgradeAct(15, ref next).NeedValue);
        Assert.Equal(20, next.NeedValue);
        Assert.Equal(680101, moyin.MoYinComposeConfig.GetMoYinSuitInfoConfig(1).DesID);
        Assert.Null(moyin.MoYinComposeConfig.GetMoYinSuitInfoConfig(2));
        // The DesID from the position row is turned into display text by GetString.
        Assert.Equal("Helm seal", data.GetString(data.GetMoYinPosConfigInfo(2).DesID));
    }

    [Fact]
    public void Recharge()
    {
        RechargeConfig recharge = data.rechargeConfig;
        // GetRechargeList filters entries, so the player level is set first. At level 5 it returns
        // one of the three entries that GetAllRechargeList holds.
        Player.byLevel = 5;
        Assert.Equal(new[] { "gem_60" }, recharge.GetRechargeList().Select(r => r.productName));
        Assert.Equal(3, recharge.GetAllRechargeList().Count);
        Assert.Equal(300, recharge.GetGameRechargeInfo("gem_300").GemNum);
        Assert.Equal("gem_300", recharge.GetGameRechargeInfoByID(2).productName);
        Assert.Equal("gem_60", recharge.GetProductNameByGem(60));
        // The SDK buy tag reads -1 until it is set, and after setting it reads back 4.
        Assert.Equal(-1, recharge.GetGameRechargeSDKBuyTag("gem_60"));
        recharge.SetGameRechargeSDKBuyTag("gem_60", 4);
        Assert.Equal(4, recharge.GetGameRechargeSDKBuyTag("gem_60"));
        // Setting the currency updates showPrice on the stored entry, which later reads see.
        recharge.SetGameRechargeCurrency("gem_60", "$", 0.99f);
        Assert.Equal(0.99f, recharge.GetGameRechargeInfo("gem_60").showPrice);
        Assert.Equal(300, recharge.MonthCardReward(7));

        // A server offer for product 3 with two reward goods, one of them with a count of 0.
        MSGS2C_MC_REALMONEYBUY_INFO offer = new MSGS2C_MC_REALMONEYBUY_INFO();
        offer.productId = 3;
        offer.maxcount = 2;
        offer.rewardgood = new[] { new RechargeGoodI { gIndex = 2001, num = 5 }, new RechargeGoodI { gIndex = 12, num = 0 } };
        // After the offer is applied, pack_1 joins the filtered list, and only one of the two
        // offered goods ends up in rgi.
        recharge.SetGameZGRechargeInfo(offer);
        Assert.Equal(new[] { "gem_60", "pack_1" }, recharge.GetRechargeList().Select(r => r.productName));
        Assert.Single(recharge.GetGameRechargeInfoByID(3).rgi);
    }

    [Fact]
    public void Ride()
    {
        RideConfig ride = data.rideConfig;
        Assert.Equal("Charge", ride.GetRideSkillbyID(401).skillName);
        // Lookup by name is the inverse of lookup by ID. skillID is unsigned, hence 401u.
        Assert.Equal(401u, ride.GetRideSkillbyName("Charge").skillID);
        // cdsec is held as a string.
        Assert.Equal("9", ride.GetRideSkillbyID(401).GetRideSkillInfoByLevel(2).cdsec);
        Assert.Equal(200, ride.GetRideLevelInfo(2).MaxPoint);
        Assert.Equal(20, ride.GetRideLevelInfo(2).getProValueByIndex(1));
        // Ride level 99 has no row and returns null.
        Assert.Null(ride.GetRideLevelInfo(99));
        Assert.Equal(8, ride.GetRideSoulInfo(1).getProValueByIndex(1));
        Assert.Equal(710102, ride.GetRideModelInfo(2).NameIndex);
        Assert.Equal(50u, ride.GetRideIllusionInfo(1001).GetIllusionLevelInfoByLevel(1).UpExp);
        Assert.Equal(15, ride.GetRideIllusionInfo(1001).getProValueByIndex(2));
        // Level 3 maps to rank 2, which formats as rank 2 star 1 and is named Steed.
        Assert.Equal(2, ride.GetCurRideRankByLevel(3));
        Assert.Equal("Rank 2 star 1", ride.GetRideRankSlvBylv(3));
        Assert.Equal("Steed", ride.GetNameByRank(2));
        // The recommended point group comes back as four integers in table order.
        Assert.Equal(new[] { 3, 1, 1, 0 }, data.recommandPointConfig.rpi[0].GetCommandPoindGroup());
    }

    [Fact]
    public void TargetsVipAndElementSkills()
    {
        Assert.Equal("Reach rank 3", data.viiTargetConfig.targetInfo[0].GetIndexDesc(2));

        XMLVip vip = data.vipConfig;
        // BeforeCuLvAllValue(3) answers 500, and the last-but-one accumulated value is 1500.
        Assert.Equal(500, vip.BeforeCuLvAllValue(3));
        Assert.Equal(1500, vip.GetLastButOneAccValue());
        // Without an active VIP the in-time count for index 1 is 0. After m_VipTime is set 100
        // seconds past server time, it reads 4. The OutTime variant answers 1 for index 2 whatever
        // the VIP time.
        Assert.Equal(1, vip.VipList[1].GetVipCountByIndexOutTime(2));
        Assert.Equal(0, vip.VipList[1].GetVipCountByIndex(1));
        Player.m_VipTime = Global.ServerTimeForSecond + 100;
        Assert.Equal(4, vip.VipList[1].GetVipCountByIndex(1));
        Assert.Equal(1, vip.VipCardList[0].GetExperVipCount(5));

        XMLYsSkillConfig ys = data.ysSkillConfig;
        // Hole 2 maps to colour ID 3, and the lookup answers 1 for hole 7.
        Assert.Equal(3, ys.GetYsSkillColorID(2));
        Assert.Equal(1, ys.GetYsSkillColorID(7));
        Assert.Equal("[ff4040]", ys.GetYsSkillColorDesString(1));
        int lv;
        // The DataManager check passes for hole 2 and reports level 40 through the out argument.
        // The config class's own check fails for hole 1.
        Assert.True(data.CheckYsPlayerLvbyHoleID(2, out lv));
        Assert.Equal(40, lv);
        Assert.False(ys.CheckYsPlayerLvbyHoleID(1, out lv));
        Assert.Equal(750101, ys.GetYsSkillNameID(1));
        Assert.Equal(200, data.GetYsSkillRuneUpInfoByQuailty(1).GetUpInfoByLv(2).cost);
    }

    [Fact]
    public void EquipmentFoundryAndEffects()
    {
        XMLEquFoundry foundry = data.xmlEquFoundry;
        // typeList returns the compose type IDs in this order: 1, 21, 81.
        Assert.Equal(new List<int> { 1, 21, 81 }, foundry.typeList());
        EquFComposetype weapons = foundry.equFComposetype[0];
        Assert.Equal("Axes", weapons.GetLabStringByType(2));
        Assert.Equal(new List<int> { 1 }, weapons.curSubtype());
        EquFUISetting swords = weapons.GetUISettingByType(1);
        Assert.Equal(1001, swords.GetUISettingChildByType(1).needEquipId);
        Assert.Equal("Iron swords", swords.GetLabStringByType(1));
        Assert.Equal(new List<int> { 1, 2 }, swords.curChildType());
        UISettingChild child = swords.GetUISettingChildByType(1);
        Assert.Equal(new List<int> { 1 }, child.PosList);
        // The compose row at position 1 gives 40 for goods 1002.
        Assert.Equal(40, child.GetEquFComposeByPos(1).GetEquFCompose(1002));

        EffectLevel glow = data.equipEffectConfig.effect_qianghua[0].Levels[1];
        // This effect level's zone includes level 7 but not level 11.
        Assert.True(glow.InLevelZone(7));
        Assert.False(glow.InLevelZone(11));
        Assert.Equal(1f, data.devilSealedConfig.fireColor.stageColors[0].Red);
    }

    [Fact]
    public void InvitesRoomsPartiesAndGifts()
    {
        Assert.Equal(1001, data.faceBookInConfig.FbInFrInfoList.GetInviteInfoByID(2).MyReward.Index);
        Assert.Equal(2001, data.faceBookInConfig.FbInFrInfoList.GetInviteInfoByID(1).MyReward.Index);

        HeroRoomList rooms = data.xmlheroroom.HeroRoomLists;
        // Room group 1 has one room, and buying once costs 40.
        Assert.Single(rooms.GetHeroRooms(1));
        Assert.Equal(40, rooms.GetBuyCostByCount(1));
        Assert.Equal(40, rooms.GetHeroRoomById(2).Lv);
        Assert.Equal(new[] { 1, 2 }, rooms.GetHeroRoomById(1).mID);
        Assert.Equal(new[] { 1f, 1.5f }, rooms.GetHeroRoomById(1).fScale);
        // At proficiency 10, room 1 drops only IronOre.
        Assert.Equal(new[] { "IronOre" }, rooms.GetHeroRoomById(1).GetDropGoodsByProfic(10).Select(g => g.Name));

        ApPartyInfo party = data.apPartyInfo;
        Assert.Equal(UI_ID_NAME.UIGameActive, party.GetApPartyGoWayByID(1).goInfo.UIID);
        // Party entry 2 is not open and entry 3 is.
        Assert.False(party.GetOpenState(2));
        Assert.True(party.GetOpenState(3));
        // Updating reward ID 2 to state 1 changes the second reward entry.
        party.UpdateRewardState(2, 1);
        Assert.Equal(1, party.ApPartyReward[1].RewardState);
        Assert.Equal(2, party.ApPartyReward[0].GetRewardList.Count);

        AeElderInfo elder = data.activeElderInfo.GetAeElderInfoByID(1);
        Assert.Equal(711, elder.MySkillID);
        Assert.Equal(2, elder.AeElderInfoList[0].MyWardList.Count);

        BeginGoodsList gifts = data.beginGiftConfig.DayInfoList[0].GoodsList;
        // Gift goods keep the order 2001 then 1001, and OccNum answers 2 for this list.
        Assert.Equal(new[] { 2001, 1001 }, gifts.myGoodsInfo.Select(g => g.GoodsID));
        Assert.Equal(2, gifts.OccNum());
        Assert.Equal(10, data.charmValueConfig.GetCharmValueByID(0).GoodsDateInfo[0].ValueChange);
    }

    [Fact]
    public void HeroHouseSpecialtyAndTalents()
    {
        XmlHeroHouseConfig house = data.XMLHeroHouseData;
        Assert.Equal(10, house.GetBookInfoByNeedGoodID(3002).needLv);
        // GetYBHadSD(0) returns one entry. Type 0 yields 12 heroes, while type 2 yields one.
        Assert.Single(house.GetYBHadSD(0));
        Assert.Single(house.GetYBListsBytype(2));
        Assert.Equal(12, house.GetYBListsBytype(0).Count);
        Assert.Equal(3, house.GetYBByid(2).quality);
        Assert.Equal(1, house.GetYBByShengDianIndex(3002).heroID);
        Assert.Equal(new[] { 3101, 3102 }, house.GetYBByid(1).modelIDs);
        Assert.Equal(250, house.GetYBByid(1).GetHeroLevelInfoByLv(2).maxExp);
        Assert.Equal(3001, house.cmapInfo.GetCmapLevelInfo(1).stuffIndex);
        Assert.Equal(1, house.YBAchievement.GetAchievesByType(1)[0].ID);
        // An achievement type with no rows gives null, not an empty list.
        Assert.Null(house.YBAchievement.GetAchievesByType(5));

        ZhuanJingType zj = data.zhuanJingConfig.zjTypeList[0];
        // Class 1 holds two specialty levels, and level 3 belongs to class 2.
        Assert.Equal(2, zj.GetZJCurClassAllListByClass(1).Count);
        Assert.Equal(2, zj.GetZJLvInfoBylv(3).zjClass);
        Assert.Single(zj.GetNewSPListByType(1));
        Assert.Equal(4, data.zhuanJingConfig.hlInfos.hlList[0].GetOneProValueByType(2));
        FlySkyMapInfo sky = data.zhuanJingConfig.fsmInfo;
        // Sky map level 3 is type 2, and level 2 is ID 2 and flagged as a boss.
        Assert.Equal(2, sky.GetFSCurTypeByLv(3));
        Assert.Equal(2, sky.GetFSCurIDByLv(2));
        Assert.Equal(1, sky.GetFSCurInfoByLv(2).isBoss);
        Assert.Equal(2, sky.GetFSNewInfoListByType(1).Count);

        // Learning level 2 of the first talent costs 200.
        Assert.Equal(200, data.talentSkillConfig.talents[0].talents[0].GetlevelInfoByLevel(2).LearnCost);
    }

    [Fact]
    public void TablesWithoutLookupsHoldTheirRows()
    {
        // These tables have no lookup methods, so rows are read by index; index 1 is the second
        // row.
        Assert.Equal(2, data.goodsStarConfig.activateInfoList[1].LevelPropety.Count);
        Assert.Equal(102, data.guideSet.skillGuideList[1].SkillID);
        Assert.Equal(100, data.intimacyConfig.intimacyInfoList[1].minPoint);
        Assert.Equal(401, data.kfqyConfig.kfqyConfig.activeID);
        Assert.Equal(UI_ID_NAME.UIWIngSystem, data.linkConfig._links[0].goWay.UIID);
        Assert.Equal("zh", data.localization.lans[1].type);
        Assert.Equal(180, data.meleeConfig.miscInfo.roundFightTime);
        Assert.Equal(0.8f, data.sagecraftConfig.ReProInfo[0].ReLvInfo[1].winRate);
        Assert.Equal(3, data.godTreeData.landBase.nRipeningCount);
        Assert.Equal(760002, data.shenMoConfig.shenMoList[1].NameID);
        Assert.Equal(5, data.composeConfig.composes[0].goods_materials[0].goodsnum);
        Assert.Equal(6, data.devilSealedConfig.psychicData.nMaxCount);
        Assert.Equal(300, data.fightPowerConfig.cFightInfo[0].TypeInfo[0].info_3);
        // polishActList stays null, while stoneActList is filled.
        Assert.Null(data.equipActiveConfig.polishActList);
        Assert.Equal(20, data.equipActiveConfig.stoneActList.conditionList[0].propertyList[0].value);
        Assert.Equal("UITopRight_Btn", data.gameUIConfig.uiList[1].UIAssetName);
        Assert.Equal(1, data.vitalityConfig.vitalitys[0].IsOneGet);
        Assert.Equal(UI_ID_NAME.UIGameActive, data.vitalityConfig.vitalitys[0].goInfo.UIID);
        // The second vitality row has no go-to info, so goInfo is null.
        Assert.Null(data.vitalityConfig.vitalitys[1].goInfo);

        // An unknown monster name returns null.
        Assert.Equal(30001, data.GetMonster("Wolf").NameID);
        Assert.Null(data.GetMonster("Dragon"));
        Assert.Equal(50, data.GetExpCoefficient(10));
        Assert.Equal(2f, data.GetSHMWExpCoefficient(20));
        Assert.Equal(2, data.GetGoodInlayStageByEquipPos(1));
        // Equip position 9 has no inlay stage, and the answer is int.MaxValue rather than a small
        // stage number.
        Assert.Equal(int.MaxValue, data.GetGoodInlayStageByEquipPos(9));
        Assert.Equal("Defence", data.GetAddtionProName(2));
    }
}
