/*
 * Runs an arena window that lists challenge bosses of two kinds. For the selected boss it shows
 * the model, proficiency, attributes and drop goods, and it sends sweep and buy-count requests.
 * Show calls Init once to cache child objects by hierarchy path, then ShowMerBossList fills a
 * wrapped list sorted by level and selects the lowest entry. Outside code talks to the window
 * through public static flags: when bSelect, bSetSDlave, bRadisOver or bRefreshProfic is set, the
 * next FixedUpdate clears it and runs the matching refresh once. Button clicks arrive as object
 * names through _OnClick, and every view reads the shared selection in ShowMerBoss and
 * ShowMerBossItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIArena_Mercenary : UIWindow
{
    /// <summary>
    /// Guards Init so the hierarchy lookups run only once; OnInitializeitem also ignores wrap
    /// callbacks until this is true.
    /// </summary>
    bool bInit = false;
    /// <summary>
    /// Raised from outside; FixedUpdate clears it and calls RefMerBossList to redraw the row checks
    /// and the visible panel for the current ShowMerBoss.
    /// </summary>
    public static bool bSelect = false;

    public static Dictionary<int, int> Mer_Race = new Dictionary<int, int>()
    {
        {0,150213},
        {1,5701218},
        {2,5701219},
        {3,5701220},
        {4,5701221},
    };

    public static Dictionary<int, int> Mer_Position = new Dictionary<int, int>()
    {
        {1,5701227},
        {2,5701228},
        {3,5701229},
        {4,5701230},
    };

    public static Dictionary<int, int> Mer_LoseReason = new Dictionary<int, int>()
    {
        {1,5701232},
        {2,5701233},
        {3,5701234},
    };
    /// <summary>
    /// Which list is shown. ShowSaoDang, SendSaoDang, ShowEnter and SetSDlave branch on it to pick
    /// the time-window gate or the daily-count gate.
    /// </summary>
    MerBossType ShowMerBossType;
    /// <summary>
    /// Current selection, set to the lowest-level entry by ShowMerBossList. It is public static, so
    /// it can be replaced from outside; each refresh reads it anew.
    /// </summary>
    public static HeroRoom ShowMerBoss = null;
    /// <summary>
    /// List row that matches ShowMerBoss; its bOpen flag gates every LimitBoss action.
    /// </summary>
    public static Item_MerBoss ShowMerBossItem = null;
    /// <summary>
    /// Consumed by FixedUpdate, which calls RefreshMerProfic; that method indexes the proficiency
    /// dictionary directly, so raise this only after an entry for TargetHeroIndex exists.
    /// </summary>
    public static bool bRefreshProfic = false;

    //UI列表
    HeroRoom[] MerBossArray;
    
    Transform ObjChallenge;
    
    Transform ToggleS1;
    Transform ToggleS2;
    Transform CheckTogmark;

    //雇佣挑战列表
    Transform MerBossList;
    

    //拖动列表，裁减功能使用
    UIPanel Panel_MerBossList;
    UIScrollView ScrollView_MerBossList;
    UIMyWrapContent Wrap_MerBossList;
    SpringPanel Spring_MerBossList;

    //列表项
    Item_MerBoss[] Item_MerBosss;
    /// <summary>
    /// Number of pooled list rows, taken from MerBossList's child count in Init; the children must
    /// be named Item_MerBoss_1 to Item_MerBoss_N.
    /// </summary>
    byte Item_MerBoss_Num = 0;

    //属性面板
    Transform UIAttribute;
    UILabel LabInfo1;
    UILabel LabInfo2;

    //掉落物按钮
    GameObject Btn_Drop;

    //掉落物面板
    Transform UIDrop;
    Transform Goods_Panel;
    Transform Item_Goods;

    //模型按钮
    GameObject Btn_ModelInfo;

    //模型界面
    Transform UIModelInfo;
    Transform Models;
    Transform Model1;
    Item_UIModelShow ModelPos1;
    Transform Model2;
    Item_UIModelShow ModelPos2;
    UILabel Lab_OorT;
    GameObject Lab_First;
    UISlider Progress_Adept;
    UILabel Label_PNum;

    //购买提示面板
    Transform BuyInfo;
    UILabel Lab_Buy;

    /// <summary>
    /// Scale tweens for the sweep result rows, stored at the same index as Item_DL; FixedUpdate
    /// starts them one per tick for the first RadisResultNum rows.
    /// </summary>
    TweenScale[] tweenScales = new TweenScale[6];
    /// <summary>
    /// Countdown for the staggered result animation, lowered by 0.5 each FixedUpdate.
    /// ShowSaoDangResult sets it to RadisResultNum, so 3 results give 6 ticks, and the first 3 of
    /// those each start one tween.
    /// </summary>
    float TimeCount = 1.0f;

    //扫荡按钮
    GameObject Btn_SaoDang;
    
    //扫荡进入面板
    Transform UIEnterSD;
    UIGrid SDGrid;
    GameObject Sweep;
    Item_Good Good_SD;
    UILabel LabCount;
    GameObject Result;
    UILabel GoodsCount;
    Transform DL_Container;
    Item_Good[] Item_DL;
    GameObject Tips_Help;
    GameObject LabTip;
    /// <summary>
    /// Raised from outside when the use or buy counts change; FixedUpdate clears it and redraws the
    /// count label through SetSDlave.
    /// </summary>
    public static bool bSetSDlave = false;
    UILabel Num_SDlave;

    UIMercenaryTeam UIMercenaryTeam;

    //扫荡掉落物列表
    public static bool bRadisOver = false;
    public static int RadisResultNum = 0;
    public static int[] RadisIndex;
    public static int[] RadisNum;

    /// <summary>
    /// Next result row whose tween FixedUpdate will start; ShowSaoDangResult resets it to 0.
    /// </summary>
    int NowScale = 0;
    /// <summary>
    /// Set by ShowBuyInfo: 0 at VIP level 0, 1 when the bought count has reached the VIP allowance,
    /// 2 when more buys are allowed. SendBuy sends a purchase request only in state 2.
    /// </summary>
    int BuyState = 0;
    /// <summary>
    /// Resolves every widget by fixed path under ObjChallenge, so the prefab's names and nesting
    /// are part of the contract. A renamed child makes Transform.FindChild return null, and the
    /// next member access fails.
    /// </summary>
    void Init()
    {
        if (bInit) return;
        bInit = true;
        //初始化页面组件
        ObjChallenge = transform.FindChild("ObjChallenge");
        ToggleS1 = ObjChallenge.FindChild("Toggle/TogPanel/ToggleS1");
        ToggleS2 = ObjChallenge.FindChild("Toggle/TogPanel/ToggleS2");
        CheckTogmark = ObjChallenge.FindChild("Toggle/TogPanel/CheckTogmark");
        MerBossList = ObjChallenge.FindChild("MerBossList");
        Panel_MerBossList = MerBossList.GetComponent<UIPanel>();
        ScrollView_MerBossList = MerBossList.GetComponent<UIScrollView>();
        Wrap_MerBossList = MerBossList.GetComponent<UIMyWrapContent>();
        Spring_MerBossList = MerBossList.GetComponent<SpringPanel>();
        Item_MerBoss_Num = (byte)MerBossList.childCount;
        Item_MerBosss = new Item_MerBoss[Item_MerBoss_Num];
        for (byte i = 0; i < Item_MerBoss_Num; i++)
        {
            // Row slots use a 1-based name suffix, so slot i holds Item_MerBoss_(i+1);
            // OnInitializeitem parses that suffix to map a recycled object back to its slot.
            Item_MerBosss[i] = MerBossList.FindChild("Item_MerBoss_" + (i + 1)).GetComponent<Item_MerBoss>();
        }
        UIAttribute = ObjChallenge.FindChild("UIAttribute");
        LabInfo1 = UIAttribute.FindChild("LabInfo1").GetComponent<UILabel>();
        LabInfo2 = UIAttribute.FindChild("LabInfo2").GetComponent<UILabel>();
        Btn_Drop = ObjChallenge.FindChild("Btn_Drop").gameObject;
        UIDrop = ObjChallenge.FindChild("UIDrop");
        Goods_Panel = UIDrop.FindChild("Goods_Panel");
        Item_Goods = UIDrop.FindChild("Item_Goods");
        Btn_ModelInfo = ObjChallenge.FindChild("Btn_ModelInfo").gameObject;
        UIModelInfo = ObjChallenge.FindChild("UIModelInfo");
        Models = UIModelInfo.FindChild("Models");
        Model1 = Models.FindChild("Model1");
        ModelPos1 = Model1.FindChild("ModelPos1").GetComponent<Item_UIModelShow>();
        Model2 = Models.FindChild("Model2");
        ModelPos2 = Model2.FindChild("ModelPos2").GetComponent<Item_UIModelShow>();
        Lab_OorT = UIModelInfo.FindChild("ModelDown/Lab_OorT").GetComponent<UILabel>();
        Lab_First = UIModelInfo.FindChild("ModelDown/Lab_First").gameObject;
        Progress_Adept = UIModelInfo.FindChild("ModelDown/Lab_Adept/Progress_Adept").GetComponent<UISlider>();
        Label_PNum = Progress_Adept.transform.FindChild("Label_PNum").GetComponent<UILabel>();
        BuyInfo = ObjChallenge.FindChild("BuyInfo");
        Lab_Buy = BuyInfo.FindChild("Lab_Buy").GetComponent<UILabel>();
        Btn_SaoDang = ObjChallenge.FindChild("Btn_SaoDang").gameObject;

        UIEnterSD = ObjChallenge.FindChild("UIEnterSD");
        
        Sweep = UIEnterSD.FindChild("Sweep").gameObject;
        Result = UIEnterSD.FindChild("Result").gameObject;

        SDGrid = Result.transform.FindChild("DL_Container").GetComponent<UIGrid>();
        GoodsCount = Result.transform.FindChild("GoodsCount").GetComponent<UILabel>();
        DL_Container = Result.transform.FindChild("DL_Container");
        // The array is sized by child count, but only slots whose Item_DL(n) child exists are
        // filled; the matching tweenScales slot is taken from the same object.
        Item_DL = new Item_Good[DL_Container.childCount];
        for (int i = 0; i < DL_Container.childCount; i++)
        {
            if (DL_Container.FindChild("Item_DL" + (i + 1)))
            {
                Item_DL[i] = DL_Container.FindChild("Item_DL" + (i + 1)).GetComponent<Item_Good>();
                tweenScales[i] = Item_DL[i].gameObject.GetComponent<TweenScale>();
            }
        }


        Good_SD = Sweep.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        LabCount = Sweep.transform.FindChild("LabCount").GetComponent<UILabel>();

        Tips_Help = ObjChallenge.FindChild("Tips_Help").gameObject;

        LabTip = ObjChallenge.FindChild("LabTip").gameObject;
        
        Num_SDlave = ObjChallenge.FindChild("Num_SDlave").GetComponent<UILabel>();
        UIMercenaryTeam = ObjChallenge.FindChild("UIMercenaryTeam").GetComponent<UIMercenaryTeam>();
    }
    /// <summary>
    /// 打开窗口
    /// </summary>
    public override void Show()
    {
        // Init must run first because ShowMerBossList uses the cached references; the window
        // always opens on the NoLimitBoss list.
        Init();
        ShowMerBossList(MerBossType.NoLimitBoss);
        ObjChallenge.gameObject.SetActive(true);
        base.Show();
    }
    //显示列表
    void ShowMerBossList(MerBossType TheType)
    {
        // The type is stored before the empty check, so an empty array switches the type while the
        // rows, toggle mark and selection keep their old contents.
        ShowMerBossType = TheType;
        if (ShowMerBossType == MerBossType.LimitBoss)
        {
            // DataManager is asked with 1 for the LimitBoss list and 0 for the other list.
            MerBossArray = UnitySingleton<DataManager>.Instance.GetMerBossArray(1);
            if (MerBossArray.Length <= 0)
                return;
            // Moves the check mark onto the pressed toggle and swaps which count label is visible.
            CheckTogmark.position = ToggleS2.position;
            LabTip.SetActive(true);
            Num_SDlave.gameObject.SetActive(false);
        }
        else
        {
            MerBossArray = UnitySingleton<DataManager>.Instance.GetMerBossArray(0);
            if (MerBossArray.Length <= 0)
                return;
            CheckTogmark.position = ToggleS1.position;
            LabTip.SetActive(false);
            Num_SDlave.gameObject.SetActive(true);
        }
        if (MerBossArray.Length <= 0)
            return;

        //数组从小到大排序
        for (int i = 0; i < MerBossArray.Length - 1; i++)
        {
            for (int j = i + 1; j < MerBossArray.Length; j++)
            {
                if (MerBossArray[j].Lv < MerBossArray[i].Lv)
                {
                    HeroRoom T = MerBossArray[j];
                    MerBossArray[j] = MerBossArray[i];
                    MerBossArray[i] = T;
                }
            }
        }

        // The lowest-level boss becomes the selection each time the list is rebuilt.
        ShowMerBoss = MerBossArray[0];
        // Wrap indices run from 0 downward, and OnInitializeitem maps them to array positions with
        // Abs. For 5 bosses the range is -4..0; a single boss uses -1..0.
        Wrap_MerBossList.minIndex = (MerBossArray.Length == 1) ? -1 : (1 - MerBossArray.Length);
        Wrap_MerBossList.maxIndex = 0;
        // Fills the pooled rows directly for the first screen and hides rows beyond the array
        // length; later scrolling goes through OnInitializeitem.
        for (int i = 0; i < Item_MerBoss_Num; i++)
        {
            if (i >= MerBossArray.Length)
                Item_MerBosss[i].Hide();
            else
                Item_MerBosss[i].SetData(MerBossArray[i]);
        }
        // Row 0 holds MerBossArray[0] after the fill above, so it matches ShowMerBoss.
        ShowMerBossItem = Item_MerBosss[0];

        Wrap_MerBossList.onInitializeItem = OnInitializeitem;
        // Stops any running spring, resets scroll and clipping, and puts the list at a fixed local
        // position so a type switch starts at the top. That position must match the prefab layout.
        Spring_MerBossList.enabled = false;
        ScrollView_MerBossList.ResetPosition();
        Panel_MerBossList.clipOffset = Vector2.zero;
        MerBossList.localPosition = new Vector3(488, 235, 0);
        

        // A rebuild always returns to the model view, not the drop view.
        ShowMerBossModel();
        //根据挑战状态开关扫荡按钮
        SetSDlave();
        // Sweeping is offered only for bosses that already have a proficiency entry.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData.ContainsKey(ShowMerBoss.TargetHeroIndex))
            Btn_SaoDang.SetActive(true);
        else
            Btn_SaoDang.SetActive(false);
    }
    //刷新列表
    void RefMerBossList()
    {
        for (int i = 0; i < Item_MerBoss_Num; i++)
        {
            Item_MerBosss[i].SetCheck();
        }
        if (Btn_ModelInfo.activeSelf)
            ShowDrop();
        else
            ShowMerBossModel();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData.ContainsKey(ShowMerBoss.TargetHeroIndex))
            Btn_SaoDang.SetActive(true);
        else
            Btn_SaoDang.SetActive(false);
        Models.localRotation = Quaternion.identity;
    }

    //----对列表重绘事件的宿主函数----
    void OnInitializeitem(GameObject Obj, int wrapIndex, int realIndex)
    {
        // Wrapping matters only when there are more bosses than pooled rows. With 4 rows and 4
        // bosses, 4 < 5 returns early, so the initial fill stays final.
        if (MerBossArray.Length < Item_MerBoss_Num + 1 || !bInit)
            return;
        if (Obj.name.StartsWith("Item_MerBoss_"))
        {
            int Index = 0;
            // The name suffix gives the 1-based slot number used to index Item_MerBosss.
            int.TryParse(Obj.name.Replace("Item_MerBoss_", string.Empty), out Index);

            // Positive realIndex lies before the first entry and is hidden; zero or negative maps
            // to array position Abs(realIndex), bounds-checked before use.
            if (realIndex > 0)
            {
                Item_MerBosss[Index - 1].Hide();
            }
            else
            {
                int localIndex = Mathf.Abs(realIndex);
                if (MerBossArray.Length > localIndex)
                    Item_MerBosss[Index - 1].SetData(MerBossArray[localIndex]);
            }
        }
    }
    /// <summary>
    /// Builds one line per property with NGUI colour tags ([RRGGBBAA]...[-]). The text is cleared
    /// first so that repeated clicks do not append duplicates.
    /// </summary>
    void ShowAttribute()
    {
        LabInfo1.text = string.Empty;
        for(byte i = 0;i<ShowMerBoss.PropList.Propertys.Count;i++)
        {
            LabInfo1.text += "[FFD283FF]" + UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(ShowMerBoss.PropList.Propertys[i].Type).NameIndex) + ":[-]          \t" + ShowMerBoss.PropList.Propertys[i].Value + "\n";
        }
        LabInfo2.text ="英雄特点:[00ff00ff]"+ UnitySingleton<DataManager>.Instance.GetString(ShowMerBoss.PropList.Feature)+"[-]";
        UIAttribute.gameObject.SetActive(true);
    }
    public void HiedAttribute()
    {
        UIAttribute.gameObject.SetActive(false);
    }
    //显示掉落
    void ShowDrop()
    {
        int Proficiency = 0;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData.ContainsKey(ShowMerBoss.TargetHeroIndex))
            Proficiency = UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData[ShowMerBoss.TargetHeroIndex];
        List<HeroGoods> list = new List<HeroGoods>();
        // A null drop list is logged only when LOG.LogError is on, and the empty list then hides
        // every goods row.
        if (ShowMerBoss.GetDropGoodsByProfic(Proficiency) != null)
        {
            list = ShowMerBoss.GetDropGoodsByProfic(Proficiency);
        }
        else if (LOG.LogError)
            Debug.LogError(Proficiency + "熟练度对应掉落物品有错误");
        HeroGoods[] goods = list.ToArray();
        // With enough children, the first goods.Length are reused and the rest hidden. Otherwise
        // existing children are reused and clones of the Item_Goods template are added, so the
        // pool grows to the longest list shown and is never shrunk.
        if (Goods_Panel.childCount >= goods.Length)
        {
            for (int i = 0; i < Goods_Panel.childCount; i++)
            {
                GameObject Obj = Goods_Panel.GetChild(i).gameObject;
                if (i < goods.Length)
                {
                    Obj.GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].Name), 0, false);
                    Obj.SetActive(true);
                }
                else
                    Obj.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < goods.Length; i++)
            {
                GameObject Obj;
                if (i >= Goods_Panel.childCount)
                {
                    Obj = (Instantiate(Item_Goods) as Transform).gameObject;
                    Obj.transform.parent = Goods_Panel;
                    Obj.transform.localScale = Vector3.one;
                }
                else
                    Obj = Goods_Panel.GetChild(i).gameObject;
                Obj.GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].Name), 0, false);
                Obj.SetActive(true);
            }
        }
        // Re-enabling the grid makes it lay out the rows that were just activated or added.
        Goods_Panel.GetComponent<UIGrid>().enabled = true;

        // Swapping these buttons is also the state flag that RefMerBossList checks to tell which
        // view is open.
        Btn_Drop.SetActive(false);
        Btn_ModelInfo.SetActive(true);
        UIModelInfo.gameObject.SetActive(false);
        UIDrop.gameObject.SetActive(true);
    }
    /// <summary>
    /// Uses the dictionary indexer, which throws KeyNotFoundException when the boss has no
    /// proficiency entry; see bRefreshProfic.
    /// </summary>
    void RefreshMerProfic()
    {
        float ShowValue = (float)UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData[ShowMerBoss.TargetHeroIndex];
        float MaxValue = UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.MaxProfic;
        Label_PNum.text = ShowValue + "/" + MaxValue;
        // Slider fill is the current/max ratio; 30 of 100 gives 0.3.
        Progress_Adept.value = ShowValue / MaxValue;
        Lab_First.SetActive(false);
    }
    //显示模型信息
    void ShowMerBossModel()
    {

        // A boss has one or two monster models. With one, the second slot is shown with model 0
        // and its children destroyed, so a model left from the previous boss is cleared. With two,
        // the second is offset along x by Distance.
        if (ShowMerBoss.mID.Length == 1)
        {
            ModelPos1.ShowModel((int)UnitySingleton<DataManager>.Instance.GetMonster((uint)ShowMerBoss.mID[0]).baseProperty.ModelID, 0, ShowMerBoss.fScale[0], 0, 3, 180, true);
            Model1.localPosition = Vector3.zero;

            ModelPos2.ShowModel(0, 0, ShowMerBoss.fScale[0], 0, 3, 180, true);
            ModelPos2.transform.DestroyChildren();
        }
        else if (ShowMerBoss.mID.Length == 2)
        {
            ModelPos1.ShowModel((int)UnitySingleton<DataManager>.Instance.GetMonster((uint)ShowMerBoss.mID[0]).baseProperty.ModelID, 0, ShowMerBoss.fScale[0], 0, 3, 180, true);
            Model1.localPosition = Vector3.zero;

            ModelPos2.ShowModel((int)UnitySingleton<DataManager>.Instance.GetMonster((uint)ShowMerBoss.mID[1]).baseProperty.ModelID, 0, ShowMerBoss.fScale[1], 0, 3, 180, true);
            Model2.localPosition = new Vector3(ShowMerBoss.Distance, 0, 0);
        }
        else
        {
            Debug.LogError("模型配置不正确");
        }
        // PlayerNum 1 selects one text key and any other value selects the other.
        Lab_OorT.text = (ShowMerBoss.PlayerNum == 1) ? UnitySingleton<DataManager>.Instance.GetString(500207) : UnitySingleton<DataManager>.Instance.GetString(5701222);

        float ShowValue = 0;
        float MaxValue = UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.MaxProfic;
        // Without a proficiency entry the bar shows 0/max and the Lab_First marker is shown
        // instead.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData.ContainsKey(ShowMerBoss.TargetHeroIndex))
        {
            ShowValue = (float)UnitySingleton<PlayerManager>.Instance.MainPlayer.myMerProficData.dicPlayerMerProficData[ShowMerBoss.TargetHeroIndex];
            Label_PNum.text = ShowValue + "/" + MaxValue;
            Progress_Adept.value = ShowValue / MaxValue;
            Lab_First.SetActive(false);
        }
        else
        {
            Label_PNum.text = "0/" + MaxValue;
            Progress_Adept.value = 0;
            Lab_First.SetActive(true);
        }
        Btn_ModelInfo.SetActive(false);
        Btn_Drop.SetActive(true);
        UIDrop.gameObject.SetActive(false);
        UIModelInfo.gameObject.SetActive(true);
    }

    //显示扫荡页面
    void ShowSaoDang()
    {

        // LimitBoss gate: blocked when heroroomlimit is positive and the boss start time in
        // seconds is below heroroomlimittime; for example 20:30 gives 73800, and a stored 75000
        // blocks. A closed row (bOpen false) also blocks. SendSaoDang and ShowEnter repeat these
        // checks, so change all three together.
        if (ShowMerBossType == MerBossType.LimitBoss)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimit") > 0
                 && ShowMerBoss.StartHour * 3600 + ShowMerBoss.StartMin * 60 < UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimittime")
                 )
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701225));
                return;
            }
            if (!ShowMerBossItem.bOpen)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701252));
                return;
            }
        }
        else
        {

            // Daily gate: blocked once used reaches bought plus DailyMaxCount. With 5 used, 1
            // bought and a daily limit of 5, 5 >= 6 is false, so the sweep is allowed.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount") >= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701224));
                return;
            }
        }

        // Shows the consumable the sweep needs. The count is red while owned is below required,
        // for example 2/3, and green otherwise.
        Good_SD.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ShowMerBoss.RadisGoodsName), 0, false);

        int num = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(ShowMerBoss.RadisGoodsName);
        int sum = ShowMerBoss.RaidsGoodsCount;
        string strCount = num + "/" + sum;
        LabCount.text = (num < sum) ? MyColor.SetColor(strCount, EMyColor.Red) : MyColor.SetColor(strCount, EMyColor.Green);

        Sweep.SetActive(true);
        Result.SetActive(false);
        UIEnterSD.gameObject.SetActive(true);
    }

    //发送扫荡
    void SendSaoDang()
    {

        if (ShowMerBossType == MerBossType.LimitBoss)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimit") > 0
                 && ShowMerBoss.StartHour * 3600 + ShowMerBoss.StartMin * 60 < UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimittime")
                 )
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701225));
                return;
            }
            if (!ShowMerBossItem.bOpen)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701252));
                return;
            }
        }
        else
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount") >= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701224));
                return;
            }
        }

        // The request carries only the boss's TargetHeroIndex; results come back through the Radis
        // static fields and bRadisOver.
        MSGC2S_HEROROOM_RADIS m = new MSGC2S_HEROROOM_RADIS();
        m.heroindex = ShowMerBoss.TargetHeroIndex;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(m));
    }

    //显示扫荡结果
    void ShowSaoDangResult()
    {
        for (int i = 0; i < Item_DL.Length; i++)
        {
            if (i >= RadisResultNum)
            {
                Item_DL[i].gameObject.SetActive(false);
                continue;
            }
            Item_DL[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(RadisIndex[i]), RadisNum[i], false);
            Item_DL[i].transform.localScale = Vector3.zero;
        }

        // Restarts the animation from the first row, with two ticks of countdown per result.
        NowScale = 0;
        TimeCount = RadisResultNum;
        SDGrid.enabled = true;

        // Re-reads the owned count, which the sweep may have changed, so a repeat sweep shows the
        // current total.
        int num = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(ShowMerBoss.RadisGoodsName);
        int sum = ShowMerBoss.RaidsGoodsCount;
        string strCount = num + "/" + sum;
        GoodsCount.text = (num < sum) ? MyColor.SetColor(strCount, EMyColor.Red) : MyColor.SetColor(strCount, EMyColor.Green);
        Sweep.SetActive(false);
        Result.SetActive(true);
    }
    public void HideSaoDang()
    {
        UIEnterSD.gameObject.SetActive(false);
    }
    //显示队伍选择窗
    void ShowEnter()
    {
        if (ShowMerBossType == MerBossType.LimitBoss)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimit") > 0
                 && ShowMerBoss.StartHour * 3600 + ShowMerBoss.StartMin * 60 < UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomlimittime")
                 )
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701225));
                return;
            }
            if (!ShowMerBossItem.bOpen)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701252));
                return;
            }
        }
        else
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount") >= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.DailyMaxCount)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701224));
                return;
            }
        }
        UIMercenaryTeam.Show();
    }
    void ShowHelp()
    {
        Tips_Help.SetActive(true);
    }
    public void HideHelp()
    {
        Tips_Help.SetActive(false);
    }
    /// <summary>
    /// The LimitBoss list shows the tip label instead of a counter. Otherwise the label shows
    /// used/total, where total is bought plus daily; 3/6 is green and 6/6 is red.
    /// </summary>
    void SetSDlave()
    {
        if (ShowMerBossType == MerBossType.LimitBoss)
        {
            LabTip.gameObject.SetActive(true);
            Num_SDlave.gameObject.SetActive(false);
            return;
        }

        HeroRoomList data = UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists;
        int num1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroomusecount");
        int num2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount") + data.DailyMaxCount;
        string str = num1 + "/" + num2;
        Num_SDlave.text = (num1 < num2) ? MyColor.SetColor(str, EMyColor.Green) : MyColor.SetColor(str, EMyColor.Red);
    }
    /// <summary>
    /// Composes the buy prompt from three text parts chosen by VIP level and remaining buys, and
    /// records the case in BuyState for SendBuy.
    /// </summary>
    void ShowBuyInfo()
    {
        int vipLv = MyVip.vipLV;
        string str1 = "";
        string str2 = "";
        string str3 = "";
        if (vipLv == 0)
        {
            BuyState = 0;
            str1 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531061), UnitySingleton<DataManager>.Instance.GetFirstPrivilegeValue((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT));
            str2 = UnitySingleton<DataManager>.Instance.GetString(531062);
            str3 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531058),
                UnitySingleton<DataManager>.Instance.GetFirstPrivilegeNum((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT), UnitySingleton<DataManager>.Instance.GetFirstPrivilegeValue((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT));
        }
        else
        {
            int num1 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount");
            int num2 = MyVip.GetVipCountByIndex((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT);
            int num3 = UnitySingleton<DataManager>.Instance.GetNextPrivilegeNum((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT);
            // num1 is the bought count and num2 the allowance at the current VIP level. When num3
            // (the next-level privilege number) is 0, the third part is a fixed string instead of
            // the next-level figures.
            if (num1 >= num2)
            {
                BuyState = 1;
                if (num3 == 0)
                {
                    str1 = UnitySingleton<DataManager>.Instance.GetString(531060);
                    str2 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vipLv, MyColor.GetColor(num1 + "/" + num2, EMyColor.Red));
                    str3 = UnitySingleton<DataManager>.Instance.GetString(531059);
                }
                else
                {
                    str1 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531061), num3);
                    str2 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vipLv, MyColor.GetColor(num1 + "/" + num2, EMyColor.Red));
                    str3 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531058),
                UnitySingleton<DataManager>.Instance.GetNextPrivilegeNum((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT), UnitySingleton<DataManager>.Instance.GetNextPrivilegeValue((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT));
                }
            }
            else
            {
                BuyState = 2;
                // The displayed price comes from the current bought count, so it can rise with
                // each purchase.
                str1 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531057),
                    UnitySingleton<DataManager>.Instance.GetBuyCostByCount(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("heroroombuycount")), UnitySingleton<DataManager>.Instance.GetString(5701203));
                if (num3 == 0)
                {
                    str2 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vipLv, MyColor.GetColor(num1 + "/" + num2, EMyColor.Green));
                    str3 = UnitySingleton<DataManager>.Instance.GetString(531059);
                }
                else
                {
                    str2 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vipLv, MyColor.GetColor(num1 + "/" + num2, EMyColor.Green));
                    str3 = String.Format(UnitySingleton<DataManager>.Instance.GetString(531058),
                UnitySingleton<DataManager>.Instance.GetNextPrivilegeNum((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT), UnitySingleton<DataManager>.Instance.GetNextPrivilegeValue((int)VIPRIGHTIDS.PRIVILEGE_HEROROOM_COUNT));
                }
            }
        }
        Lab_Buy.text = str1 + str2 + str3;

        BuyInfo.gameObject.SetActive(true);
    }
    /// <summary>
    /// Outside state 2 the button opens the recharge window on its VIP page and records reopen data
    /// for returning here; in state 2 it checks gems against BuyCost before sending the request.
    /// </summary>
    void SendBuy()
    {
        if (BuyState != 2)
        {
            UIManager.SetUIReOpenData(UI_ID_NAME.UIGameActive, UI_ID_NAME.UIRechargeSystem);
            UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
            return;
        }

        if (GameCurrency.Gem < UnitySingleton<DataManager>.Instance.xmlheroroom.HeroRoomLists.BuyCost)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(300017));
            return;
        }

        MSGC2S_HEROROOM_BUYCOUNT m = new MSGC2S_HEROROOM_BUYCOUNT();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(m));
        HideBuyInfo();
    }
    public void HideBuyInfo()
    {
        BuyInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the clicked object's name; both BtnEnterSD and Btn_SDAgain send a sweep
    /// request.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "ToggleS1":
                ShowMerBossList(MerBossType.NoLimitBoss);
                break;
            case "ToggleS2":
                ShowMerBossList(MerBossType.LimitBoss);
                break;
            case "Btn_Attribute":
                ShowAttribute();
                break;
            case "Btn_Drop":
                ShowDrop();
                break;
            case "Btn_ModelInfo":
                ShowMerBossModel();
                break;
            case "Btn_SaoDang":
                ShowSaoDang();
                break;
            case "BtnEnterSD":
                SendSaoDang();
                break;
            case "Btn_SDAgain":
                SendSaoDang();
                break;
            case "Btn_Enter":
                ShowEnter();
                break;
            case "Btn_Help":
                ShowHelp();
                break;
            case "Btn_AddNum":
                ShowBuyInfo();
                break;
            case "btn_buy":
                SendBuy();
                break;
        }
    }

    /// <summary>
    /// Each flag is cleared before its handler runs, so a flag raised again during the handler is
    /// seen on the next tick. Handlers run in a fixed order: list refresh, counts, sweep results,
    /// proficiency.
    /// </summary>
    public void FixedUpdate()
    {
        if (bSelect)
        {
            bSelect = false;
            RefMerBossList();
        }
        if (bSetSDlave)
        {
            bSetSDlave = false;
            SetSDlave();
        }
        if (bRadisOver)
        {
            bRadisOver = false;
            ShowSaoDangResult();
        }
        if (bRefreshProfic)
        {
            bRefreshProfic = false;
            RefreshMerProfic();
        }


        // Starts one result tween per tick until NowScale reaches RadisResultNum; the countdown
        // keeps running after that but starts nothing more.
        if (TimeCount > 0)
        {
            TimeCount -= 0.5f;
            if (NowScale < RadisResultNum)
            {
                tweenScales[NowScale].ResetToBeginning();
                tweenScales[NowScale].PlayForward();
                NowScale++;
            }
        }

    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }
}
