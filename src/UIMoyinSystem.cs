/*
 * Drives the MoYin equipment screen. It caches child components once and fills ten equipped-slot
 * widgets from the main player's equipped pieces. It lists the player's PackageMoYin goods four
 * per row in a recycled scroll list of seven row objects, and opens one of six sub-panels by
 * button name. Other code talks to it through public static flags, which FixedUpdate polls, clears
 * and acts on, so a change requested anywhere appears on the next physics step. Red-tip state is
 * held in static bools that CheckRedTip recomputes from the player, config data and currency.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class UIMoyinSystem : MonoBehaviour
{
    /// <summary>
    /// Number of equipped-slot widgets. Positions map onto them as position value minus one, so
    /// every position in the walked range must have a value from 1 to 10.
    /// </summary>
    private const int AllMoYinEquipNum = 10;
    /// <summary>
    /// Number of row objects the wrap content reuses. It is also the minimum row count, so the list
    /// always lays out at least seven rows.
    /// </summary>
    private const int MaxItemNum = 7;
    /// <summary>
    /// Guards InitComponent so the child lookups run once, however many public entry points call
    /// it.
    /// </summary>
    private bool bInit = false;

    private UISprite sprCurrency;
    private UILabel lab_Currency;

    //子界面
    private UIMoyinJP uiMoyinJP;
    private UIMoyinQHJD uiMoyinQHJD;
    private UIMoyinZL uiMoyinZL;
    private UIMoyinFJ uiMoyinFJ;
    private UIMoyinTZ uiMoyinTZ;
    private UIMoyinQH uiMoyinQH;

    //装备列表Obj
    private GameObject objEquipList;
    /// <summary>
    /// Request consumed by FixedUpdate: 1 shows the equipment list and ring effect, 2 hides both,
    /// and 0 means no pending change.
    /// </summary>
    public static int intEquipList = 0;

    //更换装备通知
    public static EQUIP_MOYINPOS EquipPosChange = EQUIP_MOYINPOS.MOYIN_POS_UNKNOW;

    //已有魔印列表
    private readonly Item_MoyinInfo[] itemMoYinEquip = new Item_MoyinInfo[AllMoYinEquipNum];

    //已有魔印背包
    private readonly List<Goods> myMoYinShowList = new List<Goods>();
    private readonly Item_MoyinList[] itemsMoyinList = new Item_MoyinList[MaxItemNum];
    /// <summary>
    /// Row count for the pack list: the number of four-item rows needed, raised to at least
    /// MaxItemNum.
    /// </summary>
    private int MaxItemLine = 0;
    private UIScrollView panelViewGoods;
    private UIMyWrapContent myWrapGoods;
    private UIPanel uiPanelGoods;
    private SpringPanel springPGoods;
    /// <summary>
    /// Goods per row. SetItemData takes items 4*row to 4*row+3 from myMoYinShowList.
    /// </summary>
    private int OneLineCount = 4;

    //通知界面刷新标志
    public static bool bRefreshPack = false;

    public static bool bRefreshEquip = false;

    public static bool bRefreshOpenMyQH = false;

    public static bool bRefreshiRed = false;
    public static bool bRefreshCurr = false;

    private GameObject objRedJP;
    private GameObject objRedEquipUp;

    //红点
    private static bool HaveUpTip = false;
    private static bool HaveEquipTip = false;
    private static bool HaveEquipUpRed = false;

    //装备套装特效
    private GameObject effectQuan;
    private GameObject effectQuan1;
    private GameObject effectQuan2;
    private GameObject effectQuan3;
    private GameObject effectFJ;
    /// <summary>
    /// Setting this restarts the effectFJ object on the next FixedUpdate.
    /// </summary>
    public static bool bEffectFJ = false;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        uiMoyinJP = transform.FindChild("UIMoyinJP").GetComponent<UIMoyinJP>();
        uiMoyinQHJD = transform.FindChild("UIMoyinQHJD").GetComponent<UIMoyinQHJD>();
        uiMoyinZL = transform.FindChild("UIMoyinZL").GetComponent<UIMoyinZL>();
        uiMoyinFJ = transform.FindChild("UIMoyinFJ").GetComponent<UIMoyinFJ>();
        uiMoyinTZ = transform.FindChild("UIMoyinTZ").GetComponent<UIMoyinTZ>();
        uiMoyinQH = transform.FindChild("UIMoyinQH").GetComponent<UIMoyinQH>();

        objEquipList = transform.FindChild("ObjEquipList").gameObject;

        // Slots 0 to 5 sit under child "1", 6 to 8 under child "2", and slot 9 directly under the
        // equipment list. Each is initialised with its one-based slot number.
        for (int i = 0; i < AllMoYinEquipNum; i++)
        {
            if (i < 6)
            {
                itemMoYinEquip[i] = objEquipList.transform.FindChild("1/Item_MoyinInfo_" + (i + 1).ToString()).GetComponent<Item_MoyinInfo>();
            }
            if (i >= 6 && i != 9)
            {
                itemMoYinEquip[i] = objEquipList.transform.FindChild("2/Item_MoyinInfo_" + (i + 1).ToString()).GetComponent<Item_MoyinInfo>();
            }
            if (i == 9)
            {
                itemMoYinEquip[i] = objEquipList.transform.FindChild("Item_MoyinInfo_" + (i + 1).ToString()).GetComponent<Item_MoyinInfo>();
            }
            itemMoYinEquip[i].Init(GoodsPosType.UIMoYinEquUI, i + 1, true);
        }

        panelViewGoods = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
        uiPanelGoods = panelViewGoods.GetComponent<UIPanel>();
        springPGoods = panelViewGoods.GetComponent<SpringPanel>();
        myWrapGoods = panelViewGoods.GetComponent<UIMyWrapContent>();

        // InitThis runs before the callback is attached and before the rows are looked up, and
        // each of the seven rows is set to hold OneLineCount goods.
        myWrapGoods.InitThis();
        myWrapGoods.onInitializeItem = OnInitializeItem;
        for (int i = 0; i < MaxItemNum; i++)
        {
            itemsMoyinList[i] = myWrapGoods.transform.FindChild("Item_MoyinList_" + (i + 1)).GetComponent<Item_MoyinList>();
            itemsMoyinList[i].InitMaxNum(OneLineCount, GoodsPosType.UIMoYinPack);
        }

        sprCurrency = transform.FindChild("sprCurrencyIcon").GetComponent<UISprite>();
        lab_Currency = transform.FindChild("Lab_Currency").GetComponent<UILabel>();
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(25);

        objRedJP = transform.FindChild("Btn_JP/RedTip").gameObject;
        objRedEquipUp = transform.FindChild("Btn_QH/RedTip").gameObject;

        this.effectQuan = transform.FindChild("effect_quan1").gameObject;
        this.effectQuan1 = transform.FindChild("effect_quan1/ef_1").gameObject;
        this.effectQuan2 = transform.FindChild("effect_quan1/ef_2").gameObject;
        this.effectQuan3 = transform.FindChild("effect_quan1/ef_3").gameObject;
        this.effectFJ = transform.FindChild("Fx_FengJie").gameObject;
    }


    /// <summary>
    /// Order matters here. Components are cached first, any open sub-panel is closed, and then the
    /// slots and pack are filled. Setting bRefreshiRed defers the red-tip pass to the next
    /// FixedUpdate. When UIYinji.SpecialID is 1, the screen opens the Btn_JP sub-panel at once and
    /// clears the request so it fires only once.
    /// </summary>
    public void Show()
    {
        InitComponent();
        HideGameObject();
        SetPosGoodsData();
        SetMyUIData();
        bRefreshiRed = true;
        this.gameObject.SetActive(true);
        if (UIYinji.SpecialID == 1)
        {
            this._OnClick("Btn_JP");
            UIYinji.SpecialID = 0;
        }
    }

    /// <summary>
    /// Calls InitComponent so the sub-panel references exist even if Show never ran.
    /// </summary>
    public void Hide()
    {
        InitComponent();
        HideGameObject();
        this.gameObject.SetActive(false);
    }

    void HideGameObject()
    {
        uiMoyinJP.Hide();
        uiMoyinQHJD.Hide();
        uiMoyinZL.Hide();
        uiMoyinFJ.Hide();
        uiMoyinTZ.Hide();
        uiMoyinQH.Hide();
    }

    /// <summary>
    /// Each block tests a static request, clears it and applies it, so several requests set in the
    /// same step are all handled here in this fixed order. Pack and equip refreshes also ask
    /// UIManager to redraw all red tips and flag UIYinji to redo its own.
    /// </summary>
    void FixedUpdate()
    {
        // Only values above zero are treated as a real position; ChangeEquip derives the slot
        // index from it.
        if (EquipPosChange > 0)
        {
            ChangeEquip(EquipPosChange);
            EquipPosChange = EQUIP_MOYINPOS.MOYIN_POS_UNKNOW;
        }

        if (bRefreshPack)
        {
            bRefreshPack = false;
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UIYinji.bRefreshRed = true;
            SetMyUIData();
            for (int i = 0; i < AllMoYinEquipNum; i++)
            {
                itemMoYinEquip[i].SetRed();
            }
        }

        if (bRefreshEquip)
        {
            bRefreshEquip = false;
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UIYinji.bRefreshRed = true;
            SetPosGoodsData();
        }
        if (bRefreshOpenMyQH)
        {
            bRefreshOpenMyQH = false;
            _OnClick("Btn_QH");
        }
        if (bRefreshiRed)
        {
            bRefreshiRed = false;
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UIYinji.bRefreshRed = true;
            for (int i = 0; i < AllMoYinEquipNum; i++)
            {
                itemMoYinEquip[i].SetRed();
            }
            ShowRedTip();
        }
        if (bEffectFJ)
        {
            bEffectFJ = false;
            // Turning the effect off and then on restarts it, even while it is already active.
            this.effectFJ.SetActive(false);
            this.effectFJ.SetActive(true);
        }
        if (intEquipList>0)
        {
            // A value of 1 shows the list and ring, and any other positive value hides both.
            this.objEquipList.SetActive(intEquipList == 1);
            this.effectQuan.SetActive(intEquipList == 1);
            intEquipList = 0;
        }
        if (bRefreshCurr)
        {
            bRefreshCurr = false;
            // InitComponent makes the label lookup valid even if this flag is set before the
            // screen was first shown.
            InitComponent();
            lab_Currency.text = GameCurrency.GetCurrency(EMoneyList.ECOIN_MOYIN_GOLD).ToString();
        }
    }




    /// <summary>
    /// Button names starting with Btn_Type are ignored, and unknown names do nothing. Btn_JP,
    /// Btn_TZ, Btn_FJ and Btn_QH also queue intEquipList = 2, so the equipment list and ring are
    /// hidden on the next FixedUpdate while that sub-panel is open.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Btn_Type"))
        {
            return;
        }

        switch (btnName)
        {
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(2600171, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                break;
            case "Btn_JP":
                intEquipList = 2;
                uiMoyinJP.Show();
                break;
            case "Btn_QHJD":
                uiMoyinQHJD.Show();
                break;
            case "Btn_ZL":
                uiMoyinZL.Show();
                break;
            case "Btn_TZ":
                intEquipList = 2;
                uiMoyinTZ.Show();
                break;
            case "Btn_FJ":
                intEquipList = 2;
                uiMoyinFJ.Show();
                break;
            case "Btn_HC":
                // Records UIYinji and UIEquFoundry with UIManager and sets the foundry's menu to
                // EQUFMT_WASHEQU. No sub-panel of this screen is opened.
                UIManager.SetUIReOpenData(UI_ID_NAME.UIYinji, UI_ID_NAME.UIEquFoundry, null);
                UIEquFoundry.SetBigType(EQUF_MENU_TYPE.EQUFMT_WASHEQU);
                break;
            case "Btn_QH":
                intEquipList = 2;
                uiMoyinQH.Show();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Walks every position from MOYIN_POS_WEAPON up to MOYIN_POS_MAX, filling or emptying the slot
    /// at position value minus one and recording whether it is filled. The dictionary then drives
    /// three ring effects: ef_1 needs the kernel; ef_2 needs wings, earring and necklace; ef_3
    /// needs boot, legging, glove, cuirass, helm and weapon. Each position looked up must lie
    /// inside the walked range, or the dictionary indexer throws. Returns without touching the
    /// slots if there is no main player.
    /// </summary>
    void SetPosGoodsData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        Dictionary<EQUIP_MOYINPOS, bool> dictEquHave = new Dictionary<EQUIP_MOYINPOS, bool>();
        for (EQUIP_MOYINPOS posTypeTemp = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; posTypeTemp < EQUIP_MOYINPOS.MOYIN_POS_MAX; posTypeTemp++)
        {
            if (player.HaveMoYinEquipByPos(posTypeTemp) == true)
            {
                itemMoYinEquip[(int)posTypeTemp - 1].Show(player.GetMoYinEquipmentByPos(posTypeTemp));
                dictEquHave.Add(posTypeTemp, true);
            }
            else
            {
                itemMoYinEquip[(int)posTypeTemp - 1].ShowEmpty();
                dictEquHave.Add(posTypeTemp, false);
            }
        }
        effectQuan1.SetActive(dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_KERNEL]);
        effectQuan2.SetActive(dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_WINGS] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_EARRING] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_NECKLACE]);
        effectQuan3.SetActive(
            dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_BOOT] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_LEGGING] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_GLOVE] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_CUIRASS] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_HELM] && dictEquHave[EQUIP_MOYINPOS.MOYIN_POS_WEAPON]
            );
        player = null;
    }

    /// <summary>
    /// Redraws one slot from the player's current state for that position, the single-slot form of
    /// SetPosGoodsData. The ring effects are not re-evaluated here.
    /// </summary>
    void ChangeEquip(EQUIP_MOYINPOS EPos)
    {
        int realPos = (int)EPos;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        uint gIndex = itemMoYinEquip[realPos - 1].GIndex;
        if (player.HaveMoYinEquipByPos(EPos))
        {
            itemMoYinEquip[realPos - 1].Show(player.GetMoYinEquipmentByPos(EPos));
        }
        else
        {
            itemMoYinEquip[realPos - 1].ShowEmpty();
        }
        player = null;
    }

    /// <summary>
    /// Rebuilds the sorted pack list, then counts rows by rounding up. For example, 30 goods give
    /// 30 / 4 = 7 with remainder 2, so 8 rows and scrolling. 10 goods give 3 rows, raised to 7 so
    /// all seven row objects are laid out.
    /// </summary>
    void SetMyUIData()
    {
        CheckShowGoodsList();
        MaxItemLine = myMoYinShowList.Count % OneLineCount == 0 ? myMoYinShowList.Count / OneLineCount : (myMoYinShowList.Count / OneLineCount + 1);
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }
        ShowUIListData();
    }

    /// <summary>
    /// Copies PackageMoYin into the local list before sorting, so only the local list is reordered.
    /// </summary>
    void CheckShowGoodsList()
    {
        myMoYinShowList.Clear();
        myMoYinShowList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageMoYin);
        myMoYinShowList.Sort(ComperPackegPos);
    }

    /// <summary>
    /// Wrap indices run from 1 - MaxItemLine up to 0, so row n is reached as realIndex -n. With
    /// more than seven rows, the wrap is enabled and the seven objects show rows 0 to 6. Otherwise
    /// exactly seven rows exist and each is filled directly. Finally the scroll panel is snapped
    /// back to its start position and clip offset, with the spring disabled so it does not animate
    /// away.
    /// </summary>
    void ShowUIListData()
    {
        lab_Currency.text = GameCurrency.GetCurrency(EMoneyList.ECOIN_MOYIN_GOLD).ToString();
        myWrapGoods.maxIndex = 0;
        myWrapGoods.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            myWrapGoods.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemsMoyinList[i].gameObject.SetActive(true);
                SetItemData(i, i);
                itemsMoyinList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemsMoyinList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    itemsMoyinList[i].Hide();
                    continue;
                }
                SetItemData(i, i);

            }
        }
        springPGoods.enabled = false;
        uiPanelGoods.transform.localPosition = new Vector3(290, 244, 0);
        uiPanelGoods.clipOffset = Vector2.zero;
        panelViewGoods.ResetPosition();
    }

    /// <summary>
    /// Fills row object itemPos with the goods of list row LinePos, taking up to four consecutive
    /// items and stopping at the list end. With 10 goods, row 2 gets items 8 and 9 only, and rows
    /// beyond the data get an empty list.
    /// </summary>
    void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> tempList = new List<Goods>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if ((OneLineCount * LinePos + i) < myMoYinShowList.Count)
            {
                tempList.Add(myMoYinShowList[OneLineCount * LinePos + i]);
            }
        }
        itemsMoyinList[itemPos].SetData(tempList, false);
    }

    /// <summary>
    /// Called by the wrap content when it reuses a row object; it does nothing unless there are
    /// more than seven rows and the screen is initialised. The row object's array index is the
    /// number after Item_MoyinList_ minus one. A positive realIndex lies outside the list and hides
    /// the object. Otherwise its absolute value is the data row, so realIndex -9 loads goods 36 to
    /// 39 where present.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (MaxItemLine < (MaxItemNum + 1) || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_MoyinList_"))
        {
            int i = 0;
            int.TryParse(go.name.Replace("Item_MoyinList_", string.Empty), out i);
            if (realIndex > 0)
            {
                itemsMoyinList[i - 1].gameObject.SetActive(false);
                return;
            }
            int realIndexTemp = Mathf.Abs(realIndex);
            if (MaxItemLine > realIndexTemp)
            {
                SetItemData(i - 1, realIndexTemp);
            }
        }
    }

    /// <summary>
    /// Sort order: goods whose GetGoodsMoYinIsExp is 0 come first, ordered by higher quality, then
    /// higher MoYin position, then lower PackegPos. Goods with the value 1 on both sides are
    /// ordered by higher quality, then lower PackegPos. Every other pairing, including a null on
    /// either side, returns 1.
    /// </summary>
    private int ComperPackegPos(Goods a, Goods b)
    {
        if (a == null || b == null)
        {
            return 1;
        }
        if (a.GetGoodsMoYinIsExp() == 0 && b.GetGoodsMoYinIsExp() != 0)
        {
            return -1;
        }
        if (a.GetGoodsMoYinIsExp() == 0 && b.GetGoodsMoYinIsExp() == 0)
        {
            if (a.GetQuality() > b.GetQuality())
            {
                return -1;
            }
            if (a.GetQuality() == b.GetQuality())
            {
                if (a.GetMoYinPos() > b.GetMoYinPos())
                {
                    return -1;
                }
                if (a.GetMoYinPos() == b.GetMoYinPos())
                {
                    return a.PackegPos >= b.PackegPos ? 1 : -1;
                }
            }
        }
        else if (a.GetGoodsMoYinIsExp() == 1 && b.GetGoodsMoYinIsExp() == 1)
        {
            if (a.GetQuality() > b.GetQuality())
            {
                return -1;
            }
            if (a.GetQuality() == b.GetQuality())
            {
                return a.PackegPos >= b.PackegPos ? 1 : -1;
            }
        }
        return 1;
    }

    /// <summary>
    /// Recomputes all three static flags and shows two of them on the button tips. HaveEquipTip is
    /// only exposed through HaveRedTip.
    /// </summary>
    void ShowRedTip()
    {
        InitComponent();
        CheckRedTip();
        objRedJP.SetActive(HaveUpTip);
        objRedEquipUp.SetActive(HaveEquipUpRed);
    }
    /// <summary>
    /// Recomputes every red-tip flag on each read, so it reflects current player data rather than
    /// the last ShowRedTip.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return HaveUpTip || HaveEquipTip || HaveEquipUpRed;
        }
    }
    public static void CheckRedTip()
    {
        CheckJinPoRed();
        CheckEquRed();
        CheckEquUpRed();
    }
    /// <summary>
    /// Sets the tip as soon as any configured entry is below its MaxUseNum level and the player
    /// holds at least one of its Stuffid goods. Only the presence of the material is tested, not a
    /// required amount.
    /// </summary>
    static void CheckJinPoRed()
    {
        HaveUpTip = false;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        List<MoYinJinPoConfigList> configList = new List<MoYinJinPoConfigList>();
        configList.AddRange(UnitySingleton<DataManager>.Instance.moYinConfig.moYinJinPoConfig.moYinPosTypeInfo);
        for (int i = 0; i < configList.Count; i++)
        {
            uint NeedMaterial = player.GetSameGoodsNum(configList[i].Stuffid);//材料是否够
            uint Lv = player.GetMoYinJinPoLvByID((uint)configList[i].SoulID);
            if (Lv < configList[i].MaxUseNum)
            {
                if (NeedMaterial > 0)
                {
                    HaveUpTip = true;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Sets the tip when any empty position has a pack item whose goods data names that position.
    /// The break leaves only the inner scan, so the outer walk continues over the remaining
    /// positions.
    /// </summary>
    static void CheckEquRed()
    {
        HaveEquipTip = false;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        for (EQUIP_MOYINPOS posTypeTemp = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; posTypeTemp < EQUIP_MOYINPOS.MOYIN_POS_MAX; posTypeTemp++)
        {
            if (player.HaveMoYinEquipByPos(posTypeTemp) == false)
            {
                List<Goods> tempList = new List<Goods>();
                tempList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageMoYin);
                for (int j = 0; j < tempList.Count; j++)
                {
                    GoodsData myGoodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(tempList[j].OrgName);
                    if (myGoodsData != null)
                    {
                        if (posTypeTemp == myGoodsData.MoYinPosType)
                        {
                            HaveEquipTip = true;
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// For each filled position, it looks up the upgrade config, treating pos 0 as no config. If
    /// the current level is below MaxLv, it fetches the entry for the current level and compares
    /// the player's NeedCoinType currency with NeedCoinNum. The first affordable position sets the
    /// flag and stops the walk.
    /// </summary>
    static void CheckEquUpRed()
    {
        HaveEquipUpRed = false;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        for (EQUIP_MOYINPOS posTypeTemp = EQUIP_MOYINPOS.MOYIN_POS_WEAPON; posTypeTemp < EQUIP_MOYINPOS.MOYIN_POS_MAX; posTypeTemp++)
        {
            if (player.HaveMoYinEquipByPos(posTypeTemp) == true)
            {
                uint nowPosLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinPosLvByPos((uint)posTypeTemp);
                MoYinUpgradePosList myMoYinPosUpgradePosList = UnitySingleton<DataManager>.Instance.GetMoYinPosConfigByPos((int)posTypeTemp);
                if (myMoYinPosUpgradePosList.pos != 0)
                {
                    if (myMoYinPosUpgradePosList.MaxLv > nowPosLv)
                    {
                        MoYinUpgradePosUpInfoList nextPosLvList = myMoYinPosUpgradePosList.GetMoYinPosConfigByLv((int)nowPosLv);
                        if (GameCurrency.GetCurrency((EMoneyList)nextPosLvList.NeedCoinType) >= nextPosLvList.NeedCoinNum)
                        {
                            HaveEquipUpRed = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
