/*
 * Drives the mount panel. It shows the ride's level, stage, experience bar, upgrade cost and
 * property gains, loads the model for the current stage, and sends upgrade, auto-upgrade and
 * mount/dismount requests to the server. Static red-dot checks compute flags that anyone can read
 * through HaveRedTip without the window being open. Show binds components once, draws the data,
 * opens a sub-panel chosen by sub_type_id and then clears it. Static refresh flags set elsewhere
 * are consumed by FixedUpdate on the next tick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UIRideSystem : UIWindow
{
    /// <summary>
    /// Static, so a caller can choose a sub-panel before the window is shown. Show reads it and
    /// resets it.
    /// </summary>
    public static int sub_type_id;

    /// <summary>
    /// These flags are read in FixedUpdate and reset once handled, so setting one several times
    /// before a tick causes a single refresh.
    /// </summary>
    public static bool refreshData;
    public static bool showEffect;
    public static bool bRefreshRed;
    public static bool refreshBtn;

    UILabel LabName;

    UILabel labLv;

    UILabel labstage;

    UILabel labExp;
    UILabel labNextStageTip;

    UILabel labCostNum;
    UIProgressBar sliExp;

    GameObject objRed;
    GameObject objIllRed;
    GameObject objJPRed;
    Item_Good itemCost;
    /// <summary>
    /// Exactly four property rows. ShowMyRidePropertyInfo fills one per property, up to four, and
    /// hides the rest.
    /// </summary>
    Item_RideProInfo[] itemPro = new Item_RideProInfo[4];
    UIRideJP rideJP;

    ParticleSystem upEffect;
    UIRideFashion rideFashion;
    UIRideIllusion rideIllusion;

    GameObject objReRed;
    GameObject objSkillRed;

    bool binit;

    /// <summary>
    /// Online-setting key. When its value is 1, the gem-paid auto-upgrade skips the confirmation
    /// dialog.
    /// </summary>
    private const string Key_NoTipRide = "KEY_NoTipUpRide";

    #region Red
    /// <summary>
    /// True if any source is set, including the equip and skill windows' own flags. The four local
    /// flags are only as current as the last check that ran.
    /// </summary>
    public static bool HaveRedTip { get { return HaveUpRedTip || HaveIllusionUnLockTip || HaveIllusionUpRed||HaveSpirit || UIRideEquipSystem.HaveRedTip || UIRideSkill.HaveRedTip; } }
    public static bool HaveUpRedTip = false;
    public static bool HaveIllusionUnLockTip = false;
    public static bool HaveIllusionUpRed = false;
    public static bool HaveSpirit = false;

    /// <summary>
    /// Recomputes the four local flags only. The equip and skill flags read by HaveRedTip are left
    /// as they are.
    /// </summary>
    public static void CheckRed()
    {
        CheckUpRed();
        CheckIllusionRed();
        CheckIllusionUpRed();
        CheckJpRed();
    }

    public static void CheckUpRed()
    {
        // Cleared first, so every early return leaves no tip. That covers a locked feature and
        // missing level data.
        HaveUpRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(24, false))
        {
            return;
        }

        uint nRideLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel;
        RideLevelInfo rli = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(nRideLevel);
        if (rli == null)
        {
            return;
        }
        // MaxPoint 0 marks a level with no further experience, so no tip is raised there.
        // Otherwise the tip needs StuffCount of Stuffid in the bag: with 5 needed, holding 3
        // leaves it false and holding 5 sets it.
        if (rli.MaxPoint > 0)
        {
            uint uihave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rli.Stuffid);
            if (uihave < rli.StuffCount)
            {
                return;
            }
            HaveUpRedTip = true;
        }
    }

    /// <summary>
    /// Skips inactive illusions. It stops at the first active one whose current level still has
    /// UpExp above 0 and whose upgrade material is held in the required amount.
    /// </summary>
    public static void CheckIllusionUpRed()
    {
        HaveIllusionUpRed = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false))
        {
            return;
        }
        List<RideIllsionInfo> lstll = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
        for (int i = 0; i < lstll.Count; i++)
        {
            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(lstll[i].FashionID))
            {
                continue;
            }
            
            uint nLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(lstll[i].FashionID);
            RideIllusionLevelInfo currInfo = lstll[i].GetIllusionLevelInfoByLevel(nLevel);

            if (currInfo != null && currInfo.UpExp > 0)
            {
                uint uihave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currInfo.Stuffid);
                if (uihave >= currInfo.StuffCount)
                {
                    HaveIllusionUpRed = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Looks only at illusions not yet active, and the first one that can be unlocked sets the flag
    /// and returns. UnLockType 2 unlocks with goods; any other type unlocks through another
    /// illusion's level.
    /// </summary>
    public static void CheckIllusionRed()
    {
        HaveIllusionUnLockTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false))
        {
            return;
        }

        List<RideIllsionInfo> lstll = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
        for (int i = 0; i < lstll.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(lstll[i].FashionID))
            {
                continue;
            }

            if (lstll[i].UnLockType == 2)
            {
                uint uiHave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)lstll[i].UnLockGoodsID);
                if (uiHave >= lstll[i].UnLockGoodsNum)
                {
                    HaveIllusionUnLockTip = true;
                    return;
                }
            }
            else
            {
                // A prerequisite illusion needs at least UnLockPreLv. For example, with a required
                // level of 3, a prerequisite at level 3 counts as unlockable.
                uint level = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(lstll[i].UnLockPreID);
                if (level >= lstll[i].UnLockPreLv)
                {
                    HaveIllusionUnLockTip = true;
                    return;
                }
            }
        }
    }

    public static void CheckJpRed()
    {
        HaveSpirit = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveSpirit(SpiritType.RideSpirit);
    }

    /// <summary>
    /// Does nothing until InitComponent has bound the dot objects, so an early call leaves the dots
    /// untouched.
    /// </summary>
    void ShowRed()
    {
        if (binit)
        {
            // The illusion button shows a dot for either an unlockable illusion or an upgradable
            // one.
            objIllRed.SetActive(UIRideSystem.HaveIllusionUnLockTip || UIRideSystem.HaveIllusionUpRed);
            objJPRed.SetActive(UIRideSystem.HaveSpirit);

            objReRed.SetActive(UIRideEquipSystem.HaveRedTip);
            objSkillRed.SetActive(UIRideSkill.HaveRedTip);
        }
    }
    #endregion

    public override void Show()
    {
        base.Show();

        InitComponent();

        ShowRideData();
        ShowRed();
        
        // The lock icon shows while function 84 is unavailable. The same id gates both illusion
        // red-dot checks and ShowIllsuion.
        transform.FindChild("Btn_RidePF/sprLock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, false));
        
        SetBtnShow();
        // 1 opens rideJP, 2 opens rideFashion and 3 opens rideIllusion. Each hides the model root;
        // 4 and any other value open nothing.
        switch (sub_type_id)
        {
            case 1:
                ShowRideJP();
                break;
            case 2:
                ShowRideIllsuion();
                break;
            case 3:
                ShowIllsuion();
                break;
            case 4:
                break;
        }
        // Cleared so that a later Show without a new request opens no sub-panel.
        sub_type_id = 0;
    }

    /// <summary>
    /// Binds lookups once per instance. Every method that touches these fields depends on Show
    /// having run this first; only ShowRed and SetBtnShow check binit themselves.
    /// </summary>
    private void InitComponent()
    {
        if (binit)
        {
            return;
        }
        binit = true;

        LabName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Label_LV").GetComponent<UILabel>();
        labstage = transform.FindChild("Label_Stage").GetComponent<UILabel>();
        labExp = transform.FindChild("LabUpExp").GetComponent<UILabel>();
        labNextStageTip = transform.FindChild("Label_ExpTip").GetComponent<UILabel>();

        sliExp = transform.FindChild("sliExp").GetComponent<UIProgressBar>();
        itemCost = transform.FindChild("RideUp/ItemCost").GetComponent<Item_Good>();

        objIllRed = transform.FindChild("Btn_RidePF/sprRed").gameObject;
        objJPRed = transform.Find("Btn_RideJP/sprRed").gameObject;
        objReRed = transform.Find("Btn_RideEquip/sprRed").gameObject;
        objSkillRed = transform.FindChild("Btn_RideSkill/sprRed").gameObject;
        for (int i = 0; i < 4; i++)
        {
            itemPro[i] = transform.FindChild("RideUp/Pro/Item_RideUp" + (i + 1).ToString()).GetComponent<Item_RideProInfo>();
        }
        tranModel = this.transform.FindChild("ModelPos/MPos");

        labCostNum = transform.FindChild("RideUp/Label_CostNum").GetComponent<UILabel>();

        rideJP = transform.FindChild("UIRideJP").GetComponent<UIRideJP>();
        rideFashion = transform.FindChild("UIRideFashion").GetComponent<UIRideFashion>();
        rideIllusion = transform.FindChild("UIRideIllusion").GetComponent<UIRideIllusion>();
        objRed = transform.FindChild("ObjRed").gameObject;
        // The upgrade effect loads asynchronously on the App coroutine runner and arrives later in
        // LoadUIEffect. If FixedUpdate asks to play it before then, that request is dropped,
        // because showEffect is reset either way.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100004), 1, new LoadedHanderUIEffect(this.LoadUIEffect)));
        objRideOn = transform.FindChild("RideUp/Btn_RideOn").gameObject;
        objRideDown = transform.FindChild("RideUp/Btn_RideDown").gameObject;
        // The equip and skill buttons are shown only if their functions are usable, and this is
        // checked only on first initialisation.
        transform.FindChild("Btn_RideEquip").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(117, false));
        transform.FindChild("Btn_RideSkill").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(118, false));
    }

    void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // Unity's overloaded null check catches a window destroyed before the asynchronous load
        // finished.
        if (this == null)
        {
            return;
        }
        if (request != null)
        {
            GameObject gb = request.GetAsset<GameObject>();
            if (gb != null)
            {
                // Destroys any earlier instance so that repeated loads leave a single effect.
                if (upEffect != null)
                {
                    UnityEngine.Object.Destroy(upEffect.gameObject);
                    upEffect = null;
                }
                upEffect = UnityEngine.Object.Instantiate<GameObject>(gb).GetComponent<ParticleSystem>();
                if (upEffect != null)
                {
                    upEffect.transform.parent = base.transform;
                    upEffect.transform.localPosition = new Vector3(-113f, 3f, -574f);
                    upEffect.transform.localScale = Vector3.one;
                    upEffect.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Sets ErrorType for TryToUp and TryAutoUp: 0 means the upgrade can go ahead, 1 means no
    /// further level (MaxPoint 0), and 2 means not enough material. For example, exp 40 of MaxPoint
    /// 200 fills the bar to 0.2, and needing 5 with 3 held shows 3/5 in red with ErrorType 2.
    /// </summary>
    public void ShowRideData()
    {
        uint nRideLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel;
        uint nRideExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideExp;
        // Missing level data returns before anything is drawn. ErrorType and UpStuffID then keep
        // the values from the previous draw.
        RideLevelInfo rli = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(nRideLevel);
        if (rli == null)
        {
            return;
        }

        LabName.text = UnitySingleton<DataManager>.Instance.GetString(rli.NameIndex);
        labLv.text = "LV." + rli.SLevel.ToString();
        labstage.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(101422), rli.Rank);

        ShowMyRideModel(rli.Rank);

        if (rli.MaxPoint > 0)
        {
            // Multiplying by 1f forces float division; integer division would give 0 for any exp
            // below MaxPoint.
            sliExp.value = (1f * nRideExp) / rli.MaxPoint;
            itemCost.Init(GoodsPosType.OtherDefault);
            itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rli.Stuffid),0,false);
            uint uiHave = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rli.Stuffid);
            labCostNum.text = uiHave + "/" + rli.StuffCount;
            labExp.text = nRideExp + "/" + rli.MaxPoint;
            labNextStageTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501401), rli.UpRankLv);
            UpStuffID = rli.Stuffid;
            ErrorType = 0;
            if (uiHave < rli.StuffCount)
            {
                ErrorType = 2;
            }

            labCostNum.color = ErrorType == 2 ? Color.red : Color.white;
        }
        else
        {
            labCostNum.text = string.Empty;
            sliExp.value = 0;
            labExp.text = "MAX";
            labNextStageTip.text = string.Empty;
            ErrorType = 1;
            itemCost.ShowEmpty();
        }

        // The upgrade-area dot appears only when the upgrade can go ahead.
        objRed.SetActive(ErrorType == 0);
        List<PropertyBase> proCurList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideProperty();
        // At the last level the next-level data can be null, and then every row shows a gain of 0.
        RideLevelInfo rli2 = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(nRideLevel + 1);
        ShowMyRidePropertyInfo(proCurList, rli, rli2);
    }
    int UpStuffID;
    int ErrorType;

    /// <summary>
    /// Each row's gain is the next level's value for that property type minus the current level's.
    /// For example, 120 now and 150 next shows 30.
    /// </summary>
    void ShowMyRidePropertyInfo(List<PropertyBase> proCurList, RideLevelInfo rliCur, RideLevelInfo rliNext)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i < proCurList.Count)
            {
                int index = proCurList[i].Type;
                if (rliCur == null || rliNext == null)
                {
                    itemPro[i].SetData(index, proCurList[i].Value, 0);
                }
                else
                {
                    itemPro[i].SetData(index, proCurList[i].Value, rliNext.getProValueByIndex(index) - rliCur.getProValueByIndex(index));
                }
            }
            else
            {
                itemPro[i].Hide();
            }
        }
    }

    GameObject objModel;
    Transform tranModel;
    int curshowModleRank = 0;
    string curRideModleName = string.Empty;
    private float fScale = 1.0f;
    private float posY;
    /// <summary>
    /// Reloads only when the stage changes. curshowModleRank 0 means nothing is loaded, so the
    /// first call always tries. If no model info exists for the stage, the current model stays.
    /// </summary>
    void ShowMyRideModel(int showR)
    {
        if (curshowModleRank != showR)
        {
            RideIllsionInfo rii = UnitySingleton<DataManager>.Instance.GetRideModelInfo((uint)showR);
            if (rii != null)
            {
                ClearModel();
                curshowModleRank = showR;
                curRideModleName = UnitySingleton<DataManager>.Instance.GetModelName(rii.ModelID);
                fScale = rii.ModelScale;
                posY = rii.ModelPosY;
                // The load finishes in OnModelLoadEnd, which discards the result if
                // curRideModleName has changed in the meantime.
                UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curRideModleName, AssetType.Model, OnModelLoadEnd);
            }
        }
    }

    /// <summary>
    /// Each Show/Close pair toggles the model root, so the root is visible only while none of the
    /// sub-panels covers it.
    /// </summary>
    public void CloseRideIllsuion()
    {
        rideFashion.Hide();
        tranModel.gameObject.SetActive(true);
    }
    public void CloseRideJP()
    {
        rideJP.Hide();
        tranModel.gameObject.SetActive(true);
    }

    public void ShowRideJP()
    {
        rideJP.Show(1);
        tranModel.gameObject.SetActive(false);
    }

    public void ShowIllsuion()
    {
        // If function 84 is unavailable, the method returns without opening the panel or hiding
        // the model.
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(84, true))
        {
            return;
        }
        rideIllusion.Show();
        tranModel.gameObject.SetActive(false);
    }

    public void CloseNewIllusion()
    {
        rideIllusion.Hide();
        tranModel.gameObject.SetActive(true);
    }

    public void ShowRideIllsuion()
    {
        rideFashion.Show();
        tranModel.gameObject.SetActive(false);
    }

    /// <summary>
    /// ErrorType 2 lets gems cover the missing material. A price of 0 shows the missing-material
    /// tip, and too few gems shows the tip for the gem currency goods. Otherwise the request is
    /// sent at once if the no-tip setting is 1, or after confirmation. The request carries ucType 1
    /// when material suffices and 0 when gems pay.
    /// </summary>
    public void TryAutoUp()
    {
        switch (ErrorType)
        {
            case 0:
                _SendGemUp(1);
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501412));
                break;
            case 2:
                // The price of the missing upgrade material. 0 means it cannot be bought with
                // gems.
                uint uiAsset = UnitySingleton<DataManager>.Instance.GetNoGoodPrice(UpStuffID);
                if (uiAsset > 0)
                {
                    if (GameCurrency.Gem >= uiAsset)
                    {
                        if (LocalSetting.GetOnlineSetting(Key_NoTipRide) == 1)
                        {
                            _SendGemUp(0);
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(501424), uiAsset), MessageDisposType.RideUpByGem, OnMessageEvent);
                        }
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip((int)GameCurrency.GetCurrencyGoodsIndex(52));
                    }
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UpStuffID);
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the OK button of the gem-upgrade dialog sends the request. Ticking the box stores 1
    /// under Key_NoTipRide, so later gem upgrades skip the dialog.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.RideUpByGem && Event == EBtnType.OK)
        {
            if (bCheck)
            {
                LocalSetting.SetOnlineSetting(UIRideSystem.Key_NoTipRide, 1);
            }

            _SendGemUp(0);
        }
    }

    /// <summary>
    /// The default of 1 is the plain auto-upgrade; TryAutoUp passes 0 when gems pay for the
    /// shortfall.
    /// </summary>
    void _SendGemUp(byte ucType = 1)
    {
        MSGC2S_RIDES_AUTOMATIC_LEVELUP msg = new MSGC2S_RIDES_AUTOMATIC_LEVELUP()
        {
            ucType = ucType
        };
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>
    /// Single-step upgrade. It uses the same ErrorType rules but never offers to pay with gems.
    /// </summary>
    public void TryToUp()
    {
        switch (ErrorType)
        {
            case 0:
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_RIDES_LEVELUP>();
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501412));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UpStuffID);
                break;
            default:
                break;
        }
    }

    #region model
    /// <summary>
    /// The checks run in order: a null pool is logged, a destroyed window is ignored, and an
    /// outdated result is dropped.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("创建模型错误：" + curRideModleName);
            }
            return;
        }

        if (this == null)
        {
            return;
        }

        // A pool whose name differs from curRideModleName belongs to an older request, so a quick
        // stage change cannot show the wrong model.
        if (curRideModleName != modelPool.name)
        {
            if (LOG.LogError)
            {
                Debug.LogError("当前显示的模型过时了");
            }
            return;
        }

        objModel = modelPool.GetObject();

        SetModel();
    }

    /// <summary>
    /// Resets the rank so that ShowMyRideModel will load again. ShowMyRideModel calls this before
    /// overwriting curRideModleName, because that name picks the pool the object returns to. Only a
    /// nameless model is destroyed.
    /// </summary>
    void ClearModel()
    {
        curshowModleRank = 0;
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(curRideModleName))
            {
                UnityEngine.Object.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curRideModleName, objModel);
            }
            objModel = null;
        }
    }

    /// <summary>
    /// Parents the pooled object under the model root at the configured height and scale. Expects
    /// objModel to be set, which OnModelLoadEnd does just before calling it.
    /// </summary>
    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModel;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;

        // The 135-degree view angle lives on the root while the model's own rotation is reset.
        // This clears any rotation the pooled object brought back.
        tranModel.transform.localRotation = Quaternion.Euler(0, 135, 0);
        objModel.transform.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget m_render = objModel.AddComponent<SZUIRenderQueueToWidget>();
        m_render.renderoffset = 8;
        m_render.CHangeWIthNew();
        Helper.TryGetComponent<UIAnimator>(objModel);
    }

    GameObject objRideOn;
    GameObject objRideDown;

    /// <summary>
    /// Exactly one of the mount and dismount buttons is visible, chosen by isOnRide.
    /// </summary>
    void SetBtnShow()
    {
        if (binit)
        {
            objRideOn.SetActive(!UnitySingleton<PlayerManager>.Instance.MainPlayer.isOnRide);
            objRideDown.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.isOnRide);
        }
    }
    #endregion

    /// <summary>
    /// Only sends the request. The buttons change when refreshBtn is next handled in FixedUpdate.
    /// </summary>
    public void TryODRide()
    {
        UnitySingleton<NetManager>.Instance.SendRideStateChange();
    }

    private void FixedUpdate()
    {
        // Waits for initialisation. Until then refreshData stays true and is handled on the first
        // tick after Show.
        if (refreshData && binit)
        {
            ShowRideData();
            ShowRed();
            refreshData = false;
        }

        // Clears the request even when the effect has not loaded yet.
        if (showEffect)
        {
            if (upEffect != null)
            {
                upEffect.Play();
            }
            showEffect = false;
        }

        if (bRefreshRed)
        {
            bRefreshRed = false;
            ShowRed();
        }

        if (refreshBtn)
        {
            refreshBtn = false;
            SetBtnShow();
        }
    }

    /// <summary>
    /// Before opening the equip or skill window, records UIRoleMain together with that window
    /// through SetUIReOpenData and sets the role main view to the ride page.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_RideEquip":
                UIManager.SetUIReOpenData(UI_ID_NAME.UIRoleMain, UI_ID_NAME.UIRideEquipSystem);
                UIRoleMainCtrl.OpenUIOnShow = EMainUIType.UIRide;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRideEquipSystem);
                break;
            case "Btn_RideSkill":
                UIManager.SetUIReOpenData(UI_ID_NAME.UIRoleMain, UI_ID_NAME.UIRideSkill);
                UIRoleMainCtrl.OpenUIOnShow = EMainUIType.UIRide;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRideSkill);
                break;
            default:
                break;
        }
    }
}
