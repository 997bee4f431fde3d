//==============================================================================
/// <summary>
///
/// 装备锻造
///
/// </summary>
//==============================================================================
using System.Collections.Generic;
using UnityEngine;

//锻造界面
public class UIEquFoundry : UIWindow
{
    /// <summary>
    /// Drives the equipment forging window, where the player narrows a choice through three tiers
    /// (type, subtype, goods) and then a position, and the chosen compose entry decides which
    /// material slots are shown. The static Select methods store the choice in static fields and
    /// raise UIEvent events under this window's id. The instance handlers registered in InitEvent
    /// rebuild the pooled button lists and the material panels from that static state. Other code
    /// sets static flags and staged values, and FixedUpdate applies them one frame later. The forge
    /// button checks the flags that SetRatioSHow computed, may ask for confirmation, then _SendHC
    /// serializes the IDs collected in UpGoodList.
    /// </summary>
    private const int NONEED = 4;
    /// <summary>
    /// Number of upgrade slots. SetRatioSHow and OneKeyPutIn index upGoodsList up to
    /// currChildui.equipCount, so they rely on equipCount being no more than this.
    /// </summary>
    private const int UPNEED = 3;
    /// <summary>
    /// LocalSetting keys for the low-rate confirmation dialogs. Once OnMessageTip stores 1 under a
    /// key, Btn_DZ sends without asking again for that type.
    /// </summary>
    private const string keyMoYin_HCRare = "MoYin_HCRare";
    private const string keyRideEq_HCRare = "RideEq_HCRare";

    /// <summary>
    /// Placeholders found as noNeed1 to noNeed4. Index 0 stands in for mustNeedGoods when no
    /// required goods exist, and indexes 1 to 3 are hidden as ride slots get filled.
    /// </summary>
    private GameObject[] noNeedList = new GameObject[NONEED];
    /// <summary>
    /// Slot components ItemN1 to ItemN3, given 1-based positions through IntPos; PutEquipIn
    /// converts operaPos back to a 0-based index.
    /// </summary>
    private Item_FoundryUp[] upGoodsList = new Item_FoundryUp[UPNEED];

    /// <summary>
    /// Shows the required goods with needed and owned counts, or, when a material is chosen in the
    /// probability picker, that material with one needed.
    /// </summary>
    private Item_Good mustNeedGoods;
    private Item_Good resultGoods;
    private GameObject UpGoods;

    /// <summary>
    /// Used only when bigType is 81, where it shows the required item and how many matching items
    /// were collected.
    /// </summary>
    private Item_Good moYinGoods;

    /// <summary>
    /// Static so ShowPutList can be called without an instance. It is cleared before the list and
    /// position are stored, so a frame that sees it true also sees the new data; FixedUpdate calls
    /// ShowData and clears it.
    /// </summary>
    static bool bShowPut = false;
    /// <summary>
    /// -1 means nothing pending. Any value of 0 or more makes FixedUpdate re-run UpdateOneGoods; 0
    /// also shows a tip and 1 replays the effect. FixedUpdate then resets it to -1.
    /// </summary>
    public static int equMakeResult = -1;

    private UILabel labSuccess;
    private UIPanel panelPos;
    private UIGrid gridPos;
    private GameObject item_Pos;

    private Transform posCheck;
    private GameObject posFrame;

    private GameObject objMakeEffect;

    /// <summary>
    /// The current selection chain: currTypeInfo comes from bigType, currFUISetting from bigType
    /// plus subtype, currChildui from childtype, and currFCInfo from the chosen position. Each is
    /// looked up from the one before, and Hide nulls all four.
    /// </summary>
    static EquFComposetype currTypeInfo = null;
    static EquFUISetting currFUISetting = null;
    static UISettingChild currChildui = null;
    static EquFComposeInfo currFCInfo = null;
    /// <summary>
    /// Read-only view of currChildui that OneKeyPutIn passes to the player's candidate lookups.
    /// </summary>
    public static UISettingChild CurrChildSetInfo{ get { return currChildui; } }
    private UIEquFouPut uiEquFouPut;

    /// <summary>
    /// Set by SelectType so that the next FixedUpdate resets the panels and labels for the new type
    /// through SetOriginalData.
    /// </summary>
    static bool CheckBiG = false;
    private GameObject btnOneKeyIn;
    private GameObject btnDZ;
    private GameObject btnHelp;

    /// <summary>
    /// Anything that changes the placed materials sets this. FixedUpdate then runs SetRatioSHow
    /// once and clears it.
    /// </summary>
    public static bool bRefreshRatio = false;

    private UILabel labBtn_DZ;
    private UILabel labTip;
    private UILabel labList;


    /// <summary>
    /// Three slots, RideGoods1 to RideGoods3, shared by the bigType 21 branch (one copy of the
    /// needed item per slot) and the 51 branch (one material per slot).
    /// </summary>
    private List<Item_Good> rideGoods = new List<Item_Good>(3);

    /// <summary>
    /// Pools of list buttons. SetInstantiateInfo1 to 3 add to them but never remove; entries beyond
    /// the current list are kept and reset with value 0.
    /// </summary>
    private List<UIEqu_Item_Type> item_type = new List<UIEqu_Item_Type>();
    private List<UIEqu_Item_SubType> item_subtype = new List<UIEqu_Item_SubType>();
    private List<UIEqu_Item_Goods> item_goods = new List<UIEqu_Item_Goods>();


    private GameObject _labProbability;
    private GameObject objProbability;
    private GameObject btnDownGood;
    private UIEqufouProbability uiEqufouProbability;
    private GameObject rideGoodsList;

    /// <summary>
    /// Selection markers. SetSelectSprite reparents them onto the selected type, subtype and goods
    /// buttons.
    /// </summary>
    private Transform ck1;
    private Transform ck2;
    private Transform ck3;

    private UITable uiTab1;
    private UITable uiTab2;

    private Transform Tween;

    private GameObject obj_it;
    private GameObject obj_sub;
    private GameObject obj_goods;

    private MyCompose mycompose;

    /// <summary>
    /// Scratch lists. Each Update method fills its list, hands it to SetInstantiateInfo and sets it
    /// back to null, so every refresh reads fresh data.
    /// </summary>
    static List<int> type_list = null;
    static List<int> sub_list = null;
    static List<int> goods_list = null;

    /// <summary>
    /// InitComponent runs from Awake and from every event handler. Whichever call comes first does
    /// the child lookups, and later calls return at once.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Stores the candidate list and slot position on UIEquFouPut's statics. The display itself
    /// happens in the next FixedUpdate.
    /// </summary>
    public static void ShowPutList(List<Goods> GoodsList, int pos)
    {
        bShowPut = false;
        UIEquFouPut.showList = GoodsList;
        UIEquFouPut.itemPos = pos;
        bShowPut = true;
    }

    /// <summary>
    /// Looks up every child by its hierarchy path, so renaming a child in the prefab breaks the
    /// matching field. SetOriginalData and InitEvent run last because they use the components found
    /// above.
    /// </summary>
    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        for (int i = 0; i < NONEED; i++)
        {
            noNeedList[i] = transform.FindChild("noNeed/noNeed" + (i + 1).ToString()).gameObject;
        }
        mustNeedGoods = transform.FindChild("MustNeedGoods").GetComponent<Item_Good>();
        resultGoods = transform.FindChild("ResultGoods").GetComponent<Item_Good>();

        moYinGoods = transform.FindChild("MoYinGoods").GetComponent<Item_Good>();

        UpGoods = transform.FindChild("UpGoods").gameObject;
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i] = UpGoods.transform.FindChild("ItemN" + (i + 1).ToString()).GetComponent<Item_FoundryUp>();
            upGoodsList[i].IntPos(i + 1);
        }
        labSuccess = transform.FindChild("LabSuccess").GetComponent<UILabel>();
        panelPos = transform.FindChild("PanelPos").GetComponent<UIPanel>();
        gridPos = panelPos.transform.FindChild("Grid").GetComponent<UIGrid>();
        item_Pos = panelPos.transform.FindChild("Item_Btn").gameObject;

        posCheck = transform.FindChild("PosCheck");
        posFrame = transform.FindChild("PosFrame").gameObject;

        uiEquFouPut = transform.FindChild("UIChoseEquip").GetComponent<UIEquFouPut>();

        labBtn_DZ = transform.FindChild("Btn_DZ/Lab").GetComponent<UILabel>();

        labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
        labList = transform.FindChild("LabList").GetComponent<UILabel>();


        btnOneKeyIn = transform.FindChild("Btn_OneKeyIn").gameObject;
        btnDZ = transform.FindChild("Btn_DZ").gameObject;
        btnHelp = transform.FindChild("Btn_Help").gameObject;

        ck1 = transform.FindChild("BtnList/Tabel/ck");
        ck2 = transform.FindChild("PanelGoods/ck1");
        ck3 = transform.FindChild("PanelGoods/ck2");

        uiTab1 = transform.FindChild("BtnList/Tabel").GetComponent<UITable>();
        uiTab2 = transform.FindChild("PanelGoods/Tabel").GetComponent<UITable>();

        obj_it = transform.FindChild("BtnList/Tabel/btn1").gameObject;
        obj_sub = transform.FindChild("PanelGoods/b1").gameObject;
        obj_goods = transform.FindChild("PanelGoods/b2").gameObject;

        Tween = transform.FindChild("PanelGoods/Tween");

        objMakeEffect = transform.FindChild("ef_wingmix").gameObject;

        _labProbability = transform.FindChild("_labProbability").gameObject;

        objProbability = transform.FindChild("objProbability").gameObject;
        btnDownGood = transform.FindChild("Btn_DownGood").gameObject;
        uiEqufouProbability = transform.FindChild("UIEqufouProbability").GetComponent<UIEqufouProbability>();
        rideGoodsList = transform.FindChild("RideGoodsList").gameObject;

        for (int i = 0; i < 3; i++)
        {
            rideGoods.Add(rideGoodsList.transform.FindChild("RideGoods" + (i + 1).ToString()).GetComponent<Item_Good>());
        }
        // A window opened without SetBigType or SetGoWayInfo starts on type 1.
        if (bigType == 0) bigType = 1;

        SetOriginalData();

        InitEvent();
    }

    void Awake()
    {
        // Runs the one-time setup, which also registers the event handlers and raises the first
        // refresh events.
        InitComponent();
    }


    void Update()
    {
        // Each frame hands control to UIEvent.DoEvent under this window's id, the id the four
        // update handlers are registered with.
        UIEvent.DoEvent(UI_ID_NAME.UIEquFoundry);
    }

    // 初始化UI_ID_NAME.UIEquFoundry的事件
    public void InitEvent()
    {
        // The four handlers are registered first. OnInit then raises the type refresh, followed by
        // the subtype, goods list and single goods refreshes, so the tiers are rebuilt top-down.
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateType, new OnUIEventHander(mUpdateType));
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType, new OnUIEventHander(UpdateSubType));
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList, new OnUIEventHander(UpdateGoodsList));
        UIEvent.InitEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods, new OnUIEventHander(UpdateOneGoods));


        OnInit();

        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType);
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList);
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods);
    }

    /// <summary>
    /// Static so the static entry points can set the selection before the window exists. Hide
    /// resets these three, but currChoicePos is kept, and UpdateOneGoods tries to reselect it when
    /// it appears in the new PosList.
    /// </summary>
    static int bigType = 0;
    static int subtype = 0;
    static int childtype = 0;
    static int currChoicePos = 0;




    /// <summary>
    /// Sets the type before opening, so InitComponent sees a nonzero bigType and keeps it instead
    /// of defaulting to 1.
    /// </summary>
    public static void SetBigType(int _type)
    {
        bigType = _type;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIEquFoundry);
    }

    /// <summary>
    /// Only records the type; opening the window is left to the caller.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        bigType = gwInfo.SpecialType;
    }
    /// <summary>
    /// Raises only the type refresh; the lower tiers are raised by InitEvent or the Select methods.
    /// </summary>
    public static void OnInit()
    {
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateType);
    }

    /// <summary>
    /// Clicking the current type does nothing. A new type refreshes the subtype list, then
    /// SelectSubType(0) collapses the subtype and, through it, the goods selection.
    /// </summary>
    public static void SelectType(int _type)
    {
        if (bigType == _type) return;
        bigType = _type;
        CheckBiG = true;
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateSubType);
        SelectSubType(0);
    }

    /// <summary>
    /// Acts as a toggle. With subtype 3, passing 3 collapses it to 0 and passing 5 selects 5.
    /// Passing 0 while already 0 returns without any refresh.
    /// </summary>
    public static void SelectSubType(int _subtype)
    {
        if (subtype == _subtype)
        {
            if (_subtype == 0) return;
            subtype = 0;
        }
        else
        {
            subtype = _subtype;
        }

        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateGoodsList);
        // Clears the goods choice. If childtype is already 0, SelectGoods raises nothing.
        SelectGoods(0);
    }

    /// <summary>
    /// Ignores a repeated id, so UpdateOneGoods only runs when the goods choice actually changes.
    /// </summary>
    public static void SelectGoods(int _goodsid)
    {
        if (_goodsid == childtype) return;
        childtype = _goodsid;
        UIEvent.UpdateEvent(UI_ID_NAME.UIEquFoundry, MyUIEvent.UIEqu_UpdateOneGoods);
    }

    /// <summary>
    /// Builds the type buttons. Each button gets its compose-type record through
    /// GetEuqFComposeBuyType.
    /// </summary>
    private void mUpdateType()
    {
        InitComponent();

        if (type_list == null)
            type_list = UnitySingleton<DataManager>.Instance.xmlEquFoundry.typeList();

        SetInstantiateInfo1(obj_it, uiTab1.transform, type_list, item_type);
        type_list = null;

        uiTab1.Reposition();
    }
    /// <summary>
    /// Returns early, leaving the old buttons, when the type record is missing or has Type 0. With
    /// bigType 0 the list is null, so every pooled subtype button is reset with value 0.
    /// </summary>
    private void UpdateSubType()
    {
        InitComponent();
        if (bigType > 0)
        {
            currTypeInfo = UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(bigType);
            if (currTypeInfo == null) return;
            if (currTypeInfo.Type == 0) return;

            sub_list = currTypeInfo.curSubtype();
        }
        else
            sub_list = null;
        SetInstantiateInfo2(obj_sub, uiTab2.transform, sub_list, item_subtype);
        sub_list = null;

        uiTab2.Reposition();

        // Moves ck1 onto the button whose value equals bigType; SetSelectSprite hides the marker
        // when bigType is 0.
        SetSelectSprite(ck1, GetTran(item_type, bigType), bigType);
    }

    /// <summary>
    /// Same early returns as UpdateSubType, checked against the subtype setting. Without both a
    /// subtype and a type, the goods buttons are all reset.
    /// </summary>
    private void UpdateGoodsList()
    {
        InitComponent();

        if (subtype > 0 && bigType > 0)
        {
            currFUISetting = UnitySingleton<DataManager>.Instance.GetEuqUISettingInfo(bigType, subtype);
            if (currFUISetting == null) return;
            if (currFUISetting.Type == 0) return;
            goods_list = UnitySingleton<DataManager>.Instance.GetEuqUISettingChildList(bigType, subtype);

        }
        else
            goods_list = null;
        // Goods buttons are parented under Tween rather than uiTab2, so they move with it.
        SetInstantiateInfo3(obj_goods, Tween, goods_list, item_goods);
        goods_list = null;

        Transform trSub = GetTran(item_subtype, subtype);
        if (trSub != null)
        {
            UIPlayTween pway = trSub.GetComponent<UIPlayTween>();
            pway.resetOnPlay = true;
            if (subtype > 0)
            {
                // Reparents Tween under the selected subtype button so the goods list opens
                // beneath it; the button's UIPlayTween plays forward to open and backward to
                // close.
                Tween.parent = trSub;
                Tween.localPosition = Vector3.zero;
                pway.Play(true);

            }
            else
            {
                pway.Play(false);
            }
        }

        Tween.gameObject.SetActive(subtype > 0);

        SetSelectSprite(ck2, trSub, subtype);

        // Repositions after the expand so the table leaves room for the opened goods list.
        uiTab2.Reposition();
    }

    /// <summary>
    /// Fills pooled buttons by index, cloning the template under the parent only when the pool is
    /// too short, and resets any surplus buttons with value 0. For example, a pool of 5 and a list
    /// of 3 gives ids to buttons 0 to 2 and value 0 to buttons 3 and 4. The three variants differ
    /// only in where the record passed to SetData comes from.
    /// </summary>
    private void SetInstantiateInfo1<T>(GameObject obj, Transform pa, List<int> list, List<T> items) where T : UIEqu_Item_Base
    {
        int i = 0;
        int count = 0;
        if (list != null) count = list.Count;

        for (i = 0; i < count; i++)
        {
            if (i < items.Count)
            {
                T item = items[i];
                item.SetData(list[i], i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(list[i]));
            }
            else
            {
                T item = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(item);

                item.transform.parent = pa;
                item.transform.localScale = Vector3.one;
                item.SetData(list[i], i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(list[i]));
            }
        }

        for (; i < items.Count; i++)
        {
            T item = items[i];
            item.SetData(0, i, UnitySingleton<DataManager>.Instance.GetEuqFComposeBuyType(0));
        }
    }

    /// <summary>
    /// Records come from currTypeInfo, so UpdateSubType must have set it before calling this.
    /// </summary>
    private void SetInstantiateInfo2<T>(GameObject obj, Transform pa, List<int> list, List<T> items) where T : UIEqu_Item_Base
    {
        int i = 0;
        int count = 0;
        if (list != null) count = list.Count;

        for (i = 0; i < count; i++)
        {
            if (i < items.Count)
            {
                T item = items[i];
                item.SetData(list[i], i, currTypeInfo.GetUISettingByType(list[i]));
            }
            else
            {
                T item = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(item);

                item.transform.parent = pa;
                item.transform.localScale = Vector3.one;
                item.SetData(list[i], i, currTypeInfo.GetUISettingByType(list[i]));
            }
        }

        for (; i < items.Count; i++)
        {
            T item = items[i];
            item.SetData(0, i, currTypeInfo.GetUISettingByType(0));
        }
    }

    /// <summary>
    /// Records come from currFUISetting, looked up by goods id.
    /// </summary>
    private void SetInstantiateInfo3<T>(GameObject obj, Transform pa, List<int> list, List<T> items) where T : UIEqu_Item_Base
    {
        int i = 0;
        int count = 0;
        if (list != null) count = list.Count;

        for (i = 0; i < count; i++)
        {
            if (i < items.Count)
            {
                T item = items[i];
                item.SetData(list[i], i, currFUISetting.GetUISettingChildByType(list[i]));
            }
            else
            {
                T item = GameObject.Instantiate(obj).GetComponent<T>();
                items.Add(item);

                item.transform.parent = pa;
                item.transform.localScale = Vector3.one;
                item.SetData(list[i], i, currFUISetting.GetUISettingChildByType(list[i]));
            }
        }

        for (; i < items.Count; i++)
        {
            T item = items[i];
            item.SetData(0, i, currFUISetting.GetUISettingChildByType(0));
        }
    }

    /// <summary>
    /// Also re-run after each forge result. Position tabs appear only when both PosList and
    /// equFComposeList have more than one entry; a single position is selected directly, and none
    /// hides the tab area.
    /// </summary>
    private void UpdateOneGoods()
    {
        InitComponent();
        if (currFUISetting == null) return;
        if (currFUISetting.Type == 0) return;
        if (childtype > 0)
        {
            currChildui = currFUISetting.GetUISettingChildByType(childtype);
            if (currChildui == null) return;
            if (currChildui.Type == 0) return;

            if (currChildui.PosList.Count > 1)
            {
                if (currChildui.equFComposeList.Count > 1)
                {
                    List<int> pl = currChildui.PosList;
                    // The first build makes one tab per position and names it "Pos_" plus the
                    // position, the format _OnClick splits to recover the number.
                    if (gridPos.transform.childCount == 0)
                    {
                        for (int i = 0; i < pl.Count; i++)
                        {
                            Transform tt = GameObject.Instantiate(item_Pos).transform;
                            tt.parent = gridPos.transform;
                            tt.localScale = Vector3.one;
                            tt.FindChild("Label").GetComponent<UILabel>().text = _GetLabByPos(pl[i]);
                            tt.name = "Pos_" + pl[i];
                            tt.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Later builds add only the missing tabs, then relabel and rename all of
                        // them and hide the surplus. With 4 tabs and 6 positions, 2 are added;
                        // with 6 tabs and 4 positions, tabs 4 and 5 are hidden.
                        int df = pl.Count - gridPos.transform.childCount;
                        if (df > 0)
                        {
                            for (int i = 0; i < df; i++)
                            {
                                Transform tt = GameObject.Instantiate(item_Pos).transform;
                                tt.parent = gridPos.transform;
                                tt.localScale = Vector3.one;
                                tt.gameObject.SetActive(true);
                            }
                        }

                        for (int i = 0; i < gridPos.transform.childCount; i++)
                        {
                            if (i < pl.Count)
                            {
                                gridPos.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = _GetLabByPos(pl[i]);
                                gridPos.transform.GetChild(i).name = "Pos_" + pl[i];
                                gridPos.transform.GetChild(i).gameObject.SetActive(true);
                            }
                            else
                            {
                                gridPos.transform.GetChild(i).gameObject.SetActive(false);
                            }

                        }
                    }

                    // Resets the scroll panel and grid to their starting offsets before a tab is
                    // selected.
                    panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                    panelPos.clipOffset = Vector2.zero;
                    gridPos.transform.localPosition = new Vector3(-453.5f, 11f, 0f);

                    item_Pos.transform.parent = panelPos.transform.GetChild(0);
                    item_Pos.transform.localPosition = Vector3.zero;
                    item_Pos.transform.localScale = Vector3.one;

                    SetOriginalPos(true);
                    gridPos.repositionNow = true;

                    // Reselects the last chosen position if the new PosList contains it; otherwise
                    // the first position is selected.
                    if (currChoicePos != 0)
                    {
                        List<int> pl2 = currChildui.PosList;
                        int yy = -1;
                        for (int i = 0; i < pl2.Count; i++)
                        {
                            if (pl2[i] == currChoicePos)
                                yy = i;
                        }


                        if (yy == -1)
                        {
                            SetPosCheckShow(gridPos.transform.GetChild(0));
                            SetGoodsIndex(currChildui.PosList[0]);
                            panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                            panelPos.clipOffset = Vector2.zero;
                        }
                        else
                        {
                            SetPosCheckShow(gridPos.transform.GetChild(yy));
                            SetGoodsIndex(currChoicePos);

                            // Tabs past the fifth scroll the panel left by 151.5 per extra tab and
                            // shift the clip offset right by the same amount. For the seventh tab
                            // (yy 6), sh is 2, so x becomes 58 - 303 = -245 and the clip offset
                            // becomes 303.
                            int sh = yy + 1 - 5;
                            if (sh > 0)
                            {
                                panelPos.transform.localPosition = new Vector3(58f - 151.5f * sh, 252f, 0f);
                                panelPos.clipOffset = new Vector2(151.5f * sh, 0f);
                            }
                            else
                            {
                                panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                                panelPos.clipOffset = Vector2.zero;
                            }



                        }
                    }
                    else
                    {
                        SetPosCheckShow(gridPos.transform.GetChild(0));
                        SetGoodsIndex(currChildui.PosList[0]);

                        panelPos.transform.localPosition = new Vector3(58f, 252f, 0f);
                        panelPos.clipOffset = Vector2.zero;
                    }


                }
            }
            else if (currChildui.PosList.Count == 1)
            {
                // A single position needs no tabs, so the tab area is hidden and that position is
                // selected at once.
                SetOriginalPos(false);
                SetGoodsIndex(currChildui.PosList[0]);
            }
            else
            {
                SetOriginalPos(false);
            }

        }
        else
        {
            // With no goods chosen, every slot and label goes back to its initial state for the
            // current type.
            SetOriginalData();
        }
        SetSelectSprite(ck3, GetTran(item_goods, childtype), childtype);
    }

    /// <summary>
    /// Moves the check marker onto the given tab, 5 units up, and shows it.
    /// </summary>
    private void SetPosCheckShow(Transform tr)
    {
        posCheck.parent = tr;
        posCheck.localPosition = new Vector3(0f, 5f, 0f);
        posCheck.localScale = Vector3.one;
        posCheck.gameObject.SetActive(true);
    }

    /// <summary>
    /// The marker is shown only for a positive value. Since GetTran can find a reset pooled button
    /// with value 0, passing 0 still hides the marker.
    /// </summary>
    private void SetSelectSprite(Transform spr, Transform pa, int value)
    {
        if (spr != null && pa != null)
        {
            spr.parent = pa;
            spr.localPosition = Vector3.zero;
            spr.localScale = Vector3.one;
            spr.gameObject.SetActive(value > 0);
        }
        else
        {
            spr.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Returns the first pooled item whose value matches, or null when none does.
    /// </summary>
    private Transform GetTran<T>(List<T> list, int value) where T : UIEqu_Item_Base
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].value == value)
                return list[i].transform;
        }

        return null;
    }

    /// <summary>
    /// Click handlers only forward the item's value to the static selectors, so clicks take the
    /// same path as external calls.
    /// </summary>
    public void _OnClickType(UIEqu_Item_Base item)
    {
        SelectType(item.value);
    }

    public void _OnClickSubType(UIEqu_Item_Base item)
    {
        SelectSubType(item.value);
    }

    public void _OnClickGoods(UIEqu_Item_Base item)
    {
        SelectGoods(item.value);
    }

    /// <summary>
    /// Looks up the compose entry for a position and ignores positions with no result item. Then it
    /// records currChoicePos, fills the required-goods and result slots, and clears the placed
    /// materials and the chosen material. After that it sets up the panel for the type and finally
    /// flags a rate refresh.
    /// </summary>
    private void SetGoodsIndex(int pos)
    {

        if (currChildui == null) return;
        if (currChildui.Type == 0) return;

        currFCInfo = currChildui.GetEquFComposeByPos(pos);
        if (currFCInfo == null) return;
        if (currFCInfo.ResultItems == 0) return;
        currChoicePos = pos;

        // Type 21 fills the required goods later, in SetRideUpGoods, after its placeholders are
        // reset.
        if (bigType != 21)
        {
            if (currFCInfo.goodsindex != 0)
            {
                mustNeedGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.goodsindex), currFCInfo.goodsnum);

                mustNeedGoods.SetNumShow(currFCInfo.goodsnum, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex));

                noNeedList[0].SetActive(false);
            }
            else
            {
                noNeedList[0].SetActive(true);
                mustNeedGoods.gameObject.SetActive(false);
            }
        }
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.ResultItems);
        resultGoods.SetData(gd, 0);

        // Cleared because every branch below either restarts with empty slots or refills the list
        // itself.
        UpGoodList.Clear();
        CurrChoieProbability = 0;

        if (bigType == 81)
        {
            _labProbability.SetActive(false);
            objProbability.SetActive(false);
            btnDownGood.SetActive(false);
            uiEqufouProbability.Hide();
            rideGoodsList.SetActive(false);
            UpGoods.SetActive(false);
            moYinGoods.gameObject.SetActive(true);
            btnOneKeyIn.SetActive(false);
            SetMoYinUpGoods();
        }
        else if (bigType == 21)
        {
            UpGoods.SetActive(false);
            moYinGoods.gameObject.SetActive(false);
            btnOneKeyIn.SetActive(false);
            SetRideUpGoods();
        }
        else if (bigType == 51)
        {
            UpGoods.SetActive(false);
            moYinGoods.gameObject.SetActive(false);
            btnOneKeyIn.SetActive(false);
            SetPeiShiUpGoods();
        }
        else
        {
            _labProbability.SetActive(false);
            objProbability.SetActive(false);
            btnDownGood.SetActive(false);
            uiEqufouProbability.Hide();
            rideGoodsList.SetActive(false);
            UpGoods.SetActive(true);
            moYinGoods.gameObject.SetActive(false);
            btnOneKeyIn.SetActive(true);
            // Slots beyond equipCount are locked. With equipCount 2, slots 1 and 2 are shown empty
            // and slot 3 is locked.
            for (int i = 0; i < UPNEED; i++)
            {
                if (i + 1 > currChildui.equipCount)
                    upGoodsList[i].ShowLock();
                else
                    upGoodsList[i].ShowEmpty();
            }
        }


        // SetRatioSHow runs in the next FixedUpdate, after the branch above has settled
        // UpGoodList.
        bRefreshRatio = true;
    }

    /// <summary>
    /// Each ride slot shows one copy of needEquipId, with owned set to 1 while the player's count
    /// lasts. Owning 2 with equipCount 3 gives 1/1, 1/1, 1/0. Matching items in
    /// PackageSpecialNormal are then gathered by OrgName into UpGoodList, up to equipCount.
    /// </summary>
    private void SetRideUpGoods()
    {
        if (currChildui == null) return;
        if (currChildui.Type == 0) return;
        if (currFCInfo == null) return;
        if (currFCInfo.ResultItems == 0) return;

        _labProbability.SetActive(false);
        objProbability.SetActive(false);
        btnDownGood.SetActive(false);
        uiEqufouProbability.Hide();
        rideGoodsList.SetActive(false);

        CurrChoieProbability = 0;
        // All placeholders are shown first; one per filled ride slot is hidden below, and index 0
        // is hidden when the required goods or the probability picker appear.
        for (int i = 0; i < NONEED; i++)
        {
            noNeedList[i].SetActive(true);
        }

        uint allNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currChildui.needEquipId);

        for (int i = 0; i < currChildui.equipCount; i++)
        {
            // Only three ride slots exist, so any count above 3 is shown only up to the third.
            if (i <= 2)
            {
                rideGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currChildui.needEquipId), 0);

                noNeedList[i + 1].SetActive(false);
                if (allNum > 0)
                {
                    rideGoods[i].SetNumShow(1, 1);
                    allNum--;
                }
                else
                {
                    rideGoods[i].SetNumShow(1, 0);
                }
            }
        }
        Player ug = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        string need = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(currChildui.needEquipId);
        // With no name for the needed item, the method returns before the ride list is shown.
        if (string.IsNullOrEmpty(need)) return;


        for (int i = 0; i < ug.PackageSpecialNormal.Count; i++)
        {
            if (UpGoodList.Count >= currChildui.equipCount) break;
            if (need.Equals(ug.PackageSpecialNormal[i].OrgName))
            {
                UpGoodList.Add(ug.PackageSpecialNormal[i].ID);
            }
        }
        rideGoodsList.SetActive(true);
        if (currFCInfo.goodsindex != 0)
        {
            mustNeedGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.goodsindex), currFCInfo.goodsnum);

            mustNeedGoods.SetNumShow(currFCInfo.goodsnum, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex));

            noNeedList[0].SetActive(false);

        }
        else
        {

            mustNeedGoods.gameObject.SetActive(false);
            // With no required goods, the material options feed the probability picker instead of
            // a fixed cost.
            if (currFCInfo.equFComposeList.Count > 0)
            {
                uiEqufouProbability.SetData(currFCInfo.equFComposeList);
                noNeedList[0].SetActive(false);
                _labProbability.SetActive(true);
                objProbability.SetActive(true);
            }

        }
    }


    /// <summary>
    /// For type 51, goodsindex and goodsnum give the package item to collect from PackagePeiS,
    /// gathered by OrgName up to goodsnum. materialList supplies extra costs that are shown in the
    /// ride slots with their needed and owned counts.
    /// </summary>
    private void SetPeiShiUpGoods()
    {
        if (currChildui == null) return;
        if (currChildui.Type == 0) return;
        if (currFCInfo == null) return;
        if (currFCInfo.ResultItems == 0) return;

        _labProbability.SetActive(false);
        objProbability.SetActive(false);
        btnDownGood.SetActive(false);
        uiEqufouProbability.Hide();
        rideGoodsList.SetActive(false);
        UpGoodList.Clear();

        for (int i = 0; i < 3; i++)
        {
            rideGoods[i].gameObject.SetActive(false);
        }
        Player ug = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        string need = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(currFCInfo.goodsindex);
        if (string.IsNullOrEmpty(need)) return;


        for (int i = 0; i < ug.PackagePeiS.Count; i++)
        {
            if (UpGoodList.Count >= currFCInfo.goodsnum) break;
            if (need.Equals(ug.PackagePeiS[i].OrgName))
            {
                UpGoodList.Add(ug.PackagePeiS[i].ID);
            }
        }

        for (int i = 0; i < currFCInfo.materialList.Count; i++)
        {

            if (i <= 3)
            {
                int allNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.materialList[i].goodsindex);
                // Three materials map one to one. With any other count, material 1 goes to slot 2;
                // with two materials, slot 0 and slot 2 get data and slot 1 gets none.
                if (currFCInfo.materialList.Count == 3)
                {
                    rideGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.materialList[i].goodsindex), 0);
                    rideGoods[i].SetNumShow(currFCInfo.materialList[i].goodsnum, allNum);
                }
                else if (i == 1)
                {
                    rideGoods[i + 1].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.materialList[i].goodsindex), 0);
                    rideGoods[i + 1].SetNumShow(currFCInfo.materialList[i].goodsnum, allNum);
                }
                else
                {
                    rideGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currFCInfo.materialList[i].goodsindex), 0);
                    rideGoods[i].SetNumShow(currFCInfo.materialList[i].goodsnum, allNum);
                }
            }
        }
        rideGoodsList.SetActive(true);


    }

    /// <summary>
    /// With no material chosen, the required slot is hidden and the picker button shown, and the
    /// rate is Property divided by 100 once the slots are filled, otherwise 0. With a material
    /// chosen, it is shown as costing one, its own rate from GetEquFCompose is used, and
    /// Btn_DownGood appears so it can be removed.
    /// </summary>
    private void SetChioseProbability()
    {
        if (CurrChoieProbability == 0)
        {
            mustNeedGoods.gameObject.SetActive(false);
            objProbability.SetActive(true);
            btnDownGood.SetActive(false);
            if (UpGoodList.Count >= currChildui.equipCount)
                labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), currFCInfo.Property / 100f);
            else
                labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);
        }
        else
        {
            mustNeedGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(CurrChoieProbability), 0);
            mustNeedGoods.SetNumShow(1, (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(CurrChoieProbability));


            if (UpGoodList.Count >= currChildui.equipCount)
                labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), currFCInfo.GetEquFCompose(CurrChoieProbability) / 100f);
            else
                labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);

            objProbability.SetActive(false);
            btnDownGood.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the required item with equipCount needed, gathers matching PackageMoYin IDs by OrgName
    /// up to that count, and shows the number gathered as the owned count.
    /// </summary>
    private void SetMoYinUpGoods()
    {
        if (currChildui == null) return;
        if (currChildui.Type == 0) return;

        Player pl = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        moYinGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(currChildui.needEquipId), currChildui.equipCount);

        string need = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(currChildui.needEquipId);
        if (string.IsNullOrEmpty(need)) return;

        for (int i = 0; i < pl.PackageMoYin.Count; i++)
        {
            if (UpGoodList.Count >= currChildui.equipCount) break;
            if (need.Equals(pl.PackageMoYin[i].OrgName))
            {
                UpGoodList.Add(pl.PackageMoYin[i].ID);
            }
        }

        moYinGoods.SetNumShow(currChildui.equipCount, UpGoodList.Count);
    }

    /// <summary>
    /// Static so that slot code can remove an item without a reference to the window; the ratio is
    /// refreshed even when the ID was not present.
    /// </summary>
    public static void DelUpGood(uint goodID)
    {
        if (UpGoodList.Contains(goodID))
        {
            UpGoodList.Remove(goodID);
        }
        bRefreshRatio = true;
    }

    /// <summary>
    /// Computes the two flags Btn_DZ checks. Normally every slot up to equipCount must match
    /// equipColor and equipStep. The 81, 21 and 51 branches below replace bCanMeke by their own
    /// rules; for 21 and 51 the replacement only happens when their count condition holds,
    /// otherwise the slot result stays. Property 8500 would format as 85.
    /// </summary>
    private void SetRatioSHow()
    {
        if (currChildui == null) return;
        if (currChildui.Type == 0) return;
        if (currFCInfo == null) return;
        if (currFCInfo.ResultItems == 0) return;
        bHaveMakeGoods = true;
        bCanMeke = false;
        // A goodsindex of 0 means no required goods, so bHaveMakeGoods stays true.
        if (currFCInfo.goodsindex > 0)
            bHaveMakeGoods = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex) >= currFCInfo.goodsnum;


        int num = 0;
        if (bHaveMakeGoods && bigType != 81)
        {
            for (int i = 0; i < currChildui.equipCount; i++)
                if (upGoodsList[i].GoodQuality == currChildui.equipColor && upGoodsList[i].GoodStepLv == currChildui.equipStep)
                    num++;
            if (num == currChildui.equipCount)
                bCanMeke = true;
            num = 0;

        }
        if (bigType == 81)
        {
            bCanMeke = UpGoodList.Count >= currChildui.equipCount;
        }
        else if (bigType == 21)
        {
            if (UpGoodList.Count >= currChildui.equipCount)
            {
                if (currFCInfo.goodsindex != 0)
                    bCanMeke = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.goodsindex) >= currFCInfo.goodsnum;
                else
                    bCanMeke = true;
            }

        }
        else if (bigType == 51)
        {
            if (UpGoodList.Count >= currFCInfo.goodsnum)
            {
                if (currFCInfo.materialList.Count != 0)
                {
                    int xx = 0;
                    for (int i = 0; i < currFCInfo.materialList.Count; i++)
                    {
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(currFCInfo.materialList[i].goodsindex) >= currFCInfo.materialList[i].goodsnum)
                            xx++;
                    }
                    bCanMeke = xx >= currFCInfo.materialList.Count;
                }
                else
                    bCanMeke = true;
            }

            // Forced true, so the required-goods check above never blocks Btn_DZ for type 51.
            bHaveMakeGoods = true;
        }

        if (bCanMeke)
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), currFCInfo.Property / 100f);
        else
            labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), 0);

        // Shown once a compose entry with a result is selected; SetOriginalData hides it again.
        btnHelp.SetActive(true);
    }

    /// <summary>
    /// Positions 1 to 12 map to consecutive string ids starting at 501250, so position 3 gives
    /// 501252; any other position gives an empty label.
    /// </summary>
    private string _GetLabByPos(int pos)
    {
        if (pos > 0 && pos < 13)
            return UnitySingleton<DataManager>.Instance.GetString(501250 + pos - 1);
        else
            return string.Empty;
    }

    /// <summary>
    /// Resets labels for the current type and hides or locks every slot. The one-key and forge
    /// buttons are shown only when a type is set, and an unknown type leaves labBtn_DZ unchanged
    /// while the other labels are cleared.
    /// </summary>
    private void SetOriginalData()
    {
        btnOneKeyIn.SetActive(bigType != 0);
        btnDZ.SetActive(bigType != 0);
        SetOriginalPos(false);

        btnHelp.SetActive(false);
        if (bigType == 1)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(531710);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(531703);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(531704);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(531705);
        }
        else if (bigType == 2)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(531711);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(531707);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(531708);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(531709);
        }
        else if (bigType == 81)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(950518);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(900367);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(532629);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(532630);
        }
        else if (bigType == 21)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(950518);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(900367);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(533020);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(533021);
        }
        else if (bigType == 51)
        {
            labBtn_DZ.text = UnitySingleton<DataManager>.Instance.GetString(531718);
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(531719);
            labList.text = UnitySingleton<DataManager>.Instance.GetString(531720);
            labSuccess.text = UnitySingleton<DataManager>.Instance.GetString(531721);
        }
        else
        {
            labTip.text = string.Empty;
            labList.text = string.Empty;
            labSuccess.text = string.Empty;
        }

        for (int i = 0; i < NONEED; i++)
        {
            noNeedList[i].SetActive(true);
        }
        for (int i = 0; i < UPNEED; i++)
        {
            upGoodsList[i].ShowLock();
        }
        mustNeedGoods.gameObject.SetActive(false);
        resultGoods.gameObject.SetActive(false);
        moYinGoods.gameObject.SetActive(false);
        uiEquFouPut.Hide();

        _labProbability.SetActive(false);
        objProbability.SetActive(false);
        btnDownGood.SetActive(false);
        uiEqufouProbability.Hide();
        rideGoodsList.SetActive(false);

    }

    /// <summary>
    /// Shows or hides the position tabs, their check marker and frame together.
    /// </summary>
    private void SetOriginalPos(bool bo)
    {
        panelPos.gameObject.SetActive(bo);
        posCheck.gameObject.SetActive(bo);
        posFrame.gameObject.SetActive(bo);
    }
    /// <summary>
    /// Staged by PutInGoodsByPos and applied by PutEquipIn in the next FixedUpdate; operaPos is
    /// 1-based, matching IntPos.
    /// </summary>
    static int operaPos;
    static Goods oGood;
    public static bool bPutInGoods = false;
    public static void PutInGoodsByPos(Goods gs, int pos)
    {
        operaPos = pos;
        oGood = gs;
        bPutInGoods = true;
    }

    /// <summary>
    /// Depends on PutInGoodsByPos having staged a position from 1 to UPNEED and a goods object.
    /// </summary>
    public void PutEquipIn()
    {
        upGoodsList[operaPos - 1].SetGoods(oGood);
        AddUpGood(oGood.ID);
    }

    /// <summary>
    /// Skips duplicates, so putting the same item in twice adds its ID once.
    /// </summary>
    private void AddUpGood(uint goodID)
    {
        if (!UpGoodList.Contains(goodID))
        {
            UpGoodList.Add(goodID);
        }
        bRefreshRatio = true;
    }


    /// <summary>
    /// Refuses with a tip when enough items are already placed. Otherwise it asks the player for
    /// candidates, passing the current IDs and child setting, and puts them into empty slots
    /// (quality and step both 0) in order. With equipCount 3, slot 2 filled and two candidates,
    /// slot 1 gets the first, slot 3 the second, and k ends at 2.
    /// </summary>
    private void OneKeyPutIn()
    {
        if (currTypeInfo == null) return;
        if (currChildui == null) return;
        if (currChildui.Type == 0) return;
        if (UpGoodList.Count >= currChildui.equipCount) { UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531716)); return; }

        List<Goods> list = new List<Goods>();
        if (currTypeInfo.Type == 81)
        {
            list = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEqueFoundryMoYinList(UpGoodList, CurrChildSetInfo);
        }
        else
        {
            list = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEqueFoundryList(UpGoodList, CurrChildSetInfo);
        }

        int k = 0;
        for (int i = 0; i < currChildui.equipCount; i++)
        {
            if (list.Count <= k)
            {
                break;
            }
            if (upGoodsList[i].GoodQuality == 0 && upGoodsList[i].GoodStepLv == 0)
            {
                upGoodsList[i].SetGoods(list[k]);
                // Adds directly rather than through AddUpGood, so no duplicate check is made here.
                UpGoodList.Add(list[k].ID);
                k++;
            }
        }
        if (k == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531715));
        }

        bRefreshRatio = true;
    }

    /// <summary>
    /// Keeps the IDs whose goods have isSafeLcok equal to 1; Btn_DZ opens the unlock window when
    /// this list is non-empty and the player's SafeFlag is 1.
    /// </summary>
    public List<uint> GetNeedLockGoodsByID(List<uint> list)
    {
        List<uint> newList = new List<uint>();
        for (int i = 0; i < list.Count; i++)
        {
            if (UnitySingleton<GoodsManager>.Instance.GetGoods((int)list[i]).isSafeLcok == 1)
                newList.Add(list[i]);

        }
        if (newList != null)
            return newList;
        else
            return null;
    }
    /// <summary>
    /// Position tabs are handled before the button switch. A suffix that does not parse leaves pos
    /// at 0, which SetGoodsIndex then looks up like any other position.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Pos_"))
        {
            int pos = 0;
            string[] s = btnName.Split('_');
            if (s.Length > 1)
            {
                int.TryParse(s[1], out pos);
                SetPosCheckShow(gridPos.transform.FindChild(btnName));

                SetGoodsIndex(pos);
            }
        }
        else
        {
            switch (btnName)
            {
                case "Btn_Help":
                    if (currFCInfo == null) return;
                    if (currFCInfo.ResultItems == 0) return;
                    UnitySingleton<UIManager>.Instance.ShowHelp(currFCInfo.HelpIndex, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);

                    break;
                case "Btn_OneKeyIn":
                    // With no usable compose entry, each known type shows its own tip; any other
                    // type skips the tip and goes on to OneKeyPutIn.
                    if (bigType == 0) return;
                    if (currFCInfo == null || currFCInfo.ResultItems == 0)
                    {

                        switch (bigType)
                        {
                            case 1:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531705));
                                return;
                            case 2:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531709));
                                return;
                            case 81:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532630));
                                return;
                            case 21:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(533021));
                                return;
                            case 51:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531721));
                                return;
                        }
                    }
                    OneKeyPutIn();

                    break;
                case "Btn_DZ":
                    // The lock check comes first, even before the type check, so locked items
                    // block forging in every case.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && GetNeedLockGoodsByID(UpGoodList).Count > 0)
                    {
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                        return;
                    }
                    if (bigType == 0) return;
                    if (currFCInfo == null || currFCInfo.ResultItems == 0)
                    {
                        switch (bigType)
                        {
                            case 1:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531705));
                                return;
                            case 2:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531709));
                                return;
                            case 81:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532630));
                                return;
                            case 21:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(533021));
                                return;
                            case 51:
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531721));
                                return;
                        }
                    }
                    // Both flags hold the result of the last SetRatioSHow, which runs after every
                    // change flagged by bRefreshRatio.
                    if (!bHaveMakeGoods)
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(currFCInfo.goodsindex);
                        return;
                    }
                    if (!bCanMeke)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531717));
                        return;
                    }
                    // Types 81 and 21 need at least one collected item even when the other checks
                    // passed.
                    if (bigType == 81 || bigType == 21)
                    {
                        if(UpGoodList.Count <= 0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531717));
                            return;
                        }
                    }
                    // Below 7000 a confirmation is asked unless the key was stored. On OK the
                    // dialog's callback, OnMessageTip, does the send.
                    if (bigType == 81 && currFCInfo.Property < 7000)
                    {
                        if (LocalSetting.GetOnlineSetting(keyMoYin_HCRare) < 1)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(532642), MessageDisposType.MoYin_HCRare, OnMessageTip);
                        }
                        else
                        {
                            _SendHC();
                        }
                    }
                    else if (bigType == 21)
                    {
                        // For type 21 the threshold is checked against the chosen material's value
                        // when one is chosen, otherwise against Property.
                        if (CurrChoieProbability > 0)
                        {
                            if (currFCInfo.GetEquFCompose(CurrChoieProbability) < 7000)
                            {
                                if (LocalSetting.GetOnlineSetting(keyRideEq_HCRare) < 1)
                                {
                                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(532642), MessageDisposType.RideEq_HCRare, OnMessageTip);
                                }
                                else
                                {
                                    _SendHC();
                                }
                            }
                            else
                            {
                                _SendHC();
                            }

                        }
                        else
                        {
                            if (currFCInfo.Property < 7000)
                            {
                                if (LocalSetting.GetOnlineSetting(keyRideEq_HCRare) < 1)
                                {
                                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(532642), MessageDisposType.RideEq_HCRare, OnMessageTip);
                                }
                                else
                                {
                                    _SendHC();
                                }
                            }
                            else
                            {
                                _SendHC();
                            }
                        }
                    }
                    else
                    {
                        _SendHC();
                    }
                    break;
                case "Btn_CloseUI":
                    Hide();
                    break;
                case "Btn_DownGood":
                    CurrChoieProbability = 0;
                    SetChioseProbability();
                    break;
                case "objProbability":
                    uiEqufouProbability.Show();
                    break;
            }
        }

    }
    /// <summary>
    /// Copies UpGoodList into nEquipID with num as its length, leaving the array unset when the
    /// list is empty. nMaterialIndex carries the chosen material's id, 0 when none. currFCInfo must
    /// be set, as Btn_DZ and OnMessageTip ensure.
    /// </summary>
    private void _SendHC()
    {
        MSGC2S_MISC_EQUIP_FOUNDRY msg = new MSGC2S_MISC_EQUIP_FOUNDRY();

        if (UpGoodList.Count > 0)
        {
            msg.num = (uint)UpGoodList.Count;
            msg.nEquipID = new uint[msg.num];
            for (int i = 0; i < UpGoodList.Count; i++)
            {
                msg.nEquipID[i] = UpGoodList[i];
            }
        }
        else
        {
            msg.num = 0;
        }

        msg.resultItemID = (uint)currFCInfo.ResultItems;
        msg.nMaterialIndex = (uint)CurrChoieProbability;
        byte[] sendData = MySerializer.Serialize(msg);
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(sendData);
    }

    /// <summary>
    /// Only the OK button sends. A ticked check box stores 1 under the type's key so later forges
    /// skip the dialog.
    /// </summary>
    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.MoYin_HCRare:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                        LocalSetting.SetOnlineSetting(keyMoYin_HCRare, 1);

                    _SendHC();
                }
                break;
            case MessageDisposType.RideEq_HCRare:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                        LocalSetting.SetOnlineSetting(keyRideEq_HCRare, 1);

                    _SendHC();
                }
                break;
        }
    }

    /// <summary>
    /// Written only by SetRatioSHow and read by Btn_DZ.
    /// </summary>
    private bool bHaveMakeGoods;
    private bool bCanMeke;
    /// <summary>
    /// IDs of the items placed as materials, and the list _SendHC sends. It is static so DelUpGood
    /// and the static readers can reach it; SetGoodsIndex, SetPeiShiUpGoods and Hide clear it.
    /// </summary>
    public static List<uint> UpGoodList = new List<uint>();
    /// <summary>
    /// Applies the static flags in a fixed order. Put-in runs before the ratio check, so the
    /// bRefreshRatio it sets is handled in the same frame. The probability refresh runs last, so
    /// its success text replaces the one SetRatioSHow wrote when both are pending.
    /// </summary>
    void FixedUpdate()
    {

        if (CheckBiG)
        {
            SetOriginalData();
            CheckBiG = false;
        }
        if (bHideMe)
        {
            bHideMe = false;
            if (uiEquFouPut.gameObject.activeSelf)
                uiEquFouPut.Hide();
        }

        if (bPutInGoods)
        {
            PutEquipIn();
            bPutInGoods = false;
        }
        if (bRefreshRatio)
        {
            SetRatioSHow();
            bRefreshRatio = false;
        }

        if (bShowPut)
        {
            uiEquFouPut.ShowData();
            bShowPut = false;
        }
        if (equMakeResult > -1)
        {
            // Rebuilds the current selection, which clears UpGoodList and resets the slots through
            // SetGoodsIndex.
            UpdateOneGoods();
            if (equMakeResult == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501706));
            }
            else if (equMakeResult == 1)
            {
                // Deactivating before activating restarts the effect even if it was still active.
                objMakeEffect.SetActive(false);
                objMakeEffect.SetActive(true);
            }

            equMakeResult = -1;

        }

        if (bRefreshProbability)
        {
            bRefreshProbability = false;
            SetChioseProbability();
        }

    }

    /// <summary>
    /// Set by other code; the next FixedUpdate hides the item picker if it is open.
    /// </summary>
    public static bool bHideMe = false;

    //隐藏界面
    public override void Hide()
    {
        // Clears the selection chain, the three tiers and the placed materials; currChoicePos and
        // CurrChoieProbability are left as they are.
        currTypeInfo = null;
        currFUISetting = null;
        currChildui = null;
        currFCInfo = null;

        bigType = 0;
        subtype = 0;
        childtype = 0;
        UpGoodList.Clear();


        base.Hide();
    }

    /// <summary>
    /// Goods id of the material chosen in the probability picker, 0 when none. It is sent as
    /// nMaterialIndex and reset by SetGoodsIndex, SetRideUpGoods and Btn_DownGood.
    /// </summary>
    public static int CurrChoieProbability = 0;
    /// <summary>
    /// Set by other code once a material is chosen; the next FixedUpdate redraws the required slot
    /// and the rate through SetChioseProbability.
    /// </summary>
    static public bool bRefreshProbability = false;
}
