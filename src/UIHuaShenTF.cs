/*
 * Shows the main player's HuaShen talents in a twelve-cell grid of four rows of three, with a
 * detail pane for the selected talent and a confirm panel for resetting talents. Show runs Init
 * once to cache UI nodes and build OperHSTF from the occupation's config. It then calls
 * ShowTianFuData to fill the cells and pick a selection, and ShowHSTFIntroduce to work out
 * requirements, label colours and LvUpLimitCount. That count gates the activate or level-up
 * message. The static flags bLvUp, bReset and bSelect are polled in FixedUpdate to refresh the
 * view. Reset goes through the panel: WantHuaShenTianFuReset arms bCanReset and DoReset sends the
 * message.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class UIHuaShenTF : MonoBehaviour {

    /// <summary>
    /// Four row parents of three cells each give the twelve pooled cells counted by ItemNumber.
    /// </summary>
    private const int ItemParentNumber = 4;
    private const int ItemNumber = 12;

    GameObject[] Item_Parent_HSTFs = new GameObject[ItemParentNumber];
    public static Item_HuaShenTF[] Item_HSTFs = new Item_HuaShenTF[ItemNumber];
    /// <summary>
    /// When bSelect is handled, FixedUpdate copies Select_ItemHSTF.TheTianFu into Select_HSTF, so
    /// this cell must be set before that flag is raised.
    /// </summary>
    public static Item_HuaShenTF Select_ItemHSTF = null;

    bool bInit = false;
    /// <summary>
    /// Talent points the next unlock or level costs; ShowHSTFIntroduce recomputes it on every call.
    /// </summary>
    int NeedSp = 1;
    UILabel Lab_JD;
    UIMyWrapContent MyTianFuWrap;
    Transform HSTF_right;
    UIScrollView HSTFView;
    UIPanel Panel_HSTFView;
    SpringPanel SpringPanel_HSTFView;

    /// <summary>
    /// Each flag is polled and cleared in FixedUpdate, so raising one causes exactly one refresh on
    /// the next physics tick.
    /// </summary>
    public static bool bLvUp = false;
    public static bool bReset = false;
    public static bool bSelect = false;

    /// <summary>
    /// Talent id to current level; an id missing from the map counts as not yet unlocked and is
    /// read as level 0.
    /// </summary>
    public static Dictionary<int, int> Player_HSTFs = null;
    byte playerOcc;

    /// <summary>
    /// Number of unmet conditions found by the last ShowHSTFIntroduce; any nonzero value blocks
    /// SendHuaShenTianFuAdd, which shows NoTips, the message of the last failing check.
    /// </summary>
    byte LvUpLimitCount;
    public static HuaShenTianFu Select_HSTF = null;
    HuaShenTianFuList AllHSTF = null;

    UILabel Lab_Level;                      // 技能等级
    UILabel Lab_NeedSP;                     // 当前学习需要的天赋点
    UILabel Lab_LaveSp;                     // 剩余天赋点数量
    UILabel Lab_NeedGoods;                  // 当前学习需要的物品
    UILabel Lab_NeedBefore;                 // 当前学习需要前置技能

    UILabel Lab_NextIntroduction;           // 学习后文字说明
    UILabel Lab_HSTF_Name;                  // 技能名称
    UILabel Lab_CurrentIntroduction;        // 当前文字说明
    UISprite Spr_HSTF_Icon;                 // 技能头像


    GameObject Tips_Reset;                  // 天赋重置确认面板
    UILabel Lab_Tip;                        // 重置提示内容

    Transform Check;                        // 选中框

    /// <summary>
    /// Index i holds the talent at config position i + 1, or null where that position is empty; its
    /// length is AllHSTF.MaxPos.
    /// </summary>
    HuaShenTianFu[] OperHSTF;

    string NoTips;
    void Init() {
        // Later Show calls skip the lookups and keep the cached nodes and talent list.
        if (bInit)
            return;
        bInit = true;

        Panel_HSTFView = transform.FindChild("HSTF_Left/HSTFView").GetComponent<UIPanel>();
        SpringPanel_HSTFView = Panel_HSTFView.GetComponent<SpringPanel>();

        HSTFView = Panel_HSTFView.gameObject.GetComponent<UIScrollView>();
        MyTianFuWrap = HSTFView.gameObject.GetComponent<UIMyWrapContent>();

        Check = transform.FindChild("HSTF_Left/Check");

        Tips_Reset = transform.FindChild("Tips_Reset").gameObject;
        Lab_Tip = Tips_Reset.transform.FindChild("Lab_Tip").GetComponent<UILabel>();

        Lab_JD = transform.Find("Btn_JD/Lab_JD").GetComponent<UILabel>();

        HSTF_right = transform.Find("HSTF_right");

        Lab_Level = HSTF_right.Find("Lab_Level").GetComponent<UILabel>();
        Lab_NeedSP = HSTF_right.Find("Lab_NeedSP").GetComponent<UILabel>();
        Lab_LaveSp = transform.Find("Lab_LaveSp").GetComponent<UILabel>();
        Lab_NeedGoods = HSTF_right.Find("Lab_NeedGoods").GetComponent<UILabel>();
        Lab_NeedBefore = HSTF_right.Find("Lab_NeedBefore").GetComponent<UILabel>();

        Lab_HSTF_Name = HSTF_right.Find("Lab_HSTF_Name").GetComponent<UILabel>();
        Spr_HSTF_Icon = HSTF_right.Find("Spr_HSTF_Icon").GetComponent<UISprite>();

        Lab_NextIntroduction = HSTF_right.Find("HSTF_Detail/Scroll View/Tabel/Item_NextIntroduction/Lab_NextIntroduction").GetComponent<UILabel>();
        Lab_CurrentIntroduction = HSTF_right.Find("HSTF_Detail/Scroll View/Tabel/Item_CurrentIntroduction/Lab_CurrentIntroduction").GetComponent<UILabel>();

        // 获得天赋数据
        playerOcc = PlayerManager.Instance.MainPlayer.byOccupation;
        Player_HSTFs = PlayerManager.Instance.MainPlayer.myHuaShenTianFuData.dictPlayerHuaShenTianFuData;
        AllHSTF = DataManager.Instance.xmlHSTFData.GetHSTFSByOcc(playerOcc);

        // 初始化天赋排序 位置1-12
        OperHSTF = new HuaShenTianFu[AllHSTF.MaxPos];
        // Config positions are 1-based, hence i + 1.
        for (int i = 0; i < AllHSTF.MaxPos; i++) {
            HuaShenTianFu hST = null;
            if (AllHSTF.GetHuaShenTianFuByPos(i + 1, out hST))
                OperHSTF[i] = hST;
            else
                OperHSTF[i] = null;
        }

        // 初始化Item_HSTF
        for (int i = 0; i < ItemNumber; i++) {
            // Cell i sits in row parent i / 3 at column i % 3, e.g. i = 7 is row 1, column 1;
            // cells past the talent count are hidden.
            Item_HSTFs[i] = HSTFView.transform.GetChild(i / 3).GetChild(i % 3).GetComponent<Item_HuaShenTF>();
            if (i < OperHSTF.Length)
                Item_HSTFs[i].SetData(OperHSTF[i], 0);
            else
                Item_HSTFs[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < ItemParentNumber; i++) {
            Item_Parent_HSTFs[i] = HSTFView.transform.GetChild(i).gameObject;
        }

        MyTianFuWrap.InitThis();

        // Recycled rows call OnInitializeItem, which refills their three cells from OperHSTF.
        MyTianFuWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

        NeedSp = 1;
    }

    void ShowTianFuData() {
        // Stopping the spring keeps a leftover scroll animation from moving the view after it is
        // reset to the top.
        SpringPanel_HSTFView.enabled = false;

        HSTFView.ResetPosition();
        Panel_HSTFView.clipOffset = Vector2.zero;
        HSTFView.transform.localPosition = new Vector3(-150f, 0f, 0f);

        int PosLength = OperHSTF.Length;

        // 滑动范围设置
        MyTianFuWrap.minIndex = -(PosLength / 3 - (PosLength % 3 != 0 ? 0 : 1));
        MyTianFuWrap.maxIndex = 0;

        // 先排序  配置文件里怎么排的就怎么显示
        Select_ItemHSTF = null;
        // The selection becomes the first non-null talent in position order, with or without a
        // player level.
        for (int i = 0; i < ItemNumber; i++) {
            if (i >= PosLength || OperHSTF[i] == null) {
                Item_HSTFs[i].gameObject.SetActive(false);
            } else {
                if (Player_HSTFs.ContainsKey(OperHSTF[i].id)) {
                    int id = OperHSTF[i].id;
                    Item_HSTFs[i].SetData(OperHSTF[i], Player_HSTFs[id]);
                    if (Select_ItemHSTF == null)
                        Select_ItemHSTF = Item_HSTFs[i];
                } else {
                    Item_HSTFs[i].SetData(OperHSTF[i], 0);
                    if (Select_ItemHSTF == null)
                        Select_ItemHSTF = Item_HSTFs[i];
                }
            }
            // The first cell of each row also restacks its row parent at itemSize spacing, undoing
            // earlier wrap moves.
            if (i % 3 == 0)
                Item_Parent_HSTFs[i / 3].transform.localPosition = new Vector3(0, -MyTianFuWrap.itemSize * (i / 3), 0f);
        }

        // 默认选中第一个技能
        Select_HSTF = Select_ItemHSTF.TheTianFu;

        // 剩余天赋点数量
        Lab_LaveSp.text = string.Format(DataManager.Instance.GetString(5701003), (int)GameCurrency.GetCurrency(EMoneyList.ECOIN_HS_TIANFU));
    }

    /// <summary>
    /// With fewer than twelve positions every talent already has a fixed cell from ShowTianFuData,
    /// so nothing is recycled. Otherwise the row's name suffix gives its 1-based row number, and
    /// realIndex 0, -1, -2 maps to data row 0, 1, 2.
    /// </summary>
    void OnInitializeItem(GameObject Obj, int wrapIndex, int realIndex) {
        if (OperHSTF.Length < ItemNumber)
            return;
        if (Obj.name.StartsWith("ItemHSTF_Grid")) {
            int row = 0;
            // "ItemHSTF_Grid3" gives row 3, whose cells are indices 6 to 8.
            int.TryParse(Obj.name.Replace("ItemHSTF_Grid", string.Empty), out row);

            // 正向不允许往下拉
            if (realIndex > 0) {
                Item_Parent_HSTFs[row - 1].gameObject.SetActive(false);
                return;
            }

            int i = Mathf.Abs(realIndex);
            // This passes while data row i has at least one talent. With 13 positions, 13 / 3f =
            // 4.33 > 4, so row 4 is shown holding only index 12.
            if (OperHSTF.Length / 3f > i) {
                Item_HSTFs[(row - 1) * 3 + 0].gameObject.SetActive(true);
                Item_HSTFs[(row - 1) * 3 + 0].SetData(OperHSTF[i * 3 + 0], GetHuaShenTianFuLv(i * 3 + 0));

                // A remainder of 1 means the last row holds one talent, so column 1 is hidden. The
                // next test hides column 2 for a remainder of 1 or 2. With 14 positions, row 4
                // holds indices 12 and 13 and only column 2 is hidden.
                if (OperHSTF.Length / 3 == i && OperHSTF.Length % 3 == 1) {
                    Item_HSTFs[(row - 1) * 3 + 1].gameObject.SetActive(false);
                } else {
                    Item_HSTFs[(row - 1) * 3 + 1].gameObject.SetActive(true);
                    Item_HSTFs[(row - 1) * 3 + 1].SetData(OperHSTF[i * 3 + 1], GetHuaShenTianFuLv(i * 3 + 1));
                }
                if (OperHSTF.Length / 3 == i && OperHSTF.Length % 3 >= 1) {
                    Item_HSTFs[(row - 1) * 3 + 2].gameObject.SetActive(false);
                } else {
                    Item_HSTFs[(row - 1) * 3 + 2].gameObject.SetActive(true);
                    Item_HSTFs[(row - 1) * 3 + 2].SetData(OperHSTF[i * 3 + 2], GetHuaShenTianFuLv(i * 3 + 2));
                }
                // Arrows are refreshed on the next row parent's cells; for row 4, 12 < 12 fails
                // and nothing is touched.
                if (row * 3 < Item_HSTFs.Length) {
                    Item_HSTFs[row * 3 + 0].SetArrow();
                    Item_HSTFs[row * 3 + 1].SetArrow();
                    Item_HSTFs[row * 3 + 2].SetArrow();
                }

                // A recycled cell may have gained or lost the selected talent, so the frame is
                // reattached to whichever cell now shows it, or hidden if none does.
                for (int j = 0; j < Item_HSTFs.Length; j++) {
                    if (Item_HSTFs[j].TheTianFu.id == Select_HSTF.id) {
                        Check.transform.position = Item_HSTFs[j].transform.position;
                        Check.transform.SetParent(Item_HSTFs[j].transform);
                        Check.gameObject.SetActive(true);
                        return;
                    }
                }
                Check.gameObject.SetActive(false);
            }
        }
    }

    public void _OnClick(string name) {
        switch (name) {
            case "Btn_JD":     // 天赋升级
                {
                    SendHuaShenTianFuAdd();
                }
                break;
            case "Btn_Reset":   // 天赋重置
                {
                    WantHuaShenTianFuReset();
                }
                break;
            case "Btn_TipsClose":   // 重置提示关闭
                {
                    Tips_Reset.SetActive(false);
                }
                break;
            case "Btn_OK":  // 重置确认
                {
                    DoReset();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Armed by WantHuaShenTianFuReset only when the player owns talents, and read by DoReset, so
    /// confirming an empty reset sends nothing.
    /// </summary>
    bool bCanReset = false;
    // 显示相关技能说明
    public void ShowHSTFIntroduce() {

        // Both are cleared so that checks from the previous selection cannot block this one.
        LvUpLimitCount = 0;
        NoTips = null;

        int playerSelectHSTFLv = Player_HSTFs.ContainsKey(Select_HSTF.id) ? Player_HSTFs[Select_HSTF.id] : 0;
        int Select_HSTFLv = Select_HSTF.MaxLevel;

        string needTips = null;
        string needPreSkill = null;
        string needGoodStr = string.Empty;
        string NeedGoodsStr = null;

        string curIntroduce;

        string nextLevItemDesc = string.Empty; // 下一级技能效果
        // Level 0 but present in the map costs the level-1 NeedTianFu. Absent from the map (an
        // unlock) costs 1, at max level it is 1, and otherwise it is the next level's NeedTianFu.
        // The level branch below assigns the same values again.
        NeedSp = playerSelectHSTFLv == 0 ? (Player_HSTFs.ContainsKey(Select_HSTF.id) ? Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).NeedTianFu : 1)
            : (playerSelectHSTFLv == Select_HSTFLv ? 1 : Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).NeedTianFu);
        // 需要消耗的技能点
        if (NeedSp > (int)GameCurrency.GetCurrency(EMoneyList.ECOIN_HS_TIANFU)) {
            LvUpLimitCount++;
            NoTips = DataManager.Instance.GetString(5701018);
            needGoodStr = string.Format(DataManager.Instance.GetString(5701005), (int)GameCurrency.GetCurrency(EMoneyList.ECOIN_HS_TIANFU), NeedSp);

            Lab_NeedSP.text = MyColor.GetColor(needGoodStr, EMyColor.Red);
        } else {
            needGoodStr = string.Format(DataManager.Instance.GetString(5701005), (int)GameCurrency.GetCurrency(EMoneyList.ECOIN_HS_TIANFU), NeedSp);

            Lab_NeedSP.text = MyColor.GetColor(needGoodStr, EMyColor.Green);
        }

        // 需要的前置技能
        if (Select_HSTF.PreTianFuID == 0) {
            needPreSkill = string.Empty;
        } else {
            if (Select_HSTF.PreTianFuID2 == 0) {  // 只有一个前置技能
                // Met when the player's level of the prerequisite reaches PreTianFuLv; shown as
                // "name:current/required", with current read as 0 when the prerequisite is not
                // owned.
                if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID) && Player_HSTFs[Select_HSTF.PreTianFuID] >= Select_HSTF.PreTianFuLv) {
                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID).SkillName) + ":" + Player_HSTFs[Select_HSTF.PreTianFuID] + "/" + Select_HSTF.PreTianFuLv;
                    needPreSkill = string.Format(DataManager.Instance.GetString(5701006), MyColor.GetColor(needTips, EMyColor.Green));
                } else {
                    LvUpLimitCount++;
                    NoTips = DataManager.Instance.GetString(5701017);

                    int curHSTFLev = 0;
                    if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID)) {
                        curHSTFLev = Player_HSTFs[Select_HSTF.PreTianFuID];
                    }

                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID).SkillName) + ":" + curHSTFLev + "/" + Select_HSTF.PreTianFuLv;
                    needPreSkill = string.Format(DataManager.Instance.GetString(5701006), MyColor.GetColor(needTips, EMyColor.Red));
                }
            } else {    // 两个前置技能
                // num counts met prerequisites, and with two prerequisites a limit is added only
                // when num stays 0.
                int num = 0;
                string Item1, Item2;
                if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID) && Player_HSTFs[Select_HSTF.PreTianFuID] >= Select_HSTF.PreTianFuLv) {
                    ++num;
                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID).SkillName) + ":" + Player_HSTFs[Select_HSTF.PreTianFuID] + "/" + Select_HSTF.PreTianFuLv;
                    Item1 = MyColor.GetColor(needTips, EMyColor.Green);
                } else {
                    int curHSTFLev = 0;
                    if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID)) {
                        curHSTFLev = Player_HSTFs[Select_HSTF.PreTianFuID];
                    }
                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID).SkillName) + ":" + curHSTFLev + "/" + Select_HSTF.PreTianFuLv;
                    Item1 = MyColor.GetColor(needTips, EMyColor.Red);
                }

                if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID2) && Player_HSTFs[Select_HSTF.PreTianFuID2] >= Select_HSTF.PreTianFuLv2) {
                    ++num;
                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID2).SkillName) + ":" + Player_HSTFs[Select_HSTF.PreTianFuID2] + "/" + Select_HSTF.PreTianFuLv2;
                    Item2 = MyColor.GetColor(needTips, EMyColor.Green);
                } else {
                    int curHSTFLev = 0;
                    if (Player_HSTFs.ContainsKey(Select_HSTF.PreTianFuID2)) {
                        curHSTFLev = Player_HSTFs[Select_HSTF.PreTianFuID2];
                    }
                    needTips = DataManager.Instance.GetString(AllHSTF.GetHuaShenTianFuByID(Select_HSTF.PreTianFuID2).SkillName) + ":" + curHSTFLev + "/" + Select_HSTF.PreTianFuLv2;
                    Item2 = MyColor.GetColor(needTips, EMyColor.Red);
                }
                if (num == 0) {
                    LvUpLimitCount++;
                    NoTips = DataManager.Instance.GetString(5701017);
                }
                needPreSkill = string.Format(DataManager.Instance.GetString(5701021), Item1, Item2);
            }
        }
        // 需要的物品
        if (!Player_HSTFs.ContainsKey(Select_HSTF.id) && Select_HSTF.NeedGoodsIndex != 0) {
            if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(Select_HSTF.NeedGoodsIndex) < Select_HSTF.NeedGoodsCount) {
                LvUpLimitCount++;
                NoTips = string.Format(DataManager.Instance.GetString(5701019), DataManager.Instance.GetString(GoodsManager.Instance.GetGoods(Select_HSTF.NeedGoodsIndex).TextName));
                needGoodStr = string.Format(DataManager.Instance.GetString(5701007), Select_HSTF.NeedGoodsCount, DataManager.Instance.GetString(GoodsManager.Instance.GetGoods(Select_HSTF.NeedGoodsIndex).TextName));
                NeedGoodsStr = MyColor.GetColor(needGoodStr, EMyColor.Red);
            } else {
                needGoodStr = string.Format(DataManager.Instance.GetString(5701007), Select_HSTF.NeedGoodsCount, DataManager.Instance.GetString(GoodsManager.Instance.GetGoods(Select_HSTF.NeedGoodsIndex).TextName));
                NeedGoodsStr = MyColor.GetColor(needGoodStr, EMyColor.Green);
            }
        } else {
            NeedGoodsStr = string.Empty;
        }

        // There are three cases: level 0 (unlock, or first level if present), max level (blocked,
        // no next text), and otherwise current plus next-level text.
        if (playerSelectHSTFLv == 0) {    // 技能解锁
            if (Player_HSTFs.ContainsKey(Select_HSTF.id)) {
                NeedSp = Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).NeedTianFu;
                Lab_JD.text = DataManager.Instance.GetString(501016); // 升级
            } else {
                NeedSp = 1;
                Lab_JD.text = DataManager.Instance.GetString(100314); // 解锁
            }

            // SkillLvDescPro is a comma-separated list whose parts fill the placeholders of the
            // localized description.
            nextLevItemDesc = string.Format(DataManager.Instance.GetString(Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).SkillLvDesc), Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).SkillLvDescPro.Split(','));
            curIntroduce = string.Empty;
        } else if (playerSelectHSTFLv == Select_HSTFLv) { // 已经最高级
            LvUpLimitCount++;
            NoTips = DataManager.Instance.GetString(500172);
            NeedSp = 1;
            curIntroduce = string.Format(DataManager.Instance.GetString(Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv).SkillLvDesc), Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv).SkillLvDescPro.Split(','));
            nextLevItemDesc = string.Empty;

            Lab_JD.text = DataManager.Instance.GetString(500172); // 满
        } else {
            NeedSp = Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).NeedTianFu;
            curIntroduce = string.Format(DataManager.Instance.GetString(Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv).SkillLvDesc), Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv).SkillLvDescPro.Split(','));
            nextLevItemDesc = string.Format(DataManager.Instance.GetString(Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).SkillLvDesc), Select_HSTF.GetHuaShenTianFuLvInFoByLv(playerSelectHSTFLv + 1).SkillLvDescPro.Split(','));
            Lab_JD.text = DataManager.Instance.GetString(501016); // 升级
        }

        // The frame follows the selection only when the selected cell still shows Select_HSTF.
        if (Select_ItemHSTF.TheTianFu.id == Select_HSTF.id) {
            Check.position = Select_ItemHSTF.transform.position;
            Check.transform.SetParent(Select_ItemHSTF.transform);
            Check.gameObject.SetActive(true);
        }
        // 技能头像
        Spr_HSTF_Icon.spriteName = Select_HSTF.SkillIcon;
        // 技能名称
        Lab_HSTF_Name.text = DataManager.Instance.GetString(Select_HSTF.SkillName);
        // 技能等级
        Lab_Level.text = DataManager.Instance.GetString(540065) + Select_ItemHSTF.NowLevel.ToString() + "/" + Select_HSTF.MaxLevel.ToString();
        // 需要的前置技能
        Lab_NeedBefore.text = needPreSkill;

        Lab_NeedGoods.text = NeedGoodsStr;
        // With no prerequisite text, the goods text moves up into the prerequisite label so the
        // pane leaves no blank line.
        if (string.IsNullOrEmpty(needPreSkill)) {
            Lab_NeedBefore.text = NeedGoodsStr;
            Lab_NeedGoods.text = string.Empty;
        }

        // 当前解锁的技能效果
        Lab_CurrentIntroduction.text = curIntroduce;
        // 下一级技能效果
        Lab_NextIntroduction.text = nextLevItemDesc;
    }

    // 开启天赋界面
    public void Show() {
        // Order matters: Init caches the nodes, ShowTianFuData sets Select_HSTF, and
        // ShowHSTFIntroduce reads it.
        Init();
        ShowTianFuData();
        ShowHSTFIntroduce();
        gameObject.SetActive(true);
    }

    // 关闭天赋界面
    public void Hide() {
        gameObject.SetActive(false);
    }

    // 通过天赋idx获得技能等级数据
    int GetHuaShenTianFuLv(int i) {
        // i indexes OperHSTF; an empty position or an unowned talent both yield level 0.
        if (OperHSTF[i] == null)
            return 0;
        if (Player_HSTFs.ContainsKey(OperHSTF[i].id))
            return Player_HSTFs[OperHSTF[i].id];
        return 0;
    }

    // 发送当前显示的选中技能
    void SendHuaShenTianFuAdd() {
        // This relies on the counts from the most recent ShowHSTFIntroduce. A talent absent from
        // the map sends the activate message; an owned one sends level-up.
        if (LvUpLimitCount == 0) {
            if (!Player_HSTFs.ContainsKey(Select_HSTF.id)) {
                MSGC2S_HUASHEN_TIANFU_ACTIVITE msg = new MSGC2S_HUASHEN_TIANFU_ACTIVITE();
                msg.nTianFuID = Select_HSTF.id;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            } else {
                MSGC2S_HUASHEN_TIANFU_LVUP msg = new MSGC2S_HUASHEN_TIANFU_LVUP();
                msg.nTianFuID = Select_HSTF.id;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        } else {
            // NoTips holds the text of the last failing check.
            UIManager.Instance.ShowTip(TIPS_TYPE._System, NoTips);
        }
    }

    // 天赋重置
    // 显示提示面板
    void WantHuaShenTianFuReset() {
        Tips_Reset.SetActive(true);
        // With no owned talents there is nothing to reset, so the panel shows a notice and confirm
        // is disarmed.
        if (Player_HSTFs.Count < 1) {
            // Localized strings carry a literal backslash-n, which is turned into a real line
            // break.
            Lab_Tip.text = DataManager.Instance.GetString(5701016).Replace("\\n", "\n");
            bCanReset = false;
            return;
        }

        bCanReset = true;

        uint haveGoods = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(AllHSTF.ResetGoodsIndex);
        // With enough reset goods, the panel names their count and item. Otherwise it prices the
        // shortfall: ResetGoodsCount 3, owned 1, ResetPrice 50 gives 100. The subtraction stays
        // non-negative because this branch needs haveGoods below the count.
        if (haveGoods >= AllHSTF.ResetGoodsCount) {
            Lab_Tip.text = string.Format(DataManager.Instance.GetString(5701014).Replace("\\n", "\n"), AllHSTF.ResetGoodsCount,
                DataManager.Instance.GetString(GoodsManager.Instance.GetGoods(AllHSTF.ResetGoodsIndex).TextName));
        } else {
            Lab_Tip.text = string.Format(DataManager.Instance.GetString(5701013).Replace("\\n", "\n"),
                DataManager.Instance.GetString(GoodsManager.Instance.GetGoods(AllHSTF.ResetGoodsIndex).TextName),
                AllHSTF.ResetPrice * (AllHSTF.ResetGoodsCount - haveGoods));
        }
    }

    void DoReset() {
        if (bCanReset) {
            MSGC2S_HUASHEN_TIANFU_RESET cc = new MSGC2S_HUASHEN_TIANFU_RESET();
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(cc));
        }
        // The panel closes whether or not a message was sent.
        Tips_Reset.SetActive(false);
    }

    /// <summary>
    /// bLvUp keeps the grid and refreshes the detail pane and remaining points. bReset rebuilds the
    /// grid, moving the selection back to the first talent. bSelect adopts the cell picked in
    /// Select_ItemHSTF.
    /// </summary>
    void FixedUpdate() {
        // 天赋升级
        if (bLvUp) {
            bLvUp = false;
            ShowHSTFIntroduce();
            Lab_LaveSp.text = string.Format(DataManager.Instance.GetString(5701003), (int)GameCurrency.GetCurrency(EMoneyList.ECOIN_HS_TIANFU));
        }

        // 天赋重置
        if (bReset) {
            bReset = false;
            ShowTianFuData();
            ShowHSTFIntroduce();
        }

        // 天赋选择
        if (bSelect) {
            bSelect = false;
            Select_HSTF = Select_ItemHSTF.TheTianFu;
            ShowHSTFIntroduce();
        }
    }
}
