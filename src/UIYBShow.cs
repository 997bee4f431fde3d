/*
 * A window that shows one record, looked up by the static curHeroID. It fills name, quality,
 * position and type labels, shows one or two models and a story panel, fills seven property rows
 * and, below level 1, shows the goods needed to activate. Show runs Init once to cache child
 * components by path, then SetData fills the view and calls SetChange with the player's level. The
 * second model loads asynchronously through PoolManager and is placed by OnModelLoadEnd. When
 * other code sets the static refreshData, the next FixedUpdate redraws as level 1 and sends a
 * refresh request.
 */
using UnityEngine;

public class UIYBShow : UIWindow
{
    /// <summary>
    /// Init looks up Item_pro1 to Item_pro7 for these rows, and SetChange reads this many entries
    /// from heroLevelPorps.
    /// </summary>
    private const int MaxItemNum = 7;

    Transform tranModelPos;

    #region 面板组件
    UITable tabel;
    Item_YBExPro[] ItemBasePros = new Item_YBExPro[MaxItemNum];
    UILabel YBName;
    UILabel YBQuality;
    UILabel YBType;
    UILabel YBPos;
    Item_Good needGood;
    HeroInfo curHero;
    UILabel stroyText;
    Transform storyPanel;
    GameObject btnComple;
    GoodsData gd;
    Goods gs;
    GameObject btnBGOK;
    GameObject btnBGNO;
    int needcount;
    #endregion

    Item_UIModelShow Model2;
    UILabel LabOk;

    bool bInit = false;
    /// <summary>
    /// Starting at -1 while needcount is 0 makes SendMsg show the shortage tip until SetChange has
    /// filled both counts.
    /// </summary>
    int hadcount = -1;
    public static int curHeroID;
    GameObject objModel;
    /// <summary>
    /// Static so the static isShowModel can reach it; each Init overwrites it with that window's
    /// Model1 transform.
    /// </summary>
    static Transform tranModel;
    string curHeroModleName = string.Empty;
    float fScale = 1.0f;
    float posY;
    /// <summary>
    /// Set from outside this class and consumed once by the next FixedUpdate, which clears it.
    /// </summary>
    public static bool refreshData = false;

    void Init()
    {
        // Child lookups run only on the first Show; later calls reuse the cached references.
        if (bInit)
        {
            return;
        }

        bInit = true;

        this.tranModelPos = this.transform.FindChild("Left/ModelPos/MPos");

        for (int i = 0; i < MaxItemNum; i++)
        {
            ItemBasePros[i] = this.transform.FindChild("Right/Panel/Table/" + "Item_pro" + (i + 1)).GetComponent<Item_YBExPro>();
        }

        tabel = this.transform.FindChild("Right/Panel/Table").GetComponent<UITable>();
        YBName = this.transform.FindChild("Left/labName").GetComponent<UILabel>();
        YBQuality = this.transform.FindChild("Left/YBstyle/labQuality").GetComponent<UILabel>();
        YBType = this.transform.FindChild("Left/YBstyle/labType").GetComponent<UILabel>();
        YBPos = this.transform.FindChild("Left/YBstyle/labPos").GetComponent<UILabel>();
        needGood = this.transform.FindChild("Goods").GetComponent<Item_Good>();
        btnComple = this.transform.FindChild("btnComplate").gameObject;
        storyPanel = this.transform.FindChild("UIHeroStory");
        stroyText = storyPanel.FindChild("StoryPanel/Label").GetComponent<UILabel>();
        UIYBShow.tranModel = this.transform.FindChild("Left/ModelPos/Model1");
        btnBGOK = this.transform.FindChild("btnComplate/Checkmark").gameObject;
        btnBGNO = this.transform.FindChild("btnComplate/Background").gameObject;
        Model2 = tranModel.FindChild("ModelPos2").GetComponent<Item_UIModelShow>();
        LabOk = this.transform.FindChild("btnComplate/_Lab").GetComponent<UILabel>();
        
    }

    public override void Show()
    {
        Init();
        SetData();
        base.Show();
    }

    void SetData()
    {
        // Runs before the id check, so every Show starts with the model visible and the story
        // hidden.
        CloseStory();
        // With id 0 the labels and models keep whatever the previous record left.
        if (curHeroID == 0)
        {
            return;
        }

        curHero = UnitySingleton<DataManager>.Instance.GetYBByID(curHeroID);

        YBName.text = UnitySingleton<DataManager>.Instance.GetString(curHero.nameIndex);
        YBQuality.text = Helper.GetYBQuality(curHero.quality);
        YBPos.text = Helper.GetYBPos(curHero.Position);
        YBType.text = Helper.GetYBType(curHero.type);

        // The first model id is resolved to a monster entry, whose ModelID drives the Model2
        // display.
        MonsterBase Mbase = UnitySingleton<DataManager>.Instance.GetMonster((uint)curHero.modelIDs[0]);

        float y = 180;
        // Model 301 is shown with y rotation 0; every other model gets 180.
        if (Mbase.baseProperty.ModelID == 301)//冲突动画排除
        {
            y = 0;
        }
        Model2.ShowModel((int)Mbase.baseProperty.ModelID, curHero.modelPosY, curHero.modelScale, 0, 3,y,true);
        // Only a record with exactly two model ids loads the second model; otherwise any model
        // from the previous record is released.
        if (curHero.modelIDs.Length == 2)
        {
            ShowHeroModel();
        }
        else
        {
            ClearModel();
        }

        int YBlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerYBLevelByHeroID(curHeroID);
        SetChange(YBlv);
    }

    //进阶到下一级
    void SetChange(int lv)
    {
        HeroLevelInfo hlInfo;
        HeroLevelInfo hl;
        // Level 1 or above hides the activation button and goods and shows that level's
        // properties. Below 1, the cost comes from level 0 data and the rows preview level 1.
        if (lv >= 1)
        {
            btnComple.gameObject.SetActive(false);
            needGood.gameObject.SetActive(false);
            needGood.ShowEmpty();
        }
        else
        {
            hl = curHero.GetHeroLevelInfoByLv(1);
            hlInfo = curHero.GetHeroLevelInfoByLv(0);

            btnComple.gameObject.SetActive(true);
            needGood.gameObject.SetActive(true);
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(hlInfo.heroLevelStuffs[0].StuffIndex);
            gs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(gd.GoodsName);
            needGood.SetData(gd, 0);

            // Integer division drops the remainder, e.g. maxExp 100 with an item value of 30 gives
            // 3 items needed.
            needcount = hlInfo.maxExp / gd.addInfo[0].Value;
            hadcount = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(hlInfo.heroLevelStuffs[0].StuffIndex);
            needGood.SetNumShow(needcount, hadcount);

            // Enough goods shows the Checkmark child and turns the label gradient off; too few
            // shows Background with the gradient on.
            if (needcount <= hadcount)
            {
                btnBGOK.SetActive(true);
                btnBGNO.SetActive(false);
                LabOk.applyGradient = false;
            }
            else
            {
                btnBGOK.SetActive(false);
                btnBGNO.SetActive(true);
                LabOk.applyGradient = true;
            }


            lv += 1;
        }


        hl = curHero.GetHeroLevelInfoByLv(lv);
        for (int i = 0; i < MaxItemNum; ++i)
        {
            ItemBasePros[i].SetData(hl.heroLevelPorps[i].PorpType, hl.heroLevelPorps[i].PorpValue);
        }
        // Makes UITable lay the rows out again after their content changed.
        tabel.repositionNow = true;
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        // A failed load only logs; any model already shown stays.
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("创建模型错误：" + curHeroModleName);
            }
            return;
        }
        // Unity's overloaded equality makes this true after the window is destroyed, so a late
        // callback does nothing.
        if (this == null)
        {
            return;
        }

        // Only the pool for the most recently requested name is used, so a result for an earlier
        // record is dropped.
        if (curHeroModleName != modelPool.name)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("当前显示的模型过时了");
            }
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }

    void ShowHeroModel()
    {
        if (curHero == null)
        {
            return;
        }
        // Clearing must happen before curHeroModleName changes, because ClearModel returns the
        // object to the pool under the current name.
        ClearModel();
        curHeroModleName = UnitySingleton<DataManager>.Instance.GetModelName((uint)curHero.modelIDs[1]);
        fScale = curHero.modelScale;
        posY = curHero.modelPosY;
        UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curHeroModleName, AssetType.Model, OnModelLoadEnd, true);
    }

    void ClearModel()
    {
        if (objModel != null)
        {
            // An object with no recorded name cannot go back to a pool, so it is destroyed.
            if (string.IsNullOrEmpty(curHeroModleName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curHeroModleName, objModel);
            }
            objModel = null;
        }
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModel;
        // The model sits at x -2.8 inside Model1, with the height and scale taken from the record.
        objModel.transform.localPosition = new Vector3(-2.8f, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;
        // The parent is turned 180 degrees around y and the child is reset to identity, so the
        // model faces the way the parent does.
        tranModel.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        objModel.transform.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget renderQueue = objModel.AddComponent<SZUIRenderQueueToWidget>();
        renderQueue.renderoffset = 3;
        renderQueue.CHangeWIthNew();
        Helper.TryGetComponent<UIAnimator>(objModel);
    }

    void ShowStory()
    {
        // The model is hidden while the story text is shown; CloseStory reverses both.
        tranModel.gameObject.SetActive(false);
        storyPanel.gameObject.SetActive(true);
        stroyText.text = UnitySingleton<DataManager>.Instance.GetString(curHero.storyID);
    }
    void CloseStory()
    {
        tranModel.gameObject.SetActive(true);
        storyPanel.gameObject.SetActive(false);
        stroyText.text = string.Empty;
    }

    /// <summary>
    /// Receives the name of the clicked object; names not listed are ignored.
    /// </summary>
    public void _Onclick(string name)
    {
        switch (name)
        {
            case "Btn_CloseUI":
                Hide();
                break;

            case "btnstory":
                ShowStory();
                break;
            case "btnComplate":
                SendMsg();
                break;
            case "Btn_Back":
                CloseStory();
                break;
            default:
                break;
        }
    }

    void SendMsg()
    {
        if (curHeroID == 0)
        {
            return;
        }
        // Too few goods shows a tip instead of sending.
        if (hadcount < needcount)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(0x53EE8E));
            return;
        }

        MSGC2S_HEROHOUSE_ACTIVATION_HERO msg = new MSGC2S_HEROHOUSE_ACTIVATION_HERO();
        msg.heroID = curHero.heroID;
        // gs is the player's item that SetChange fetched by goods name; its id goes in the
        // activation message.
        msg.goodsID = (int)gs.ID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

    }

    public override void Hide()
    {
        // Clearing the id makes a later Show without a new id skip SetData's filling.
        curHeroID = 0;
        base.Hide();
    }

    /// <summary>
    /// Acts on the transform cached by the most recent Init, whichever window that was.
    /// </summary>
    public static void isShowModel(bool check)
    {
        tranModel.gameObject.SetActive(check);
    }

    private void FixedUpdate()
    {
        if (refreshData)
        {
            // Redraws as activated: the button and goods are hidden and level-1 properties are
            // shown before the refresh request is sent.
            SetChange(1);
            MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT msg = new MSGC2S_HEROHOUSE_REFRESH_ACHIEVEMENT();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            refreshData = false;
        }
    }
}
