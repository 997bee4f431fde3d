/*
 * Drives the evolution-form panel: a scrolling list of seven reused rows over all forms sorted by
 * SortIndex, plus a detail view of the selected form with its model, skills, lock or level state
 * and experience. _ShowMyEvoInfo redraws the detail view and records in EvoUpErrorType what the
 * upgrade and unlock buttons will do, so TryUpEvo and TryUnlockEvo act on the last drawn form.
 * Other code sets the public static fields, which FixedUpdate polls to reselect, refresh or play
 * effects, clearing each one afterwards. Show must run first because it caches the child lookups
 * the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIGenieEvolution : MonoBehaviour
{
    const int MaxItemNum = 7;
    //属性条
    UILabel labName;
  
    UILabel labExp;
    UIProgressBar expBar;
    UILabel labCurStage;
    UILabel labNextStage;
    UILabel labCurFight;
    UILabel labNextFight;
    UILabel labLockTip;

    UILabel labUseTip;
    UILabel labSocre;
    GameObject objExpInfo;
    GameObject objLock;
    GameObject objUnlock;
    Item_Good itemUnlockGood;
    bool bInit = false;
    GameObject btnChangeEvo;
    GameObject btnUp;
    GameObject btnUnLock;
    GameObject objUpRed;
    GameObject objFJRed;
    GameObject objUnLockRed;


    ParticleSystem evoUpEffect;
    ParticleSystem expUpEffect;

    /// <summary>
    /// Six fixed skill slots; forms with fewer skills hide the rest.
    /// </summary>
    Item_GenieSkill[] skills = new Item_GenieSkill[6];

    Item_UIModelShow itemModel;
    /// <summary>
    /// Form drawn in the detail view; 0 means none, and resetting it to 0 forces _ShowMyEvoInfo to
    /// redraw.
    /// </summary>
    uint CurShowEvoID = 0;
    uint CurPlayerUseEvoID = 0;
    /// <summary>
    /// Set by _ShowMyEvoInfo: 1 at max level, 2 unlock prerequisite not met, 3 not enough
    /// experience, 4 can unlock, 5 short of the unlock item; 0 is left when none applies, which for
    /// an unlocked form below max level means the experience suffices.
    /// </summary>
    int EvoUpErrorType = 0;
    /// <summary>
    /// Goods ID of the unlock item, passed to the missing-goods tip.
    /// </summary>
    int UnLockNeedGoodIndex = 0;
    /// <summary>
    /// True when either the feed or the evolve red dot is set; these two statics are assigned only
    /// by CheckEvoEatRed and CheckUpRed.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return haveEatRed || haveEveUpRed;
        }
    }

    //是否吃精华有红标
    static bool haveEatRed = false;
    //是否能继承
    static bool haveEveUpRed = false;

    public static uint WantShowEvoID = 0;
    public static uint refreshID = 0;
    public static bool refreshUI = false;
    public static bool showExpUpEffect = false;
    public static bool showEvoUpEffect = false;

    public static void CheckRed()
    {
        CheckUpRed();
        CheckEvoEatRed();
    } 

    /// <summary>
    /// Feed red dot: cleared first, then set only when function 9 is open and the main player holds
    /// at least one evolution goods.
    /// </summary>
    public static void CheckEvoEatRed()
    {
        haveEatRed = false;
        bool haveOpen = UnitySingleton<DataManager>.Instance.FunctionCanUse(9, false);
        if (!haveOpen)
            return;
        haveEatRed = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGenieEvoGoods().Count > 0;
    }

    //是否有进阶可触发
    public static void CheckUpRed()
    {
        // Scans the forms and sets the red dot at the first one that is past level 0 and below its
        // max level, and whose next level costs no more than the shared evolution experience; with
        // 500 experience, a form needing 400 qualifies.
        haveEveUpRed = false;
        bool haveOpen = UnitySingleton<DataManager>.Instance.FunctionCanUse(9, false);
        if (!haveOpen)
            return;
        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        List<GenieEvo> all = UnitySingleton<DataManager>.Instance.GetGenieEvoList();
        for (int i = 0; i < all.Count; i++)
        {
            uint curLv = mainPlayer.GetGenieEvoLv(all[i].ID);

            if (curLv == 0 || curLv == all[i].GetEvoMaxLevel())
                continue;
            uint needExp = all[i].GetUpNeedExp(curLv);
            if (mainPlayer.GenieEvoExp >= needExp)
            {
                haveEveUpRed = true;
                break;
            }
        }
    }

    /// <summary>
    /// Caches every child component once; the wrap content gets OnInitializeItem as its row
    /// callback, and the rows are found by the names Item_Genie_1 to Item_Genie_7.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        panelView = transform.FindChild("Panels").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_Genie_" + (i + 1)).GetComponent<ItemGenieEvo>();
        }

        for (int i = 0; i < 6; i++)
        {
            skills[i] = transform.FindChild("Skills/ItemGenieSkill" + (i + 1)).GetComponent<Item_GenieSkill>();
        }

        objLock = transform.FindChild("ObjLock").gameObject;
        labLockTip = objLock.transform.FindChild("LabLockTIp").GetComponent<UILabel>();
        labUseTip = transform.FindChild("LabCMTip").GetComponent<UILabel>();
        itemUnlockGood = objLock.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();

        objUnlock = transform.FindChild("ObjUnLock").gameObject;
        labCurStage = objUnlock.transform.FindChild("Lab_CurStage").GetComponent<UILabel>();
        labNextStage = objUnlock.transform.FindChild("Lab_NextStage").GetComponent<UILabel>();
        labCurFight = objUnlock.transform.FindChild("Lab_CurFight").GetComponent<UILabel>();
        labNextFight = objUnlock.transform.FindChild("Lab_NextFight").GetComponent<UILabel>();


        objExpInfo = transform.FindChild("ObjEvoExpInfo").gameObject;
        labExp = objExpInfo.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        expBar = objExpInfo.transform.FindChild("sliExp").GetComponent<UIProgressBar>();
        btnChangeEvo = transform.FindChild("Btn_SetUseModel").gameObject;
        btnUnLock = transform.FindChild("Btn_JS").gameObject;
        btnUp = transform.FindChild("Btn_JH").gameObject;

        objUpRed = btnUp.transform.FindChild("sprRed").gameObject;
        objFJRed = transform.FindChild("Btn_FJ/sprRed").gameObject;
        objUnLockRed = btnUnLock.transform.FindChild("sprRed").gameObject;
        labSocre = transform.FindChild("LabPetSocre").GetComponent<UILabel>();
        itemModel = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();

        evoUpEffect = transform.FindChild("ModelPos/Effeve_EveUp").GetComponent<ParticleSystem>();
        expUpEffect = transform.FindChild("Effect_ExpUp").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// CurShowEvoID is zeroed so that _ShowMyEvoInfo does not skip the form in use; the list start
    /// is then chosen so that form sits in the last of the seven rows.
    /// </summary>
    public void Show()
    {
        InitComponent();
        CheckRed();
        gameObject.SetActive(true);
        SetRedShow();
        CurShowEvoID = 0;
        showList = UnitySingleton<DataManager>.Instance.GetGenieEvoList();
        CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
        showList.Sort(this.SortGenie);
        uint curID = CurPlayerUseEvoID;
        _ShowMyEvoInfo(curID);
        int showItemPos = 0;
        if (showList.Count > 0)
        {
            int wantUpNum = MaxItemNum - 1;
            // The position is 1-based and -1 when the form is absent, so a missing form keeps the
            // list at the top.
            int tempNow = FindIllusionInListPos(curID);
            if (showList.Count > MaxItemNum && tempNow > 0)
                showItemPos = (tempNow - wantUpNum <= 0) ? 0 : (tempNow - wantUpNum);
            ShowUIListData(showItemPos);
        }

    }

    void SetRedShow()
    {
        objFJRed.SetActive(haveEatRed);
    }


    public void Hide()
    {
        CurShowEvoID = 0;
        CurPlayerUseEvoID = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Orders by SortIndex ascending and breaks ties by ID, smaller first.
    /// </summary>
    int SortGenie(GenieEvo gea, GenieEvo geb)
    {
        if (gea.SortIndex < geb.SortIndex)
            return -1;
        if (gea.SortIndex > geb.SortIndex)
            return 1;
        return gea.ID >= geb.ID ? 1 : -1;
    }

    //进阶
    public void TryUpEvo()
    {
        // Acts on the code left by the last _ShowMyEvoInfo: 0 sends the evolution request for the
        // shown form, 1 and 3 show tips, and 5 shows the missing-goods tip; codes 2 and 4 do
        // nothing here.
        switch (EvoUpErrorType)
        {
            case 0:
                MSGC2S_PET_EVOLUTION st = new MSGC2S_PET_EVOLUTION();
                st.nEvoID = CurShowEvoID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501522));
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501523));
                break;
            case 5:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UnLockNeedGoodIndex);
                break;
        }
    }


    public void TryUnlockEvo()
    {
        // Only code 4 sends the unlock request; 5 shows the missing-goods tip, and any other code
        // does nothing.
        switch (EvoUpErrorType)
        {
            case 2:
                break;
            case 4:
                MSGC2S_PET_EVOUNLOCK st = new MSGC2S_PET_EVOUNLOCK();
                st.nEvoID = CurShowEvoID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
                break;
            case 5:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UnLockNeedGoodIndex);
                break;
        }
    }

    void _ShowMyEvoInfo(uint EvoID)
    {
        // Skips a redraw of the same form, so callers that need a refresh set CurShowEvoID to 0
        // first.
        if (CurShowEvoID == EvoID)
            return;
        CurShowEvoID = EvoID;
        // Cleared on each redraw so that a code from the previous form cannot carry over.
        EvoUpErrorType = 0;
        UnLockNeedGoodIndex = 0;
        GenieEvo evoInfo = UnitySingleton<DataManager>.Instance.GetGenieEvoInfo(EvoID);
        var evoLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(EvoID);
        objExpInfo.SetActive(false);

        if (evoInfo != null)
        {
            itemModel.ShowModel(evoInfo.ModelID, evoInfo.ModelPosY, evoInfo.ModelScale, 0, 3, 180, true);
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(evoInfo.strQuality) + UnitySingleton<DataManager>.Instance.GetString(evoInfo.NameIndex);
        labUseTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501339), evoInfo.UseModeNeedLevel);

        // Fills as many slots as the form has skills and hides the rest.
        for (int i = 0; i < 6; i++)
        {
            if (i < evoInfo.skills.Count)
            {
                skills[i].SetData(evoLv, evoInfo.skills[i], evoInfo.NameIndex);
            }
            else
            {
                skills[i].Hide();
            }
        }

        // Buttons and red dots are reset here and enabled again below only for the state that
        // applies.
        bool isLock = !UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoIsUnlock(EvoID);
        objLock.SetActive(isLock);
        objUnlock.SetActive(!isLock);
        btnUnLock.SetActive(isLock);
        objUnLockRed.SetActive(false);
        btnUp.SetActive(!isLock);
        btnChangeEvo.SetActive(false);
        objUpRed.SetActive(false);
        if (isLock)//未解锁
        {
            labLockTip.text = UnitySingleton<DataManager>.Instance.GetString(evoInfo.UnLockIndex);

            labSocre.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501350), evoInfo.MaxSocre);

            itemUnlockGood.gameObject.SetActive(evoInfo.UnLockType == 2);
            // Unlock type 1 waits for another form to reach a level: when met it gives code 4 with
            // a red dot, otherwise code 2. Type 2 costs items: the owned count is shown against
            // the cost, giving code 5 when short and code 4 otherwise.
            if (evoInfo.UnLockType == 1)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(evoInfo.UnLockPreID) >= evoInfo.UnLockPreLv)
                {
                    objUnLockRed.SetActive(true);
                    EvoUpErrorType = 4;
                }
                else
                    EvoUpErrorType = 2;
            }
            else if (evoInfo.UnLockType == 2)
            {
                itemUnlockGood.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(evoInfo.UnLockStuffID));
                UnLockNeedGoodIndex = evoInfo.UnLockStuffID;
                uint numNow = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(evoInfo.UnLockStuffID);
                itemUnlockGood.SetNumShow(evoInfo.UnLockStuffCount, (int)numNow);
                if (numNow < evoInfo.UnLockStuffCount)
                    EvoUpErrorType = 5;
                else
                {
                    EvoUpErrorType = 4;
                    objUnLockRed.SetActive(true);
                }
            }
            objExpInfo.SetActive(false);

        }
        else
        {
            // The experience view is shown only below max level; the model switch button appears
            // once the level reaches UseModeNeedLevel.
            objExpInfo.SetActive(evoLv < evoInfo.MLevel);
            btnChangeEvo.SetActive(evoLv >= evoInfo.UseModeNeedLevel);
            labSocre.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501351), evoInfo.GetCurScore(evoLv));
            if (evoLv >= evoInfo.MLevel)//满级
            {
                EvoUpErrorType = 1;
                labNextFight.gameObject.SetActive(false);
                labNextStage.gameObject.SetActive(false);

                labCurFight.text = evoInfo.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, evoLv);
                labCurStage.text = UnitySingleton<DataManager>.Instance.GetString(501521);

            }
            else
            {
                labNextFight.gameObject.SetActive(true);
                labNextStage.gameObject.SetActive(true);
                labCurFight.text = evoInfo.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, evoLv);
                labCurStage.text = evoLv.ToString();
                labNextFight.text = evoInfo.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, evoLv + 1);
                labNextStage.text = (evoLv + 1).ToString();
                objExpInfo.SetActive(true);

                uint needExp = evoInfo.GetUpNeedExp(evoLv);
                uint curExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoExp;
                // The bar fill is the shared experience over the next level's cost, e.g. 150/300
                // gives 0.5. Short experience turns the current number red and sets code 3;
                // otherwise the up button gets a red dot and the code stays 0.
                expBar.value = (float)((float)curExp / (float)needExp);
                if (curExp < needExp)
                {
                    EvoUpErrorType = 3;
                    labExp.text = "[ff0000]" + curExp + "[-]/" + needExp;

                }
                else
                {
                    labExp.text = curExp + "/" + needExp;
                    objUpRed.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Refuses with a tip when the shown form is already in use; otherwise it sends the shown
    /// form's ID as the new model.
    /// </summary>
    public void SendChangeMsg()
    {
        //已经被使用
        if (CurShowEvoID == CurPlayerUseEvoID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }
        MSGC2S_PET_CHANGE_EVO st = new MSGC2S_PET_CHANGE_EVO();
        st.nModelID = CurShowEvoID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
    }

    /// <summary>
    /// Returns the 1-based position of the ID in the sorted list, or -1 if the ID is absent.
    /// </summary>
    int FindIllusionInListPos(uint iID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].ID == iID)
            {
                return i + 1;
            }
        }
        return -1;
    }

    void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheckState(CurShowEvoID);
        }
    }

    void ItemRefreshAll()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].refreshMe(CurPlayerUseEvoID, CurShowEvoID);
        }
    }


    /// <summary>
    /// Offset of the first list entry shown, used by OnInitializeItem to map wrap indices to list
    /// entries.
    /// </summary>
    int curMoveNum = 0;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;

    List<GenieEvo> showList = new List<GenieEvo>();
    ItemGenieEvo[] items = new ItemGenieEvo[MaxItemNum];
    /// 
    ///设置列表数据
    /// 
    void ShowUIListData(int showItemPos)
    {
        // The wrap range covers one index per entry, shifted by the start: 10 entries from start 3
        // give -6 to 3.
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        // Longer lists show all seven rows from the start offset; shorter lists fill from entry 0
        // and hide the unused rows.
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], CurPlayerUseEvoID, CurShowEvoID);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], CurPlayerUseEvoID, CurShowEvoID);
                }
            }
            panelView.ResetPosition();
        }
        // The panel is snapped back to a fixed position with no clip offset and its spring is
        // stopped, so an old scroll does not carry into the new list.
        uiPanel.transform.localPosition = new Vector3(421, 236, 0);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Only lists longer than the seven rows scroll, so shorter ones keep the rows set by
        // ShowUIListData.
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_Genie_"))
        {
            int myIndex = 0;
            // The row number is read from the object name, so Item_Genie_3 maps to items[2].
            int.TryParse(go.name.Replace("Item_Genie_", string.Empty), out myIndex);
            // Subtracting the start offset gives 0 or below for real entries, and its absolute
            // value is the list index. For example, realIndex -2 with start 3 shows entry 5, while
            // a positive value lies above the first entry and hides the row.
            int indenx = realIndex - curMoveNum;
            //这是最上面的空格
            if (indenx > 0)
            {
                items[myIndex - 1].gameObject.SetActive(false);
                return;
            }
            int indenx2 = Mathf.Abs(indenx);
            if (showList.Count > indenx2)
            {
                items[myIndex - 1].SetData(showList[indenx2], CurPlayerUseEvoID, CurShowEvoID);
            }
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(UnitySingleton<DataManager>.Instance.GetString(501349), CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
    }


    /// <summary>
    /// Polls the static requests once per physics step and clears each after use; selection runs
    /// before refresh, and both refreshes zero CurShowEvoID so that _ShowMyEvoInfo redraws.
    /// </summary>
    void FixedUpdate()
    {
        if (WantShowEvoID > 0)
        {
            _ShowMyEvoInfo(WantShowEvoID);
            CheckAllItem();
            WantShowEvoID = 0;
        }
        if (refreshID > 0)
        {
            CurShowEvoID = 0;
            CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
            _ShowMyEvoInfo(refreshID);
            ItemRefreshAll();
            SetRedShow();
            refreshID = 0;
        }
        if (refreshUI)
        {
            refreshUI = false;
            // Keeps the shown form, then zeroes CurShowEvoID so the redraw of the same ID is not
            // skipped.
            uint temp = CurShowEvoID;
            CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
            CurShowEvoID = 0;
            _ShowMyEvoInfo(temp);
            ItemRefreshAll();
            SetRedShow();
        }
        if (showEvoUpEffect)
        {
            showEvoUpEffect = false;
            evoUpEffect.Play();
        }
        if (showExpUpEffect)
        {
            showExpUpEffect = false;
            expUpEffect.Play();
        }
    }
}
