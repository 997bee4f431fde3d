/*
 * Shows one hero's detail view with two tabs. The property tab lists seven level properties and up
 * to four skill icons. The upgrade tab compares current and next-level values and shows experience
 * and two selectable material slots. SetData loads the hero by ID, reads its level from the main
 * player, picks a default material and opens the property tab; _OnClick switches tabs or sends an
 * upgrade with the chosen material. Static fields are shared with other components (Item_YBUseGood
 * writes useGoodID and bcheck) and are polled in FixedUpdate to redraw after the level or the
 * selection changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIYBExercise : MonoBehaviour {
    Transform check;
    bool bInit = false;
    int showType = 0;
    Transform showPro;
    Transform showUpgrade;
    UILabel labName, labQuality, labLevel, labPos;
    GameObject heroLock,btnUpgrade;
    GameObject Icon_Red;

    HeroInfo hero;

    Item_YBUseGood[] needGoods = new Item_YBUseGood[2];
    UILabel labExp;
    UISlider heroExp;
    List<int> skillList = new List<int>();
    /// <summary>
    /// Every level entry's heroLevelPorps needs at least this many entries, since both tabs read
    /// indexes 0 to 6.
    /// </summary>
    const int MaxItemPro = 7;
    Item_YBExPro[] itemYBPros = new Item_YBExPro[MaxItemPro];
    Item_YBCmapUpgrad[] itemYBUpgrades = new Item_YBCmapUpgrad[MaxItemPro];
    Item_YBCmapUpgrad itemYBUpgradelv = new Item_YBCmapUpgrad();
    Item_YBExSkill[] itemYBSkills = new Item_YBExSkill[4];
    Transform btnExer, btnExerUpgrade;
    /// <summary>
    /// A curlevel of 0 shows the lock on the upgrade tab button and blocks that tab. useGoodID
    /// holds the selected material's goods index, which Item_YBUseGood.ToCheck overwrites when a
    /// slot is picked.
    /// </summary>
    public static int curlevel = 0,useGoodID = 0;
    /// <summary>
    /// Highest level index, one less than the count of level entries. Only levels below it can be
    /// upgraded.
    /// </summary>
    int Maxlevel = 0;

    private ParticleSystem objParticle = null;
    
    void Init() {
        if (bInit)
        {
            return;
        }
        bInit = true;
        check = transform.FindChild("Check");
        btnExer = transform.FindChild("btn_Exer");
        btnExerUpgrade = transform.FindChild("btn_ExerUpgrade");
        btnUpgrade = transform.FindChild("btn_YBUpgrade").gameObject;
        heroLock = transform.FindChild("btn_ExerUpgrade/Lock").gameObject;
         showPro = transform.FindChild("ExercisePanel/ShowPro");
         labName = showPro.FindChild("Item_Pro1/Item_pro1/Name").GetComponent<UILabel>();
         labQuality = showPro.FindChild("Item_Pro1/Item_pro1/Qualiy").GetComponent<UILabel>();
         labLevel = showPro.FindChild("Item_Pro1/Item_pro2/Name").GetComponent<UILabel>();
         labPos = showPro.FindChild("Item_Pro1/Item_pro2/Qualiy").GetComponent<UILabel>();
         
         Icon_Red = transform.FindChild("btn_ExerUpgrade/Icon_red").gameObject;

         showUpgrade = transform.FindChild("ExercisePanel/ShowUpgrade");

         objParticle = transform.FindChild("bao_glow").GetComponent<ParticleSystem>();
        for (int i = 0; i < MaxItemPro; i++)
        {
            itemYBPros[i] = showPro.FindChild("Item_Pro2/Qualtypanel/Grid/Item_pro" + (i + 1)).GetComponent<Item_YBExPro>();
            itemYBUpgrades[i] = showUpgrade.FindChild("Item_Pro1/UpgradePanel/Grid/Item_upgrade" + (i+1)).GetComponent<Item_YBCmapUpgrad>();
        }
        itemYBUpgradelv = showUpgrade.FindChild("Item_Pro1/UpgradePanel/Grid/Item_upgrade0").GetComponent<Item_YBCmapUpgrad>();

        for (int i = 0; i < 4; i++)
        {
            itemYBSkills[i] = showPro.FindChild("Item_Pro3/YBSkill_"+(i+1)).GetComponent<Item_YBExSkill>();
        }

        //btn_up
        heroExp = showUpgrade.FindChild("Item_Pro2/UpgradExp/siexp").GetComponent<UISlider>();
        for (int i = 0; i < 2; i++)
        {
            needGoods[i] = showUpgrade.FindChild("Item_Pro2/UpgradExp/UseGood"+(i+1)).GetComponent<Item_YBUseGood>();
        }
        labExp = showUpgrade.FindChild("Item_Pro2/UpgradExp/siexp/labExp").GetComponent<UILabel>();
    }
    
    //显示UI
    public void SetData(int id)
    {
        Init();
        // The material selection is reset for each hero before the lookup.
        useGoodID = 0;
        gameObject.SetActive(true);
        Icon_Red.SetActive(false);

        hero = UnitySingleton<DataManager>.Instance.GetYBByID(id);
        if (hero == null)
        {
            return;
        }
         // For example, 11 level entries give a max of 10.
         Maxlevel = hero.heroLevelInfos.Count - 1;

        curlevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(id);

        heroLock.gameObject.SetActive(curlevel == 0);

        // The red dot appears only for a hero above level 0 and below max when at least one of the
        // current level's materials is owned.
        if (curlevel < Maxlevel&&curlevel>0)
        {
            HeroLevelInfo tempInfo = hero.GetHeroLevelInfoByLv(curlevel);
            for (int i = 0; i < tempInfo.heroLevelStuffs.Count; i++)
            {
                 if ((uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tempInfo.heroLevelStuffs[i].StuffIndex) > 0)
                 {
                     Icon_Red.SetActive(true);
                     break;
                 }
            }
           
        }


        // SetData always opens the property tab, so the highlight moves to that button.
        check.transform.localPosition = btnExer.localPosition;

        HeroLevelInfo info = hero.GetHeroLevelInfoByLv(curlevel);
        // For a hero above level 0, the first material is the default if owned, else the second if
        // owned, else the first anyway. This needs at least two materials in the level entry. At
        // level 0 the first material is always chosen.
        if (curlevel > 0)
        {
            int goodID1 = info.heroLevelStuffs[0].StuffIndex;
            int goodId2 = info.heroLevelStuffs[1].StuffIndex;
            uint goodnum1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodID1);
            uint goodnum2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodId2);
            if (goodnum1 > 0)
            { useGoodID = info.heroLevelStuffs[0].StuffIndex; }
            else if (goodnum2 > 0)
            {
                useGoodID = info.heroLevelStuffs[1].StuffIndex;
            }
            else
            {
                useGoodID = info.heroLevelStuffs[0].StuffIndex;
            }
        }
        else
        {
            useGoodID = info.heroLevelStuffs[0].StuffIndex;
        }
        SetPro(curlevel);

    }
    
    //设置属性
    void SetPro(int lv)
    {
        // Returns before any display change if SetData found no hero.
        if (hero == null)
        {
            return;
        }
        // Level 0 is displayed as level 1, so a locked hero previews its first-level values.
        if (lv == 0)
        {
            lv += 1;
        }
        showPro.gameObject.SetActive(true);
        showUpgrade.gameObject.SetActive(false);
        btnUpgrade.SetActive(false);

        labName.text = UnitySingleton<DataManager>.Instance.GetString(hero.nameIndex);
        labQuality.text = Helper.GetYBQuality(hero.quality);
        labLevel.text = lv.ToString();
        labPos.text = Helper.GetYBPos(hero.Position);

        HeroLevelInfo info = hero.GetHeroLevelInfoByLv(lv);
        for (int i = 0; i < MaxItemPro; i++)
        {
            itemYBPros[i].SetData(info.heroLevelPorps[i].PorpType, info.heroLevelPorps[i].PorpValue);
        }

        // Skill IDs are gathered from every level entry in order, from comma-separated text. Parts
        // that don't parse as integers are skipped, so "101,x" then "103" yields 101 and 103.
        skillList.Clear();
        for (int i = 0; i < hero.heroLevelInfos.Count; i++)
        {
            HeroLevelInfo tempInfo = hero.heroLevelInfos[i];
            if (!string.IsNullOrEmpty(tempInfo.skillIDs))
            {
                string[] skillIDs = tempInfo.skillIDs.Split(',');
                for (int j = 0; j < skillIDs.Length; j++)
                {
                    int skillId = 0;
                    if (int.TryParse(skillIDs[j], out skillId))
                    {
                        skillList.Add(skillId);
                    }
                }
            }

        }

        // Only the first four gathered skills get a slot, and unused slots are hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i < skillList.Count)
            {
                itemYBSkills[i].SetData(hero, skillList[i]);
            }
            else
            {
                itemYBSkills[i].Hide();
            }
        }
    }

    //设置升级
    void SetUpgrade(int lv)
    {
        if (hero == null)
        {
            return;
        }
        // lv selects which level entry's values are shown, with 0 treated as 1. The level row
        // shows the player's current level, read again here.
        if (lv == 0)
        {
            lv += 1;
        }
        showPro.gameObject.SetActive(false);
        showUpgrade.gameObject.SetActive(true);
        btnUpgrade.SetActive(true);
        int curlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(hero.heroID);
        // Below max, each property row pairs the current value with the next level's value. At max
        // the next values are 0, so no arrows show, but the experience bar and both material slots
        // still come from the current entry.
        if (lv < Maxlevel)
        {
            HeroLevelInfo info = hero.GetHeroLevelInfoByLv(lv);
            HeroLevelInfo info_1 = hero.GetHeroLevelInfoByLv(lv + 1);
            itemYBUpgradelv.SetCmapLv(curlv, curlv + 1);
            for (int i = 0; i < MaxItemPro; i++)
            {
                itemYBUpgrades[i].SetData(info.heroLevelPorps[i].PorpType, info.heroLevelPorps[i].PorpValue, info_1.heroLevelPorps[i].PorpValue);
            }

            SetheroExp(info.maxExp);

            for (int i = 0; i < 2; i++)
            {
                needGoods[i].SetData(info.heroLevelStuffs[i].StuffIndex);
            }
        }
        else
        {
            HeroLevelInfo info = hero.GetHeroLevelInfoByLv(lv);
            itemYBUpgradelv.SetCmapLv(curlv, 0);
            for (int i = 0; i < MaxItemPro; i++)
            {
                itemYBUpgrades[i].SetData(info.heroLevelPorps[i].PorpType, info.heroLevelPorps[i].PorpValue, 0);
            }
            
            SetheroExp(info.maxExp);
            for (int i = 0; i < 2; i++)
            {
                needGoods[i].SetData(info.heroLevelStuffs[i].StuffIndex);
            }
        }

        // Must run after the needGoods SetData calls, which clear each check mark, so the selected
        // material gets marked again.
        SetCheckGood();

    }
   
    
    //设定选中材料
    void SetCheckGood()
    {
        for (int i = 0; i < 2; i++)
        {
            needGoods[i].CheckSelf(useGoodID);
        }
    }

    //设定英雄经验
    void SetheroExp(int NeedExp)
    {
        // Below the requirement, the bar shows the ratio: 30 of 120 gives 0.25 and "30/120". At or
        // above it, the bar is full and a DataManager string replaces the numbers.
        long NowExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLvExpByHeroID(hero.heroID);
        if (NowExp < NeedExp)
        {
            heroExp.value = (float)NowExp / (float)NeedExp;
            labExp.text = NowExp + "/" + NeedExp;
        }
        else
        {
            heroExp.value = 1f;
            labExp.text = UnitySingleton<DataManager>.Instance.GetString(5500562);
        }
    }

    //响应pressButton
    public void _OnClick(string name)
    {
        // Dispatches on the clicked button's name; other names are ignored.
        switch (name)
        {
            case "btn_Exer":
                check.transform.localPosition = btnExer.localPosition;
                SetPro(curlevel);
                break;
            case "btn_ExerUpgrade":
                // At level 0 the upgrade tab stays closed and a tip is shown instead.
                if (curlevel > 0)
                {
                    check.transform.localPosition = btnExerUpgrade.localPosition;
                    SetUpgrade(curlevel);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500551));
                }
                break;
            case "btn_YBUpgrade":
                SendMsg();
                break;
        }
    }

    //发送升级协议
    void SendMsg()
    {
        // The material is looked up by the selected goods' name in the player's inventory. The
        // request sends that owned item's ID together with the hero ID. If no goods data exists
        // for useGoodID, nothing happens and no tip is shown.
        if (curlevel < Maxlevel)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(useGoodID);
            if (gd == null)
            {
                return;
            }
            Goods needMaterial = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(gd.GoodsName);
            if (needMaterial == null)
            {
                 UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500558));
                return;
            }
            MSGC2S_HEROHOUSE_UPHERO msg = new MSGC2S_HEROHOUSE_UPHERO();
            msg.heroID = hero.heroID;
            msg.goodsID = (int)needMaterial.ID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            // At or above max level, a tip is shown instead of sending.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500561));
        }
    }

    //隐藏UI
    public void Hide()
    {
        // Clears the static level and tab type as the panel closes.
        curlevel = 0;
        showType = 0;
        gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        // Runs after an outside refresh request: it rereads the level, recomputes the red dot,
        // plays the effect if isUpgrade is also set, and redraws the upgrade tab. It then asks the
        // server to refresh achievements. hero must already be set by SetData.
        if (refreshData)
        {
            curlevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(hero.heroID);
            Icon_Red.SetActive(false);
            if (curlevel < Maxlevel)
            {
                HeroLevelInfo tempInfo = hero.GetHeroLevelInfoByLv(curlevel);
                for (int i = 0; i < tempInfo.heroLevelStuffs.Count; i++)
                {
                    if ((uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tempInfo.heroLevelStuffs[i].StuffIndex) > 0)
                    {
                        Icon_Red.SetActive(true);
                        break;
                    }
                }
            }
            if (isUpgrade && objParticle != null)
            {
                isUpgrade = false ;
                objParticle.Play();
            }
            // The upgrade tab is redrawn and shown whichever tab was open before.
            SetUpgrade(curlevel);

            MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT msg = new MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

            refreshData = false;
        }
        // bcheck is raised by Item_YBUseGood.ToCheck after it writes useGoodID, and both slots
        // then re-mark the selection.
        if (bcheck)
        {
            bcheck = false;
            SetCheckGood();
        }
    }
    public static bool refreshData = false, bcheck = false , isUpgrade = false;

}
