/*
 * Runs the YB heroes window: four top tabs (Camp, Exercise, ShengDian, Achievement), a left grid
 * of heroes and a right-hand panel for the current tab. The grid is filled from DataManager by
 * type, sorted by the current tab's rule, and drawn four heroes per row with only three recycled
 * row objects fed by UIMyWrapContent. Public static fields act as a mailbox: other components such
 * as Item_YB write a selection or refresh request into them, and FixedUpdate applies it and resets
 * it. Red-dot flags are static and recomputed by CheckRedTip, so HaveRedTip can be read while the
 * window is closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIYBSystem : UIWindow
{
    /// <summary>
    /// 每次只刷新固定的3个item.避免GC
    /// </summary>
    private Item_YBList[] itemYBLists = new Item_YBList[MaxItemNum];
    /// <summary>
    /// 每页最大item数量
    /// </summary>
    private const int MaxItemNum = 3;
    /// <summary>
    /// 当前种类大养包列表,基本数据即heroinfo
    /// </summary>
    private List<HeroInfo> YBLists=new List<HeroInfo>();
    /// <summary>
    /// 当前YB的类型
    /// </summary>
    public static UIYB_Type curYBtype=UIYB_Type.NULL;
    /// <summary>
    /// 当前选择的YB基础数据
    /// </summary>
    public static HeroInfo curHero = new HeroInfo();

    /// <summary>
    /// 大养包界面是否初始化
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// 待打开的界面（当前界面为NULL时判定）
    /// </summary>
    private UIYB_Type wantOpenUI;

    /// <summary>
    /// 御兽菜单 勾选框
    /// </summary>
    private Transform YBMenuCheck;
    /// <summary>
    /// 御兽列表 勾选框
    /// </summary>
    private Transform YBTypeCheck;

    /// <summary>
    /// 御兽左边列表 根节点
    /// </summary>
    private GameObject Left;
    /// <summary>
    /// 御兽右边列表 根节点
    /// </summary>
    private GameObject Right;
    /// <summary>
    /// 御兽圣典界面提示 红点
    /// </summary>
    private GameObject sdTip;
    /// <summary>
    /// 御将种类列表 根节点
    /// </summary>
    private Transform YBTypeList;
    /// <summary>
    /// 显示全身战力按钮
    /// </summary>
    private GameObject btnShow;
    #region  界面声明
    /// <summary>
    /// 御兽阵法 界面
    /// </summary>
    private UIYBCmap YBCmap;
    /// <summary>
    /// 御兽修炼 界面
    /// </summary>
    private UIYBExercise YBExercise;
    /// <summary>
    /// 御兽圣典 界面
    /// </summary>
    private UIYBShengDian YBShengDian;
    /// <summary>
    /// 御兽活动 界面
    /// </summary>
    private UIYBActive YBAchievent;
    /// <summary>
    /// 御兽背包 界面 
    /// </summary>
    private UIYBPackage YBPackage;
    /// <summary>
    /// 御兽全身战力 界面
    /// </summary>
    private UIYBAllpro YBShowpro;
    /// <summary>
    /// 御兽特殊技能说明
    /// </summary>
    private Item_YBSkill skillPanel;
    #endregion
    #region 一级菜单红点
    /// <summary>
    /// Red-dot icons on the four top tab buttons, shown from the static flags below in Init and
    /// whenever a red-dot refresh is requested.
    /// </summary>
    private GameObject Red_Cmap;
    private GameObject Red_Exercise;
    private GameObject Red_ShengDian;
    private GameObject Red_Active;
    /// <summary>
    /// 御兽阵法红点Tip
    /// </summary>
    private static bool CmapRedTip = false;
    /// <summary>
    /// 御兽修炼红点Tip
    /// </summary>
    private static bool ExerciseRedTip = false;
    /// <summary>
    /// 御兽圣典红点Tip
    /// </summary>
    private static bool ShengDianRedTip = false;
    /// <summary>
    /// 御兽活动红点Tip
    /// </summary>
    private static bool ActiveRedTip = false;
    /// <summary>
    /// 大养包红点提示(是否显示主界面大养载入红点)需要的全部红点值,
    /// 1.阵法 2.修炼 3.圣典 4.活动
    /// </summary>
    private static bool haveRedTip = false;
    /// <summary>
    /// 有新御兽需要设置列表勾选
    /// </summary>
    public static int SetYBcheck = 0;
    /// <summary>
    /// 为右界面 重新设置数据
    /// </summary>
    public static int SetCheckData= 0;
    /// <summary>
    /// 重置在右侧阵法界面左上角的红点提示设置
    /// </summary>
    /// <value>设置左上角红点状态</value>
    public static int SetYBSkillID = 0;
    /// <summary>
    /// ReSet角色红点状态 某角色刚刚升级了.需要刷新角色的Lv，角色ID，IsHad,reset红点状态,Achieve状态，重新调用reset红点
    /// </summary>
    public static bool RefreshRedTip = false;
    #endregion

    //每行显示最大数量item
    int MaxItemLine;
    /// <summary>
    /// Heroes per row: row n holds list entries 4n to 4n+3.
    /// </summary>
    private int OneLineCount = 4;


    #region UiScrollView
    /// <summary>
    /// ScrollView parts: the wrap content recycles the three rows, and the panel, spring and view
    /// are reset whenever the list is rebuilt.
    /// </summary>
    UIScrollView LeftView;
    UIMyWrapContent myWrap;
    UIPanel LeftPanel;
    SpringPanel LeftSpringP;

    #endregion

    #region 初始化组件
    /// <summary>
    /// Runs once per instance. OnInitializeItem does nothing until bInit is set.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;

        //菜单勾选框
        YBMenuCheck = transform.FindChild("TopMenu/Check");
        //列表界面勾选框
        YBTypeCheck = transform.FindChild("Left/Bottom/BtnLists/Check");
        //左边栏
        Left = transform.FindChild("Left").gameObject;
        //右边栏
        Right = transform.FindChild("Right").gameObject;
        //御将主界面提示
        sdTip = transform.FindChild("Left/Bottom/ShengDianTip").gameObject;
        //列表类型button
        YBTypeList = transform.FindChild("Left/Bottom/BtnLists");
        //全身战力显示
        btnShow = YBTypeList.FindChild("BtnShow").gameObject;

        #region 组件—ScrollView
        LeftView = transform.FindChild("Left/PanelYBCards").GetComponent<UIScrollView>();
        LeftPanel = transform.FindChild("Left/PanelYBCards").GetComponent<UIPanel>();
        LeftSpringP = transform.FindChild("Left/PanelYBCards").GetComponent<SpringPanel>();
        myWrap = transform.FindChild("Left/PanelYBCards").GetComponent<UIMyWrapContent>();
        // The wrap is set up and given its callback before the rows are cached. The callback reads
        // itemYBLists only when the wrap sends an index, which SetYBData arranges later.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            itemYBLists[i] = transform.FindChild("Left/PanelYBCards/Item_YBList_" + (i + 1)).GetComponent<Item_YBList>();
        }
        #endregion
        //阵法界面
        YBCmap = transform.FindChild("Right/Camp").GetComponent<UIYBCmap>();
        YBExercise = transform.FindChild("Right/YBExercise").GetComponent<UIYBExercise>();
        YBShengDian = transform.FindChild("Right/YBShengDian").GetComponent<UIYBShengDian>();
        YBAchievent = transform.FindChild("UIAchievement").GetComponent<UIYBActive>();
        YBPackage = transform.FindChild("UIYBPackage").GetComponent<UIYBPackage>();
        YBShowpro = transform.FindChild("UIYBShowAllPro").GetComponent<UIYBAllpro>();
        skillPanel = transform.FindChild("YBSkillPanel").GetComponent<Item_YBSkill>();

        Red_Cmap = transform.FindChild("TopMenu/Btn_YB_1/Icon_red").gameObject;
        Red_Exercise = transform.FindChild("TopMenu/Btn_YB_2/Icon_red").gameObject;
        Red_ShengDian = transform.FindChild("TopMenu/Btn_YB_3/Icon_red").gameObject;
        Red_Active = transform.FindChild("TopMenu/Btn_YB_4/Icon_red").gameObject;

        // The flags may have been computed through HaveRedTip before the window was ever built, so
        // they are applied as soon as the icons exist.
        Red_Cmap.SetActive(CmapRedTip);
        Red_Exercise.SetActive(ExerciseRedTip);
        Red_ShengDian.SetActive(ShengDianRedTip);
        Red_Active.SetActive(ActiveRedTip);
    }
    #endregion

    #region 判断是否有红点
    /// <summary>
    /// Every read runs the full check again, so reading the value also updates all four tab flags.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return haveRedTip;
        }
        set
        {
            haveRedTip = value;
        }
    }
    /// <summary>
    ///  判断各种红点 具体原因可看声明
    /// </summary>
    public static void CheckRedTip()
    {
        // All flags are cleared first. Each helper only ever sets flags to true, so a stale dot
        // disappears when its rule no longer holds.
        haveRedTip = false;
        CmapRedTip = false;
        ExerciseRedTip = false;
        ShengDianRedTip = false;
        ActiveRedTip = false;

        // Camp and achievement tips are computed from game data. The shrine and exercise tips use
        // the list of hero IDs the player owns.
        SetYBCmapTip();
        SetYBActiveTip();

        List<int> YBs = new List<int>();
        YBs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBIDHad();
        SetYBShengDianTip(YBs);
        SetYBExerCiseTip(YBs);
    }
    /// <summary>
    /// 提升阵法等级红点是否需要提示
    /// </summary>
    private static void SetYBCmapTip()
    {
        CmapInfo info = UnitySingleton<DataManager>.Instance.GetYBCmapInfo();
        int allRank = info.cmapLevels.Count;
        int curRank = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBCmapLv();
        // A next Camp rank exists when the current rank is below the number of ranks. Owning any
        // of its material lights the dot. A missing rank entry returns early and also skips the
        // hero check below.
        if (curRank < allRank)
        {
            CmapLevelInfo nextCmapInfo = info.GetCmapLevelInfo(curRank);
            if (nextCmapInfo == null) return;
            uint activeNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.
                GetSameGoodsNum(nextCmapInfo.stuffIndex);
            if (activeNum > 0)
            {
                CmapRedTip = true;
                haveRedTip = true;
            }
        }
        // Then every type-0 hero the player does not have yet (level 0) is tested for enough
        // unlock material.
        List<HeroInfo> YBs = UnitySingleton<DataManager>.Instance.GetYBListByType(0);
        for (int i = 0; i < YBs.Count; i++)
        {
            int HadLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(YBs[i].heroID);
            if (HadLv == 0)
            {
                HeroLevelInfo indexLvInfo = YBs[i].GetHeroLevelInfoByLv(0);
                //御兽激活
                GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(indexLvInfo.heroLevelStuffs[0].StuffIndex);

                // Heroes whose material grants nothing are skipped. Otherwise the need is maxExp
                // divided by the material's value: 300 and 100 need 3.
                if (gData.addInfo.Count > 0)
                {
                    //有需要的材料用于激活
                    int needNum = indexLvInfo.maxExp / gData.addInfo[0].Value;
                    int HadNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(indexLvInfo.heroLevelStuffs[0].StuffIndex);
                    if (HadNum >= needNum)
                    {
                        CmapRedTip = true;
                        haveRedTip = true;
                    }
                }
            }
        }

    }
    private static void SetYBActiveTip()
    {
        // The achievement dot follows the state flag stored in the player data.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBAchieventState())
        {
            ActiveRedTip = true;
            haveRedTip = true;
        }
    }
    /// <summary>
    /// 御兽圣典界面 每只御兽是否有可激活提示
    /// </summary>
    /// <param name="YBs">御兽ID列表</param>
    private static void SetYBShengDianTip(List<int> YBs)
    {
        for (int i = 0; i < YBs.Count; i++)
        {
            HeroInfo yb =UnitySingleton<DataManager>.Instance.GetYBByID(YBs[i]);
            BookInfo bInfo = UnitySingleton<DataManager>.Instance.GetYBBookByNeedGoodID(yb.BookIndex);
            // Heroes without a book entry are skipped.
            if (bInfo == null)
                continue;
            // Same rule as the shrine dot on a list cell: state 0, book owned and level at least
            // needLv. The first match ends the loop.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBShengDianState(yb.heroID) == 0 &&
                UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(yb.BookIndex) > 0 &&
                UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(yb.heroID) >= bInfo.needLv)
            {
                ShengDianRedTip = true;
                haveRedTip = true;
                return;
            }
        }
    }
    /// <summary>
    /// 御兽修炼界面 每只御兽是否有可激活提示
    /// </summary>
    /// <param name="YBs">御兽ID列表</param>
    private static void SetYBExerCiseTip(List<int> YBs)
    {
        for (int i = 0; i < YBs.Count; i++)
        {
            HeroInfo yb = UnitySingleton<DataManager>.Instance.GetYBByID(YBs[i]);
            // The last level index is Count - 1, so a hero with 5 level entries can still train at
            // levels 0 to 3.
            int MaxLv = yb.heroLevelInfos.Count - 1;
            int curLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(yb.heroID);
            if (curLv < MaxLv)
            {
                HeroLevelInfo levelInfo = yb.GetHeroLevelInfoByLv(curLv);
                //有修炼材料
                for (int j = 0; j < levelInfo.heroLevelStuffs.Count; j++)
                {
                    // Owning any amount of any current-level material is enough, and the first hit
                    // ends the whole search.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(levelInfo.heroLevelStuffs[j].StuffIndex) > 0)
                    {
                        ExerciseRedTip = true;
                        haveRedTip = true;
                        return;
                    }
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Set on each Show and cleared by the first tab switch after it, so the rows' red dots refresh
    /// once per opening.
    /// </summary>
    bool isfirst=true;
    #region 显示，隐藏，按键响应
    public override void Show()
    {
        Init();
        isfirst = true;
        // The list is always rebuilt with type 0 and the default Camp sort before the tab is
        // chosen.
        SetYBData(0);
        // Hide resets wantOpenUI to NULL, so Camp is the tab used when no other is requested.
        if (wantOpenUI == UIYB_Type.NULL)
        {
            wantOpenUI = UIYB_Type.YBCamp;
        }
        ShowByType(wantOpenUI);

        CheckRedTip();
        base.Show();

        // After the window is shown, this asks the server to refresh the achievement data.
        MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT Msg = new MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
    }

    public void _Onclick(string name)
    {
        if (name.StartsWith("Btn_YB_"))
        {
            // The number after "Btn_YB_" picks the tab. int.Parse throws if the suffix is not
            // numeric.
            int t = int.Parse(name.Replace("Btn_YB_", string.Empty));
            // The menu check moves 160 units per tab: tab 3 puts it at x = 320.
            YBMenuCheck.localPosition = new Vector3(160 * (t - 1), 1, 0);
            switch (t)
            {
                case 1:
                    // The list is rebuilt before the tab switch because ShowByType passes the
                    // first list entry to the Exercise and ShengDian panels.
                    SetYBData(0);
                    ShowByType(UIYB_Type.YBCamp);
                    break;
                case 2:
                    SetYBData(0, UIYB_Type.YBExercise);
                    ShowByType(UIYB_Type.YBExercise);
                    break;
                case 3:
                    SetYBData(0, UIYB_Type.YBShengDian);
                    ShowByType(UIYB_Type.YBShengDian);
                    break;
                case 4:
                    #region 刷新信息
                    // The Achievement tab asks the server to refresh the data first, as Show does.
                    MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT Msg = new MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
                    #endregion
                    SetYBData(0, UIYB_Type.YBAchievement);
                    ShowByType(UIYB_Type.YBAchievement);
                    break;
                default:
                    SetYBData(0, UIYB_Type.NULL);
                    ShowByType(UIYB_Type.NULL);
                    break;
            }
        }
        else if (name.StartsWith("BtnYB_"))
        {
            // The number after "BtnYB_" is the hero type to filter by. The current tab is kept, so
            // its sort rule still applies.
            int count = int.Parse(name.Replace("BtnYB_", string.Empty));
            SetYBData(count,curYBtype);
        }
        else
            switch (name)
            {
                case "btn_CloseAcitve":
                    Hide();
                    break;
                case "BtnShow"://展示玩家最高战力御兽属性窗口
                    YBShowpro.Show();
                    break;
                case "btn_YBPackage":
                    YBPackage.Show();
                    break;

            }
    }
    #endregion
    #region  U,M，B・S新方法 UIScrollView
    /// <summary>
    /// 点击切换御兽种类列表，刷新列表信息 
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Works only when there are at least 4 rows (only then SetYBData turns the wrap on) and
        // after Init.
        if (MaxItemLine < 4||!bInit)
            return;
        if (go.name.StartsWith("Item_YBList_"))
        {
            // The row number comes from the object's name suffix (1 to 3), so that suffix is the
            // index into itemYBLists plus one.
            int itemp = 0;
            int.TryParse(go.name.Replace("Item_YBList_", string.Empty),out itemp);
            // SetYBData sets the wrap range to 1 - MaxItemLine up to 0, so valid indices are 0 or
            // negative. A positive index hides the row.
            if (realIndex>0)
            {
                itemYBLists[itemp-1].gameObject.SetActive(false);
                return;
            }
            Debug.LogError(MaxItemLine+"  itemp:"+itemp+"   realIndex/reI"+realIndex);
            int reI = Mathf.Abs(realIndex);
            if (MaxItemLine> reI)
            {
                SetItemData(itemp - 1, reI);
            }
        }
    }
    /// <summary>
    /// 初始化每个item数据
    /// </summary>
    /// <param name="itemPos">3个item的位序（0开始）</param>
    /// <param name="LinePos">根据realIndex画的行号（行号为0，[0,3]） </param>
    private void SetItemData(int itemPos,int LinePos)
    {
        List<HeroInfo> ls = new List<HeroInfo>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < YBLists.Count)
                ls.Add(YBLists[OneLineCount * LinePos + i]);
        }
        itemYBLists[itemPos].SetData(ls);
    }
    #endregion

    /// <summary>
    /// 排序大养包列表
    /// </summary>
    private void YBListSort(UIYB_Type type)
    {
        // The Achievement and NULL tabs keep the order DataManager returned.
        switch (type)
        {
            case UIYB_Type.YBCamp:
                YBLists.Sort(SortCmap);
                break;
            case UIYB_Type.YBExercise:
                YBLists.Sort(SortExercise);
                break;
            case UIYB_Type.YBShengDian:
                YBLists.Sort(SortShengDian);
                break;
            default:
                break;
        }
    }
    private int SortCmap(HeroInfo A,HeroInfo B)
    {
        // Camp order: owned heroes (level above 0) before unowned, then higher quality first, then
        // lower hero ID first. A null on either side compares as equal.
        if (A == null || B == null)
            return 0;
        int ALv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(A.heroID);
        int BLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(B.heroID);
        
        //B没有
        if (ALv > 0 && BLv == 0)
        {
            return -1;
        }
        if (BLv > 0 && ALv == 0)
        {
            return 1;
        }
        if (A.quality > B.quality)
        {
            return -1;
        }
        
        if (A.quality < B.quality)
        {
            return 1;
        }
        if (A.heroID < B.heroID)
        {
            return -1;
        }
        return A.heroID > B.heroID ? 1 : 0;
    }
    private int SortExercise(HeroInfo A, HeroInfo B)
    {
        if (A == null || B == null)
            return 0;
        int ALv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(A.heroID);
        int BLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(B.heroID);
        //B没有
        if (ALv > 0 && BLv == 0)
        {
            return -1;
        }
        if (BLv > 0 && ALv == 0)
        {
            return 1;
        }
        if (A.quality > B.quality)
        {
            return -1;
        }
        if (A.quality < B.quality)
        {
            return 1;
        }
        // Exercise puts one more key before the ID: higher level first among heroes of the same
        // quality.
        if (ALv > BLv)
        {
            return -1;
        }
        if (ALv < BLv)
        {
            return 1;
        }
        if (A.heroID < B.heroID)
        {
            return -1;
        }
        return A.heroID > B.heroID ? 1 : 0;
    }
    private int SortShengDian(HeroInfo A, HeroInfo B)
    {
        if (A == null || B == null)
            return 0;
        // ShengDian order: after ownership, heroes whose book upgrade is available (BActive) come
        // first, then the quality and ID rules used by Camp.
        int ALv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(A.heroID);
        int BLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(B.heroID);
        //B没有
        if (ALv > 0 && BLv == 0)
        {
            return -1;
        }
        if (BLv > 0 && ALv == 0)
        {
            return 1;
        }
        //A可激活，B不能激活
        if (BActive(ALv,A) && BActive(BLv,B) == false)
        {
            return -1;
        }

        //反之
        if (BActive(ALv, A) == false && BActive(BLv, B) )
        {
            return 1;
        }
        if (A.quality > B.quality)
        {
            return -1;
        }
       
        if (A.quality < B.quality)
        {
            return 1;
        }
        if (A.heroID < B.heroID)
        {
            return -1;
        }
        return A.heroID > B.heroID ? 1 : 0;
    }
    /// <summary>
    /// True when the player owns the book's needed item and the given level reaches the book's
    /// needLv.
    /// </summary>
    private bool BActive(int lv,HeroInfo hero)
    {
        BookInfo bookinfo = UnitySingleton<DataManager>.Instance.GetYBBookByNeedGoodID(hero.BookIndex);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(bookinfo.needIndex) > 0 && lv >= bookinfo.needLv)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置类型区分
    /// </summary>
    /// <param name="type">0-4</param>
    private void SetYBData(int type,UIYB_Type showtype=UIYB_Type.YBCamp)
    {
        // The type check mark moves 110 units per type from -210: type 2 puts it at x = 10.
        YBTypeCheck.localPosition = new Vector3(-210 + 110 * type, 1, 0);
        YBLists.Clear();
        if (showtype == UIYB_Type.YBShengDian)
        {
            // The ShengDian tab lists heroes from GetYBListHadSD. Every other tab lists all heroes
            // of the type.
            YBLists = UnitySingleton<DataManager>.Instance.GetYBListHadSD(type);
        }
        else
        {
            YBLists = UnitySingleton<DataManager>.Instance.GetYBListByType(type);
        }
        YBListSort(showtype);
        // The first hero after sorting becomes the selected hero.
        curHero = YBLists[0];
        //根据Lists长度配置最大行数
        MaxItemLine = YBLists.Count % OneLineCount != 0 ? YBLists.Count / OneLineCount + 1 : YBLists.Count / OneLineCount;
        // MaxItemLine is the list length divided by four, rounded up (13 heroes give 4 lines, 8
        // give 2). It is then raised to at least 3, the number of row objects.
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;//最小是3.must
        }

        if (YBLists == null)
            return;
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;//打开WrapComent脚本,触发依据列表数量进行item赋值
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemYBLists[i].gameObject.SetActive(true);
                SetItemData(i, i);
                itemYBLists[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemYBLists[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    itemYBLists[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }
        #region 重置ScrollView的UIpanel内容的位置为初始状态
        // The spring is turned off and the clip offset zeroed before the view is reset and moved
        // to its fixed start position, so the list starts at the top.
        LeftSpringP.enabled = false;
        LeftPanel.clipOffset = Vector2.zero;
        LeftView.ResetPosition();
        LeftPanel.transform.localPosition = new Vector3(-565f,245,0);
        #endregion
    }
    /// <summary>
    /// 显示各子界面
    /// </summary>
    /// <param name="type"></param>
    private void ShowByType(UIYB_Type type)
    {
        // Switching to the tab already showing does nothing. Hide sets curYBtype to NULL so that
        // the next Show rebuilds the panels.
        if (curYBtype == type)
            return;
        SetHideUI();//隐藏所有界面
        // curYBtype is assigned only after SetHideUI, so the sub-panels hidden there never see the
        // new tab as current.
        curYBtype = type;//隐藏后再赋值
        if (isfirst)
        {
            isfirst = false;
            RefreshYBRedTipList();//一次登录显示红点提示
        }
        switch (curYBtype)
        {
            case UIYB_Type.NULL:
                break;
            case UIYB_Type.YBCamp:
                YBTypeList.gameObject.SetActive(true);
                Left.SetActive(true);
                Right.SetActive(true);
                btnShow.SetActive(true);
                YBCmap.Show();
                break;
            case UIYB_Type.YBExercise:
                YBTypeList.gameObject.SetActive(true);
                Left.SetActive(true);
                Right.SetActive(true);
                // The Exercise panel starts on the first hero of the sorted list and the ShengDian
                // panel on that hero's book. Both rely on SetYBData having run first.
                YBExercise.SetData(YBLists[0].heroID);
                break;
            case UIYB_Type.YBShengDian:
                YBTypeList.gameObject.SetActive(false);
                Left.SetActive(true);
                Right.SetActive(true);
                sdTip.SetActive(true);
                YBShengDian.SetData(YBLists[0].BookIndex);
                break;
            // Achievement shows only its own panel: SetHideUI has already hidden the left and
            // right columns.
            case UIYB_Type.YBAchievement:
                YBAchievent.gameObject.SetActive(true);
                YBAchievent.Show();
                break;
        }
    }
    /// <summary>
    /// 隐藏子菜单界面
    /// </summary>
    private void SetHideUI()
    {
        Left.SetActive(false);
        Right.SetActive(false);
        YBAchievent.gameObject.SetActive(false);
        YBCmap.Hide();
        YBExercise.Hide();
        YBShengDian.Hide();
        YBPackage.Hide();
        YBShowpro.Hide();
        skillPanel.Hide();
        sdTip.SetActive(false);
        YBTypeList.gameObject.SetActive(false);
        btnShow.SetActive(false);
    }
    /// <summary>
    /// Clearing both fields makes the next Show open Camp and pass ShowByType's equality check.
    /// </summary>
    public override void Hide()
    {
        curYBtype = UIYB_Type.NULL;
        wantOpenUI = UIYB_Type.NULL;
        base.Hide();
    }

    /// <summary>
    /// 刷新所有item的设置状态
    /// </summary>
    private void SetCheck()
    {
        // Each row checks its cells against curHero. This runs when an Item_YB click sets
        // SetYBcheck.
        for (int i = 0; i < MaxItemNum; i++)
        {
            itemYBLists[i].SetCheckList();
        }
    }

    /// <summary>
    /// 刷新所有YB列表上的提示红点
    /// </summary>
    private void RefreshYBRedTipList()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            itemYBLists[i].SetRefreshRedTip();
        }
    }

    /// <summary>
    /// Mailbox values are applied here and reset afterwards. Only positive IDs count, so 0 means
    /// there is nothing to do.
    /// </summary>
    void FixedUpdate()
    {
        if (SetYBcheck > 0)
        {
            SetCheck();
            SetYBcheck = 0;
        }
        // Exercise loads the clicked hero's ID. ShengDian uses curHero's book, which
        // Item_YB.OnClick sets in the same click.
        if (SetCheckData > 0)
        {
            if (curYBtype == UIYB_Type.YBExercise)
            {
                YBExercise.SetData(SetCheckData);
            }
            else if (curYBtype == UIYB_Type.YBShengDian)
            {
                YBShengDian.SetData(curHero.BookIndex);
            }
            SetCheckData = 0;
        }
        if (SetYBSkillID > 0)
        {
            skillPanel.SetData(SetYBSkillID);
            SetYBSkillID = 0;
        }
        // Recomputes all the flags, updates the four tab icons and the row dots, then clears the
        // request.
        if (RefreshRedTip)
        {
            CheckRedTip();
            Red_Cmap.SetActive(CmapRedTip);
            Red_Exercise.SetActive(ExerciseRedTip);
            Red_ShengDian.SetActive(ShengDianRedTip);
            Red_Active.SetActive(ActiveRedTip);
            RefreshYBRedTipList();
            RefreshRedTip = false;
        }
    }
}
