/*
 * Drives one NGUI slot widget that can show a goods item, a moling entry, a pet, or an empty or
 * locked cell, with corner sprites and labels for quality, bind state, flags, stars, counts and
 * cooldown. The child widgets are resolved lazily by InitCompent, which the ShowEmpty, SetData and
 * ShowMyMolInfo entry points call before touching them. Those display methods fill shared state
 * (GIndex, GID, goods, the myMol fields, curType, isEmpty) that OnClick later reads to pick which
 * tip window to open, unless a callback registered through InitEvent takes the click instead.
 * Horizontal drags are summed and, on release, turned into page changes for the panel selected by
 * itemPosType. Cooldown fill advances through repeated UpCD calls, each subtracting
 * Time.deltaTime.
 */
using UnityEngine;
using System;

public class Item_Good : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in OnClick, the page target in PageChange, and whether _ShowMyEquip
    /// checks the occupation limit.
    /// </summary>
    public GoodsPosType itemPosType = GoodsPosType.OtherDefault;
    /// <summary>
    /// Invoked by PageChange before the static page state for itemPosType is updated.
    /// </summary>
    private _Event_PageChage EventPageChage;
    /// <summary>
    /// When set, OnClick hands the click to this callback and skips its own itemPosType switch.
    /// </summary>
    private _Event_OnClick EventOnClick;
    private UISprite sprIcon;
    private UISprite sprQuan;
    private UISprite sprTL;
    private UISprite sprBL;
    private UISprite sprBR;
    private UILabel labBR;
    private UILabel labTL;
    private ItemType curType;
    /// <summary>
    /// Set by _ShowEmpty (and so by ShowLock); OnClick ignores clicks while it is true.
    /// </summary>
    private bool isEmpty = false;
    private bool bInit = false;
    private bool CanClick = true;
    /// <summary>
    /// Runtime goods instance; null for template-only data, pets and empty cells. The cooldown
    /// code, the tip methods and the exp getters read it.
    /// </summary>
    private Goods goods = null;
    /// <summary>
    /// Tag code from GoodsData.GoodsFlagType; values 1 to 4 pick a top-left sprite and text in
    /// SetData.
    /// </summary>
    private int flagType;
    /// <summary>
    /// Template index (GoodsData index, or pet index for template pets); ShowNGoods uses it when
    /// GID is 0.
    /// </summary>
    private int GIndex;
    /// <summary>
    /// Runtime instance ID; ShowNGoods and ShowEquipGoods look the item up through the main player
    /// with it.
    /// </summary>
    private uint GID;
    /// <summary>
    /// Passed unchanged to every ShowGoodsTip call.
    /// </summary>
    public object add_data = null;
    /// <summary>
    /// Forwarded to DataManager.SetEquipPos when ShowEquipGoods opens a tip for a worn item; stays
    /// -1 unless the three-argument Init is used.
    /// </summary>
    private int equipPos = -1;
    /// <summary>
    /// When true, SetData marks the cell bound and the tip paths copy it into GoodsData.ShowBind.
    /// </summary>
    private bool force_bind = false;
    /// <summary>
    /// Moling index, ID and level; GetGoodsID falls back to myMolIndex, and ShowMolingTip sends all
    /// three to the UI manager.
    /// </summary>
    private int myMolIndex = 0;
    private int myMolID = 0;
    private int myMolLevel = 0;

    /// <summary>
    /// Stored by SetYsFuShiGoodsData and passed to the tip by ShowYsFuShi.
    /// </summary>
    private GoodsData fuShiData = null;

    /// <summary>
    /// Stored by SetMoYinGoodsData together with moYinLv and ID.
    /// </summary>
    private int baseIndex = 0;
    private int moYinLv = 0;

    private int ID = 0;

    #region Drag
    /// <summary>
    /// Horizontal drag distance accumulated by OnDrag; OnPress resets it to 0 after each release.
    /// </summary>
    private float DragX;
    private bool canMove = true; //控制同时只能产生一个动作
    /// <summary>
    /// Set by OnDragStart so OnPress only evaluates DragX for a press that included a drag.
    /// </summary>
    private bool IsDrag;
    #endregion Drag

    #region lock
    /// <summary>
    /// When true, OnClick only records lockType and thisPackagePos in UI_Package; ShowEmpty and
    /// SetData clear it.
    /// </summary>
    private bool isLock = false;
    private int thisPackagePos;
    private PackageTYPE lockType;
    #endregion lock

    #region CD
    /// <summary>
    /// sprCD exists only after SetCDShow(true); every CD helper checks this flag or bCD before
    /// touching sprCD.
    /// </summary>
    private bool needShowCD = false;
    private UISprite sprCD;
    public bool bCD = false;
    /// <summary>
    /// useTime holds the remaining seconds and CDTime the full duration; UpCD uses their ratio as
    /// the fill amount.
    /// </summary>
    private float useTime = 0;
    private float CDTime = 0;
    #endregion CD

    #region Init
    /// <summary>
    /// The click callback replaces the built-in OnClick switch; the page callback runs in addition
    /// to the built-in page update.
    /// </summary>
    public void InitEvent(_Event_PageChage _event1, _Event_OnClick _event2)
    {
        EventPageChage = _event1;
        EventOnClick = _event2;
    }
    /// <summary>
    /// Only records settings; the child widgets are resolved later by InitCompent.
    /// </summary>
    public void Init(GoodsPosType iType, bool bClick = true)
    {
        itemPosType = iType;
        CanClick = bClick;
    }
    public void Init(GoodsPosType iType, int EquipPos, bool bClick = true)
    {
        itemPosType = iType;
        equipPos = EquipPos;
        CanClick = bClick;
    }
    private void InitCompent()
    {
        // The guard also matters because Lab_TR is renamed below, so a second pass would not find
        // it.
        if (bInit)
        {
            return;
        }
        bInit = true;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprTL = transform.FindChild("SprTL").GetComponent<UISprite>();
        sprBL = transform.FindChild("SprBL").GetComponent<UISprite>();
        sprBR = transform.FindChild("SprBR").GetComponent<UISprite>();
        labBR = transform.FindChild("Lab_BR").GetComponent<UILabel>();
        labBR.overflowMethod = UILabel.Overflow.ResizeFreely;

        // The label starts hidden; SetData activates it again when flagType > 0.
        transform.FindChild("Lab_TR").GetComponent<UILabel>().gameObject.SetActive(false);
        // The Lab_TR label is reused as the top-left tag label, renamed, centred and rotated 45
        // degrees at (-30, 30).
        labTL = transform.FindChild("Lab_TR").GetComponent<UILabel>();
        labTL.name = "Lab_Flag";
        labTL.fontSize = 14;
        labTL.overflowMethod = UILabel.Overflow.ResizeFreely;//当名字长度超过labTL，会导致其文本自动变成两行，影响美观
        labTL.pivot = UIWidget.Pivot.Center;
        labTL.transform.localPosition = new Vector3(-30f, 30f, 0f);
        labTL.transform.localRotation = Quaternion.Euler(0, 0, 45);
    }
    #endregion
    #region Show
    /// <summary>
    /// 显示空白格子，只给package使用 使用该方法将清除所带属性
    /// </summary>
    public void ShowEmpty(string iconbg = null)
    {
        // InitCompent must run before _ShowEmpty, which writes to the sprites directly.
        InitCompent();
        isLock = false;
        _ShowEmpty(iconbg);
    }

    /// <summary>
    /// 得到使用的贴图名字
    /// </summary>
    /// <returns></returns>
    public string GetSprIconName()
    {
        // sprIcon is null until InitCompent has run, which gives an empty string here.
        if (sprIcon != null)
        {
            return sprIcon.spriteName;
        }

        return string.Empty;
    }

    /// <summary>
    /// 使用默认格子显示图片，若传入iconbg则将其显示在格子中
    /// </summary>
    /// <param name="iconbg"></param>
    private void _ShowEmpty(string iconbg = null)
    {
        // Clears any running cooldown first so an empty cell shows no leftover fill.
        _CleanCDShow();
        if (!string.IsNullOrEmpty(iconbg))
        {
            sprIcon.enabled = true;
            sprIcon.spriteName = iconbg;
        }

        else
        {
            sprIcon.enabled = false;
        }
        SetIconColorGray(false);
        sprTL.enabled = false;
        sprQuan.enabled = false;
        sprBL.enabled = false;
        sprBR.enabled = false;
        labBR.text = string.Empty;
        labTL.text = string.Empty;
        // Clearing these IDs makes GetGoodsID return 0 and leaves ShowNGoods with no branch to
        // take.
        isEmpty = true;
        GID = 0;
        myMolIndex = 0;
        myMolID = 0;
        myMolLevel = 0;
        GIndex = 0;
        goods = null;
        //背景
        ShowGrey(false);
    }

    public int GetGoodsID()
    {
        // Falls back to the moling index only when no goods index is set; e.g. GIndex 0 and
        // myMolIndex 12 returns 12, while GIndex 5 returns 5 whatever myMolIndex holds.
        if (GIndex <= 0 && myMolIndex > 0)
        {
            return myMolIndex;
        }
        return GIndex;
    }

    public uint GetGoodRealID()
    {
        return GID;
    }

    public int GetGoodsGenieExp()
    {
        // Per-item EGAP_PET_EXP times the stack size, e.g. 50 x 3 = 150; returns 0 without an
        // instance.
        if (goods != null)
        {
            return goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) * goods.Amount;
        }

        return 0;
    }

    public int GetGoodsGenieEvoExp()
    {
        if (goods != null)
        {
            // Same as GetGoodsGenieExp, but with EGAP_PET_ESSE times Amount.
            return goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE) * goods.Amount;
        }
        return 0;
    }

    /// <summary>
    /// 设置icon的颜色
    /// </summary>
    public void SetIconColor(Color color)
    {
        // Does nothing before InitCompent, since sprIcon is not resolved yet; the same holds for
        // the other color setters.
        if (bInit)
        {
            sprIcon.color = color;
        }
    }

    public void SetIconColor(byte r, byte g, byte b, byte al)
    {
        if (bInit)
        {
            sprIcon.color = new Color32(r, g, b, al);
        }
    }

    public void SetIconColorGray(bool isGray)
    {
        if (bInit)
        {
            // The gray option uses a fixed tint; false restores white.
            if (isGray)
            {
                sprIcon.color = new Color32(139, 61, 61, 255);
            }
            else
            {
                sprIcon.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Shared body of the GoodsData and Goods overloads. The template comes from gd or, when gd is
    /// null, from a lookup by goods.OrgName; with neither, the cell is left unchanged. Bind state,
    /// quality and GID come from the instance when present, otherwise from the template.
    /// </summary>
    private void SetData(GoodsData gd, Goods otherGoods, long num = 0, bool set_bind = false)
    {
        force_bind = set_bind;
        InitCompent();
        isLock = false;
        goods = otherGoods;

        if (gd == null && goods != null)
        {
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        }

        if (gd == null)
        {
            return;
        }
        // Moling templates are shown as moling level 1 with ID 0 and return before the goods
        // layout below.
        if (gd.Type == GOODS_TYPE.GT_MOLING)
        {
            //格子里显示魔晶
            ShowMyMolInfo(gd.GoodIndex, 1, 0);
            gameObject.SetActive(true);
            return;
        }

        bool bind = false;

        // Resets the cooldown before SetCDTime may start a new one for this instance.
        _CleanCDShow();
        int quanlit = 0;
        if (goods != null)
        {
            // For an instance any nonzero bind value counts as bound, while the template check
            // below needs exactly 1 (or ShowBind).
            bind = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) == 0 ? false : true;
            GID = goods.ID;
            if (needShowCD)
            {
                // Only reached with a non-null goods, which SetCDTime and SetCoolDownTime read.
                SetCDTime();
            }
            quanlit = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        }
        else
        {
            bind = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) == 1;
            GID = 0;
            if (gd.ShowBind)
            {
                bind = true;
            }
        }

        // force_bind overrides both sources.
        if (force_bind)
        {
            bind = true;
        }

        sprBL.enabled = bind;

        // An instance quality of 0 falls back to the template quality.
        if (quanlit == 0)
        {
            quanlit = gd.Quality;
        }
        
        curType = ItemType.Goods;
        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = gd.IconName;
        GIndex = gd.GoodIndex;
        Helper.SetGoodQualityName(sprQuan, quanlit);
        sprIcon.color = Color.white;
        flagType = gd.GoodsFlagType;
       
        // Equipment, ornaments and fushi show stars and a usability or upgrade mark instead of the
        // flag tag.
        if ((gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_ORNAMENT || gd.Type == GOODS_TYPE.GT_FUSHI))
        {
            labTL.gameObject.SetActive(false);
            
            _ShowMyEquip(gd, otherGoods);
            
        }
        else
        {
            // flagType 0 or below hides both the tag sprite and its label.
            sprTL.enabled = flagType > 0;
            labTL.gameObject.SetActive(flagType > 0);
            switch (flagType)
            {
                case 1:
                    sprTL.spriteName = "lanwei_biaoqian02";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900001);//"限时"
                    break;
                case 2:
                    sprTL.spriteName = "lanwei_biaoqian01";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900002);//"热卖"
                    break;
                case 3:
                    sprTL.spriteName = "lanwei_biaoqian03";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900003);//"神价"
                    break;
                case 4:
                    sprTL.spriteName = "suipian_icon";
                    labTL.text = string.Empty;
                    break;
            }
            sprTL.MakePixelPerfect();

            sprBR.enabled = false;
        }

        // Bottom-right label priority: elder level first, then ornament step level, then the stack
        // count.
        if (gd.ElderLevel > 0)
        {
            SetElderLvShow(gd.ElderLevel);
        }
        else if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
        {
            labBR.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), gd.StepLv);
        }
        else
        {
            SetNumShow(num);    
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 魔晶
    /// </summary>
    /// <param name="mmsi"></param>
    public void ShowMyMolInfo(MyMolServerInfo mmsi)
    {
        InitCompent();
        if (mmsi == null)
        {
            return;
        }
        
        myMolID = mmsi.molID;
        myMolLevel = mmsi.MolLevel;
        labBR.text = "Lv." + mmsi.MolLevel;
        // Nothing in this class moves the level label back from (40, 30).
        labBR.transform.localPosition = new Vector3(40, 30);
        _ShowMyMolInfo(UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(mmsi.MolIndex));
    }

    public void ShowMyMolInfo(int mIndex, int mLevel, int mID)
    {
        InitCompent();


        myMolID = mID;
        myMolLevel = mLevel;
        labBR.text = "Lv." + mLevel;
        labBR.transform.localPosition = new Vector3(40, 30);
        _ShowMyMolInfo(UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(mIndex));
    }

    /// <summary>
    /// Switches the cell to moling mode; curType Moling makes the default-position branch of
    /// OnClick open the moling tip.
    /// </summary>
    private void _ShowMyMolInfo(MolDInfo mol)
    {
        sprTL.enabled = false;
        sprBL.enabled = false;
        sprBR.enabled = false;
        isEmpty = false;
        curType = ItemType.Moling;
        labTL.text = string.Empty;
        myMolIndex = mol.Index;
        sprIcon.enabled = true;
        sprIcon.spriteName = mol.IconName;
        Helper.SetGoodQualityName(sprQuan, mol.Quality);
    }

    /// <summary>
    /// Sends the stored moling index, level and ID, so one of the ShowMyMolInfo overloads must run
    /// first.
    /// </summary>
    public void ShowMolingTip(GoodsPosType gptype)
    {
        
        UnitySingleton<UIManager>.Instance.ShowMolingGood(myMolIndex, myMolLevel, myMolID, gptype);
    }

    public void SetYsFuShiGoodsData(GoodsData gd)
    {
        fuShiData = gd;
    }

    public void ShowYsFuShi(GoodsPosType gptype)
    {
        UnitySingleton<UIManager>.Instance.ShowFuShiGood(fuShiData, gptype);
    }

    public void SetMoYinGoodsData(int index, int lv, int id)
    {
        baseIndex = index;
        moYinLv = lv;
        ID = id;
    }

    /// <summary>
    /// Shows the arrow when the main player has no ride equipment in this item's slot, or when the
    /// worn piece has a lower BaseScore; e.g. worn 120 against candidate 150 shows it, equal scores
    /// do not. A null instance or unknown template leaves the arrow hidden.
    /// </summary>
    public void _ShowRideEquipUp(Goods tGs)
    {
        sprBR.enabled = false;

        if (tGs == null)
        {
            return;
        }

        GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(tGs.OrgName);
        if (good == null)
        {
            return;
        }

        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (mainPlayer.HaveRideEquipByPos(good.RideEquipPosType))
        {
            Goods tGsP = mainPlayer.GetRideEquipmentByPos(good.RideEquipPosType);
            if (tGsP == null)
            {
                return;
            }
            if (tGsP.BaseScore < tGs.BaseScore)
            {
                sprBR.enabled = true;
                sprBR.spriteName = "arrow_small";
                sprBR.MakePixelPerfect();
            }
        }
        else
        {
            sprBR.enabled = true;
            sprBR.spriteName = "arrow_small";
            sprBR.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 装备
    /// </summary>
    /// <param name="gd"></param>
    /// <param name="gs"></param>
    private void _ShowMyEquip(GoodsData gd, Goods gs)
    {

        // Top-left shows the star level; bottom-right shows a not-usable icon or an upgrade arrow.
        SetTLStar(gd.StarLv);
        bool applyOk = true;
        int upLv = 0;
        if (gs != null)
        {
            upLv = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        }
        // CheckInfo cells skip the occupation test; OccLimit 0 means any occupation passes.
        if (itemPosType != GoodsPosType.CheckInfo)
        {
            applyOk = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == gd.OccLimit || gd.OccLimit == 0;
        }

        // An instance that is not effective counts as unusable regardless of occupation.
        if (gs != null && !gs.GoodsIsEffective)
        {
            applyOk = false;
        }

        if (!applyOk)
        {
            sprBR.enabled = true;
            sprBR.spriteName = "Icon_0204";
            sprBR.MakePixelPerfect();
        }
        else
        {
            sprBR.enabled = false;
            // The arrow is only considered for instances the player is not wearing and that
            // BetterGoods ranks higher.
            if (gs != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID) == false)
            {
                bool bBetter = UnitySingleton<PlayerManager>.Instance.MainPlayer.BetterGoods(gs);
                if (bBetter)
                {
                    sprBR.enabled = true;
                    sprBR.spriteName = "arrow_small";
                    sprBR.MakePixelPerfect();
                }
            }
        }
    }

    private void SetTLStar(int star)
    {
        // Stars 1 to 3 pick a sprite; 0 or less hides the corner.
        sprTL.enabled = star > 0;
        switch (star)
        {
            case 1:
                sprTL.spriteName = "Icon_0206";
                break;
            case 2:
                sprTL.spriteName = "Icon_0207";
                break;
            case 3:
                sprTL.spriteName = "Icon_0208";
                break;
        }
        if (star > 0)
        {
            sprTL.MakePixelPerfect();
        }
    }

    #endregion Show
    #region Set_Date
    /// <summary>
    /// Template-only entry point: goods becomes null and GID 0.
    /// </summary>
    public void SetData(GoodsData good, long num = 0, bool set_bind = false)
    {
        SetData(good, null, num, set_bind);
    }

    /// <summary>
    /// Instance entry point: the template is looked up from the instance's OrgName.
    /// </summary>
    public void SetData(Goods good, long num = 0, bool set_bind = false)
    {
        SetData(null, good, num, set_bind);
    }
    public void SetNumShow(long num, bool shownom1 = false)
    {
        // e.g. 1 shows nothing, 250 shows "250", and 10000 or more goes through
        // Helper.GetNumShowString; shownom1 forces small counts to be printed.
        if (num < 2 && !shownom1)  //如果物品数量小于2则数量为0不显示(否则刷新时会刷新成1)
        {
            labBR.text = string.Empty;
        }
        else if (num >= 10000)
        {
            labBR.text = Helper.GetNumShowString((ulong)num, 0);
        }
        else
        {
            labBR.text = num.ToString();
        }
    }

    //lv是服务器给的
    public void SetElderLvShow(int lv)
    {
        string str = string.Empty;
        // The shown level is one less than the server value, e.g. lv 5 shows Lv.4; server values
        // 32 to 34 (display 31 to 33) use localized strings instead of a number.
        str = "Lv." + (lv-1);
        switch (lv-1)
        {
            case 31:
                str = UnitySingleton<DataManager>.Instance.GetString(532011);
                break;
            case 32:
                str = UnitySingleton<DataManager>.Instance.GetString(532012);
                break;
            case 33:
                str = UnitySingleton<DataManager>.Instance.GetString(532013);
                break;
        }

        str = MyColor.GetColor(str, EMyColor.Green);
        labBR.text = str;
    }

    public void SetNumString(string str)
    {
        labBR.text = str;
    }

    /// <summary>
    /// Shows "total/need", red when need exceeds total, and returns how many full sets total
    /// covers; e.g. need 3 and total 10 show "10/3" and return 3. Returns 0 when either value is 0
    /// or less.
    /// </summary>
    public int SetNumShow(int need, int total)
    {
        string str = total + "/" + need;
        if (need > total)
        {
            str = MyColor.GetColor(str, EMyColor.Red);
            labBR.text = str;
        } 
        labBR.text = str;
        if (need > 0 && total > 0)
        {
            return total / need;
        }
        return 0;
    }

    /// <summary>
    /// 是否显示灰色底纹
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowGrey(bool bShow)
    {
        // The Grey child is optional; without it the call does nothing.
        Transform trans = base.transform.FindChild("Grey");
        if (trans == null)
        {
            return;
        }
        trans.gameObject.SetActive(bShow);
        trans = null;
    }

    #endregion

    #region Event
    public void ShowNGoods()
    {
        // A GID without an instance is resolved from the main player's goods; an instance is shown
        // directly; a template-only cell loads GoodsData by GIndex and copies force_bind into
        // ShowBind before the tip opens.
        if (GID != 0 && goods == null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(GID), itemPosType, add_data);
        }
        else if (goods != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(goods, itemPosType, add_data);
        }
        else if (GID == 0 && GIndex != 0)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GIndex);
            gd.ShowBind = force_bind;
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gd, itemPosType, add_data);
        }
    }

    public void ShowEquipGoods()
    {
        // Worn items open the tip from the equipment list and record equipPos; anything else falls
        // through to ShowNGoods.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(GID))
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(GID), itemPosType, add_data);
            UnitySingleton<DataManager>.Instance.SetEquipPos(equipPos);
        }
        else
        {
            ShowNGoods();
        }
    }

    private void _ShowItem(int amont)
    {
        sprBL.enabled = false;
    }

    /// <summary>
    /// Sets the upgrade arrow directly, without the usability checks _ShowMyEquip applies.
    /// </summary>
    public void ShowEquipBetter(bool bSHow)
    {
        //直接显示箭头上去
        sprBR.enabled = bSHow;
        if (bSHow)
        {
            sprBR.spriteName = "arrow_small";
            sprBR.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 精灵可用这个,未出战的精灵
    /// </summary>
    /// <param name="pData"></param>
    public void SetData(OnePetInfo pData)
    {
        // Template pet: GIndex holds petIndex, GID is 0 and the level label shows LV.1.
        InitCompent();

        curType = ItemType.Pet;
        goods = null;
        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = pData.baseinfo.IconName;
        Helper.SetPetQualityName(sprQuan, pData.baseinfo.BaseQuality);
        sprBL.enabled = false;
        labBR.text = "LV.1";
        sprTL.enabled = false;

        GIndex = (int)pData.baseinfo.petIndex;
        GID = 0;
    }

    /// <summary>
    /// 这个是已经创建出来的精灵
    /// </summary>
    /// <param name="pData"></param>
    public void SetData(PetData pData, bool bShowStar)
    {
        // Created pet: GID holds the pet's ID and GIndex is 0, the reverse of the template
        // overload; the icon comes from the pet info for pData.Index.
        curType = ItemType.Pet;
        InitCompent();

        goods = null;
        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pData.Index).baseinfo.IconName;
        Helper.SetPetQualityName(sprQuan, pData.Quality);
        sprBL.enabled = bShowStar;
        if (bShowStar)
        {
            sprBL.spriteName = "star_01";
        }
        labBR.text = "LV." + pData.level;
        sprTL.enabled = false;

        GIndex = 0;
        GID = pData.ID;        
    }
    #endregion
    #region Drag
    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    /// <summary>
    /// Adds each frame's horizontal delta only; vertical movement is ignored.
    /// </summary>
    public void OnDrag(Vector2 detail)
    {
        if (canMove)
        {
            DragX += detail.x;
        }
    }

    /// <summary>
    /// NGUI press callback. On release after a drag, a total above 6 pages up and below -6 pages
    /// down, e.g. -10 gives PageChange(false); smaller drags change nothing.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            // x轴滑动
            if (DragX > 6)
            {
                PageChange(true);
            }
            if (DragX < -6)
            {
                PageChange(false);
            }
            DragX = 0;
        }
    }

    /// <summary>
    /// Fires the callback, then updates the static page state of the panel for itemPosType; the
    /// panels that take an integer use 1 for up and 2 for down. Types not listed only get the
    /// callback.
    /// </summary>
    private void PageChange(bool bPageUp)
    {
        if (EventPageChage != null)
        {
            EventPageChage(bPageUp);
        }
        switch (itemPosType)
        {
            case GoodsPosType.Packet:
            case GoodsPosType.Packet_Decompose:
            case GoodsPosType.Packet_Depot:
            case GoodsPosType.Auction:
            case GoodsPosType.DrawingCompose:
                UI_Package.PageType = bPageUp ? 1 : 2;
                break;
            case GoodsPosType.ChatShow:
                UIChat.UpdateGoodsPage(bPageUp);
                break;
            case GoodsPosType.Decompose:
                UIDecompose.changePage(bPageUp);
                break;
            case GoodsPosType.ThousandTower:
                UISaoDangThousand.PageType = bPageUp ? 1 : 2;
                break;
            case GoodsPosType.Depot:
                UIDepot.changePage(bPageUp);
                break;
            case GoodsPosType.UIGenieUpDecompose:
                UIGenieDecompose.pageType = bPageUp ? 1 : 2;
                break;

        }
    }

    #endregion
    #region lock
    /// <summary>
    /// Does not call InitCompent, so the cell must have been shown once before. _ShowEmpty also
    /// sets isEmpty, but OnClick tests isLock first so the click still reaches UI_Package.
    /// </summary>
    public void ShowLock(int pos, PackageTYPE type)
    {
        isLock = true;
        lockType = type;
        thisPackagePos = pos;
        _CleanCDShow();
        _ShowEmpty("Icon_0143");
    }
    #endregion
    #region CD
    /// <summary>
    /// Must be called with true before the cooldown methods can draw; it resolves the SprCD child.
    /// </summary>
    public void SetCDShow(bool bShow)
    {
        needShowCD = bShow;
        if (needShowCD)
        {
            sprCD = transform.FindChild("SprCD").GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Asks the main player for the remaining cooldown of goods; a positive value starts the
    /// countdown, otherwise any fill is cleared.
    /// </summary>
    public void SetCDTime()
    {
        int cdt = 0;
        cdt = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoodsCD(goods);
        if (cdt > 0)
        {
            SetCoolDownTime(cdt);
        }
        else
        {
            _CleanCDShow();
        }
    }

    private void _CleanCDShow()
    {
        if (!needShowCD)
        {
            return;
        }
        sprCD.fillAmount = 0;
        bCD = false;
        CDTime = 0;
        useTime = 0;
    }

    private void SetCoolDownTime(float CDT)
    {
        CDTime = goods.GoodsCDTime;
        useTime = CDT;
        // A remaining time of 0.1 seconds or less is treated as no cooldown.
        if (useTime > 0.1f)
        {
            bCD = true;
        }
        else
        {
            bCD = false;
        }
    }

    /// <summary>
    /// Fill is remaining over total, e.g. 3 s of 10 s gives 0.3, and is set before this frame's
    /// time is subtracted; at 0.01 s or less the fill clears and the player's cooldown entry for
    /// goods is removed.
    /// </summary>
    public void UpCD()
    {
        if (!bCD || goods == null)
        {
            return;
        }
        sprCD.fillAmount = useTime / CDTime;
        useTime -= Time.deltaTime;
        if (useTime <= 0.01f)
        {
            sprCD.fillAmount = 0;
            bCD = false;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.DeleteGoodsCD(goods);
        }
    }
    #endregion
    /// <summary>
    /// Order of checks: lock first, then disabled or empty cells, then the InitEvent callback, and
    /// only then the itemPosType switch.
    /// </summary>
    public void OnClick()
    {
        if (isLock)//如果是lock，点击后应该打开解锁窗口
        {
            UI_Package.wantlockType = lockType;
            UI_Package.WantUnlockEnd = thisPackagePos;
            return;
        }
        if (!CanClick || isEmpty)
        {
            return;
        }
        if (EventOnClick != null)
        {
            EventOnClick(this);
            return;
        }
        switch (itemPosType)
        {
            case GoodsPosType.Packet:
            case GoodsPosType.Packet_Decompose:
            case GoodsPosType.ThousandTower:
            case GoodsPosType.WorldBoss:
            case GoodsPosType.Packet_Depot:
            case GoodsPosType.DrawingCompose_:
            case GoodsPosType.UIRoom:
            case GoodsPosType.UIPeiShiPackage:
            case GoodsPosType.UIPeiShiEquUI:
            case GoodsPosType.UIReEquUI:
            case GoodsPosType.UIRePack:
            case GoodsPosType.UILingMeiEquip:
            case GoodsPosType.UILingMeiPack:
                ShowNGoods();
                break;
            case GoodsPosType.Stone://镶嵌
                break;
            case GoodsPosType.EquipUI:
                ShowEquipGoods();
                break;
            case GoodsPosType.UIMoling:
                ShowMolingTip(GoodsPosType.UIMoling);
                break;
            // Marks this moling as excluded from decomposition and empties the cell.
            case GoodsPosType.UIMolOneKey:
                UIMolDecompose.SetMolingNotDecompose(myMolID);
                ShowEmpty();
                break;
            case GoodsPosType.ChatShow:

                break;
            case GoodsPosType.Auction:
                ShowEquipGoods();
                break;
            case GoodsPosType.DrawingCompose:
                // Hands the instance to UIDrawingCompose and flags a refresh before opening the
                // tip; template-only cells do nothing.
                if (goods == null)
                {
                    return;
                }
                UIDrawingCompose.putGoods = goods;
                UIDrawingCompose.bRefreshPut = true;
                ShowEquipGoods();
                break;
            case GoodsPosType.Inlay:
            case GoodsPosType.CheckInfo:
            case GoodsPosType.Decompose:
            case GoodsPosType.Depot:
            case GoodsPosType.DuanZao:
            case GoodsPosType.Forging:
            case GoodsPosType.UIShenYiInlay:
            case GoodsPosType.OtherDefault:
                // Moling cells open the moling tip under the default type; everything else goes
                // through ShowEquipGoods.
                if (curType == ItemType.Moling)
                {
                    ShowMolingTip(GoodsPosType.UIMolingDefault);
                }
                else
                {
                    ShowEquipGoods();
                }
                break;
            case GoodsPosType.UIShengWuFenJie:
                // Only records GID for Item_swGoods; no tip opens.
                if (goods != null && goods.ID > 0)
                {
                    Item_swGoods.goodID = GID;
                }
                break;
            case GoodsPosType.UIYsSkillBB:
            case GoodsPosType.UIYsSkillBBLittle:
            case GoodsPosType.UIYsSkillBBPlayer:
                ShowYsFuShi(itemPosType);
                break;
            case GoodsPosType.UIMoYinEquUI:
            case GoodsPosType.UIMoYinPack:
                {
                    // Needs both a template index and an instance; force_bind is copied into
                    // ShowBind as in ShowNGoods.
                    if (GIndex == 0 || goods == null)
                    {
                        return;
                    }

                    GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GIndex);
                    gd.ShowBind = force_bind;

                    UnitySingleton<UIManager>.Instance.ShowMoyingGood(gd, (Goods)goods, itemPosType);
                }
                break;
        }
    }
}
