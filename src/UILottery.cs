/*
 * Runs a four-tab draw window (equip, totem, RelEquip and MoLing). Each tab has its own config,
 * cost buttons, item ring, marker and reward grid, all cached once by Init. A cost-button click
 * checks the player's goods against the selected config, may offer to cover a shortfall with gems,
 * and then sends a draw request. The server's reply arrives in Reward, which locks the buttons and
 * starts the HorseRacelamp coroutine to walk the marker round the ring to each won position. When
 * the walk ends it raises isGetRewardData, and FixedUpdate polls that flag to build the result
 * panel through ShowGoods and ShowEnd. The shared fields lotteryType, number and SelectLv are set
 * by clicks and reused by the request, the reward lookups and the button toggling, while showType
 * decides which tab each refresh touches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class UILottery : UIWindow
{
    static public int checkType = 0;
    /// <summary>
    /// Tab to open on the next Show. It is written by SetGoWayInfo, and Show resets it to
    /// NULL_LOTTERY after using it, so it applies once. While it is NULL_LOTTERY, Show falls back
    /// to the equip tab.
    /// </summary>
    static public LotteryType wantShowType = LotteryType.NULL_LOTTERY;

    private const string GemNotEnough = "Key_GemNotEnough";
    /// <summary>
    /// Pause after the marker lands on a won item. UpdateTotemInfo and UpdateMoLingInfo also use it
    /// as the threshold at which their one-second tick fires.
    /// </summary>
    const float HRL_STOP_GET_TIME = 0.01f;
    /// <summary>
    /// Delay per marker step in HorseRacelamp. A walk of n steps takes about n × 0.02 s, so 5 steps
    /// take about 0.1 s.
    /// </summary>
    const float HRL_ITEM_TIME = 0.02f;
    /// <summary>
    /// Pause after the last result is reached, before HorseRacelamp reports that it is finished.
    /// </summary>
    const float HRL_END_TIME = 0.08f;
    int index = 0;
    /// <summary>
    /// Guards Init so the hierarchy lookups run only once, even though both InitUI and Reward call
    /// it.
    /// </summary>
    bool bInit = false;
    UILabel labReward;
    UILabel labPrice;
    UISprite sprIcon;
    UILotteryRecord uiRecord;

    GameObject UIGoods;
    GameObject effectFly;
    GameObject objEnd;
    GameObject goodsList;
    UILabel labSeq;
    TweenPosition tp;

    /// <summary>
    /// Single-draw result slot, found as Item_Goods10. The ten-draw slots are Item_Goods0 to
    /// Item_Goods9, which is why Fly and CardFly treat an id of 10 or more as this slot.
    /// </summary>
    Item_lotteryReward item_one = new Item_lotteryReward();
    TweenScale ts_one = new TweenScale();
    ParticleSystem effect_one = new ParticleSystem();
    Item_lotteryReward[] item_ten = new Item_lotteryReward[10];
    TweenScale[] ts_ten = new TweenScale[10];
    ParticleSystem[] effect_ten = new ParticleSystem[10];
    /// <summary>
    /// Results of the last server reply, in order. HorseRacelamp walks to each entry's nPosition,
    /// and ShowGoods fills one slot per entry.
    /// </summary>
    List<LotteryReward_S2C> rewardList = new List<LotteryReward_S2C>();

    //换界面用
    GameObject objNomalLo;
    GameObject objTotemLo;
    GameObject ObjRelEquip;
    GameObject ObjMoLing;
    UIButton objNomalLoButton;
    UIButton objTotemLoButton;
    UIButton objRelEquipButton;
    UIButton objMoLingButton;
    Transform tranCheck;
    //金箍棒
    GameObject normalLotteryValue;
    UILabel normalLotteryValue_lab;
    GameObject totemLotteryValue;
    UILabel totemLotteryValue_lab;
    GameObject relequipLotteryValue;
    UILabel relequipLotteryValue_lab;
    GameObject molingLotteryValue;
    UILabel molingLotteryValue_lab;

    /// <summary>
    /// Per-tab counters. Init reads them from player int data, Reward overwrites them from
    /// nLotteryValue, and each is shown only in its own tab's Value label.
    /// </summary>
    int equip_Lottery_Value = 0;
    int rune_Lotery_Value = 0;
    int relequip_Lottery_Value = 0;
    int moling_Lottery_Value = 0;

    UIXBLog uilog;


    GameObject objStartEffect;
    ParticleSystem objEndEffect;
    UIButton button_shop;

    /// <summary>
    /// Tab currently open. It is kept across Hide, so ShowUIByType returns early when asked for the
    /// same tab again. ShowLotteryItem, CheckCost, ShowEnd and both countdowns all key off this
    /// value.
    /// </summary>
    LotteryType showType;
    /// <summary>
    /// Draw count parsed from the last cost-button name. TrySendLotteryAction reads it for the
    /// request flag and price, Reward for the walk setup and the free-draw refresh, and
    /// HorseRacelamp to decide whether to fill the reward grid.
    /// </summary>
    public static int number; //连抽次数
    /// <summary>
    /// Cost of the last request, taken from the config of the requested type. ShowEnd shows it next
    /// to the cost icon.
    /// </summary>
    public static int price = 0;
    /// <summary>
    /// Set from outside this class. FixedUpdate clears it and switches to the log view on its next
    /// step.
    /// </summary>
    public static bool IsCanOpenXBLOG = false;
    /// <summary>
    /// Set to false by Reward and back to true by ShowEnd or Show. Btn_Again ignores clicks while
    /// it is false.
    /// </summary>
    public static bool canLottery = true; //是否能进行操作
    public static string Key_L = "Key_Lottery";

    /// <summary>
    /// Draw level used for config lookups, for the request and for reward lookups. One value is
    /// shared by all four tabs, and ShowUIByType resets it to 1 on each tab change.
    /// </summary>
    public int SelectLv = 1;
    //等级选择
    UILabel[] BtnLotterys;
    UILabel[] BtnTotems;
    UILabel[] BtnRelEquips;
    UILabel[] BtnMoLings;
    Transform SelectLotteryBG;
    Transform SelectTotemBG;
    Transform SelectRelEquipBG;
    Transform SelectMoLingBG;
    //图腾
    GameObject objTotemYJ;
    GameObject totemYJGo;
    GameObject totemSoulGo;
    UILabel labEquipJF;
    UILabel labTotemSuiPian;
    UILabel labTotemRHHB;
    
    #region HorseRacelamp fields & method
    /// <summary>
    /// Enumerator of the marker walk that is running, kept so that Btn_Close can stop it.
    /// </summary>
    IEnumerator coroutineHRL;
    float updatetime = 0.6f;
    private List<Item_Lottery> equipItemLotteryList = new List<Item_Lottery>();
    private List<Item_Lottery> totemItemLotteryList = new List<Item_Lottery>();
    /// <summary>
    /// Time left in the current one-second totem countdown tick; it is reset to 1 each time
    /// NextFreeTime drops.
    /// </summary>
    float useTime = 1.0f;
    private List<Item_Lottery> relequipItemLotteryList = new List<Item_Lottery>();
    private List<Item_Lottery> molingItemLotteryList = new List<Item_Lottery>();
    float MoLinguseTime = 1.0f;
    #endregion
    #region UILottery.Equip Info
    private Lottery_NewBase equipLotteryConfig; //抽奖配置信息
    /// <summary>
    /// Set from the chosen tab's config type on every cost-button click. Btn_Again,
    /// SetButtonEnable, SetLotteryValueEnable, HideAllRewardItem and the reward lookups reuse it,
    /// so after a tab switch it can differ from showType.
    /// </summary>
    private byte lotteryType;                //当前抽奖类型
    //按钮
    private UISprite equipOneCostButtonSprite;     //抽奖按钮1
    private BoxCollider equipOneCostButtonCollider;
    private UISprite equipTenCostButtonSprite;    //抽奖按钮2
    private BoxCollider equipTenCostButtonCollider;
    //价值信息
    private UILabel labEquipOneCost;        //花费1抽所需装备精华的数量
    private UILabel labEquipTenCostWithDiscount; //花费10抽所需装备精华的数量


    private Transform equipItemLotteryMark; //抽奖的标志,应该位于某一个位置上
    private Vector3 equipItemLotteryMark_oriPosition; // 除了抽奖时，标记所处的原始位置
    //奖励容器
    private UIGrid equipRewardContainer;  //抽奖获得物品的栅格，动态加入抽奖物品,自动排列 
    private Item_lotteryReward[] equipRewardArray_ten;  //抽十次奖励

    #endregion

    #region UILottery.Totem Info
    static public MSGS2C_TOTEM_LOTTERY totemMsg;
    private UISprite totemOneCostButtonSprite;     //抽奖按钮1
    private BoxCollider totemOneCostButtonCollider;
    private UISprite totemTenCostButtonSprite;    //抽奖按钮2
    private BoxCollider totemTenCostButtonCollider;
    private UILabel labTotemFreeTime;   //图腾抽1次是否有时间显示
    private UILabel labTotemOneCost;        //花费图腾碎片
    private UILabel labTotemTenCostWithDiscount; //花费图腾碎片计算的数量
    private Lottery_NewBase totemLotteryConfig; //抽奖配置信息
    private Transform totemItemLotteryMark; //抽奖的标志,应该位于某一个位置上
    private Vector3 totemItemLotteryMark_oriposition; // 除了抽奖时，标记所处的原始位置
    private UIGrid totemRewardContainer;  //抽奖获得物品的栅格，动态加入抽奖物品,自动排列       	
    private Item_lotteryReward[] totemRewardArray_ten;  //抽十次奖励
    #endregion

    #region totem info
    // totem related
    private List<TotemLoResult> TotemRewardList = new List<TotemLoResult>();
    GameObject objTotemFRed;
    /// <summary>
    /// True when server time has reached the stored next-free time. It makes CheckCost treat a
    /// totem draw as affordable.
    /// </summary>
    bool bTotemOneFree = false;
    /// <summary>
    /// True while a totem countdown is running; UpdateTotemInfo does nothing unless it is set.
    /// </summary>
    bool bTotemTimeGO = false;
    string strTimeBase = "";
    /// <summary>
    /// Seconds until the next free totem draw, lowered by one for about every second of fixed
    /// steps.
    /// </summary>
    int NextFreeTime = 0;
    #endregion

    #region UILottery.RelEquip Info
    private UISprite relequipOneCostButtonSprite;     //抽奖按钮1
    private BoxCollider relequipOneCostButtonCollider;
    private UISprite relequipTenCostButtonSprite;    //抽奖按钮2
    private BoxCollider relequipTenCostButtonCollider;
    private UILabel labRelEquipOneCost;        //花费1抽所需装备精华的数量
    private UILabel labRelEquipTenCostWithDiscount; //花费10抽所需装备精华的数量
    private Lottery_NewBase relequipLotteryConfig; //抽奖配置信息
    private Transform relequipItemLotteryMark; //抽奖的标志,应该位于某一个位置上
    private Vector3 relequipItemLotteryMark_oriPosition; // 除了抽奖时，标记所处的原始位置
    private UIGrid relequipRewardContainer;  //抽奖获得物品的栅格，动态加入抽奖物品,自动排列
    private Item_lotteryReward[] relequipRewardArray_ten;  //抽十次奖励（预制尺寸很小，需要单独的缓存）
    #endregion

    #region UILottery.MoLing Info

    private UISprite molingOneCostButtonSprite;     //抽奖按钮1
    private BoxCollider molingOneCostButtonCollider;
    private UISprite molingTenCostButtonSprite;    //抽奖按钮2
    private BoxCollider molingTenCostButtonCollider;
    private UILabel labMoLingOneCost;        //花费1抽所需灵魄的数量
    private UILabel labMoLingTenCostWithDiscount; //花费10抽所需灵魄的数量
    private UILabel labMoLingFreeTime;   //附灵玉抽1次是否有时间显示
    private Lottery_NewBase molingLotteryConfig; //抽奖配置信息
    private Transform molingItemLotteryMark; //抽奖的标志,应该位于某一个位置上
    private Vector3 molingItemLotteryMark_oriPosition; // 除了抽奖时，标记所处的原始位置
    private UIGrid molingRewardContainer;  //抽奖获得物品的栅格，动态加入抽奖物品,自动排列
    private Item_lotteryReward[] molingRewardArray_ten;  //抽十次奖励（预制尺寸很小，需要单独的缓存）

    GameObject objMoLingFRed;
    /// <summary>
    /// MoLing counterparts of the totem free-draw fields, kept separately so that the two
    /// countdowns never share state.
    /// </summary>
    bool bMoLingOneFree = false;
    bool bMoLingTimeGO = false;
    string strMoLingTimeBase = "";
    int NextMoLingFreeTime = 0;


    #endregion

    /// <summary>
    /// Result of the last CheckLottery, stored statically so other code can read it without this
    /// window being open.
    /// </summary>
    public static bool RedTip = false;
    static bool lotteryTotemRed = false;

    static bool lotteryMoLingRed = false;
    /// <summary>
    /// Counted into the red-dot result and the equip tab's dot; CheckLottery sets it to 0 each time
    /// it runs.
    /// </summary>
    static int lotteryEquipNum = 0;
    //Unity Method and tool function  ****************
    bool isGetRewardData;

    /// <summary>
    /// True while HorseRacelamp runs. FixedUpdate waits for it to clear before it shows results.
    /// </summary>
    bool isRunHRL;

    /// <summary>
    /// Caches every widget the window uses, once. The paths are fixed hierarchy names, so a renamed
    /// node makes FindChild return null and the next member access throw. Level labels, reward
    /// grids and item rings are sized from child counts, not from config, and all four configs
    /// start at level 1.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objNomalLo = transform.FindChild("ObjNormal").gameObject;
        ObjRelEquip = transform.FindChild("ObjRelEquip").gameObject;
        ObjMoLing = transform.FindChild("ObjMoLing").gameObject;

        tranCheck = transform.FindChild("BtnList/Checkmark");
        labReward = transform.FindChild("UIGoods/Lab_Reward").GetComponent<UILabel>();
        labPrice = transform.FindChild("UIGoods/End/Lab_Price").GetComponent<UILabel>();
        sprIcon = transform.FindChild("UIGoods/End/Icon").GetComponent<UISprite>();
        objTotemYJ = transform.FindChild("UIGoods/objTotemYJ").gameObject;
        totemYJGo = objTotemYJ.transform.Find("YJ").gameObject;
        totemSoulGo = objTotemYJ.transform.Find("soul").gameObject;
        labTotemSuiPian = totemYJGo.transform.FindChild("Lab_TotemYJ").GetComponent<UILabel>();
        labTotemRHHB = totemSoulGo.transform.FindChild("Lab_TotemRHHB").GetComponent<UILabel>();
        labEquipJF = transform.FindChild("UIGoods/Lab_EquipJF").GetComponent<UILabel>();

        uiRecord = transform.FindChild("UIRecord").GetComponent<UILotteryRecord>();

        UIGoods = transform.FindChild("UIGoods").gameObject;
        objEnd = transform.FindChild("UIGoods/End").gameObject;
        effectFly = transform.FindChild("UIGoods/effect").gameObject;
        goodsList = transform.FindChild("UIGoods/GoodsList").gameObject;
        labSeq = UIGoods.transform.FindChild("Lab_Seq").GetComponent<UILabel>();

        tp = goodsList.GetComponent<TweenPosition>();

        item_one = transform.FindChild("UIGoods/GoodsList/Item_Goods10").GetComponent<Item_lotteryReward>();
        ts_one = item_one.GetComponent<TweenScale>();
        effect_one = item_one.transform.FindChild("effect").GetComponent<ParticleSystem>();
        // Slots Item_Goods0 to Item_Goods9 hold the ten-draw results. Each slot must carry a
        // TweenScale and an "effect" child with a ParticleSystem.
        for (int i = 0; i < 10; i++)
        {
            item_ten[i] = transform.FindChild("UIGoods/GoodsList/Item_Goods" + i).GetComponent<Item_lotteryReward>();
            ts_ten[i] = item_ten[i].GetComponent<TweenScale>();
            effect_ten[i] = item_ten[i].transform.FindChild("effect").GetComponent<ParticleSystem>();
        }
        // 开启抽奖等级条件
        transform.FindChild("BtnList/BtnTotemLoterry/Lock").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.TOTEM_DRILL, false) == false);
        transform.FindChild("BtnList/BtnRelEquip/Lock").gameObject.SetActive(false); // 符石没等级限制
        transform.FindChild("BtnList/BtnMoLing/Lock").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.MOLING, false)== false);
        
        #region Init UILottery.Totem 
        objTotemLo = transform.FindChild("ObjTotem").gameObject;
        objTotemFRed = objTotemLo.transform.FindChild("Frame/Center/Lottery_Totem_1/RedT").gameObject;
        labTotemFreeTime = objTotemLo.transform.FindChild("Frame/Center/Lottery_Totem_1/Btn_Label_Time").GetComponent<UILabel>();

        // Child i shows level totemLevels[i] only if the config has that many levels and the
        // player has reached it. For example, with levels {1,30,50}, player level 35 and four
        // children, the labels show 1 and 30 and the other two are hidden. Hidden labels keep
        // their old text.
        Transform tra = objTotemLo.transform.FindChild("Select_Level");
        BtnTotems = new UILabel[tra.childCount];
        int[] totemLevels = UnitySingleton<DataManager>.Instance.GetAllLotteryLvByType((int)eItemLotteryType.TOTEM_LOTTERY);
        for (int i = 0; i < tra.childCount; i++)
        {
            BtnTotems[i] = tra.GetChild(i).GetComponent<UILabel>();
            if (i < totemLevels.Length && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= totemLevels[i])
            {
                BtnTotems[i].text = totemLevels[i].ToString();
                BtnTotems[i].gameObject.SetActive(true);
            }
            else
            {
                BtnTotems[i].gameObject.SetActive(false);
            }
        }
        SelectTotemBG = objTotemLo.transform.FindChild("Check");
        //保存容器/
        totemRewardContainer = objTotemLo.transform.Find("Reward_Container").GetComponent<UIGrid>();
        // One reward slot per child of the grid. All start hidden, and HorseRacelamp fills them in
        // order during ten draws.
        totemRewardArray_ten = new Item_lotteryReward[totemRewardContainer.transform.childCount];
        for (int i = 0; i < totemRewardArray_ten.Length; i++)
        {
            totemRewardArray_ten[i] = totemRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            totemRewardArray_ten[i].gameObject.SetActive(false);
        }
        totemItemLotteryMark = objTotemLo.transform.Find("Frame/Item_Lottery_Mark");
        totemItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        // World position saved so that ShowTotem and the close buttons can put the marker back
        // after a walk has moved it.
        totemItemLotteryMark_oriposition = totemItemLotteryMark.position;

        Transform itemContain = objTotemLo.transform.Find("Item_Lottery");
        // Ring order follows child order, which is the order in which the marker steps through the
        // items.
        for (int i = 0; i < itemContain.childCount; ++i)
        {
            totemItemLotteryList.Add(itemContain.GetChild(i).GetComponent<Item_Lottery>());
        }

        //抽奖按钮s
        totemOneCostButtonSprite = objTotemLo.transform.Find("Frame/Center/Lottery_Totem_1").GetComponent<UISprite>();
        totemOneCostButtonCollider = totemOneCostButtonSprite.GetComponent<BoxCollider>();
        totemTenCostButtonSprite = objTotemLo.transform.Find("Frame/Center/Lottery_Totem_10").GetComponent<UISprite>();
        totemTenCostButtonCollider = totemTenCostButtonSprite.GetComponent<BoxCollider>();
        labTotemOneCost = totemOneCostButtonSprite.transform.FindChild("Gem/cost").GetComponent<UILabel>();
        labTotemTenCostWithDiscount = totemTenCostButtonSprite.transform.FindChild("Gem/cost_02").GetComponent<UILabel>();
        #endregion

        #region Init UILottery.Equip 
        //抽奖按纽s
        equipOneCostButtonSprite = objNomalLo.transform.Find("Frame/Center/Lottery_Equip_1").GetComponent<UISprite>();
        equipOneCostButtonCollider = equipOneCostButtonSprite.GetComponent<BoxCollider>();
        equipTenCostButtonSprite = objNomalLo.transform.Find("Frame/Center/Lottery_Equip_10").GetComponent<UISprite>();
        equipTenCostButtonCollider = equipTenCostButtonSprite.GetComponent<BoxCollider>();
        labEquipOneCost = equipOneCostButtonSprite.transform.FindChild("cost").GetComponent<UILabel>();
        labEquipTenCostWithDiscount = equipTenCostButtonSprite.transform.FindChild("cost_02").GetComponent<UILabel>();

        //等级
        #region Lv
        tra = objNomalLo.transform.FindChild("Select_Level");
        BtnLotterys = new UILabel[tra.childCount];
        int[] temp_int = UnitySingleton<DataManager>.Instance.GetAllLotteryLvByType((int)eItemLotteryType.EQUIP_LOTTERY);
        for (int i = 0; i < tra.childCount; i++)
        {
            BtnLotterys[i] = tra.GetChild(i).GetComponent<UILabel>();
            if (i < temp_int.Length && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= temp_int[i])
            {
                BtnLotterys[i].text = temp_int[i].ToString();
                BtnLotterys[i].gameObject.SetActive(true);
            }
            else
            {
                BtnLotterys[i].gameObject.SetActive(false);
            }
        }
        SelectLotteryBG = objNomalLo.transform.FindChild("Check");
        #endregion

        //保存容器/
        equipRewardContainer = objNomalLo.transform.Find("Reward_Container").GetComponent<UIGrid>();
        equipRewardArray_ten = new Item_lotteryReward[equipRewardContainer.transform.childCount];
        for (int i = 0; i < equipRewardArray_ten.Length; i++)
        {
            equipRewardArray_ten[i] = equipRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            equipRewardArray_ten[i].gameObject.SetActive(false);
        }
        equipItemLotteryMark = objNomalLo.transform.Find("Frame/Item_Lottery_Mark");
        equipItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        equipItemLotteryMark_oriPosition = equipItemLotteryMark.position;

        itemContain = objNomalLo.transform.Find("Item_Lottery");
        for (int i = 0; i < itemContain.childCount; ++i)
        {
            equipItemLotteryList.Add(itemContain.GetChild(i).GetComponent<Item_Lottery>());
        }
        #endregion

        #region Init UILottery.RelEquip 
        //抽奖按纽s
        relequipOneCostButtonSprite = ObjRelEquip.transform.Find("Frame/Center/Lottery_RelEquip_1").GetComponent<UISprite>();
        relequipOneCostButtonCollider = relequipOneCostButtonSprite.GetComponent<BoxCollider>();
        relequipTenCostButtonSprite = ObjRelEquip.transform.Find("Frame/Center/Lottery_RelEquip_10").GetComponent<UISprite>();
        relequipTenCostButtonCollider = relequipTenCostButtonSprite.GetComponent<BoxCollider>();
        labRelEquipOneCost = relequipOneCostButtonSprite.transform.FindChild("cost").GetComponent<UILabel>();
        labRelEquipTenCostWithDiscount = relequipTenCostButtonSprite.transform.FindChild("cost_02").GetComponent<UILabel>();

        //等级
        #region Lv
        tra = ObjRelEquip.transform.FindChild("Select_Level");
        BtnRelEquips = new UILabel[tra.childCount];
        int[] relEquipLevels = UnitySingleton<DataManager>.Instance.GetAllLotteryLvByType((int)eItemLotteryType.RELEQUIP_LOTTERY);
        for (int i = 0; i < tra.childCount; i++)
        {
            BtnRelEquips[i] = tra.GetChild(i).GetComponent<UILabel>();
            if (i < relEquipLevels.Length && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= relEquipLevels[i])
            {
                BtnRelEquips[i].text = relEquipLevels[i].ToString();
                BtnRelEquips[i].gameObject.SetActive(true);
            }
            else
            {
                BtnRelEquips[i].gameObject.SetActive(false);
            }
        }
        SelectRelEquipBG = ObjRelEquip.transform.FindChild("Check");
        #endregion

        //保存容器/
        relequipRewardContainer = ObjRelEquip.transform.Find("Reward_Container").GetComponent<UIGrid>();
        relequipRewardArray_ten = new Item_lotteryReward[relequipRewardContainer.transform.childCount];
        for (int i = 0; i < relequipRewardArray_ten.Length; i++)
        {
            relequipRewardArray_ten[i] = relequipRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            relequipRewardArray_ten[i].gameObject.SetActive(false);
        }
        relequipItemLotteryMark = ObjRelEquip.transform.Find("Frame/Item_Lottery_Mark");
        relequipItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        relequipItemLotteryMark_oriPosition = relequipItemLotteryMark.position;

        itemContain = ObjRelEquip.transform.Find("Item_Lottery");
        for (int i = 0; i < itemContain.childCount; ++i)
        {
            relequipItemLotteryList.Add(itemContain.GetChild(i).GetComponent<Item_Lottery>());
        }
        #endregion

        #region Init UILottery.MoLing 
        //抽奖按纽s
        molingOneCostButtonSprite = ObjMoLing.transform.Find("Frame/Center/Lottery_MoLing_1").GetComponent<UISprite>();
        molingOneCostButtonCollider = molingOneCostButtonSprite.GetComponent<BoxCollider>();
        molingTenCostButtonSprite = ObjMoLing.transform.Find("Frame/Center/Lottery_MoLing_10").GetComponent<UISprite>();
        molingTenCostButtonCollider = molingTenCostButtonSprite.GetComponent<BoxCollider>();
        labMoLingOneCost = molingOneCostButtonSprite.transform.FindChild("cost").GetComponent<UILabel>();
        labMoLingTenCostWithDiscount = molingTenCostButtonSprite.transform.FindChild("cost_02").GetComponent<UILabel>();

        // time num
        objMoLingFRed = ObjMoLing.transform.FindChild("Frame/Center/Lottery_MoLing_1/RedT").gameObject;
        labMoLingFreeTime = ObjMoLing.transform.FindChild("Frame/Center/Lottery_MoLing_1/Btn_Label_Time").GetComponent<UILabel>();

        // Same level-label scheme, using the MoLing level list.
        Transform MoLingtra = ObjMoLing.transform.FindChild("Select_Level");
        BtnMoLings = new UILabel[MoLingtra.childCount];
        int[] moLingLevels = UnitySingleton<DataManager>.Instance.GetAllLotteryLvByType((int)eItemLotteryType.MOLING_LOTTERY);
        for (int i = 0; i < MoLingtra.childCount; i++)
        {
            BtnMoLings[i] = MoLingtra.GetChild(i).GetComponent<UILabel>();
            if (i < moLingLevels.Length && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= moLingLevels[i])
            {
                BtnMoLings[i].text = moLingLevels[i].ToString();
                BtnMoLings[i].gameObject.SetActive(true);
            }
            else
            {
                BtnMoLings[i].gameObject.SetActive(false);
            }
        }
        SelectMoLingBG = ObjMoLing.transform.FindChild("Check");

        //保存容器/
        molingRewardContainer = ObjMoLing.transform.Find("Reward_Container").GetComponent<UIGrid>();
        molingRewardArray_ten = new Item_lotteryReward[molingRewardContainer.transform.childCount];
        for (int i = 0; i < molingRewardArray_ten.Length; i++)
        {
            molingRewardArray_ten[i] = molingRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            molingRewardArray_ten[i].gameObject.SetActive(false);
        }
        molingItemLotteryMark = ObjMoLing.transform.Find("Frame/Item_Lottery_Mark");
        molingItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        molingItemLotteryMark_oriPosition = molingItemLotteryMark.position;

        itemContain = ObjMoLing.transform.Find("Item_Lottery");
        for (int i = 0; i < itemContain.childCount; ++i)
        {
            molingItemLotteryList.Add(itemContain.GetChild(i).GetComponent<Item_Lottery>());
        }

        #endregion

        //显示金箍棒
        normalLotteryValue = objNomalLo.transform.Find("Frame/Center/LotteryValue").gameObject;
        normalLotteryValue_lab = normalLotteryValue.transform.Find("Value").GetComponent<UILabel>();
        totemLotteryValue = objTotemLo.transform.Find("Frame/Center/LotteryValue").gameObject;
        totemLotteryValue_lab = totemLotteryValue.transform.Find("Value").GetComponent<UILabel>();

        relequipLotteryValue = ObjRelEquip.transform.Find("Frame/Center/LotteryValue").gameObject;
        relequipLotteryValue_lab = relequipLotteryValue.transform.Find("Value").GetComponent<UILabel>();
        molingLotteryValue = ObjMoLing.transform.Find("Frame/Center/LotteryValue").gameObject;
        molingLotteryValue_lab = molingLotteryValue.transform.Find("Value").GetComponent<UILabel>();

        #region Init toggle 1
        #region Init UILottery.Equip info
        // Every tab starts on its level-1 config, and ShowUIByType reloads all four at level 1 on
        // each tab change.
        SelectLv = 1;
        equipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.EQUIP_LOTTERY, SelectLv);
        #endregion
        #region Init UILottery.Totem
        totemLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.TOTEM_LOTTERY, SelectLv);
        #endregion
        #region Init UILottery.RelEquipe
        relequipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.RELEQUIP_LOTTERY, SelectLv);
        #endregion
        #region Init UILottery.MoLing
        molingLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.MOLING_LOTTERY, SelectLv);
        #endregion

        //读取本地奖品情况
        objNomalLoButton = transform.Find("BtnList/BtnEquipLottery").GetComponent<UIButton>();
        objTotemLoButton = transform.Find("BtnList/BtnTotemLoterry").GetComponent<UIButton>();
        objRelEquipButton = transform.Find("BtnList/BtnRelEquip").GetComponent<UIButton>();
        objMoLingButton = transform.Find("BtnList/BtnMoLing").GetComponent<UIButton>();
        // The values stored under these keys fill the counters until a draw reply brings new ones.
        equip_Lottery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Lottery_Value");
        normalLotteryValue_lab.text = equip_Lottery_Value.ToString();
        rune_Lotery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Rune_Lottery_Value");
        totemLotteryValue_lab.text = rune_Lotery_Value.ToString();
        relequip_Lottery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Equip_Lottery_Value");
        relequipLotteryValue_lab.text = relequip_Lottery_Value.ToString();
        moling_Lottery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Moling_Lottery_Value");
        molingLotteryValue_lab.text = moling_Lottery_Value.ToString();

        button_shop = transform.Find("BtnList/Btn_shop").GetComponent<UIButton>();
        objStartEffect = transform.FindChild("effect_start").gameObject;
        objEndEffect = transform.FindChild("effect_end").GetComponent<ParticleSystem>();
        uilog = transform.FindChild("UIXBLog").GetComponent<UIXBLog>();
        // Btn_JL is shown only when its function is usable.
        transform.FindChild("BtnList/Btn_JL").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.CFJL, false));
        #endregion

    }

    /// <summary>
    /// Caches the widgets before the base setup runs, so the base class sees a fully wired window.
    /// </summary>
    public override void InitUI()
    {

        Init();
        base.InitUI();
    }

    /// <summary>
    /// Opens the requested tab, or the equip tab if none was requested, fills its item ring,
    /// recomputes the red-dot flags and applies them. canLottery is reset here, so a draw whose
    /// result panel never reached ShowEnd does not leave Btn_Again blocked on the next opening.
    /// </summary>
    public override void Show()
    {

        base.Show();
        canLottery = true;
        if (wantShowType == LotteryType.NULL_LOTTERY)
        {
            ShowUIByType(LotteryType.EQUIP_LOTTERY);
        }
        else
        {
            ShowUIByType(wantShowType);
            wantShowType = LotteryType.NULL_LOTTERY;
        }
        ShowLotteryItem();
        CheckLottery();
        ShowRed();
        StartCoroutine(InitEffect());

    }

    /// <summary>
    /// Copies the selected level's config entries onto the open tab's item ring, entry i to item i.
    /// If the counts differ, it returns without touching the ring, so the ring keeps the previous
    /// data. The log view and other types change nothing.
    /// </summary>
    void ShowLotteryItem()
    {
        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                if (totemLotteryConfig.list.Count != totemItemLotteryList.Count)
                {
                    return;
                }
                for (int i = 0; i < totemLotteryConfig.list.Count; ++i)
                {
                    totemItemLotteryList[i].SetData(totemLotteryConfig.list[i]);
                }
                break;
            case LotteryType.EQUIP_LOTTERY:
                if (equipLotteryConfig.list.Count != equipItemLotteryList.Count)
                {
                    return;
                }
                for (int i = 0; i < equipItemLotteryList.Count; ++i)
                {
                    equipItemLotteryList[i].SetData(equipLotteryConfig.list[i]);
                }
                break;
            case LotteryType.RELEQUIP_LOTTERY:
                if (relequipLotteryConfig.list.Count != relequipItemLotteryList.Count)
                {
                    return;
                }
                for (int i = 0; i < relequipItemLotteryList.Count; ++i)
                {
                    relequipItemLotteryList[i].SetData(relequipLotteryConfig.list[i]);
                }
                break;
            case LotteryType.MOLING_LOTTERY:
                if (molingLotteryConfig.list.Count != molingItemLotteryList.Count)
                {
                    return;
                }
                for (int i = 0; i < molingItemLotteryList.Count; ++i)
                {
                    molingItemLotteryList[i].SetData(molingLotteryConfig.list[i]);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Decides whether the player holds enough of the tab's cost goods for one draw or for the
    /// ten-draw cost, and if not, how many are missing and what they cost in gems. Example: ten
    /// draws cost 10 and the player has 3, so costGoodsNeed is 7 and GemNeed is 7 ×
    /// oneGoodsEqualGem. A pending free draw on the totem or MoLing tab forces isEnough to true.
    /// </summary>
    LotteryTipData CheckCost(int times)
    {
        LotteryTipData tipData = new LotteryTipData();
        uint goodsNum = 0;
        uint gemNum = GameCurrency.Gem;

        int needGem = 0;
        int costNum = 0;
        int costnum10 = 0;
        int selectIndex = 0;

        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                selectIndex = totemLotteryConfig.costGoodsIndex;
                tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(totemLotteryConfig.costGoodsIndex).TextName);
                goodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(selectIndex);
                needGem = totemLotteryConfig.oneGoodsEqualGem;

                costNum = totemLotteryConfig.costGoodsNum;
                costnum10 = totemLotteryConfig.costGoodsTenNum;
                break;

            case LotteryType.EQUIP_LOTTERY:
                selectIndex = equipLotteryConfig.costGoodsIndex;
                tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(equipLotteryConfig.costGoodsIndex).TextName);
                goodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(selectIndex);
                needGem = equipLotteryConfig.oneGoodsEqualGem;

                costNum = equipLotteryConfig.costGoodsNum;
                costnum10 = equipLotteryConfig.costGoodsTenNum;
                break;

            case LotteryType.RELEQUIP_LOTTERY:
                selectIndex = relequipLotteryConfig.costGoodsIndex;
                tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(relequipLotteryConfig.costGoodsIndex).TextName);
                goodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(selectIndex);
                needGem = relequipLotteryConfig.oneGoodsEqualGem;
                costNum = relequipLotteryConfig.costGoodsNum;
                costnum10 = relequipLotteryConfig.costGoodsTenNum;
                break;

            case LotteryType.MOLING_LOTTERY:
                selectIndex = molingLotteryConfig.costGoodsIndex;
                tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(molingLotteryConfig.costGoodsIndex).TextName);
                goodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(selectIndex);
                needGem = molingLotteryConfig.oneGoodsEqualGem;
                costNum = molingLotteryConfig.costGoodsNum;
                costnum10 = molingLotteryConfig.costGoodsTenNum;
                break;

            default:
                break;
        }
        // Any times other than 1 is checked against the ten-draw cost. goodsNum is uint and the
        // costs are int, so C# compares them as long values.
        tipData.isEnough = (times == 1 ? (goodsNum >= costNum) : (goodsNum >= costnum10));

        if (!tipData.isEnough)
        {
            if (times == 10)
            {
                // For ten draws the shortfall is the exact difference between the cost and the
                // goods held.
                tipData.costGoodsNeed = costnum10 - (int)goodsNum;
            }
            else
            {
                // For a single draw the shortfall is reported as one good.
                tipData.costGoodsNeed = 1;
            }

        }

        // 玩家精魄数量不够就显示免费次数
        if ((bTotemOneFree && showType == LotteryType.TOTEM_LOTTERY) ||
            (bMoLingOneFree && showType == LotteryType.MOLING_LOTTERY))
        {
            // GemNeed below is still computed from costGoodsNeed, but LotteryButtonClick sends at
            // once when isEnough is true, so no tip shows that figure.
            tipData.isEnough = true; 
        }

        // The gem price grows linearly: each missing good costs oneGoodsEqualGem gems.
        tipData.GemNeed = tipData.costGoodsNeed * needGem;
        return tipData;
    }

    IEnumerator InitEffect()
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Handles the server's draw reply. It refreshes the red dots, copies the results, locks the
    /// buttons and hides the value panel for lotteryType. It then branches on info.ntype, and each
    /// branch updates the result-panel counters and that tab's value label and builds a marker walk
    /// over that tab's ring. For single totem and MoLing draws it also re-reads the free-draw state
    /// and countdown.
    /// </summary>
    public void Reward(MSGS2C_MISC_LOTTERY info)
    {
        // Init runs only once, so calling it here just ensures the cached widgets exist before
        // this method uses them.
        Init();
        canLottery = false;
        CheckLottery();
        ShowRed();
        //生成抽签列表
        rewardList.Clear();
        // The reply's data array is copied in order, so rewardList index i matches reward slot i
        // in HorseRacelamp and ShowGoods.
        for (int i = 0; i < info.data.Length; i++)
        {
            rewardList.Add(info.data[i]);
        }
        SetButtonEnable(false);
        SetLotteryValueEnable(false);
        //跑马灯
        if (info.ntype == 101)
        {
            objTotemYJ.SetActive(false);
            labEquipJF.gameObject.SetActive(true);
            labEquipJF.text = info.nCredit.ToString();
            labSeq.gameObject.SetActive(false);
            equip_Lottery_Value = info.nLotteryValue;
            normalLotteryValue_lab.text = equip_Lottery_Value.ToString();
            coroutineHRL = HorseRacelamp(equipItemLotteryMark, equipItemLotteryList, equipRewardArray_ten, 0);
        }else if (info.ntype == 102) {
            labEquipJF.gameObject.SetActive(false);
            objTotemYJ.gameObject.SetActive(true);
            labTotemSuiPian.text = info.nRuneSigil.ToString();
            rune_Lotery_Value = info.nLotteryValue;
            totemLotteryValue_lab.text = rune_Lotery_Value.ToString();
            totemYJGo.transform.localPosition = Vector3.zero;
            // When the player's m_ThousandOverLayer is at least 56, the two counters sit side by
            // side at ±125 and the second one shows nCredit. Otherwise the first counter stays
            // centred.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer >= 56)
            {
                totemYJGo.transform.localPosition = new Vector3(-125, 0, 0);
                totemSoulGo.transform.localPosition = new Vector3(125, 0, 0);
                totemSoulGo.gameObject.SetActive(true);
                labTotemRHHB.text = info.nCredit.ToString();
            }
            coroutineHRL = HorseRacelamp(totemItemLotteryMark, totemItemLotteryList, totemRewardArray_ten, 0);
            if (number == 1)
            {
                ShowTotem();
                UpdateTotemInfo();
            }
        }else if (info.ntype == 103) {
            objTotemYJ.SetActive(false);
            labEquipJF.gameObject.SetActive(true);
            labEquipJF.text = info.nCredit.ToString();
            labSeq.gameObject.SetActive(false);
            relequip_Lottery_Value = info.nLotteryValue;
            relequipLotteryValue_lab.text = relequip_Lottery_Value.ToString();
            coroutineHRL = HorseRacelamp(relequipItemLotteryMark, relequipItemLotteryList, relequipRewardArray_ten, 0);
        }else if (info.ntype == 104) {
            objTotemYJ.SetActive(false);
            labEquipJF.gameObject.SetActive(true);
            labEquipJF.text = info.nCredit.ToString();
            labSeq.gameObject.SetActive(false);
            moling_Lottery_Value = info.nLotteryValue;
            molingLotteryValue_lab.text = moling_Lottery_Value.ToString();
            coroutineHRL = HorseRacelamp(molingItemLotteryMark, molingItemLotteryList, molingRewardArray_ten, 0);
            if (number == 1)
            {
                ShowMoLing();
                UpdateMoLingInfo();
            }
        }
        if (number == 10)
        {
            updatetime = 0.8f;
        }
        else
        {
            updatetime = 0.15f;
        }
        // coroutineHRL stays null only until some branch has built a walk.
        if (coroutineHRL != null)
            StartCoroutine(coroutineHRL);

    }

    void OpenChuanSongMen(int type)
    {
        UnitySingleton<SoundManager>.Instance.PlaySound(2031, false);
        index = 0;
    }

    /// <summary>
    /// Waits 0.15 s in total, then shows ten-draw slot id, or the single slot when id is 10 or
    /// more.
    /// </summary>
    IEnumerator Fly(int id)
    {

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.05f);
        if (id < 10)
        {
            item_ten[id].gameObject.SetActive(true);
        }
        else
        {
            item_one.gameObject.SetActive(true);
        }
    }

    void CardFly(int id)
    {
        Vector3 pos = new Vector3();
        if (id < 10)
        {
            pos = item_ten[id].transform.localPosition;

        }
        else
        {
            pos = item_one.transform.localPosition;
        }

    }


    /// <summary>
    /// Builds the result panel after the marker walk. It resets the list tween and position, hides
    /// all eleven slots, then fills either the single slot or one ten-slot per result. Each reward
    /// is looked up from lotteryType, the result's position and goods index, and SelectLv. For
    /// several results, the end effect plays 1.5 s later if any result's lottery item has a nonzero
    /// tag; results without item info are skipped in that check.
    /// </summary>
    void ShowGoods()
    {
        tp.enabled = false;
        goodsList.transform.localPosition = new Vector3(0, -34, 0);
        objEnd.SetActive(false);
        effectFly.SetActive(false);
        UIGoods.SetActive(true);
        labReward.text = string.Empty;
        item_one.gameObject.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            item_ten[i].gameObject.SetActive(false);
        }

        // Exactly one result uses the separate single slot with a star value of 0. Any other count
        // uses the ten slots with each goods' StarLv, indexed by result order.
        if (rewardList.Count == 1)
        {
            //LotteryItem出来的同时我们肯定也知道了需要播放什么特效
            LotteryReward OneReward = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex((int)lotteryType, rewardList[0].nPosition, rewardList[0].nGoodsIndex,SelectLv);
            item_one.SetData(OneReward, 0);
            item_one.gameObject.SetActive(true);
            ShowEnd();
        }
        else
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                //LotteryItem出来的同时我们肯定也知道了需要播放什么特效
                LotteryReward Reward = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex((int)lotteryType, rewardList[i].nPosition, rewardList[i].nGoodsIndex, SelectLv);
                item_ten[i].SetData(Reward, UnitySingleton<GoodsManager>.Instance.GetGoods(rewardList[i].nGoodsIndex).StarLv);

                item_ten[i].gameObject.SetActive(true);
            }
            ShowEnd();
            //判断是否可以播放结束特效了
            bool EndFly = false;
            for (int i = 0; i < rewardList.Count; i++)
            {
                LotteryItem labelItemTemp = UnitySingleton<DataManager>.Instance.GetLotteryItemInfoByIndex((int)lotteryType, rewardList[i].nPosition, SelectLv);
                if (labelItemTemp == null)
                {
                    continue;
                }
                if (labelItemTemp.tag != 0)
                {
                    EndFly = true;
                    break;
                }
            }
            if (EndFly == true)
            {

                // The delay runs as a coroutine on the App singleton instead of on this window's
                // component.
                UnitySingleton<App>.Instance.StartCoroutine(FlyEndEffect());

            }
        }
    }

    IEnumerator FlyEndEffect()
    {
        yield return new WaitForSeconds(1.5f);
        objEndEffect.Play();
    }

    /// <summary>
    /// Re-enables Btn_Again and shows the price of the last request, with the cost-goods icon of
    /// the open tab (showType, not lotteryType).
    /// </summary>
    void ShowEnd()
    {
        canLottery = true;
        objEnd.SetActive(true);
        labPrice.text = price.ToString();
        string name = string.Empty;

        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                name = UnitySingleton<GoodsManager>.Instance.GetGoods(totemLotteryConfig.costGoodsIndex).IconName;
                break;
            case LotteryType.EQUIP_LOTTERY:
                name = UnitySingleton<GoodsManager>.Instance.GetGoods(equipLotteryConfig.costGoodsIndex).IconName;
                break;
            case LotteryType.RELEQUIP_LOTTERY:
                name = UnitySingleton<GoodsManager>.Instance.GetGoods(relequipLotteryConfig.costGoodsIndex).IconName;
                break;
            case LotteryType.MOLING_LOTTERY:
                name = UnitySingleton<GoodsManager>.Instance.GetGoods(molingLotteryConfig.costGoodsIndex).IconName;
                break;
            default:
                break;
        }
        sprIcon.spriteName = name;
    }

    /// <summary>
    /// Runs on each fixed step. It ticks both countdowns, each of which returns at once unless its
    /// tab is open and counting. Once a walk has finished it shows the results exactly once by
    /// clearing the flag before ShowGoods, and it handles the log-view request flag the same way.
    /// </summary>
    void FixedUpdate()
    {
        UpdateTotemInfo();
        UpdateMoLingInfo();
        if (isGetRewardData && !isRunHRL)
        {
            isGetRewardData = false;
            ShowGoods();
        }
        if (IsCanOpenXBLOG)
        {
            IsCanOpenXBLOG = false;
            ShowUIByType(LotteryType.XBLOG_LOTTERY);
        }
    }

    /// <summary>
    /// Stores the tab to open on the next Show. SpecialType is cast directly, so it must equal a
    /// LotteryType value.
    /// </summary>
    public static void SetGoWayInfo(GoWayInfo info)
    {
        wantShowType = (LotteryType)info.SpecialType;
    }

    /// <summary>
    /// Switches tabs. Asking for the same tab returns early, which keeps its level and marker.
    /// Otherwise all four configs reset to level 1, each tab's highlight moves back to its first
    /// level label, the draw effect and the result panel are hidden, the old panel is closed and
    /// the new one is filled.
    /// </summary>
    void ShowUIByType(LotteryType lt)
    {
        if (showType == lt)
        {
            return;
        }
        SelectLv = 1;
        equipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.EQUIP_LOTTERY, SelectLv);
        totemLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.TOTEM_LOTTERY, SelectLv);
        relequipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.RELEQUIP_LOTTERY, SelectLv);
        molingLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.MOLING_LOTTERY, SelectLv);
        SelectLotteryBG.SetParent(BtnLotterys[0].transform.parent);
        SelectTotemBG.SetParent(BtnTotems[0].transform.parent);
        SelectLotteryBG.localPosition = BtnLotterys[0].transform.localPosition;
        SelectTotemBG.localPosition = BtnTotems[0].transform.localPosition;
        SelectRelEquipBG.SetParent(BtnRelEquips[0].transform.parent);
        SelectMoLingBG.SetParent(BtnMoLings[0].transform.parent);
        SelectRelEquipBG.localPosition = BtnRelEquips[0].transform.localPosition;
        SelectMoLingBG.localPosition = BtnMoLings[0].transform.localPosition;
        objStartEffect.SetActive(false);
        UIGoods.SetActive(false);
        // Must run before showType is changed, because CloseCurUI hides the panel of the current
        // showType.
        CloseCurUI();
        showType = lt;
        // Checkmark x is 160 × (enum value − 1), so an enum value of 1 gives x 0 and a value of 3
        // gives x 320.
        tranCheck.localPosition = new Vector3(160 * ((int)lt - 1), 8, 0);
        switch (showType)
        {
            case LotteryType.EQUIP_LOTTERY:
                ShowEquip();
                objNomalLo.SetActive(true);
                break;
            case LotteryType.TOTEM_LOTTERY:
                ShowTotem();
                objTotemLo.SetActive(true);
                break;
            case LotteryType.RELEQUIP_LOTTERY:
                ShowRelEquip();
                ObjRelEquip.SetActive(true);
                break;
            case LotteryType.MOLING_LOTTERY:
                ShowMoLing();
                ObjMoLing.SetActive(true);
                break;
            case LotteryType.XBLOG_LOTTERY:
                uilog.ShowUI();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Hides only the panel for the current showType; the log view is hidden through its own Hide.
    /// </summary>
    void CloseCurUI()
    {
        switch (showType)
        {
            case LotteryType.EQUIP_LOTTERY:
                objNomalLo.SetActive(false);
                break;
            case LotteryType.TOTEM_LOTTERY:
                objTotemLo.SetActive(false);
                break;
            case LotteryType.RELEQUIP_LOTTERY:
                ObjRelEquip.SetActive(false);
                break;
            case LotteryType.MOLING_LOTTERY:
                ObjMoLing.SetActive(false);
                break;
            case LotteryType.XBLOG_LOTTERY:
                uilog.Hide();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Single entry point for button clicks, keyed by button name. Cost buttons go to
    /// LotteryButtonClick and return. Level buttons are handled first and then reach the switch,
    /// which matches none of their names.
    /// </summary>
    public void _OnClick(string btnName)
    {
        //抽奖按纽们s...
        if (   btnName.StartsWith("Lottery_Equip_")
            || btnName.StartsWith("Lottery_Totem_")
            || btnName.StartsWith("Lottery_RelEquip_")
            || btnName.StartsWith("Lottery_MoLing_") )
        {
            LotteryButtonClick(btnName);
            return;
        }
        // 等级按纽s
        if (btnName.StartsWith("BtnLottey_"))
        {
            // Level buttons carry a label index after the prefix. BtnLottey_2 reads label 2, whose
            // text is the level Init wrote there, for example "30". That level's config replaces
            // the tab's config, the ring is redrawn, the highlight moves and SelectLv becomes 30.
            // A name without a number parses to index 0.
            int i = 0;
            int lv = 0;
            int.TryParse(btnName.Replace("BtnLottey_", string.Empty), out i);
            int.TryParse(BtnLotterys[i].text, out lv);
            equipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.EQUIP_LOTTERY, lv);
            //显示抽奖物品
            ShowLotteryItem();
            //切换背景
            SelectLotteryBG.SetParent(BtnLotterys[i].transform.parent);
            SelectLotteryBG.localPosition = BtnLotterys[i].transform.localPosition;
            SelectLv = lv;
        }
        else if (btnName.StartsWith("BtnTotem_"))
        {
            int i = 0;
            int lv = 0;
            int.TryParse(btnName.Replace("BtnTotem_", string.Empty), out i);
            int.TryParse(BtnTotems[i].text, out lv);
            totemLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.TOTEM_LOTTERY, lv);
            //显示抽奖物品
            ShowLotteryItem();
            //切换背景
            SelectTotemBG.SetParent(BtnTotems[i].transform.parent);
            SelectTotemBG.localPosition = BtnTotems[i].transform.localPosition;
            SelectLv = lv;
        }
        else if (btnName.StartsWith("BtnRelEquip_"))
        {
            int i = 0;
            int lv = 0;
            int.TryParse(btnName.Replace("BtnRelEquip_", string.Empty), out i);
            int.TryParse(BtnRelEquips[i].text, out lv);
            relequipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.RELEQUIP_LOTTERY, lv);
            //显示抽奖物品
            ShowLotteryItem();
            //切换背景
            SelectRelEquipBG.SetParent(BtnRelEquips[i].transform.parent);
            SelectRelEquipBG.localPosition = BtnRelEquips[i].transform.localPosition;
            SelectLv = lv;
        }
        else if (btnName.StartsWith("BtnMoLing_"))
        {
            int i = 0;
            int lv = 0;
            int.TryParse(btnName.Replace("BtnMoLing_", string.Empty), out i);
            int.TryParse(BtnMoLings[i].text, out lv);
            molingLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType((int)eItemLotteryType.MOLING_LOTTERY, lv);
            //显示抽奖物品
            ShowLotteryItem();
            //切换背景
            SelectMoLingBG.SetParent(BtnMoLings[i].transform.parent);
            SelectMoLingBG.localPosition = BtnMoLings[i].transform.localPosition;
            SelectLv = lv;
        }

        // 功能&关闭按纽们 
        switch (btnName)
        {
            case "BtnEquipLottery":
                ShowUIByType(LotteryType.EQUIP_LOTTERY);
                ShowLotteryItem();
                break;
            case "BtnTotemLoterry":
                // A locked tab stays closed when FunctionCanUse returns false.
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.TOTEM_DRILL, true))
                {
                    ShowUIByType(LotteryType.TOTEM_LOTTERY);
                    ShowLotteryItem();
                }
                break;
            case "BtnRelEquip":
                ShowUIByType(LotteryType.RELEQUIP_LOTTERY);
                ShowLotteryItem();
                break;
            case "BtnMoLing":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.MOLING, true))
                {
                    ShowUIByType(LotteryType.MOLING_LOTTERY);
                    ShowLotteryItem();
                }
                break;
            // Stops the marker coroutine so it does not keep moving the marker after the window is
            // hidden. A draw cut short is marked done, so its results show (and Btn_CloseUI turns the
            // buttons back on) when the window shows again.
            case "Btn_Close":
                if (coroutineHRL != null)
                {
                    StopCoroutine(coroutineHRL);
                    if (isRunHRL)
                    {
                        isRunHRL = false;
                        isGetRewardData = true;
                    }
                }
                Hide();
                break;
            // Closes the result panel, puts the equip and totem markers back at their saved
            // positions, hides the reward slots of lotteryType's tab and unlocks the buttons and
            // value panel that Reward locked.
            case "Btn_CloseUI":
                canLottery = true;
                UIGoods.SetActive(false);
                equipItemLotteryMark.gameObject.SetActive(true);
                equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
                totemItemLotteryMark.gameObject.SetActive(true);
                totemItemLotteryMark.position = totemItemLotteryMark_oriposition;
                HideAllRewardItem();
                SetButtonEnable(true);
                SetLotteryValueEnable(true);
                break;

            // Repeats the last request with the same lotteryType, number and SelectLv, without
            // running CheckCost again. The buttons stay locked, because only Btn_CloseUI unlocks
            // them.
            case "Btn_Again":
                if (!canLottery)
                {
                    return;
                }
                canLottery = true;
                UIGoods.SetActive(false);
                equipItemLotteryMark.gameObject.SetActive(true);
                equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
                totemItemLotteryMark.gameObject.SetActive(true);
                totemItemLotteryMark.position = totemItemLotteryMark_oriposition;
                HideAllRewardItem();
                //这里重新抽一次
                TrySendLotteryAction(lotteryType);
                break;
            case "Btn_Record":
                // Shows the record panel and requests its data from the server.
                uiRecord.Show();
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_LOTTERY_RECORD>();
                break;
             case "Btn_shop":
                {
                    MSGC2S_SHOPOPEN msg = new MSGC2S_SHOPOPEN();
                    msg.nShopID = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    // Registers this window to reopen after the shop closes, then hides it.
                    UIManager.SetUIReOpenData(UI_ID_NAME.UILottery, UI_ID_NAME.UIShop, null); // 抽奖界面的id与当前界面相同
                    Hide();

                }
                break;
            case "Btn_return":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenie);
                // Opens UIGenie and then runs the Btn_Close steps.
                goto case "Btn_Close";
            case "Btn_CloseRecord":
                uiRecord.Hide();
                break;
            case "ObjHelp":
                // Help text is chosen by the open tab; any other view, such as the log, gets the
                // default text.
                if (showType == LotteryType.EQUIP_LOTTERY)
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(90733, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                else if (showType == LotteryType.TOTEM_LOTTERY)
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(500135, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                else if (showType == LotteryType.RELEQUIP_LOTTERY)
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(797831, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                else if (showType == LotteryType.MOLING_LOTTERY)
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(797832, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowHelp(90758, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
                }


                break;
            case "Btn_JL":
                {
                    // Sends the same record request as Btn_Record, but does not open uiRecord, and
                    // only when the function is usable.
                    if (false == UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.CFJL, true))
                        return;

                    MSGC2S_MISC_LOTTERY_RECORD msg_r = new MSGC2S_MISC_LOTTERY_RECORD();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg_r));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Parses the draw count from the third underscore field into number, so Lottery_Equip_10 gives
    /// 10 and Lottery_RelEquip_1 gives 1. It sets lotteryType from the matching config. It sends at
    /// once if CheckCost reports enough goods or the player has ticked the box on an earlier
    /// shortage tip; otherwise it shows that tip, and its OK button continues in OnMessageEvent.
    /// </summary>
    void LotteryButtonClick(string lotteryButtonName)
    {
        int num;
        int.TryParse(lotteryButtonName.Split('_')[2], out num);
        number = num;

        if (lotteryButtonName.StartsWith("Lottery_Equip_"))
        {
            lotteryType = equipLotteryConfig.type;
        }
        else if (lotteryButtonName.StartsWith("Lottery_Totem_"))
        {
            lotteryType = totemLotteryConfig.type;
        }
        else if (lotteryButtonName.StartsWith("Lottery_RelEquip_"))
        {
            lotteryType = relequipLotteryConfig.type;
        }
        else if (lotteryButtonName.StartsWith("Lottery_MoLing_"))
        {
            lotteryType = molingLotteryConfig.type;
        }
        else
        {
            return;
        }

        LotteryTipData tipData = CheckCost(num);
        if (tipData.isEnough || LocalSetting.GetOnlineSetting(GemNotEnough) == 1)
        {
            TrySendLotteryAction(lotteryType);
            return;
        }
        else
        {
            // The tip string is formatted with the goods name, the gem price and the missing count
            // as arguments 0, 1 and 2.
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,
                string.Format(UnitySingleton<DataManager>.Instance.GetString(90706), tipData.costGoodsName, tipData.GemNeed, tipData.costGoodsNeed),
                MessageDisposType.LotteryGoodsNotEnough, OnMessageEvent, null);
        }
    }

    //消息框回调
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only OK goes on. A ticked checkbox is saved, so later shortages skip the tip, and the
        // draw is then sent although the goods are short.
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.LotteryGoodsNotEnough:
                    if (bCheck == true)
                    {
                        LocalSetting.SetOnlineSetting(GemNotEnough, 1);
                    }
                    break;
                default:
                    break;
            }
            TrySendLotteryAction(lotteryType);
        }
    }
    //单方面认为抽奖过程中，不需要再次检测，请管道同事检测
    public void TrySendLotteryAction(byte lotteryType)
    {
        // Sends the request with consflag 0 for one draw and 1 otherwise, plus SelectLv. It then
        // stores the price from the config of the same type for ShowEnd. The reply comes back
        // through Reward. An unknown type is still sent, but price is left unchanged.
        MSGC2S_MISC_LOTTERY msg = new MSGC2S_MISC_LOTTERY();

        msg.type = lotteryType;
        msg.consflag = (byte)(number == 1 ? 0 : 1);
        msg.level = SelectLv;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        switch (lotteryType)
        {
            case (byte)eItemLotteryType.EQUIP_LOTTERY:
                price = number == 1 ? equipLotteryConfig.costGoodsNum : equipLotteryConfig.costGoodsTenNum;
                break;
            case (byte)eItemLotteryType.TOTEM_LOTTERY:
                price = number == 1 ? totemLotteryConfig.costGoodsNum : totemLotteryConfig.costGoodsTenNum;
                break;
            case (byte)eItemLotteryType.RELEQUIP_LOTTERY:
                price = number == 1 ? relequipLotteryConfig.costGoodsNum : relequipLotteryConfig.costGoodsTenNum;
                break;
            case (byte)eItemLotteryType.MOLING_LOTTERY:
                price = number == 1 ? molingLotteryConfig.costGoodsNum : molingLotteryConfig.costGoodsTenNum;
                break;
            default:
                break;
        }

    }

    #region ShowUI Method For Each Lottery
    //选中的是normal显示信息
    public void ShowEquip()
    {
        // Refreshes both cost labels from the current equip config and puts the marker back at its
        // saved position.
        labEquipOneCost.text = equipLotteryConfig.costGoodsNum.ToString();
        labEquipTenCostWithDiscount.text = equipLotteryConfig.costGoodsTenNum.ToString();

        equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
    }

    //见面显示时 图腾信息的显示
    public void ShowTotem()
    {
        // The "LotteryRune" value is compared with the server second. When that time is reached,
        // the red dot shows and the label switches to string 101707. Otherwise a countdown starts:
        // a stored 1000 with server time 400 gives NextFreeTime 600.
        Int32 onetimeToFree = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryRune");
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500049);
        bTotemOneFree = Global.ServerTimeForSecond >= onetimeToFree;
        objTotemFRed.SetActive(bTotemOneFree);
        labTotemTenCostWithDiscount.text = totemLotteryConfig.costGoodsTenNum.ToString();
        labTotemOneCost.text = totemLotteryConfig.costGoodsNum.ToString();
        //替换label为允许1次，若时间已到。替换为允许立即进行
        if (Global.ServerTimeForSecond >= onetimeToFree)
        {
            bTotemTimeGO = false;
            if (labSeq.gameObject.activeSelf)
            {
                // labSeq takes the label's text before that text is replaced.
                labSeq.text = labTotemFreeTime.text;
            }
                
            labTotemFreeTime.text = UnitySingleton<DataManager>.Instance.GetString(101707);
        }
        else
        {
            bTotemTimeGO = true;
            NextFreeTime = (int)(onetimeToFree - Global.ServerTimeForSecond);
            labTotemFreeTime.text = string.Format(strTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextFreeTime));
        }

        // Resets the marker, since a finished walk leaves it on the last won item.
        totemItemLotteryMark.position = totemItemLotteryMark_oriposition;

    }

    /// <summary>
    /// Counts down about once per second of fixed steps. useTime drops by fixedDeltaTime, and once
    /// it is at or below 0.01, NextFreeTime loses one second and useTime resets to 1; with a 0.02 s
    /// step that takes 50 steps. At zero, ShowTotem re-reads the stored time, and the flag is then
    /// cleared.
    /// </summary>
    void UpdateTotemInfo()
    {
        if (showType == LotteryType.TOTEM_LOTTERY && bTotemTimeGO)
        {
            useTime = useTime - Time.fixedDeltaTime;
            if (useTime <= HRL_STOP_GET_TIME) {
                NextFreeTime--;
                useTime = 1.0f;
                labTotemFreeTime.text = string.Format(strTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextFreeTime));
                if (labSeq.gameObject.activeSelf)
                {
                    labSeq.text = labTotemFreeTime.text;
                }
                // ShowTotem sets bTotemTimeGO from the stored time, and the next line then stops
                // the countdown either way.
                if (NextFreeTime <= 0)
                {
                    ShowTotem();
                    bTotemTimeGO = false;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the RelEquip cost labels from the current config and puts the marker back at its
    /// saved position.
    /// </summary>
    public void ShowRelEquip()
    {
        labRelEquipOneCost.text = relequipLotteryConfig.costGoodsNum.ToString();
        labRelEquipTenCostWithDiscount.text = relequipLotteryConfig.costGoodsTenNum.ToString();

        relequipItemLotteryMark.position = relequipItemLotteryMark_oriPosition;
    }
    public void ShowMoLing()
    {
        // MoLing version of ShowTotem, driven by the "LotteryMoling" value. A stored time at or
        // before server time marks the free draw as available; otherwise NextMoLingFreeTime is the
        // difference in seconds.
        Int32 onetimeToFree = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryMoling");
        strMoLingTimeBase = UnitySingleton<DataManager>.Instance.GetString(500049);
        bMoLingOneFree = Global.ServerTimeForSecond >= onetimeToFree;
        objMoLingFRed.SetActive(bMoLingOneFree);
        labMoLingOneCost.text = molingLotteryConfig.costGoodsNum.ToString();
        labMoLingTenCostWithDiscount.text = molingLotteryConfig.costGoodsTenNum.ToString();
        if (Global.ServerTimeForSecond >= onetimeToFree){
            bMoLingTimeGO = false;
            if (labSeq.gameObject.activeSelf)
            {
                labSeq.text = labMoLingFreeTime.text;
            }
            labMoLingFreeTime.text = UnitySingleton<DataManager>.Instance.GetString(101707);

        }else{
            bMoLingTimeGO = true;
            NextMoLingFreeTime = (int)(onetimeToFree - Global.ServerTimeForSecond);
            labMoLingFreeTime.text = string.Format(strMoLingTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextMoLingFreeTime));
        }

        molingItemLotteryMark.position = molingItemLotteryMark_oriPosition;
    }

    /// <summary>
    /// Same tick logic as UpdateTotemInfo, with its own MoLinguseTime so the two countdowns never
    /// advance each other.
    /// </summary>
    void UpdateMoLingInfo()
    {
        if (showType == LotteryType.MOLING_LOTTERY && bMoLingTimeGO)
        {
            MoLinguseTime = MoLinguseTime - Time.fixedDeltaTime;
            if (MoLinguseTime <= HRL_STOP_GET_TIME)
            {
                NextMoLingFreeTime--;
                MoLinguseTime = 1.0f;
                labMoLingFreeTime.text = string.Format(strMoLingTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextMoLingFreeTime));
                if (labSeq.gameObject.activeSelf)
                {
                    labSeq.text = labMoLingFreeTime.text;
                }
                if (NextMoLingFreeTime <= 0)
                {
                    ShowMoLing();
                    bMoLingTimeGO = false;
                }
            }
        }
    }

    /// <summary>
    /// Static so it can run without this window. It recomputes the red-dot flags from the two
    /// stored free-draw times, clears a flag when its function is not usable, and stores the
    /// combined result in RedTip.
    /// </summary>
    static public bool CheckLottery()
    {
        lotteryTotemRed = false;
        lotteryMoLingRed = false;
        lotteryEquipNum = 0;
        Int32 onetimeToFree = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryRune");
        lotteryTotemRed = Global.ServerTimeForSecond >= onetimeToFree;
        Int32 onetimeToFree2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryMoling");
        lotteryMoLingRed = Global.ServerTimeForSecond >= onetimeToFree2;
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.TOTEM_DRILL, false) == false)
            lotteryTotemRed = false;
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)eFunctionType.MOLING, false) == false)
            lotteryMoLingRed = false;

        bool ret = lotteryTotemRed || lotteryEquipNum > 0|| lotteryMoLingRed;
        RedTip = ret;
        return ret;
    }

    /// <summary>
    /// Applies the flags from the last CheckLottery. The RelEquip dot is always hidden, and each
    /// call looks the four dots up by path again.
    /// </summary>
    void ShowRed()
    {
        transform.FindChild("BtnList/BtnTotemLoterry/Icon_red").gameObject.SetActive(lotteryTotemRed);
        transform.FindChild("BtnList/BtnEquipLottery/Icon_red").gameObject.SetActive(lotteryEquipNum > 0);
        transform.FindChild("BtnList/BtnRelEquip/Icon_red").gameObject.SetActive(false);
        transform.FindChild("BtnList/BtnMoLing/Icon_red").gameObject.SetActive(lotteryMoLingRed);
    }

    /// <summary>
    /// Locks or unlocks the tab buttons, the shop and the two cost buttons of lotteryType's tab,
    /// swapping their sprite and collider, plus the equip and totem level labels. The start effect
    /// shows while the window is locked.
    /// </summary>
    void SetButtonEnable(bool isEnable)
    {
        objStartEffect.SetActive(!isEnable);
        objNomalLoButton.isEnabled = isEnable;
        objTotemLoButton.isEnabled = isEnable;
        objRelEquipButton.isEnabled = isEnable;
        objMoLingButton.isEnabled = isEnable;
        button_shop.isEnabled = isEnable;
        string spriteName = !isEnable ? "button_26" : "button_52";
        switch (lotteryType)
        {
            case (byte)eItemLotteryType.EQUIP_LOTTERY:
                equipOneCostButtonSprite.spriteName = spriteName;
                equipOneCostButtonCollider.enabled = isEnable;
                equipTenCostButtonSprite.spriteName = spriteName;
                equipTenCostButtonCollider.enabled = isEnable;
                break;
            case (byte)eItemLotteryType.TOTEM_LOTTERY:
                totemOneCostButtonSprite.spriteName = spriteName;
                totemOneCostButtonCollider.enabled = isEnable;
                totemTenCostButtonSprite.spriteName = spriteName;
                totemTenCostButtonCollider.enabled = isEnable;
                break;
            case (byte)eItemLotteryType.RELEQUIP_LOTTERY:
                relequipOneCostButtonSprite.spriteName = spriteName;
                relequipOneCostButtonCollider.enabled = isEnable;
                relequipTenCostButtonSprite.spriteName = spriteName;
                relequipTenCostButtonCollider.enabled = isEnable;
                break;
            case (byte)eItemLotteryType.MOLING_LOTTERY:
                molingOneCostButtonSprite.spriteName = spriteName;
                molingOneCostButtonCollider.enabled = isEnable;
                molingTenCostButtonSprite.spriteName = spriteName;
                molingTenCostButtonCollider.enabled = isEnable;
                break;
            default:
                break;
        }
        foreach (UILabel lbl in BtnLotterys)
        {
            lbl.enabled = isEnable;
        }
        foreach (UILabel lbl in BtnTotems)
        {
            lbl.enabled = isEnable;
        }
    }
    /// <summary>
    /// Shows or hides the value panel of lotteryType's tab. Reward hides it during a draw, and
    /// Btn_CloseUI and HideAllRewardItem show it again.
    /// </summary>
    void SetLotteryValueEnable(bool enable)
    {
        switch (lotteryType)
        {
            case (byte)eItemLotteryType.EQUIP_LOTTERY:
                normalLotteryValue.SetActive(enable);
                break;
            case (byte)eItemLotteryType.TOTEM_LOTTERY:
                totemLotteryValue.SetActive(enable);
                break;
            case (byte)eItemLotteryType.RELEQUIP_LOTTERY:
                relequipLotteryValue.SetActive(enable);
                break;
            case (byte)eItemLotteryType.MOLING_LOTTERY:
                molingLotteryValue.SetActive(enable);
                break;
            default:
                break;
        }
    }
    #endregion
    /// <summary>
    /// Moves the marker one ring item at a time to each result's position in turn, then flags the
    /// data as ready for FixedUpdate. For ten draws it also fills the reward slots as each result
    /// is reached.
    /// </summary>
    IEnumerator HorseRacelamp(Transform markTransform, List<Item_Lottery> runList, Item_lotteryReward[] lotteryRewardArray, int startIndex = 0)
    {
        isRunHRL = true;
        bool isEquipLottery = lotteryType == (byte)eItemLotteryType.EQUIP_LOTTERY;
            
        int rewardRarray_Ten_Index = 0;
        markTransform.gameObject.SetActive(true);
        for (int i = 0; i < rewardList.Count; ++i)
        {
            // Each result starts again from startIndex. The start position comes from the equip
            // ring when lotteryType is equip and from the totem ring otherwise.
            markTransform.position = isEquipLottery ? equipItemLotteryList[startIndex].transform.position : totemItemLotteryList[startIndex].transform.position;
            int currentIndex = startIndex;

            // The do-while always takes at least one step, wrapping with the modulo. With 8 items
            // and startIndex 0, a result at item 5 takes 5 steps, about 0.1 s, and a result at
            // item 0 takes a full lap of 8.
            do
            {
                ++currentIndex;
                currentIndex %= runList.Count;
                markTransform.position = (runList[currentIndex]).transform.position;
                yield return new WaitForSeconds(HRL_ITEM_TIME);
            } while (!runList[currentIndex].IsThisGoods(rewardList[i].nPosition));

            yield return new WaitForSeconds(HRL_STOP_GET_TIME);
            // Ten draws fill the tab's reward slots in result order, with effectID cleared. A
            // single draw is shown only by ShowGoods.
            if (number == 10)
            {
                LotteryReward temp = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex((int)lotteryType, rewardList[i].nPosition, rewardList[i].nGoodsIndex, SelectLv);
                temp.effectID = 0; //十连抽不直接播放光效，模型动作
                lotteryRewardArray[rewardRarray_Ten_Index].SetData(temp, 0);
                lotteryRewardArray[rewardRarray_Ten_Index].gameObject.SetActive(true);
                ++rewardRarray_Ten_Index;
                equipRewardContainer.repositionNow = true;
            }
        }
        yield return new WaitForSeconds(HRL_END_TIME);
        // Clearing isRunHRL and raising isGetRewardData together lets FixedUpdate see both the
        // walk finished and the data ready on its next step.
        isRunHRL = false;
        isGetRewardData = true;
        markTransform.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Hides every reward slot of lotteryType's tab and shows its value panel again, undoing what
    /// HorseRacelamp and Reward changed.
    /// </summary>
    private void HideAllRewardItem()
    {
        switch (lotteryType)
        {
            case (byte)eItemLotteryType.EQUIP_LOTTERY:
                for (int i = 0; i < equipRewardArray_ten.Length; ++i)
                {
                    equipRewardArray_ten[i].gameObject.SetActive(false);
                }
                normalLotteryValue.gameObject.SetActive(true);
                break;
            case (byte)eItemLotteryType.TOTEM_LOTTERY:
                for (int i = 0; i < totemRewardArray_ten.Length; ++i)
                {
                    totemRewardArray_ten[i].gameObject.SetActive(false);
                }
                totemLotteryValue.gameObject.SetActive(true);
                break;
            case (byte)eItemLotteryType.RELEQUIP_LOTTERY:
                for (int i = 0; i < relequipRewardArray_ten.Length; ++i)
                {
                    relequipRewardArray_ten[i].gameObject.SetActive(false);
                }
                relequipLotteryValue.gameObject.SetActive(true);
                break;
            case (byte)eItemLotteryType.MOLING_LOTTERY:
                for (int i = 0; i < molingRewardArray_ten.Length; ++i)
                {
                    molingRewardArray_ten[i].gameObject.SetActive(false);
                }
                molingLotteryValue.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
}
