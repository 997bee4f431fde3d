/*
 * Shows the genie level page: three property rows, up to eight skills, the level and experience
 * bar, and the model of the form in use. Level-ups arrive through static flags that FixedUpdate
 * polls. A level-up redraw fills the next-level side of a popup, and a countdown closes it after
 * three ticks, moving its values to the current side. CheckUp computes the static red dot for the
 * level-up button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGenieUp : MonoBehaviour
{
    UILabel labName;
    UILabel labLevel;
    UILabel labExp;
    UIProgressBar barExp;

    GameObject objRed = null;
    ParticleSystem upEffect;
    ParticleSystem LevelUpEffect;

    Item_UIModelShow modelShow;
    UIRideJP uiJP;

    bool bInit = false;

    ItemGeniePro[] proInfos = new ItemGeniePro[3];
    Item_GenieSkill[] skills = new Item_GenieSkill[8];

    GameObject objUpTip;
    UILabel labTipCurLv;                //进阶弹出面板上当前等级
    UILabel labTipNextLv;
    UILabel labTipCurAtk;
    UILabel labTipNextAtk;              //进阶弹出面板上下一级攻击力
    /// <summary>
    /// Popup countdown: showTipTime counts the remaining one-second ticks and UseTime the time left
    /// in the current tick.
    /// </summary>
    bool bTipTimeGo = false;
    int showTipTime = 3;
    float UseTime = 1;
    public static bool HaveRedTip = false;


    public static bool refreshUI = false;
    public static bool bGenieUp = false;
    public static bool showUpEffect = false;


    /// <summary>
    /// The red dot is cleared first and set only when function 9 is open, the level is not maxed
    /// (GetGenieUpLevelExp signals max level with 0) and the player's level-up goods give nonzero
    /// experience.
    /// </summary>
    public static void CheckUp()
    {
        HaveRedTip = false;
        bool haveOpen = UnitySingleton<DataManager>.Instance.FunctionCanUse(9, false);
        if (!haveOpen)
            return;
        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        var goodlv = mainPlayer.GenieLevel;

        //没有下阶等级数据，满级了
        uint NeedExpNow = UnitySingleton<DataManager>.Instance.GetGenieUpLevelExp(goodlv);
        if (NeedExpNow == 0)
            return;

        uint curGoodsExp = mainPlayer.GetPlayerGenieLevelGoodExp();
        HaveRedTip = curGoodsExp != 0;
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labLevel = transform.FindChild("Label_LV").GetComponent<UILabel>();
        labExp = transform.FindChild("LabUpExp").GetComponent<UILabel>();
        upEffect = transform.FindChild("UpEffect").GetComponent<ParticleSystem>();
        barExp = transform.FindChild("sliExp").GetComponent<UIProgressBar>();

        for (int i = 0; i < 8; i++)
        {
            skills[i] = transform.FindChild("Skills/ItemGenieSkill" + (i + 1)).GetComponent<Item_GenieSkill>();
        }

        for (int i = 0; i < 3; i++)
        {
            proInfos[i] = transform.FindChild("Pro/Item_Genie_Pro" + (i + 1)).GetComponent<ItemGeniePro>();
        }
        modelShow = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        LevelUpEffect = transform.FindChild("ModelPos/effectLevelUp").GetComponent<ParticleSystem>();
        uiJP = transform.FindChild("UIGenieJP").GetComponent<UIRideJP>();
        objRed = transform.FindChild("Btn_Up/Red").gameObject;
        objUpTip = transform.FindChild("UIPetUpInfo").gameObject;
        labTipCurLv = objUpTip.transform.FindChild("LabLv").GetComponent<UILabel>();
        labTipCurAtk = objUpTip.transform.FindChild("LabCurAtk").GetComponent<UILabel>();
        labTipNextLv = objUpTip.transform.FindChild("LabNextLv").GetComponent<UILabel>();
        labTipNextAtk = objUpTip.transform.FindChild("LabNextAtk").GetComponent<UILabel>();
    }

    public void Show()
    {
        InitComponent();
        ShowGenieInfo();
        CheckUp();
        objRed.SetActive(HaveRedTip);

        gameObject.SetActive(true);

        // A SpecialID2 of 1 opens the UIRideJP view in place of the model; it is reset so the
        // request applies to this Show only.
        switch (UIGenie.SpecialID2)
        {
            case 1:
                ShowRideJP();
                break;
        }
        UIGenie.SpecialID2 = 0;
    }


    public void Hide()
    {
        // The popup and UIRideJP are touched only after InitComponent, since their fields are null
        // before it runs.
        if (bInit)
        {
            bTipTimeGo = false;
            objUpTip.SetActive(false);
            CloseRideJP();
        }

        gameObject.SetActive(false);
    }



    public void CloseRideJP()
    {
        uiJP.Hide();
        modelShow.gameObject.SetActive(true);

    }

    public void ShowRideJP()
    {
        uiJP.Show(2);
        modelShow.gameObject.SetActive(false);
    }

    void ShowGenieInfo(bool isLevelUp = false)
    {
        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        //属性
        proInfos[0].SetData(UnitySingleton<DataManager>.Instance.GetString(501418), mainPlayer.GetGenieProValue(2516) + "-" + mainPlayer.GetGenieProValue(2517));
        proInfos[1].SetData(UnitySingleton<DataManager>.Instance.GetGameBaseProName(6), mainPlayer.GetPlayerFightProperty(16).ToString());
        proInfos[2].SetData(2201, mainPlayer.GetPlayerFightPropertyF(23).ToString());
        
        uint goodlv = mainPlayer.GenieLevel;
        // A level-up writes the new values to the popup's next side and starts its countdown;
        // otherwise the current side is updated directly.
        if (isLevelUp)
        {
            ShowGenieUpTip((int)goodlv, mainPlayer.GetGenieProValue(2516), mainPlayer.GetGenieProValue(2517));
        }
        else
            SetCurTipShow((int)goodlv, mainPlayer.GetGenieProValue(2516), mainPlayer.GetGenieProValue(2517));
        labLevel.text = "Lv." + goodlv;
        uint NeedExpNow = UnitySingleton<DataManager>.Instance.GetGenieUpLevelExp(goodlv);
        labExp.text = mainPlayer.GenieUpExp + "/" + NeedExpNow;
        // A cost of 0 marks max level and shows a full bar instead of dividing by zero; otherwise,
        // e.g., 250 of 1000 gives 0.25.
        if (NeedExpNow == 0)
            barExp.value = 1;
        else
            barExp.value = (float)mainPlayer.GenieUpExp / NeedExpNow;

        List<GenieSkill> showSkills = UnitySingleton<DataManager>.Instance.GetGenieFinalSkill();
        // Fills as many of the eight slots as there are skills; extra slots are left unchanged,
        // not hidden.
        for (int i = 0; i < 8; i++)
        {
            if (i < showSkills.Count)
                skills[i].SetData(showSkills[i]);
        }
        //下面刷新模型
        uint nowEvoID = mainPlayer.GenieUseEvoID;
        GenieEvo tempdata = UnitySingleton<DataManager>.Instance.GetGenieEvoInfo(nowEvoID);

        // The model and name change only when the form in use has data.
        if (tempdata != null)
        {
            modelShow.ShowModel(tempdata.ModelID, tempdata.ModelPosY, tempdata.ModelScale, 0, 3, 180f, true);
            labName.text = UnitySingleton<DataManager>.Instance.GetString(tempdata.NameIndex);
        }


        mainPlayer = null;
    }


    void SetCurTipShow(int lv, int atk1, int atk2)
    {
        labTipCurLv.text = lv.ToString();
        labTipCurAtk.text = atk1 + "-" + atk2;
    }

    void ShowGenieUpTip(int lv, int atk1, int atk2)
    {
        labTipNextLv.text = lv.ToString();
        labTipNextAtk.text = atk1 + "-" + atk2;
        showTipTime = 3;
        UseTime = 1;
        bTipTimeGo = true;
        objUpTip.SetActive(true);

    }

    void UpdateUpTipShow()
    {
        if (bTipTimeGo)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so each tick lasts about a
            // second. After three ticks the next values become the current ones and the popup
            // hides.
            UseTime -= Time.deltaTime;

            if (UseTime < 0.001f)
            {
                UseTime = 1;
                showTipTime--;
                if (showTipTime <= 0)
                {
                    bTipTimeGo = false;
                    labTipCurLv.text = labTipNextLv.text;
                    labTipCurAtk.text = labTipNextAtk.text;
                    labTipNextLv.text = string.Empty;
                    labTipNextAtk.text = string.Empty;
                    objUpTip.SetActive(false);
                }

            }
        }
    }

    void FixedUpdate()
    {
        if (!bInit)
            return;
        // When a level-up is pending in the same step, the plain redraw is skipped because the
        // bGenieUp branch below redraws with the popup.
        if (refreshUI)
        {
            refreshUI = false;
            if (!bGenieUp)
                ShowGenieInfo();
            objRed.SetActive(HaveRedTip);
        }
        if (showUpEffect)
        {
            showUpEffect = false;
            upEffect.Play();
        }
        // Redraws with the popup, plays the level-up effect and updates the red dot from
        // HaveRedTip as last computed.
        if (bGenieUp)
        {
            bGenieUp = false;
            ShowGenieInfo(true);
            LevelUpEffect.Play();
            objRed.SetActive(HaveRedTip);
        }

        // Runs every physics step after init so that the popup countdown advances.
        UpdateUpTipShow();
    }
}
