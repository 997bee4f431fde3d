/*
 * Runs a side panel for a mercenary stage: it lists the boss stage's clear conditions and fills up
 * to four mercenary slots that switch between an HP view and a damage view. Other code sets the
 * static boss index, mercenary ids and server messages, then raises the static flags. FixedUpdate
 * handles each raised flag once, redrawing the slots from the cached messages. The slot and
 * checkmark references are only filled in by Init on the first Show, and Hide clears both messages
 * so later redraws keep each slot's stored values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Left_Arena_Mercenary : MonoBehaviour {
    /// <summary>
    /// Static so a refresh can be requested without a reference to the panel; FixedUpdate clears it
    /// and runs ChangeHurt on the next physics step.
    /// </summary>
    public static bool bChangeHurt = false;
    public static bool bChangeHp = false;
    public static bool bClose = false;

    public static int MerBoss_Index = 0; //雇佣关卡的 Boss Code
    /// <summary>
    /// Slot i shows the mercenary with id Mer_Indexs[i]; SetMerInfo fills at most Item_MerInfoNum
    /// slots from it.
    /// </summary>
    public static int[] Mer_Indexs = new int[] {};

    /// <summary>
    /// Latest damage message; while null or without data, ChangeHurt redraws each slot with the
    /// values it already stores.
    /// </summary>
    public static MSGS2C_HEROROOM_CONVOYINFO ConvoyInfo = null;
    /// <summary>
    /// Latest HP message, which describes a single convoy identified by convoyindex.
    /// </summary>
    public static MSGS2C_HEROROOM_CURHP CurhpInfo = null;

    private const int Item_MerInfoNum = 4;
    private bool bInit                                      = false;

    private UILabel    Lab_Aims;
    private Item_MerInfo[] Item_MerInfos = new Item_MerInfo[Item_MerInfoNum];

    private GameObject Check_Hurt;
    private GameObject Check_Info;

    private int NowType;        //0：血量      1：伤害

    private void Init() {
        // The guard keeps repeated Show calls from looking the child objects up again.
        if (bInit) return;
        bInit = true;

        Lab_Aims    = transform.FindChild("Lab_Aims").GetComponent<UILabel>();
        for (int i = 0; i < Item_MerInfoNum; i++ ) {
            Item_MerInfos[i] = transform.FindChild("Panel_HeroRoom/Item_MerInfo" + (i + 1)).GetComponent<Item_MerInfo>();
        }

        Check_Hurt = transform.FindChild("Btn_Hurt/check").gameObject;
        Check_Info = transform.FindChild("Btn_Info/check").gameObject;
    }

    public void Show() {
        Init();

        SetTarget();
        // Every Show starts in the HP view, whichever view was active before it was hidden.
        NowType     = 0;
        SetMerInfo();
        gameObject.SetActive(true);
    }

    public void _OnClick(string name) {
        switch (name) {
            case "Btn_Hurt":
                NowType = 1;
                // Both checkmarks are derived from NowType, so exactly one is visible after either
                // button.
                Check_Info.SetActive(NowType == 0);
                Check_Hurt.SetActive(NowType == 1);
                // The slot redraw is not done here but deferred to FixedUpdate through this flag.
                bChangeHurt = true;
                break;
            case "Btn_Info":
                NowType = 0;
                Check_Info.SetActive(NowType == 0);
                Check_Hurt.SetActive(NowType == 1);
                bChangeHp = true;
                break;
        }
    }

    /// <summary>
    /// 通关目标
    /// </summary>
    void SetTarget() {
        string str = string.Empty;

        List<CrossCond> testStr = new List<CrossCond>();
        // If the boss stage has no config, testStr stays empty and the label is set to an empty
        // string.
        if(UnitySingleton<DataManager>.Instance.GetHeroRoomById(MerBoss_Index) != null)
        {
            testStr = UnitySingleton<DataManager>.Instance.GetHeroRoomById(MerBoss_Index).CrossCondList.CrossConds;
        }else if(LOG.LogError)
        {
            Debug.LogError(MerBoss_Index + "HeroRoom配置表Boss信息配置错误");
        }
        // At most three conditions are shown, separated by newlines. Type 3 uses its text as a
        // format string filled with the condition's Value; e.g. types 1 and 3 with Value 5 give
        // two lines, the second formatted with 5.
        for (int i = 0; i < 3; i++) {
            if (i < testStr.Count) {
                if (testStr[i].Type != 3) {
                    if (i != 0) str += "\n";
                    str += UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_LoseReason[testStr[i].Type]);
                } else {
                    if (i != 0) str += "\n";
                    str += string.Format(UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_LoseReason[testStr[i].Type]), testStr[i].Value);
                }
            }
        }

        Lab_Aims.text = str;
    }

    //===========================列表
    int GetLvById(int _ID) {
        // Linear scan of the player's heroes; returns 0 when the id is not among them.
        foreach (var tmpHero in UnitySingleton<PlayerManager>.Instance.MainPlayer.myPlayerYBSystem.dicYBHeros)
        {
            if (tmpHero.Value.heroID == _ID) return tmpHero.Value.heroLv;
        }
        return 0;
    }

    //===========================状态切换
    public void SetMerInfo() {
        Check_Info.SetActive(NowType == 0);
        Check_Hurt.SetActive(NowType == 1);

        // Slots with no matching id are hidden; shown slots are reset to an HP ratio of 1 and zero
        // damage.
        for (int i = 0; i < Item_MerInfoNum; i++) {
            if (i < Mer_Indexs.Length) {
                HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Mer_Indexs[i]);
                Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex), 1f, 0, 0);
            } else {
                Item_MerInfos[i].Hide();
            }
        }
    }

    public void ChangeHurt() {
        if (ConvoyInfo == null || ConvoyInfo.data == null) {
            for (int i = 0; i < Mer_Indexs.Length; i++) {
                HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Mer_Indexs[i]);
                Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex),
                                                        Item_MerInfos[i].hpratio, Item_MerInfos[i].damagevalue, Item_MerInfos[i].maxdamageratio);
            }
        } else {
            for (int i = 0; i < Mer_Indexs.Length; i++) {
                // A slot is matched by its TheID against each entry's convoyindex; a match takes
                // the entry's hurt and the message's totalhurt while keeping the slot's HP ratio.
                if (Array.Exists(ConvoyInfo.data, d => Item_MerInfos[i].TheID == d.convoyindex)) {
                    for (int j = 0; j < ConvoyInfo.data.Length; j++) {
                        if (Item_MerInfos[i].TheID == ConvoyInfo.data[j].convoyindex) {
                            HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Item_MerInfos[i].TheID);
                            Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex),
                                                                Item_MerInfos[i].hpratio, ConvoyInfo.data[j].hurt, ConvoyInfo.totalhurt);
                        }
                    }
                } else {
                    // Slots missing from the message are redrawn with their own stored values so
                    // the current view still updates.
                    HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Mer_Indexs[i]);
                    Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex),
                                                        Item_MerInfos[i].hpratio, Item_MerInfos[i].damagevalue, Item_MerInfos[i].maxdamageratio);
                }
            }
        }
    }

    public void ChangeHp() {
        for (int i = 0; i < Mer_Indexs.Length; i++) {
            // Only the slot whose TheID equals the message's convoyindex gets a new ratio, curhp
            // divided by that hero's max HP; e.g. 300 of 1200 gives 0.25.
            if (CurhpInfo != null && Item_MerInfos[i].TheID == CurhpInfo.convoyindex) {
                HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Mer_Indexs[i]);
                Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex),
                                                        (float)CurhpInfo.curhp/(float)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetHeroMaxHpByID(Info.heroID), Item_MerInfos[i].damagevalue, Item_MerInfos[i].maxdamageratio);
            } else {
                // Every other slot is redrawn unchanged so it follows the current NowType.
                HeroInfo Info = UnitySingleton<DataManager>.Instance.XMLHeroHouseData.GetYBByid(Mer_Indexs[i]);
                Item_MerInfos[i].SetData(NowType, Info.heroID, Info.HeroIcon, GetLvById(Info.heroID), Info.type, UnitySingleton<DataManager>.Instance.GetString(Info.nameIndex),
                                                        Item_MerInfos[i].hpratio, Item_MerInfos[i].damagevalue, Item_MerInfos[i].maxdamageratio);
            }
        }
    }

    void FixedUpdate() {
        if (bChangeHurt) {
            bChangeHurt = false;
            ChangeHurt();
        }
        if (bChangeHp) {
            bChangeHp = false;
            ChangeHp();
        }
        // Close is checked last, so refreshes raised in the same step still run before the panel
        // is hidden.
        if (bClose) {
            bClose = false;
            Hide();
        }
    }

    public void Hide() {
        // Dropping the messages makes later refreshes fall back to stored slot values instead of
        // stale data.
        ConvoyInfo = null;
        CurhpInfo = null;
        gameObject.SetActive(false);
    }
}
