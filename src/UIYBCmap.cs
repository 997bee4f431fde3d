/*
 * Drives a level-up panel built from DataManager's cmap level table and the main player's current
 * level and experience. Item_YBCmapUpgrad is one row with a name, a current value and an optional
 * next value behind an arrow. UIYBCmap fills a level row, three property rows, an experience bar
 * and the required item. Show sends a score request, activates the object and fills the panel;
 * SendMsg needs cmap, which only SetData assigns. Static flags set from outside are polled in
 * FixedUpdate, which refills the panel or plays a particle effect once per set flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_YBCmapUpgrad : MonoBehaviour 
{
    bool isInit = false;
    UILabel LabType;
    UILabel curEffect;
    GameObject spr;
    UILabel nextEffect;

    void Init()
    {
        if (isInit) return;
        isInit = true;
        LabType = transform.FindChild("Name").GetComponent<UILabel>();
        curEffect = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        spr = transform.FindChild("Label_Cur/Spr").gameObject;
        nextEffect = transform.FindChild("Label_Cur/Spr/Label_Next").GetComponent<UILabel>();

    }
    /// <summary>
    /// The arrow sprite and next-value text appear only when AddV is positive; otherwise the next
    /// label is emptied. Both values are formatted by GetAddtionProValue for the given property
    /// index.
    /// </summary>
    public void SetData(int proIndex , int curV ,int AddV)
    {
        Init();
        LabType.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        curEffect.text =UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV, 0) ;
        spr.SetActive(AddV>0);
        nextEffect.text = AddV <= 0 ? string.Empty : "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV, 0);
    }
    /// <summary>
    /// Same as SetData, but the current-value label is also moved to x = -250 plus the printed
    /// width of the name. A name 80 units wide puts the value at x = -170, just after the name.
    /// </summary>
    public void SetCmapData(int proIndex, int curV, int AddV)
    {
        Init();
        LabType.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        curEffect.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV, 0);
        curEffect.transform.localPosition = new Vector3(-250 + LabType.printedSize.x, 20, 0);

        spr.SetActive(AddV > 0);
        nextEffect.text = AddV <= 0 ? string.Empty : "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV, 0);
    }
    /// <summary>
    /// Shows plain level numbers with no property formatting. Here AddV is the next level itself,
    /// not an increase, and 0 hides the arrow.
    /// </summary>
    public void SetCmapLv(int curV, int AddV)
    {
        Init();
        LabType.text = UnitySingleton<DataManager>.Instance.GetString(5500540) + ":";
        curEffect.text = curV.ToString() ;
        spr.SetActive(AddV > 0);
        nextEffect.text = AddV <= 0 ? string.Empty : AddV.ToString();
    }


}
public class UIYBCmap : MonoBehaviour 
{
    bool bInit=false;
    UIPanel myPanel;
    UITable table;
    int MaxLevel;

    Item_YBCmapUpgrad[] items = new Item_YBCmapUpgrad[4];
    /// <summary>
    /// Static and public so code outside this component can write the score label. It stays null
    /// until Init runs.
    /// </summary>
    public static UILabel cmapScore;
    UILabel cmapEffect;
    UISlider cmapExp;

    CmapInfo cmap;

    Item_Good needGood;
    UILabel expCount;

    GameObject btn_Upgrade;
    List<int> hadHeros = new List<int>();
    /// <summary>
    /// 当前积分
    /// </summary>
    public static int curCmapScore = 0;
    /// <summary>
    /// Set from outside to make FixedUpdate refill the panel on the next physics step.
    /// </summary>
    public static bool refreshdata = false;

    ParticleSystem objParticleUpgrade;
    ParticleSystem objParticleAdd;

    /// <summary>
    /// Each flag plays its particle effect once in FixedUpdate and is then cleared.
    /// </summary>
    public static bool isUpgrade = false;
    public static bool isAddCount = false;

    #region   初始化
    void Init()
    {
        if (bInit) return;
        bInit = true;
        myPanel = transform.FindChild("CmapPanel").GetComponent<UIPanel>();
        table = transform.FindChild("CmapPanel/Tabel").GetComponent<UITable>();

        cmapScore = table.transform.FindChild("Item_Pro1/score").GetComponent<UILabel>();
        cmapEffect = table.transform.FindChild("Item_Pro1/Show").GetComponent<UILabel>();
        cmapExp = table.transform.FindChild("Item_Pro2/Grid/UpgradExp/siexp").GetComponent<UISlider>();
        expCount = table.transform.FindChild("Item_Pro2/Grid/UpgradExp/siexp/Count").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) 
        {
            items[i] = table.transform.FindChild("Item_Pro2/Grid/Upgrad" + (i + 1)).GetComponent<Item_YBCmapUpgrad>();
        }
        needGood = table.transform.FindChild("Item_Pro3/NeedGoods").GetComponent<Item_Good>();

        btn_Upgrade = transform.FindChild("btn_CmapUpgrade").gameObject;

        objParticleUpgrade = transform.FindChild("bao_glow").GetComponent<ParticleSystem>();
        objParticleAdd = transform.FindChild("shantiao").GetComponent<ParticleSystem>();
        
    }
    #endregion
    public void Show()
    {
        Init();
        //请求积分后在设置数据
        SetCmapScore();
        // SetData runs right after the score request is sent, without waiting for a reply.
        gameObject.SetActive(true);
        SetData();
    }

    /**********************洗练所各属性*********************/
    void SetData()
    {
        // cmap must be assigned here before SetCmapExp or SendMsg read it.
        cmap = UnitySingleton<DataManager>.Instance.GetYBCmapInfo();
         cmapEffect.text = UnitySingleton<DataManager>.Instance.GetString(5500544);
        // The count of level entries serves as the maximum level, and any level below it is
        // treated as upgradable.
        MaxLevel = cmap.cmapLevels.Count;
        int lv = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBCmapLv(); //当前等级
         
        // Below max, item 0 shows lv and lv + 1 (level 3 shows 3 then 4). Items 1 to 3 show the
        // current level's three properties, with the next level's absolute values after a plus
        // sign.
        if (lv <MaxLevel)//未满级
        {
            //当前等级
            CmapLevelInfo cmaplvs = cmap.GetCmapLevelInfo(lv);
            //下一级
            CmapLevelInfo cmaplv = cmap.GetCmapLevelInfo(lv + 1);
            // If either level entry is missing, the method returns before touching any row or the
            // experience bar.
            if (cmaplvs == null || cmaplv == null)
                return;
            items[0].SetCmapLv(lv, (lv + 1));
            for (int i = 0; i < 3; i++)
            {
                items[i + 1].SetCmapData(cmaplvs.CmapLevelPorps[i].PorpType, cmaplvs.CmapLevelPorps[i].PorpValue, cmaplv.CmapLevelPorps[i].PorpValue);
            }
            GoodsData g = UnitySingleton<GoodsManager>.Instance.GetGoods(cmaplvs.stuffIndex);
            // The required item is the current level's stuffIndex. The slot shows the player's
            // owned count of it.
            uint num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(g.GoodIndex);             
            needGood.SetData(g, 0, false);
            needGood.SetNumShow(num, true);
            btn_Upgrade.SetActive(true);
        }
        else//满级
        {
            // At max level every next value is 0, which hides all arrows, and the required item
            // and upgrade button are hidden.
            CmapLevelInfo cmaplvs = cmap.GetCmapLevelInfo(lv);
            if (cmaplvs == null)
                return;
            items[0].SetCmapLv(lv, 0);
            for (int i = 0; i < 3; i++)
            {
                items[i + 1].SetCmapData(cmaplvs.CmapLevelPorps[i].PorpType, cmaplvs.CmapLevelPorps[i].PorpValue, 0);
            }
            needGood.gameObject.SetActive(false);
            btn_Upgrade.SetActive(false);
        }
        SetCmapExp();

    }
    //设置经验条
    void SetCmapExp()
    {
        // Needs cmap and MaxLevel from SetData, which calls this as its last step.
        int lv = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBCmapLv();
        //当前等级
        CmapLevelInfo cmaplvs = cmap.GetCmapLevelInfo(lv);
        cmapExp.value = 0.5f;

        // At or above max, both experience and cap are taken as 0. Below it, the bar is exp
        // divided by the level's maxExp: 150 of 600 gives 0.25 and the text "150 /600".
        int  maxExp = lv>= MaxLevel? 0 : cmaplvs.maxExp;
        ulong exp = lv >= MaxLevel ? 0 : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBCmapExp();
        cmapExp.value =  (float)exp / maxExp;
        expCount.text = exp + " /" + maxExp;

        // Exactly at max with a zero cap, the numbers are replaced by a DataManager string and the
        // bar is filled.
        if (lv == MaxLevel && maxExp==0)
        {
            expCount.text = UnitySingleton<DataManager>.Instance.GetString(5500562);
            cmapExp.value = 1;
        }
        

    }
    //设置洗练所积分
    void SetCmapScore()
    {
        // The request is sent with no fields set, so it carries no data from this panel.
        MSGC2S_HEROHOUSE_UPPOINT smg = new MSGC2S_HEROHOUSE_UPPOINT();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(smg));
    }
    //洗练所升级
    public void SendMsg()
    {
        // Checks only that at least one of the current level's upgrade item is owned; the request itself
        // carries no count. Needs cmap, which is set by SetData through Show.
        int lv = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBCmapLv();
        CmapLevelInfo cmaplvs = cmap.GetCmapLevelInfo(lv);
        // A missing level entry sends nothing and shows no tip.
        if (cmaplvs == null)
            return;
        uint num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(cmaplvs.stuffIndex);
        if(num>0)
        {
            MSGC2S_HEROHOUSE_UPROOM msg = new MSGC2S_HEROHOUSE_UPROOM();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            // With none of the item owned, a system tip is shown and no request goes out.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5500558));
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Polls the static flags every physics step while the object is active. refreshdata is cleared
    /// after SetData even if SetData returned early.
    /// </summary>
    void FixedUpdate()
    {
        if(refreshdata)
        {
            SetData();
            refreshdata = false;
        }
        // If the effect is null, the flag stays set until a later step finds the effect.
        if (isUpgrade && objParticleUpgrade != null)
        {
            isUpgrade = false;
            objParticleUpgrade.Play();
        }
        if (isAddCount && objParticleAdd != null)
        {
            isAddCount = false;
            objParticleAdd.Play();
        }
    }
}
