/*
 * Shows a room's end-of-run result panel from one of two static messages that must be set before
 * Show: a statistics message for a normal room, or a hero-room message with a separate win flag.
 * Show uses the statistics message if it is set, falls back to the hero-room message, and hides
 * the window if neither is set. Both fill paths run InitComponet to cache child widgets, call
 * HideAllReward, turn on only the rows whose values are above zero, and then start a per-second
 * countdown on the leave button. When the countdown reaches zero the window sends a leave-room
 * message and hides. An unlock reward can also load a model from the pool asynchronously and
 * parent it under the panel.
 */
using UnityEngine;

public class UINoCardResult : UIWindow
{
    private UILabel labBtn;
    /// <summary>
    /// Gates the countdown in FixedUpdate. It is switched on only after SetData or SetHeroRoomData
    /// has set ClickTime.
    /// </summary>
    private bool bTimeGo = false;
    private uint OutTime = 0;
    /// <summary>
    /// Set by InitComponet so the child lookups run once per instance. FixedUpdate also checks it,
    /// because the label it writes exists only after that lookup.
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// Static, so it stays set across shows of the window. Show checks it before ShowHeroRoomMsg,
    /// so it wins if both are set.
    /// </summary>
    public static MSGS2C_ROOMSTATISINFO ShowDataMsg;
    public static MSGS2C_HEROROOM ShowHeroRoomMsg;
    /// <summary>
    /// Read only when ShowHeroRoomMsg is used. It decides whether that message is treated as a win
    /// or a loss.
    /// </summary>
    public static bool bHeroRoomWin = false;
    private GameObject win;
    private GameObject lose;
    private GameObject ObjFuben;
    private UILabel Lab_Name;
    private GameObject Elder;
    private GameObject reward;
    private UIGrid rewardGrid;
    private GameObject score;
    private UISprite spr_Score;
    private GameObject Rtime;
    private GameObject Rmonster;
    private GameObject Rexp;
    private GameObject Rpjexp;
    private GameObject Rgold;
    private GameObject Rmap;
    private GameObject RjingHua;
    private GameObject Daoju;
    private GameObject RMoling;
    private GameObject ZJHB;
    private GameObject Newrecord;

    private GameObject GodKillDPS;
    private GameObject GodKillDesc;
    private GameObject objGodKillNext;
    private UILabel lab_Next;

    private Transform Reasons;
    /// <summary>
    /// Labels Reason1 to Reason3 under lose/Reasons. SetHeroRoomData fills at most these three, one
    /// per loss condition.
    /// </summary>
    private UILabel[] ReasonArray;

    /// <summary>
    /// Seconds left on the leave button. SetData sets it to 15 and SetHeroRoomData sets it to 10.
    /// </summary>
    private int ClickTime = 15;
    /// <summary>
    /// Time left in the current countdown second. It is refilled to 1 after each tick.
    /// </summary>
    private float useTime = 1f;

    private string strBase = string.Empty;

    /// <summary>
    /// Slots Item_Goods1 to Item_Goods6 under Daoju. Item rewards fill them in message order,
    /// starting from slot 0.
    /// </summary>
    private Item_Good[] goodsList = new Item_Good[6];

    private Transform tranModel;
    private GameObject objModel;

    private int curshowModleID = 0;
    /// <summary>
    /// Name of the model requested from the pool. OnModelLoadEnd compares it with the loaded pool
    /// name, and ClearModel uses it to return the object to the right pool.
    /// </summary>
    private string curElderModleName = string.Empty;
    /// <summary>
    /// fScale and posY are applied in SetModel as the model's uniform scale and local height. With
    /// these defaults the model keeps its unit scale and sits at the anchor.
    /// </summary>
    private float fScale = 1f;
    private float posY = 0f;

    /// <summary>
    /// Looks up every widget by its child path under this window. HideAllReward and the fill
    /// methods dereference these fields without null checks, so both fill paths call this first.
    /// The bInit guard makes later calls return at once.
    /// </summary>
    private void InitComponet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        strBase = UnitySingleton<DataManager>.Instance.GetString(100481);
        labBtn = transform.FindChild("btn_Level/Label").GetComponent<UILabel>();

        objGodKillNext = transform.FindChild("btn_Continue").gameObject;
        lab_Next = transform.FindChild("btn_Continue/Label").GetComponent<UILabel>();

        win = transform.FindChild("win").gameObject;
        lose = transform.FindChild("lose").gameObject;
        ObjFuben = transform.FindChild("ObjFuben").gameObject;
        Lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        reward = ObjFuben.transform.FindChild("reward").gameObject;
        rewardGrid = reward.transform.GetComponent<UIGrid>();
        score = ObjFuben.transform.FindChild("score").gameObject;
        spr_Score = score.transform.FindChild("spr_Score").GetComponent<UISprite>();
        Elder = ObjFuben.transform.FindChild("Elder").gameObject;
        tranModel = Elder.transform.FindChild("TranModel/ModelPos");
        Rtime = reward.transform.FindChild("Time").gameObject;
        Rmonster = reward.transform.FindChild("Monster").gameObject;
        Rexp = reward.transform.FindChild("Exp").gameObject;
        Rpjexp = reward.transform.FindChild("PingJiExp").gameObject;
        Rgold = reward.transform.FindChild("Gold").gameObject;
        Rmap = reward.transform.FindChild("Map").gameObject;
        RjingHua = reward.transform.FindChild("JingHua").gameObject;
        Daoju = reward.transform.FindChild("Daoju").gameObject;
        RMoling = reward.transform.FindChild("Moling").gameObject;
        ZJHB = reward.transform.FindChild("zjhuobi").gameObject;
        GodKillDPS = reward.transform.FindChild("DPS").gameObject;
        GodKillDesc = reward.transform.FindChild("GodKillDesc").gameObject;
        Newrecord = ObjFuben.transform.FindChild("Newrecord").gameObject;

        Reasons = lose.transform.FindChild("Reasons");
        ReasonArray = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            ReasonArray[i] = Reasons.FindChild("Reason" + (i + 1)).GetComponent<UILabel>();
        }

        for (int i = 0; i < 6; i++)
        {
            goodsList[i] = Daoju.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

    /// <summary>
    /// Time.deltaTime read inside FixedUpdate gives the fixed step. With a 0.02 s step, about fifty
    /// calls bring useTime from 1 down past 0.01, which fires one tick. The 0.01 margin absorbs
    /// float rounding so the tick is not missed by one step.
    /// </summary>
    private void FixedUpdate()
    {
        if (bTimeGo&&bInit)
        {
            useTime -= Time.deltaTime;

            if (useTime <= 0.01f)
            {
                useTime = 1f;
                _UpdateClickTime();
            }
        }
    }

    /// <summary>
    /// Decrements the counter before writing the label. With ClickTime at 15, the first call shows
    /// "(14)", so the visible count starts one below the set value. At zero it sends the leave
    /// message and leaves the count off the label. Any later call returns early, so the leave
    /// message goes out once per countdown.
    /// </summary>
    void _UpdateClickTime()
    {
        if (ClickTime <= 0)
        {
            return;
        }
        ClickTime--;
        labBtn.text = UnitySingleton<DataManager>.Instance.GetString(92166);
        if (ClickTime == 0)
        {
            // 发送退出房间消息
            this.SendLevelRoom();
        }
        else
        {
            labBtn.text = labBtn.text + "(" + ClickTime.ToString() + ")";
        }
    }

    /// <summary>
    /// Fills the panel from ShowDataMsg. Here ucRet 1 shows the win header and ucRet 0 shows the
    /// lose header.
    /// </summary>
    private void SetData()
    {
        InitComponet();
        HideAllReward();

        Lab_Name.text = UnitySingleton<DataManager>.Instance.GetRoomNameByRoomIndex(ShowDataMsg.nRoomIndex);

        win.SetActive(ShowDataMsg.ucRet == 1);
        lose.SetActive(ShowDataMsg.ucRet == 0);

        // The reward block also shows on a loss when rating experience was earned. This lets a
        // lost run still list that reward.
        ObjFuben.gameObject.SetActive(ShowDataMsg.ucRet == 1 || (ShowDataMsg.nRewardPlayerPJExp > 0));
        Newrecord.gameObject.SetActive(false);

        // With no rating experience, the lose block sits centred lower down (0, -150). Otherwise
        // it moves left to (-377, -32) so it does not cover the reward block shown beside it.
        lose.transform.localPosition = ShowDataMsg.nRewardPlayerPJExp <= 0 ? new Vector3(0f, -150f, 0f) : new Vector3(-377f, -32f, 0f);

        if (ShowDataMsg.ucRet == 1 || (ShowDataMsg.nRewardPlayerPJExp > 0))
        {
            // 圣灵     
            if (ShowDataMsg.nElderidunlock > 0u)
            {
                // The model name is stored before the pool request, so the callback can tell this
                // request from an earlier one.
                ElderInfo elder =  UnitySingleton<DataManager>.Instance.GetElderByEID(ShowDataMsg.nElderidunlock);
                Elder.transform.FindChild("Lab_EldName").GetComponent<UILabel>().text = string.Format( UnitySingleton<DataManager>.Instance.GetString(531067),UnitySingleton<DataManager>.Instance.GetString(elder.ElderNameIndex));
                curshowModleID = elder.ModelID;
                curElderModleName = UnitySingleton<DataManager>.Instance.GetModelName(elder.ModelID);
                UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curElderModleName, AssetType.Model, OnModelLoadEnd);
                Elder.SetActive(true);
            }

            // 评分
            if (ShowDataMsg.ucStageid > 0)
            {
                GetSprName(ShowDataMsg.ucStageid);
            }

            // 通关限时   00100189 通关限时
            if (ShowDataMsg.nCrossTime > 0u)
            {
                Rtime.transform.FindChild("LabDes").GetComponent<UILabel>().text = MySingleton<Helper>.Instance.SetLastTimeShow((int)ShowDataMsg.nCrossTime,2);
                Rtime.SetActive(true);
            }
            // 杀怪数     00100286 击杀怪物
            if (ShowDataMsg.nKillMonsterCount > 0)
            {
                Rmonster.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nKillMonsterCount,1);
                Rmonster.SetActive(true);
            }
            // 个人经验      00100287 个人经验
            if(ShowDataMsg.nRewardPlayerExp>0)
            {
                Rexp.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerExp,1);
                Rexp.SetActive(true);
            }
            // 个人评级经验        00100813 评级战歌
            if (ShowDataMsg.nRewardPlayerPJExp > 0)
            {
                Rpjexp.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerPJExp,1);
                Rpjexp.SetActive(true);
            }
            // 金币     00100288 金币数量
            if(ShowDataMsg.nRewardPlayerGold>0)
            {
                Rgold.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerGold,1);
                Rgold.SetActive(true);
            }
            // 解锁地图      00100384 解锁地图
            if (ShowDataMsg.nMapidunlock > 0)
            {
                Rmap.transform.FindChild("LabDes").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)ShowDataMsg.nMapidunlock));
                Rmap.SetActive(true);
            }
            // 魔灵       00101999  魔灵
            if(ShowDataMsg.nRewardPlayerSoul>0)
            {
                RMoling.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerSoul,1);
                RMoling.SetActive(true);
            }
            // 击杀菁华      00101997 击杀菁华
            if (ShowDataMsg.nspecgold > 0)
            {
                ZJHB.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nspecgold,1);
                ZJHB.SetActive(true);
            }
            // 道具奖励   
            if (ShowDataMsg.num > 0)
            {
                // Fills the first num slots with data[i]. The slots left over stay hidden from
                // HideAllReward.
                for (int i = 0; i < ShowDataMsg.num; i++)
                {
                    goodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ShowDataMsg.data[i].nRewardGoodIndex), ShowDataMsg.data[i].nRewardGoodCount);
                    goodsList[i].gameObject.SetActive(true);
                }
                Daoju.SetActive(true);
            }

            // 破纪录
            if (ShowDataMsg.ucRet == 1 && ShowDataMsg.nRewardPlayerExp > ShowDataMsg.nHighPlayerExp)
            {
                Newrecord.gameObject.SetActive(true);
            }
        }
        // Asks the NGUI grid to lay out its children again, because many rows were switched on or
        // off above.
        rewardGrid.repositionNow = true;
        ClickTime = 15;
        // Writes the first label right away instead of waiting a second. After this call the count
        // reads 14.
        _UpdateClickTime();
        bTimeGo = true;
    }

    /// <summary>
    /// Fills the panel from a hero-room message. The message is cast to the FIGHTWIN or FIGHTLOSE
    /// subtype chosen by bwin, so the flag must match the message's real type.
    /// </summary>
    private void SetHeroRoomData(MSGS2C_HEROROOM msg, bool bwin)
    {
        Left_Arena_Mercenary.bClose = true;
        InitComponet();
        HideAllReward();

        // This path shows no room name, so the name label is hidden.
        Lab_Name.gameObject.SetActive(false);

        win.SetActive(bwin);
        lose.SetActive(!bwin);
        ObjFuben.gameObject.SetActive(bwin);
        Newrecord.gameObject.SetActive(false);

        if (bwin)
        {
            MSGS2C_HEROROOM_FIGHTWIN msgWin = msg as MSGS2C_HEROROOM_FIGHTWIN;
            if (msgWin.num > 0)
            {
                for (int i = 0; i < msgWin.num; i++)
                {
                    goodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(msgWin.data[i].goodsindex), msgWin.data[i].goodscount);
                    goodsList[i].gameObject.SetActive(true);
                }
                Daoju.SetActive(true);
            }
        }
        else
        {
            MSGS2C_HEROROOM_FIGHTLOSE msgLose = msg as MSGS2C_HEROROOM_FIGHTLOSE;
            // In a loss the lose block is centred at the same place SetData uses when there is no
            // rating experience.
            lose.transform.localPosition = new Vector3(0f, -150f, 0f);
            Reasons.gameObject.SetActive(true);
            if (msgLose.data != null)
            {
                // Fills three fixed rows. Rows at or past msgLose.num are hidden, and each shown
                // row gets its text from Mer_LoseReason, indexed by the condition type.
                for (int i = 0; i < 3; i++)
                {
                    if (i < msgLose.num)
                    {
                        if(msgLose.data[i].type != (int)emCrossCondType.emCrossCond_Killboss)
                        {
                            ReasonArray[i].text = UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_LoseReason[msgLose.data[i].type]);
                        }
                        else// 改用Type==3 Boss杀怪判定
                        {
                            HeroRoom herodata = new HeroRoom();
                            // The kill-boss text needs a number from the hero-room config for
                            // MerBoss_Index. If that entry is missing, the error is logged and
                            // continue skips this row, so the row stays hidden.
                            if (UnitySingleton<DataManager>.Instance.GetHeroRoomById((uint)Left_Arena_Mercenary.MerBoss_Index) != null)
                            {
                                herodata = UnitySingleton<DataManager>.Instance.GetHeroRoomById((uint)Left_Arena_Mercenary.MerBoss_Index);
                            }
                            else
                            {
                                if (LOG.LogError)
                                {
                                    Debug.LogError(Left_Arena_Mercenary.MerBoss_Index + "HeroRoom配置表错误");
                                }
                                continue;
                            }
                            CrossCond[] tejianArray = herodata.CrossCondList.CrossConds.ToArray();
                            int dataIndex = 0;
                            // The match needs both i1 == i and Type 3, so only the condition at
                            // the same index as this reason row counts. The inner loop acts as a
                            // bounds check on that index. If that condition is not Type 3, the
                            // label keeps the text it already had.
                            for (int i1 = 0; i1 < tejianArray.Length; i1++)
                            {
                                if (i1 == i && tejianArray[i].Type == 3)
                                {
                                    dataIndex = tejianArray[i].Value;
                                    ReasonArray[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_LoseReason[msgLose.data[i].type]), dataIndex);
                                    break;
                                }
                            }
                        }
                        // A result of 1 shows the Ok mark. Any other value shows the No mark.
                        ReasonArray[i].transform.FindChild("Ok").gameObject.SetActive(msgLose.data[i].result == 1);
                        ReasonArray[i].transform.FindChild("No").gameObject.SetActive(msgLose.data[i].result != 1);
                        ReasonArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        ReasonArray[i].gameObject.SetActive(false);
                    }
                }
            }
            // On a loss the reward container is turned off. HideAllReward turns it back on at the
            // start of the next show.
            reward.SetActive(false);
        }

        rewardGrid.repositionNow = true;
        // The hero-room countdown is shorter, 10 seconds, so the label first reads "(9)".
        ClickTime = 10;
        _UpdateClickTime();
        bTimeGo = true;
    }

	/// <summary>
	/// Puts every reward row, the elder and score blocks, the continue button, the item slots and
	/// the reason rows back to hidden. It returns any model to its pool and reactivates the reward
	/// container. Both fill paths call it first, so rows from an earlier show do not carry over.
	/// </summary>
	private void HideAllReward()
	{
		Rtime.SetActive(false);
		Rmonster.SetActive(false);
		Rexp.SetActive(false);
		Rgold.SetActive(false);
        ZJHB.SetActive(false);
		Rmap.SetActive(false);
		RjingHua.SetActive(false);
        GodKillDPS.SetActive(false);
        GodKillDesc.SetActive(false);
		Daoju.SetActive(false);
        RMoling.SetActive(false);
        Elder.SetActive(false);
        score.SetActive(false);

        Rpjexp.SetActive(false);
        objGodKillNext.SetActive(false);
        reward.SetActive(true);

        // This runs before a fill path sets a new model name, so the old object goes back to the
        // pool under its old name.
        ClearModel();

		for (int i = 0; i < 6; i++)
		{
			goodsList[i].gameObject.SetActive(false);
		}
        Reasons.gameObject.SetActive(false);
        for (int i = 0; i < ReasonArray.Length; i ++)
        {
            ReasonArray[i].gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Maps a ScoreType value to its grade sprite. For a value outside the listed cases, the sprite
    /// keeps its previous name, but the score block is still shown.
    /// </summary>
    void GetSprName(int RoomStage)
    {
        switch (RoomStage)
        {
            case (int)ScoreType.score_d:
                spr_Score.spriteName = "jiesuan_d";
                break;
            case (int)ScoreType.score_c:
                spr_Score.spriteName = "jiesuan_c";
                break;
            case (int)ScoreType.score_b:
                spr_Score.spriteName = "jiesuan_b";
                break;
            case (int)ScoreType.score_a:
                spr_Score.spriteName = "jiesuan_a";
                break;
            case (int)ScoreType.score_s:
                spr_Score.spriteName = "jiesuan_s";
                break;
            case (int)ScoreType.score_ss:
                spr_Score.spriteName = "jiesuan_ss";
                break;
            case (int)ScoreType.score_sss:
                spr_Score.spriteName = "jiesuan_sss";
                break;
            default:
                break;
        }
        spr_Score.gameObject.SetActive(true);
        score.SetActive(true);
    }

    /// <summary>
    /// Called by the countdown when it reaches zero. It sends the leave-room message before hiding.
    /// </summary>
    public void SendLevelRoom()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }

    /// <summary>
    /// Chooses the fill path by which static message is set. With neither set, the window hides
    /// right after opening.
    /// </summary>
    public override void Show()
    {
        base.Show();
        if (ShowDataMsg != null)
        {
            SetData();
        }
        else if (ShowHeroRoomMsg != null)
        {
            SetHeroRoomData(ShowHeroRoomMsg, bHeroRoomWin);
        }
        else
        {
            Hide();
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Pool callback for the elder model. It does nothing if the pool is null or if this component
    /// has been destroyed, which Unity's overloaded == reports as null. It also does nothing if the
    /// pool's name differs from the model most recently requested, so a slow load from an earlier
    /// show is not attached.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("创建模型错误：" + curElderModleName);
            }
            return;
        }

        // 给一个可能的非对象存在错误的判断处  对象消失而引用消失
        if (this == null)
        {
            return;
        }

        if (curElderModleName != modelPool.name)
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
    /// Releases the current model. With no stored name it destroys the object; otherwise it returns
    /// the object to the pool under that name. Clearing objModel stops a second release of the same
    /// object.
    /// </summary>
    private void ClearModel()
    {
        curshowModleID = 0;
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(curElderModleName))
            {
                DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curElderModleName, objModel);
            }
            objModel = null;
        }
    }
    /// <summary>
    /// Parents the loaded model under the ModelPos anchor and places it at posY with scale fScale.
    /// It tilts the anchor to 75/135 degrees while the model itself keeps zero local rotation. It
    /// then adds a SZUIRenderQueueToWidget with renderoffset 8.
    /// </summary>
    private void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModel;
        {
            objModel.transform.localPosition = new Vector3(0f, posY, 0f);
            objModel.transform.localScale = Vector3.one * fScale;
            tranModel.transform.localRotation = Quaternion.Euler(75, 135f, 0);
            objModel.transform.localRotation = Quaternion.identity;
        }

        var SZ = objModel.AddComponent<SZUIRenderQueueToWidget>();
        SZ.renderoffset = 8;
        SZ.CHangeWIthNew();
    }

    
}
