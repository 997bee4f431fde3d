/*
 * Plays a queued dialogue as a window, one TalkChat line at a time, with the speaker's portrait or
 * 3D model on the left or right, an optional speech bubble and finger hint, and, for quest lines,
 * a reward panel with normal and double claim buttons. ShowTalkMovie or ShowTalkSpecial takes the
 * next list from Global.talkMovieList, stops player skills and sounds, swaps UI cameras and
 * records where the player stood. FixedUpdate then calls ShowNext whenever bshow is false, and
 * ShowNext fills the panel through InitData. A line ends on timeout, on a click, or when the
 * player walks more than 3 units away; BeforeHide then restores state and sends any quest accept
 * or reward request before Hide resets the widgets.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds the quest, group and NPC ids and the scene object for one talk movie; Clear sets the
/// numbers to zero, the object to null and the name to empty.
/// </summary>
public class TalkMovieInfo
{
    public int id;
    public int groupID;
    public int questID;
    public int questState;
    public int NpcID;
    public string NpcOrgName;
    public BaseObject obj;

    public TalkMovieInfo()
    {
    }

    public void Clear()
    {
        this.id = 0;
        this.groupID = 0;
        this.questID = 0;
        this.questState = 0;
        this.NpcID = 0;
        this.obj = null;
        this.NpcOrgName = string.Empty;
    }
}

public class UITalkMovie : UIWindow
{
    /// <summary>
    /// Online-setting key; once it holds a value above 0, TryGetReward sends a double-reward claim
    /// without asking for confirmation.
    /// </summary>
    private const string Key_TM = "bChehkTalkMovie";
    private GameObject npc;
    private BoxCollider box;
    private GameObject npc_R;
    private GameObject finger;
    private bool bInit;
    private GameObject guideFinger;
    private UILabel labTip;
    private UILabel labName;
    private TweenPosition tp;
    private UITexture texture;
    private UILabel labTip_R;
    private UILabel labName_R;
    private TweenPosition tp_R;
    private UITexture texture_R;
    private UISprite spTalk;
    private UILabel labTalk;
    private Item_UIModelShow models_L;
    private Item_UIModelShow models_R;
    private Player pMainModel;
    private GameObject objAccept;
    private GameObject objReward;
    private GameObject btnGet;
    private GameObject btnDouGet;
    private bool bShowReward;
    private bool bShowAccept;
    /// <summary>
    /// Sum of the time fields of every line in the opened list, set by SetTalkTime; BeforeHide
    /// passes it multiplied by 1000 to MyScriptController while a script runs.
    /// </summary>
    private int talkTime;
    /// <summary>
    /// False means FixedUpdate should show the next line on its next tick; InitData sets it true
    /// and timeout sets it false.
    /// </summary>
    private bool bshow;
    /// <summary>
    /// Only ShowTalkMovie fills these quest ids; ClearData zeroes them, and BeforeHide needs all of
    /// group, quest and state non-zero to send a quest request.
    /// </summary>
    private int curgID;
    private int curqID;
    private int curqState;
    private int curNPCid;
    private bool isLeft;
    public GameObject objTop;
    /// <summary>
    /// Seven reward slots, bound by Init to Reward/Item_Goods0 to Item_Goods6.
    /// </summary>
    private Item_Good[] rewardGoods = new Item_Good[7];
    /// <summary>
    /// 0 for a normal claim and 1 for a double claim, chosen by the button in _OnClick and read
    /// later by TryGetReward.
    /// </summary>
    private int doublereward;
    private int NeedGetGem;
    private List<TalkChat> msgList = new List<TalkChat>();
    /// <summary>
    /// Seconds left for the current line, counted down in FixedUpdate.
    /// </summary>
    private float showtime = 20f;
    /// <summary>
    /// Player position when the window opened; Vector3.zero switches the walk-away check in
    /// FixedUpdate off.
    /// </summary>
    private Vector3 openPos = Vector3.zero;
    #region 初始化
    /// <summary>
    /// Looks up every child widget once, guarded by bInit; the entry methods and Hide call it
    /// first, because the other methods use these fields without null checks.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        box = transform.FindChild("bg").GetComponent<BoxCollider>();
        npc = transform.FindChild("NPC").gameObject;
        npc_R = transform.FindChild("NPC_R").gameObject;

        labName = transform.FindChild("NPC/Label_Name").GetComponent<UILabel>();
        labTip = transform.FindChild("NPC/Label_Tip").GetComponent<UILabel>();
        texture = transform.FindChild("NPC/Texture").GetComponent<UITexture>();
        tp = transform.FindChild("NPC/Texture").GetComponent<TweenPosition>();

        labName_R = transform.FindChild("NPC_R/Label_Name").GetComponent<UILabel>();
        labTip_R = transform.FindChild("NPC_R/Label_Tip").GetComponent<UILabel>();
        texture_R = transform.FindChild("NPC_R/Texture").GetComponent<UITexture>();
        tp_R = transform.FindChild("NPC_R/Texture").GetComponent<TweenPosition>();

        finger = transform.FindChild("Finger").gameObject;
        guideFinger = transform.FindChild("GuideFinger").gameObject;
        objAccept = transform.FindChild("Accept").gameObject;
        objReward = transform.FindChild("Reward").gameObject;

        spTalk = transform.FindChild("paopao/bg").GetComponent<UISprite>();
        labTalk = transform.FindChild("paopao/Label_Tip").GetComponent<UILabel>();

        btnGet = transform.FindChild("BtnGet").gameObject;
        btnDouGet = transform.FindChild("BtnDouGet").gameObject;

        models_L = transform.FindChild("NPC/Mpos/modelpos").GetComponent<Item_UIModelShow>();
        models_R = transform.FindChild("NPC_R/Mpos/modelpos").GetComponent<Item_UIModelShow>();
        for (int i = 0; i < 7; i++)
            rewardGoods[i] = objReward.transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>();
    }


    #endregion
    #region 接口

    #region 对话

    /// <summary>
    /// Opens a dialogue with no quest attached: it returns early if the window is already shown,
    /// and ClearData leaves the quest ids at zero, so BeforeHide sends nothing when it closes.
    /// </summary>
    public void ShowTalkSpecial(int LanID, List<ServerShowGood> goods)
    {
        Init();
        if (showWindow)
            return;
        ClearData();

        // While a script runs, the background collider is a 3000x200 strip; otherwise it covers
        // 3000x3000.
        if (MyScriptController.startScript)
            box.size = new Vector3(3000, 200, 0);
        else
            box.size = new Vector3(3000, 3000, 0);

        //先将主角停止技能施放
        UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();

        UnitySingleton<UIManager>.Instance.talkMovie_showEnd = false;  //控制策划技能玩法
        UnitySingleton<SoundManager>.Instance.StopAllRun();
        openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        bshow = false;
        // Each opening uses up one entry of the shared queue.
        this.msgList = Global.talkMovieList.Dequeue();
        //如果没有对话、将场景里的NPC说话停掉
        SetTalkTime();
        UnitySingleton<UIManager>.Instance.HideNpcTalk();




        UnitySingleton<UIManager>.Instance.HideUICamera();
        UnitySingleton<UIManager>.Instance.ShowUICamera2();
        QuestManager.bStartFind = false;

        Show();
    }
    /// <summary>
    /// Opens a dialogue tied to a quest. ClearData runs only when the window is closed, so a call
    /// made while it is open keeps the current quest ids and then returns. The ids are stored after
    /// the queue is read, so BeforeHide can accept the quest or claim its reward at the end.
    /// </summary>
    public void ShowTalkMovie(int gID = 0, int qID = 0, int qState = 0, int npcid = 0)
    {
        Init();
        if (!showWindow)
            ClearData();

        if (showWindow || UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;

        if (MyScriptController.startScript)
            box.size = new Vector3(3000, 200, 0);
        else
            box.size = new Vector3(3000, 3000, 0);

        //先将主角停止技能施放
        UnitySingleton<PlayerManager>.Instance.MainPlayer.CheckWillStopSKill();

        UnitySingleton<UIManager>.Instance.talkMovie_showEnd = false;  //控制策划技能玩法
        UnitySingleton<SoundManager>.Instance.StopAllRun();
        openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        bshow = false;
        this.msgList = Global.talkMovieList.Dequeue();
        //如果没有对话、将场景里的NPC说话停掉
        SetTalkTime();
        UnitySingleton<UIManager>.Instance.HideNpcTalk();

        UnitySingleton<UIManager>.Instance.HideUICamera();
        UnitySingleton<UIManager>.Instance.ShowUICamera2();
        QuestManager.bStartFind = false;


        curgID = gID;
        curqID = qID;
        curqState = qState;
        curNPCid = npcid;
        Helper.wantTalkSound((uint)npcid);

        Show();
    }
    /// <summary>
    /// Asset-load callback for a portrait. It does nothing if the asset is not a texture. The side
    /// comes from isLeft at the moment the callback runs. The tween slides the portrait once, over
    /// 0.1 s, from x -750 to -450 on the left or from 750 to 450 on the right, at y 75.
    /// </summary>
    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture texture = request.GetAsset<Texture>();

        if (texture == null)
            return;
        if (isLeft)
        {
            this.texture.mainTexture = texture;
            //用于停住动画
            npc.SetActive(true);
            tp.from = new Vector3(-750, 75, 0);
            tp.to = new Vector3(-450, 75, 0);
            tp.style = UITweener.Style.Once;
            tp.duration = 0.1f;
            tp.ResetToBeginning();
            tp.enabled = true;
        }
        else
        {
            texture_R.mainTexture = texture;
            //用于停住动画
            npc_R.SetActive(true);
            tp_R.from = new Vector3(750, 75, 0);
            tp_R.to = new Vector3(450, 75, 0);
            tp_R.style = UITweener.Style.Once;
            tp_R.duration = 0.1f;
            tp_R.ResetToBeginning();
            tp_R.enabled = true;
        }
    }
    /// <summary>
    /// Destroys any earlier clone, then clones the main player under the side's Mpos/modelpos with
    /// scale fs and local height fy. It turns the holder by rotate degrees about Y and adds a
    /// render-queue component with offset 1 so the model draws with the UI.
    /// </summary>
    private void ShowPlayerModel(GameObject parent, float fs, float fy, float rotate)
    {
        ClearModel();
        Global.MainCreateType = CreateType.NormalUse;
        pMainModel = UnitySingleton<PlayerManager>.Instance.CreateMainPlayerClone(777, RoleState.STATE_PEACE, false, ModelSpecialType.Type_UIRole);
        pMainModel.transform.parent = parent.transform.FindChild("Mpos/modelpos");
        pMainModel.gameObject.SetActive(true);

        pMainModel.name = "UI_001";
        pMainModel.transform.localScale = Vector3.one * fs;
        pMainModel.transform.localPosition = new Vector3(0, fy, 0);
        pMainModel.transform.parent.transform.localRotation = Quaternion.Euler(0, rotate, 0);
        pMainModel.transform.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget model = pMainModel.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        model.renderoffset = 1;
        model.CHangeWIthNew();
    }
    private void ClearModel()
    {
        if (pMainModel != null)
        {
            DestroyObject(pMainModel.gameObject);
            pMainModel = null;
        }
    }
    /// <summary>
    /// Type 1 shows a clone of the player. Type 0 shows the graphics id of the monster whose id is
    /// curNPCid, or id 0 if that monster is not found. Any other type is used directly as the
    /// graphics id. An fy within ±0.1 is replaced with -1.3, so 0.05 becomes -1.3 while 0.2 stays
    /// 0.2.
    /// </summary>
    public void SetModel(int type, float fs, float fy)
    {
        if (LOG.LogError)
            Debug.LogError("设置模型参数 " + type + "  curNPCId: " + curNPCid + "  fScale:" + fs + "   fMPosY:" + fy + "   isLeft:" + isLeft);

        if (fy >= -0.1f && fy <= 0.1f)
            fy = -1.3f;
        if (type == 1)
        {
            if (isLeft)
            {
                models_L.ClearModel();
                npc.SetActive(true);
                ShowPlayerModel(npc, fs, fy, 180);
            }
            else
            {
                models_R.ClearModel();
                npc_R.SetActive(true);
                ShowPlayerModel(npc_R, fs, fy, 160);
            }


        }
        else
        {
            ClearModel();
            int id = 0;
            if (type == 0)
            {
                if (curNPCid > 0)
                {
                    Monster mon = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)curNPCid);
                    if (mon != null)
                    {
                        if (LOG.LogError)
                            Debug.LogError("修改模型参数 " + id + "====>" + mon.GraphicsID);
                        id = mon.GraphicsID;
                    }
                }
                else
                {
                    // ClearModel has already run and InitData deactivated both panels, so a line
                    // with no NPC id shows no model.
                    return;
                }
            }
            else
            {
                id = type;
            }


            if (isLeft)
            {
                npc.SetActive(true);
                models_L.ShowModel(id, fy, fs, 0, 8, 0, false);
            }
            else
            {
                npc_R.SetActive(true);
                // The right side passes an extra -20 argument, where the left passes 0, and
                // ShowPlayerModel turns it by 160 degrees instead of 180.
                models_R.ShowModel(id, fy, fs, 0, 8, -20, false);
            }
        }
    }
    #endregion

    /// <summary>
    /// An id of 0 hides the bubble. Otherwise the label is 360 wide and grows in height; when the
    /// text is no taller than UIGuideTalk.height, the label is held at that minimum height. The
    /// background is then sized from the label, so a 320x80 label gives a background 370 wide and
    /// 80 plus UIGuideTalk.height high.
    /// </summary>
    void ShowTalk(int id, float posx, float posy)
    {
        if (id == 0)
        {
            labTalk.gameObject.SetActive(false);
            spTalk.gameObject.SetActive(false);
        }
        else
        {
            labTalk.overflowMethod = UILabel.Overflow.ResizeHeight;
            labTalk.width = 360;
            labTalk.gameObject.SetActive(true);
            spTalk.gameObject.SetActive(true);
            labTalk.text = UnitySingleton<DataManager>.Instance.GetString(id);
            Vector2 size = labTalk.localSize;
            if (size.y <= UIGuideTalk.height)
            {
                labTalk.overflowMethod = UILabel.Overflow.ResizeFreely;
                labTalk.height = (int)UIGuideTalk.height;
            }
            this.transform.FindChild("paopao").localPosition = new Vector3(posx, posy, 0);
            spTalk.width = (int)labTalk.localSize.x + 50;
            spTalk.height = (int)labTalk.localSize.y + UIGuideTalk.height;
        }
    }
    #endregion


    #region 数据

    /// <summary>
    /// Resets every panel, then lays out one line. ShowQuestReward 1 means reward and 2 means
    /// accept. isLeft must be set before SetData and SetModel read it, and any reward mode forces
    /// the left side. The finger's x uses the raw info.isLeft: -615 when it is non-zero, 520
    /// otherwise. A time of 0 defaults to 20 s, and reward lines get 999999 s, so in practice they
    /// wait for a click. A nameID of 0 shows the player's own name.
    /// </summary>
    void InitData(TalkChat info)
    {
        bshow = true;

        objAccept.SetActive(false);
        objReward.SetActive(false);
        btnGet.SetActive(false);
        btnDouGet.SetActive(false);
        npc_R.SetActive(false);
        npc.SetActive(false);
        finger.SetActive(false);
        bShowReward = info.ShowQuestReward == 1;
        bShowAccept = info.ShowQuestReward == 2;
        isLeft = info.isLeft == 0 || (info.ShowQuestReward != 0);
        finger.transform.localPosition = new Vector3(info.isLeft != 0 ? -615 : 520, 40, 0);
        finger.SetActive(info.HaveFinger==1 && info.ShowQuestReward == 0);
        texture.mainTexture = null;
        texture_R.mainTexture = null;
        ClearModel();
        showtime = info.time != 0 ? info.time : 20f;
        showtime = info.ShowQuestReward == 0 ? showtime : 999999;
        string name = info.nameID == 0 ? (PlayerManager.CurUserInfo.CharName) : (UnitySingleton<DataManager>.Instance.GetString(info.nameID));
        ShowQuestReward();

        //先初始化可接任务
        objAccept.SetActive(info.ShowQuestReward == 2);

        
        //引导
        guideFinger.SetActive(info.HaveGuideFinger == 1);
        SetData(name, UnitySingleton<DataManager>.Instance.GetString(info.stringID), info.HaveFinger);
        if (string.IsNullOrEmpty(info.texture))
        {
            SetModel(1, info.fScale, info.fMPosY);
        }
        else
        {
            int paraid = 0;

            // Matches an optional sign, digits and an optional dot; int.TryParse then leaves 0 for
            // text such as "1.5" or "+", and that 0 means the monster model. "1" gives the player
            // clone and "1005" gives graphics id 1005.
            if (Regex.IsMatch(info.texture, @"^[+-]?\d*[.]?\d*$"))
            {
                int.TryParse(info.texture, out paraid);
            }
            else
            {
                Debug.LogError("string转换int错误:" + info.texture);
            }
            SetModel(paraid, info.fScale, info.fMPosY);
        }
        ShowTalk(info.GuideTip, info.PosTalkX, info.PosTalkY);
    }

    /// <summary>
    /// Writes the speaker name and text to whichever side isLeft selects.
    /// </summary>
    void SetData(string name, string talk, int haveFinger)
    {

        if (isLeft)
        {
            labName.text = name;
            labTip.text = talk;
        }
        else
        {
            labName_R.text = name;
            labTip_R.text = talk;
        }
    }
    /// <summary>
    /// Puts the finger 30 units right of the label's local x plus the x from Helper.GetPosLabel,
    /// and lowers it by that helper's y.
    /// </summary>
    void SetFinger(UILabel label)
    {
        Vector2 pos = Helper.GetPosLabel(label);
        Vector3 lp = label.transform.localPosition;
        Vector2 pt = new Vector2(lp.x, label.transform.localPosition.y);
        finger.transform.localPosition = new Vector3(pt.x + pos.x + 30, pt.y - pos.y, 0);
    }
    #region 任务奖励

    /// <summary>
    /// Blanks all seven slots, then fills them from the quest. It looks the quest up among active
    /// quests first and falls back to the NPC's quest info, for which both claim buttons stay
    /// hidden. For an active quest, Get is always shown and Double only when the double-reward cost
    /// is above 0. Currency rewards of value 0 or less are skipped. Goods limited to another
    /// occupation are skipped, and -1 means any occupation. With 2 currencies and 6 goods, slots
    /// 0-6 fill and the sixth good is dropped.
    /// </summary>
    void ShowQuestReward()
    {
        objReward.SetActive(bShowReward || bShowAccept);
        if (!bShowReward && !bShowAccept)
            return;
        int i;
        for (i = 0; i < 7; i++)
            rewardGoods[i].ShowEmpty(null);

        Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(curqID, curgID);
        if (pQuest == null)
        {
            pQuest = UnitySingleton<QuestManager>.Instance.Get_NpcQuestInfoByID(curqID, curgID);
            btnGet.SetActive(false);
            btnDouGet.SetActive(false);
        }
        else
        {
            btnGet.SetActive(true);
            NeedGetGem = pQuest.m_nQuestDoubleReward;
            btnDouGet.SetActive(pQuest.m_nQuestDoubleReward > 0);
        }
        if (pQuest == null)
            return;
        int index = 0;
        // An empty currency list hides the panel even if goods exist, but the button states set
        // above stay.
        if (pQuest.m_pQuestPay.questReward.Count <= 0)
        {
            objReward.SetActive(false);
        }
        else
        {
            for (int iReward = 0; iReward < pQuest.m_pQuestPay.questReward.Count; iReward++)
            {
                long value = QuestManager.GetRewardValue(pQuest.m_pQuestPay.questReward[iReward].Value, pQuest.m_pQuestPay.questReward[iReward].type);
                if (value <= 0)
                    continue;
                int RealIndex = QuestManager.GetRewardIndex(pQuest.m_pQuestPay.questReward[iReward].type);
                rewardGoods[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(RealIndex), value, false);

                ++index;
            }
            for (int iGoods = 0; iGoods < pQuest.m_pQuestPay.mGoods.Count; iGoods++)
            {
                if (pQuest.m_pQuestPay.mGoods[iGoods].nOccupation != -1 && pQuest.m_pQuestPay.mGoods[iGoods].nOccupation != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    continue;
                if (index >= rewardGoods.Length) break;
                rewardGoods[index].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(pQuest.m_pQuestPay.mGoods[iGoods].strGoodsName), pQuest.m_pQuestPay.mGoods[iGoods].nNumber, false);
                ++index;
            }

            objReward.SetActive(true);
        }
    }
    #endregion
    #endregion


    #region 点击
    /// <summary>
    /// Click handler for the dialogue area; it advances only on plain lines, while reward and
    /// accept lines advance through the buttons in _OnClick.
    /// </summary>
    public void _ShowNext()
    {
        if (!bShowReward && !bShowAccept)
        {
            ShowNext();
        }
    }
    /// <summary>
    /// Lines whose Limit is non-zero and differs from the player's occupation are removed, and the
    /// method calls itself again. Otherwise the head line is shown and then removed. An empty list
    /// closes the window through BeforeHide and then Hide.
    /// </summary>
    public void ShowNext()
    {
        if (msgList.Count > 0)
        {
            if (msgList[0].Limit != 0 && msgList[0].Limit != UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
            {
                msgList.RemoveAt(0);
                ShowNext();
                return;
            }
            if (msgList.Count == 0)
            {  //隐藏对话
                BeforeHide();
                Hide();
            }
            else
            {
                InitData(msgList[0]);
                msgList.RemoveAt(0);
            }
        }
        else
        {
            BeforeHide();
            Hide();
        }
    }
    /// <summary>
    /// Clears the model and calls base.Hide directly, skipping this class's Hide, which would look
    /// up widgets through Init.
    /// </summary>
    public override void InitUI()
    {
        ClearModel();
        base.Hide();
        base.InitUI();
    }
    /// <summary>
    /// Wired to the top bar's button by name in Show; it closes the dialogue and stops the running
    /// script.
    /// </summary>
    public void Skip()
    {
        BeforeHide();
        MyScriptController.Stop(true);
        Hide();
    }
    /// <summary>
    /// Drops the remaining lines and turns quest pathfinding back on only when no more dialogue
    /// lists are queued. With no script it swaps the cameras back; with a script it hands over the
    /// total talk time. Then, if the window holds quest ids, a CanAccept state sends an accept
    /// message, and a Completed state claims the reward using whatever doublereward holds at that
    /// point.
    /// </summary>
    private void BeforeHide()
    {
        msgList.Clear();
        if (Global.talkMovieList.Count <= 0)
            QuestManager.bStartFind = true;

        openPos = Vector3.zero;
        texture.mainTexture = null;

        if (!MyScriptController.startScript)
        {
            UnitySingleton<UIManager>.Instance.ShowUICamera();
            UnitySingleton<UIManager>.Instance.HideUICamera2();
        }
        else
        {
            MyScriptController.talkTime = talkTime * 1000;
            MyScriptController.bRefreshTalk = true;
        }
        UnitySingleton<UIManager>.Instance.talkMovie_showEnd = true;
        if (curgID != 0 && curqID != 0 && curqState != 0)
        {
            switch (curqState)
            {
                case (int)QuestState.CanAccept:
                    {    //可以接任务
                        MSGC2S_ACCEPTQUEST info = new MSGC2S_ACCEPTQUEST();
                        info.groupID = (uint)curgID;
                        info.questID = (uint)curqID;
                        info.npcID = (uint)curNPCid;
                        info.npcType = 0;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
                    }
                    break;
                case (int)QuestState.Completed:
                    {
                        TryGetReward();
                    }
                    break;
            }
        }
    }
    void ClearData()
    {
        curgID = 0;
        curqID = 0;
        curqState = 0;
        curNPCid = 0;
    }
    /// <summary>
    /// When OK is pressed on the double-reward confirmation, the "don't ask again" choice is saved
    /// if it was ticked, and the claim is sent.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.QuestDoubleGet:
                {
                    if (Event == EBtnType.OK)
                    {

                        if (bCheck)
                            LocalSetting.SetOnlineSetting(Key_TM, 1);
                        SendGetReward();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Sends the claim with the chosen doublereward flag and no goods selection.
    /// </summary>
    void SendGetReward()
    {
        MSGC2S_SHELLOUTQUEST info = new MSGC2S_SHELLOUTQUEST();
        info.groupID = (uint)curgID;
        info.questID = (uint)curqID;
        info.npcID = (uint)curNPCid;
        info.doublereward = (byte)doublereward;
        info.goodsSelect = 0;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(info));
    }
    /// <summary>
    /// A normal claim is sent straight away. A double claim needs either Coupons or Gem, on its
    /// own, to reach NeedGetGem: with a cost of 50, 30 coupons and 60 gems passes. It then asks for
    /// confirmation unless Key_TM was saved. If neither currency is enough, it shows the
    /// missing-item tip for bound gems.
    /// </summary>
    public void TryGetReward()
    {
        if (doublereward == 0)
        {
            SendGetReward();
        }
        else
        {
            if ((long)GameCurrency.Coupons >= NeedGetGem || (long)GameCurrency.Gem >= NeedGetGem)
            {

                if (LocalSetting.GetOnlineSetting(Key_TM) > 0)
                {
                    //发送请求
                    SendGetReward();
                }
                else
                {

                    //显示提示
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), NeedGetGem), MessageDisposType.QuestDoubleGet, OnMessageEvent, null);
                }
            }
            else
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(ECoinType.ECoinType_Bind_Gem), 0, null);
        }
    }
    #endregion

    #region UI

    /// <summary>
    /// Calls Init so the widget fields exist even if the window never opened. It also hides the top
    /// bar and empties both text labels.
    /// </summary>
    public override void Hide()
    {
        ClearModel();
        Init();
        if (objTop != null)
            objTop.SetActive(false);

        labTip.text = string.Empty;
        labTip_R.text = string.Empty;
        objAccept.SetActive(false);
        npc_R.SetActive(false);
        npc.SetActive(false);
        objReward.SetActive(false);
        btnGet.SetActive(false);
        btnDouGet.SetActive(false);
        base.Hide();
    }

    /// <summary>
    /// The top bar with the Skip button shows only when no script runs. The first time, it is
    /// fetched and Skip is bound by its method name, so renaming Skip would break the button.
    /// </summary>
    public override void Show()
    {
        if (!MyScriptController.startScript)
        {
            if (objTop != null)
            {
                objTop.SetActive(true);
            }
            else
            {
                objTop = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UITalkMovie_Top);
                UIButton btnSkip = Helper.TryGetComponent<UIButton>(objTop.transform.FindChild("Button").gameObject);
                EventDelegate ev = new EventDelegate(this, "Skip");
                btnSkip.onClick.Add(ev);
                objTop.SetActive(true);
            }
        }
        base.Show();
    }

    #endregion

    /// <summary>
    /// Time.deltaTime inside FixedUpdate gives the fixed step. On timeout, bshow goes false so the
    /// next tick advances; if no lines remain, the window closes at once.
    /// </summary>
    void FixedUpdate()
    {
        if (!bshow)
        {

            ShowNext();
        }
        showtime -= Time.deltaTime;
        if (showtime < 0 && base.showWindow)
        { // 超过时间设定
            bshow = false;

            if (msgList.Count == 0)
            {  //隐藏对话
                BeforeHide();
                Hide();
            }
        }

        // Closes the dialogue once the player is more than 3 units from where it opened;
        // BeforeHide resets openPos to zero, which stops this check.
        if (!openPos.Equals(Vector3.zero) && Vector3.Distance(openPos, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 3f)
        {  //隐藏对话
            BeforeHide();
            Hide();
        }
    }

    /// <summary>
    /// Lines with time 0 add nothing here, unlike the 20 s display default, so times of 5, 0 and 8
    /// give 13.
    /// </summary>
    void SetTalkTime()
    {
        talkTime = 0;
        for (int i = 0; i < this.msgList.Count; i++)
        {
            talkTime += msgList[i].time;
        }
    }

    // 按钮
    public void _OnClick(string name)
    {
        // BtnGet and BtnAccGet choose a normal claim and BtnDouGet a double one, then advance. The
        // claim is only sent when ShowNext finds the list empty and runs BeforeHide; until then,
        // the choice is kept.
        switch (name)
        {
            case "BtnGet":
                doublereward = 0;
                ShowNext();
                break;

            case "BtnAccGet":
                doublereward = 0;
                ShowNext();
                break;

            case "BtnDouGet":
                doublereward = 1;
                ShowNext();
                break;
        }
    }

}
