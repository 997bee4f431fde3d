/*
 * Fills the subpanel for entries from the xmlHSTFData table. It shows the selected entry's
 * monsters in a wrapping horizontal strip, its output goods, a level-lock overlay, the remaining
 * time and purchase count, and help and selection popups. Selection lives in public statics
 * (SelectFuBenID, SelectMonsterID) and request flags that other code sets; FixedUpdate consumes
 * each flag once and redraws the part it concerns. Show must run first, because Init loads the
 * table and the child references every other method uses. Btn_GO either sends the entry's Type and
 * closes the parent window or, when no time remains, opens a purchase popup built from the cost
 * table.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHuaShenFB : MonoBehaviour
{
    bool bInit = false;
    private GameObject Tips_NoLave;
    private GameObject bg_gray;
    private GameObject Tips_Help;
    private Transform ItemChoseGQ;
    private Transform ObjOperaQ;
    private Transform Btn_Q;
    private Transform GoodsList;
    private UIPanel Panel_Helps;
    private UIScrollView Scroll_Helps;
    private UILabel Lab_Helps;
    private UILabel Lab_Tips;
    private UILabel LabDes;
    private UILabel Lab_LaveCount;
    private UIMyWrapContent FBWrap;
    private UIPanel Panel_FB;
    private UIScrollView ScrollView_FB;
    private SpringPanel SpringPanel_FB;
    private UIPanel Panel_SelectGQ;
    private UIScrollView ScrollView_SelectGQ;
    private SpringPanel SpringPanel_SelectGQ;
    Item_Good[] item_Goods;
    Item_HuaShenFB[] Item_HuaShenFBs;
    /// <summary>
    /// Replaced in Init by the table's list; its first element becomes the default selection, and
    /// its count becomes GQCount.
    /// </summary>
    private List<HuaShenFuBen> AllHuaShenFB = new List<HuaShenFuBen>();
    /// <summary>
    /// Id of the selected entry; Init sets it to the first entry's id.
    /// </summary>
    public static int SelectFuBenID = 1;
    /// <summary>
    /// Monsterid of the highlighted monster; ShowHuaShenFB resets it to 0 so no slot is
    /// highlighted.
    /// </summary>
    public static int SelectMonsterID = 1;
    /// <summary>
    /// Entry count, cached once in Init and used to build selection buttons and by GetHSFBById.
    /// </summary>
    private int GQCount;
    /// <summary>
    /// Raised after SelectMonsterID changes; FixedUpdate then refreshes the highlight on every
    /// slot.
    /// </summary>
    public static bool bSelectMonster = false;
    /// <summary>
    /// Raised after SelectFuBenID changes; FixedUpdate redraws the strip and closes the selection
    /// popup.
    /// </summary>
    public static bool bSelectGQ = false;
    private BuyCostList cInfo;
    UILabel Lab_Tip1;
    Item_Good Item_Good1;
    UILabel Lab_TipGood;
    UILabel Lab_Tip2;
    private List<MonsterInfo_HuaShenFuBen> AllMonsterInfos;
    /// <summary>
    /// Raised so FixedUpdate refreshes the time and purchase-count labels.
    /// </summary>
    public static bool bBuyRoomtime = false;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        Tips_Help = transform.FindChild("Tips_Help").gameObject;
        Panel_Helps = Tips_Help.transform.FindChild("Helps").GetComponent<UIPanel>();
        Scroll_Helps = Tips_Help.transform.FindChild("Helps").GetComponent<UIScrollView>();
        Lab_Helps = Panel_Helps.transform.FindChild("Lab_Helps").GetComponent<UILabel>();

        Tips_NoLave = transform.FindChild("Tips_NoLave").gameObject;
        Lab_Tip1 = Tips_NoLave.transform.FindChild("Lab_Tip1").GetComponent<UILabel>();
        Item_Good1 = Tips_NoLave.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        Lab_TipGood = Tips_NoLave.transform.FindChild("Lab_GoodsNumber").GetComponent<UILabel>();
        Lab_Tip2 = Tips_NoLave.transform.FindChild("Lab_Tip2").GetComponent<UILabel>();
        bg_gray = transform.FindChild("Btn_GO/bg_gray").gameObject;
        Lab_Tips = transform.FindChild("Lab_Tips").GetComponent<UILabel>();
        Lab_LaveCount = transform.FindChild("Lab_LaveCount").GetComponent<UILabel>();
        ItemChoseGQ = transform.FindChild("ItemChoseGQ");
        LabDes = ItemChoseGQ.FindChild("LabDes").GetComponent<UILabel>();
        Panel_FB = transform.FindChild("Panel").GetComponent<UIPanel>();
        ScrollView_FB = transform.FindChild("Panel").GetComponent<UIScrollView>();
        SpringPanel_FB = Panel_FB.GetComponent<SpringPanel>();
        FBWrap = Panel_FB.GetComponent<UIMyWrapContent>();

        ObjOperaQ = transform.FindChild("ObjOperaQ");
        Panel_SelectGQ = ObjOperaQ.FindChild("Panel_SelectGQ").GetComponent<UIPanel>();
        ScrollView_SelectGQ = ObjOperaQ.FindChild("Panel_SelectGQ").GetComponent<UIScrollView>();
        SpringPanel_SelectGQ = Panel_SelectGQ.GetComponent<SpringPanel>();
        Btn_Q = ObjOperaQ.FindChild("Btn_Q");

        // Each index i needs a Panel child named Item_FB_(i+1); otherwise FindChild finds nothing
        // and GetComponent fails.
        Item_HuaShenFBs = new Item_HuaShenFB[Panel_FB.transform.childCount];
        for (int i = 0; i < Panel_FB.transform.childCount; i++)
        {
            Item_HuaShenFBs[i] = Panel_FB.transform.FindChild("Item_FB_" + (i + 1)).GetComponent<Item_HuaShenFB>();
        }

        GoodsList = transform.FindChild("GoodsList");
        item_Goods = new Item_Good[GoodsList.childCount];
        // Reward slots are found the same way, as Item_Goods1, Item_Goods2 and so on.
        for (int i = 0; i < GoodsList.childCount; i++)
        {
            item_Goods[i] = GoodsList.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
        AllHuaShenFB = UnitySingleton<DataManager>.Instance.xmlHSTFData.HuaShenFuBens;
        // Requires at least one entry in the table.
        SelectFuBenID = AllHuaShenFB[0].id;
        GQCount = AllHuaShenFB.Count;
        // The wrap content calls OnInitializeitem whenever it recycles a slot while scrolling.
        FBWrap.onInitializeItem = OnInitializeitem;
        cInfo = UnitySingleton<DataManager>.Instance.xmlHSTFData.BuyCostLists;
    }

    public void Show()
    {
        Init();
        // The first entry's description is shown here; ShowHuaShenFB then replaces it with the
        // selected entry's.
        LabDes.text = UnitySingleton<DataManager>.Instance.GetString(AllHuaShenFB[0].FuBenDesc);
        ShowRoomTime();
        ShowHuaShenFB();
        gameObject.SetActive(true);
    }

    void ShowRoomTime()
    {
        // Helper.SetLastTimeShow formats the remaining time from the player's int data before it
        // goes into the string.
        Lab_Tips.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701009), MySingleton<Helper>.Instance.SetLastTimeShow(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("huashentime")),3);
        // Shows purchases used against MaxBuyCount.
        Lab_LaveCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701010), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("huashengroombuycount"), cInfo.MaxBuyCount);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "ItemChoseGQ":
                ShowGQ();
                break;
            case "ObjOperaQ":
                CloseGQ();
                break;
            case "Btn_Help":
                ShowHelp();
                break;
            case "Btn_GO":
                SendGoOrBuy();
                break;
            case "Btn_TipsClose":
                Tips_NoLave.SetActive(false);
                Tips_Help.SetActive(false);
                break;
            case "Btn_Buy":
                SendBuy();
                break;
            case "Btn_OK":
                Tips_Help.SetActive(false);
                break;
            case "Tips_Help":
                Tips_Help.SetActive(false);
                break;
        }
    }

    void ShowHelp()
    {
        // The spring is stopped first so it does not pull the panel away from the reset position
        // set below.
        if (Panel_Helps.GetComponent<SpringPanel>())
        {
            Panel_Helps.GetComponent<SpringPanel>().enabled = false;
        }
        Scroll_Helps.ResetPosition();
        // Clip offset and local position are reset together so the help panel opens on the same
        // region each time.
        Panel_Helps.clipOffset = Vector2.zero;
        Panel_Helps.transform.localPosition = new Vector3(0f, 150f, 0f);
        Lab_Helps.text = UnitySingleton<DataManager>.Instance.GetString(5701015);
        Tips_Help.SetActive(true);
    }

    void SendGoOrBuy()
    {
        // The value is an int, so below 0.1 means zero or negative: no time is left.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("huashentime") < 0.1f)
        {
            string Lab_Str_Tip1 = string.Empty;
            string Lab_Str_TipGood = string.Empty;
            string Lab_Str_Tip2 = string.Empty;
            int curdBNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("huashengroombuycount");
            uint curNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(cInfo.NeedGoodsIndex);
            // At the purchase limit only a tip is shown, and the popup stays closed.
            if (curdBNum >= cInfo.MaxBuyCount)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5701008));
                return;
            }
            // Cost of the next purchase: with 1 purchase done, row 2's NeedGoodsCount applies.
            int stuffCout = cInfo.GetBuyCostByCount(curdBNum + 1).NeedGoodsCount;
            Lab_Str_Tip1 = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701012), cInfo.PerAddSec/60);
            Lab_Tip1.text = Lab_Str_Tip1;
            Item_Good1.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(cInfo.NeedGoodsIndex), 0, false);
            Lab_Str_TipGood = curNum + "/" + stuffCout;
            Lab_TipGood.text = Lab_Str_TipGood;
            // Shortfall text appears only when owned goods are fewer than needed; otherwise
            // Lab_Tip2 is set to empty.
            if (curNum < stuffCout)
            {
                Lab_Str_Tip2 = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701013).Replace("\\n", "\n"),
                                             UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(cInfo.NeedGoodsIndex).TextName),
                                             cInfo.Price * (stuffCout - curNum));
            }
            Lab_Tip2.text = Lab_Str_Tip2;
            Tips_NoLave.SetActive(true);
        }
        else
        {
            // Sends the selected entry's Type, then closes the parent window through its static
            // flag on its next FixedUpdate.
            MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
            msg.type = GetHSFBById(SelectFuBenID).Type;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            UIHuaShen.bHide = true;
        }
    }

    /// <summary>
    /// Sends without its own checks; the popup offering this button is opened only by SendGoOrBuy
    /// after its limit check.
    /// </summary>
    void SendBuy()
    {
        MSGC2S_HUASHEN_BUY_ROOM_TIME msg = new MSGC2S_HUASHEN_BUY_ROOM_TIME();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        Tips_NoLave.SetActive(false);
    }

    void ShowGQ()
    {
        // Buttons are cloned from the Btn_Q template only while the panel is empty; later calls
        // reuse them.
        if (Panel_SelectGQ.transform.childCount < 1)
        {
            for (int i = 0; i < GQCount; i++)
            {
                Transform TempGQ = Instantiate(Btn_Q);
                TempGQ.name = "Btn_Q" + (i + 1);
                TempGQ.SetParent(Panel_SelectGQ.transform);
                // Stacked downward 60 units apart, so the third button sits at y = -120.
                TempGQ.localPosition = new Vector3(0f, -60 * i);
                TempGQ.localScale = Vector3.one;
                TempGQ.gameObject.SetActive(true);
                // Adds Item_HuaShenGQ when the clone lacks it, then binds entry i.
                if (TempGQ.GetComponent<Item_HuaShenGQ>())
                {
                    TempGQ.gameObject.GetComponent<Item_HuaShenGQ>().SetData(AllHuaShenFB[i]);
                }
                else
                {
                    TempGQ.gameObject.AddComponent<Item_HuaShenGQ>().SetData(AllHuaShenFB[i]);
                }
            }
        }
		ScrollView_SelectGQ.ResetPosition();
        SpringPanel_SelectGQ.enabled = false;
        Panel_SelectGQ.clipOffset = Vector2.zero;
        Panel_SelectGQ.transform.localPosition = new Vector3(0f, -70f, 0f);
        ObjOperaQ.gameObject.SetActive(true);
    }

    /// <summary>
    /// Linear search by id over the first GQCount entries; returns null when none matches.
    /// </summary>
    HuaShenFuBen GetHSFBById(int id)
    {
        for (int i = 0; i < GQCount; i++)
        {
            if (AllHuaShenFB[i].id == id)
            {
                return AllHuaShenFB[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the localized description of the matching entry, or null when no id matches.
    /// </summary>
    string GetDesByID(int id)
    {
        for (int i = 0; i < AllHuaShenFB.Count; i++)
        {
            if (AllHuaShenFB[i].id == id)
            {
                return UnitySingleton<DataManager>.Instance.GetString(AllHuaShenFB[i].FuBenDesc);
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the monster strip for SelectFuBenID, resets its scroll, then refreshes the goods
    /// and the level lock.
    /// </summary>
    void ShowHuaShenFB()
    {
        SelectMonsterID = 0;
        AllMonsterInfos = GetHSFBById(SelectFuBenID).Monster.MonsterInfos;
        LabDes.text = GetDesByID(SelectFuBenID);
        FBWrap.minIndex = 0;
        // Bounds the wrap content to the monster list, so 7 monsters give indices 0 to 6.
        FBWrap.maxIndex = AllMonsterInfos.Count - 1;
        // With at least as many monsters as slots, every slot is filled and recycled while
        // scrolling; with fewer, surplus slots are hidden.
        if (AllMonsterInfos.Count >= Item_HuaShenFBs.Length)
        {
            for (int i = 0; i < Item_HuaShenFBs.Length; i++)
            {
                if (GetHSFBById(SelectFuBenID) != null)
                {
                    Item_HuaShenFBs[i].SetData(AllMonsterInfos[i]);
                }
                Item_HuaShenFBs[i].SetSelect(false);
                // Slots are laid out 240 units apart, so slot 2 sits at x = 480.
                Item_HuaShenFBs[i].transform.localPosition = new Vector3(240 * i, 0f, 0f);
            }
        }
        else
        {
            for (int i = 0; i < Item_HuaShenFBs.Length; i++)
            {
                if (i >= AllMonsterInfos.Count)
                {
                    Item_HuaShenFBs[i].Hide();
                }
                else
                {
                    if (GetHSFBById(SelectFuBenID) != null)
                    {
                        Item_HuaShenFBs[i].SetData(AllMonsterInfos[i]);
                    }
                    Item_HuaShenFBs[i].transform.localPosition = new Vector3(240 * i, 0f, 0f);
                }
                Item_HuaShenFBs[i].SetSelect(false);
            }
        }
        // Scroll, spring and clip are reset so the strip returns to its starting offset without a
        // spring animation.
        ScrollView_FB.ResetPosition();
        SpringPanel_FB.enabled = false;
        Panel_FB.clipOffset = Vector2.zero;
        Panel_FB.transform.localPosition = new Vector3(-340f, 0f, 0f);
        ShowGoods();
        // Grays Btn_GO when the player's level is below the entry's NeedLv.
        if (GetHSFBById(SelectFuBenID).NeedLv > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
        {
            bg_gray.SetActive(true);
        }
        else
        {
            bg_gray.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when there are fewer monsters than slots, matching the static fill in
    /// ShowHuaShenFB, or before Init.
    /// </summary>
    void OnInitializeitem(GameObject Obj, int wrapIndex, int realIndex)
    {
        if (AllMonsterInfos.Count < Item_HuaShenFBs.Length || !bInit)
        {
            return;
        }
        if (Obj.name.StartsWith("Item_FB_"))
        {
            // The slot number is parsed from the object name: Item_FB_3 gives 3, which is array
            // index 2.
            int TempName = 0;
            int.TryParse(Obj.name.Replace("Item_FB_", string.Empty), out TempName);
            // Negative real indices lie before the first monster, so that slot is hidden.
            if (realIndex < 0)
            {
                Item_HuaShenFBs[TempName - 1].Hide();
                return;
            }
            int index = Mathf.Abs(realIndex);
            // Indices past the last monster leave the slot unchanged.
            if (AllMonsterInfos.Count > index)
            {
                if (GetHSFBById(SelectFuBenID) != null)
                {
                    Item_HuaShenFBs[TempName - 1].SetData(AllMonsterInfos[index]);
                    // The highlight is reapplied because a recycled slot may now show a different
                    // monster.
                    Item_HuaShenFBs[TempName - 1].SetSelect(SelectMonsterID == AllMonsterInfos[index].Monsterid);
                }
            }
        }
    }

    /// <summary>
    /// Fills reward slots from the entry's OutPut goods; when there are fewer goods than slots, the
    /// extra slots are deactivated.
    /// </summary>
    void ShowGoods()
    {
        if (item_Goods.Length <= GetHSFBById(SelectFuBenID).OutPut.Goods.Count)
        {
            for (int i = 0; i < item_Goods.Length; i++)
            {
                item_Goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GetHSFBById(SelectFuBenID).OutPut.Goods[i].Index), 0, false);
            }
        }
        else
        {
            for (int i = 0; i < item_Goods.Length; i++)
            {
                if (i >= GetHSFBById(SelectFuBenID).OutPut.Goods.Count)
                {
                    item_Goods[i].gameObject.SetActive(false);
                }
                else
                {
                    item_Goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GetHSFBById(SelectFuBenID).OutPut.Goods[i].Index), 0, false);
                }
            }
        }
    }

    public void CloseGQ()
    {
        ObjOperaQ.gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the static request flags every fixed step; each is cleared before its work so it runs
    /// once per request.
    /// </summary>
    void FixedUpdate()
    {
        if (bSelectGQ)
        {
            bSelectGQ = false;
            ShowHuaShenFB();
            CloseGQ();
        }
        if (bSelectMonster)
        {
            bSelectMonster = false;
            for (int i = 0; i < Item_HuaShenFBs.Length; i++)
            {
                // Compares each slot's own TheMonsterInfo with SelectMonsterID, so only matching
                // slots are highlighted.
                Item_HuaShenFBs[i].SetSelect(SelectMonsterID == Item_HuaShenFBs[i].TheMonsterInfo.Monsterid);
            }
        }
        if (bBuyRoomtime)
        {
            bBuyRoomtime = false;
            ShowRoomTime();
        }
    }
}
