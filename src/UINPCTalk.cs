/*
 * Runs an NPC conversation window. ShowTalk takes a server talk-box message, records the NPC and
 * script, and fills a bottom panel with dialogue text, a 3D model and up to six reward slots, then
 * lays out up to five option buttons on the right. A button click goes through OnClick and Click,
 * which send a selection or quest-query packet and may queue a follow-up talk movie. The window
 * also closes through the backdrop collider or by the player walking more than 4 units away, which
 * FixedUpdate checks; Hide sends a cancel selection unless told not to, and two static flags
 * decide whether the main UI camera returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UINPCTalk : UIWindow
{

    private bool bInit = false;
    private Transform lab;
    private UISprite bg;
    private UIGrid grid;

    /// <summary>
    /// Option data kept in button order, so a button named "NPCTalk2" maps to btnList[2] in
    /// OnClick.
    /// </summary>
    private List<NewQuestInfo> btnList = new List<NewQuestInfo>();
    /// <summary>
    /// The five option buttons bound in Init; the show loops index this array by option position.
    /// </summary>
    private GameObject[] item = new GameObject[5];

    /// <summary>
    /// curState, curGroup and curQuset are copied from an option's parameters in Click before its
    /// packets are built.
    /// </summary>
    private int curState;//选项状态
    private int curGroup;
    private int curQuset;

    /// <summary>
    /// Both ids are sent back in every selection and cancel packet, so they must belong to the talk
    /// currently shown.
    /// </summary>
    private int curNpcID;
    private int curScriptID;

    /// <summary>
    /// The bottom panel is fetched on the first Show and reused afterwards.
    /// </summary>
    private GameObject objBottom;
    private GameObject collier;

    private GameObject finger;

    private Item_UIModelShow models;

    /// <summary>
    /// Clone of the main player, shown when the talk config asks for model 0; ClearModel destroys
    /// it.
    /// </summary>
    Player pMainModel;

    /// <summary>
    /// ShowMainUI restores the main camera only when both flags are true. Click clears bShowMain
    /// when it queues a follow-up talk movie, and clears bShowMain_ when it sends a quest-submit
    /// query.
    /// </summary>
    public static bool bShowMain;
    public static bool bShowMain_ = true;
    /// <summary>
    /// Makes SetTalkBottom use the arena statue's name instead of the configured text and NPC name.
    /// </summary>
    private bool bStatueTalk = false;

    private GameObject objGood;

    /// <summary>
    /// World position where the talk opened; FixedUpdate closes the window once the main player is
    /// more than 4 units from it, and Vector3.zero switches the check off.
    /// </summary>
    Vector3 openPos = Vector3.zero;
    /// <summary>
    /// Set once the walk-away close has fired so it does not run again for the same opening.
    /// </summary>
    bool bLeave = false;


    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        bg = transform.FindChild("Right/bg").GetComponent<UISprite>();
        grid = transform.FindChild("Right/Grid").GetComponent<UIGrid>();
        lab = transform.FindChild("Right/_Label");
        for (int i = 0; i < 5; i++)
        {
            item[i] = transform.FindChild("Right/Grid/BtnTalk" + i).gameObject;
        }

    }

    public override void Show()
    {
        // Switches to the second UI camera for the talk view; ShowMainUI switches back.
        UnitySingleton<UIManager>.Instance.HideUICamera();
        UnitySingleton<UIManager>.Instance.ShowUICamera2();

        // The bottom panel is built only the first time and reactivated afterwards, which also
        // keeps AddBtn from adding its click handler more than once.
        if (objBottom != null)
        {
            objBottom.SetActive(true);
        }
        else
        {
            objBottom = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UINpcTalk_Bottom);

            models = objBottom.transform.FindChild("Mpos/modelpos").GetComponent<Item_UIModelShow>();

            objGood = objBottom.transform.FindChild("ItemReward").gameObject;
            // Binds the six reward slots; _showRewards does the same if objGood is still null.
            for (int i = 0; i < 6; i++)
            {
                itemGoods[i] = objGood.transform.FindChild("Item_Goods" + (i+1).ToString()).GetComponent<Item_Good>();
                itemGoods[i].Init(GoodsPosType.OtherDefault,true);
            }
            collier = objBottom.transform.FindChild("Collider").gameObject;
            finger = objBottom.transform.FindChild("Finger").gameObject;
            finger.SetActive(false);
            objBottom.SetActive(true);

            AddBtn();
        }
        base.Show();
    }

    void AddBtn()
    {
        collier.SetActive(true);
        UIEventTrigger collierTrigger = objBottom.transform.FindChild("Collider").gameObject.TryGetComponent<UIEventTrigger>();
        // The backdrop collider calls ShowMainAndHide by name through an NGUI EventDelegate.
        EventDelegate collierDel = new EventDelegate(this, "ShowMainAndHide");
        collierTrigger.onClick.Add(collierDel);
    }

    public void ShowMainUI()
    {
        if (bShowMain && bShowMain_)
        {
            UnitySingleton<UIManager>.Instance.ShowUICamera();
            UnitySingleton<UIManager>.Instance.HideUICamera2();
        }
    }

    public void ShowTalk(MSGS2C_OPENNEWTALKBOX info)
    {
        // A conversation that is still open is cancelled with the server before the new one
        // replaces it.
        if (showWindow)
        {
            CancelSelect();
        }
        Show();
        // Clears any texture left by SetTexture from an earlier talk.
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;
        Helper.wantTalkSound((uint)info.nNpcID);

        bStatueTalk = false;
        bShowMain = true;
        bShowMain_ = true;

        // OpenPos runs first so the walk-away distance is measured from this NPC.
        OpenPos(info.nNpcID);

        SetData(info.nNpcID, info.nScriptID);
        // This message type carries no goods, so the reward row is hidden.
        _showRewards(null);
        SetTalkBottom((int)info._talk,info._talkParams);
        // With no options the right column is hidden and the backdrop collider is the only way to
        // close.
        if (info.data == null)
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
            return;
        }
        transform.FindChild("Right").gameObject.SetActive(true);
        btnList.Clear();
        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }
        _showRewards(null);
        if (info.data != null)
            for (int i = 0; i < info.data.Length; i++)
            {
                item[i].name = "NPCTalk" + i;
                int id = 0;
                // The label string id comes from _text for type 1 and from _param_0 for type 4;
                // other types keep id 0.
                if (info.data[i]._type == 1)
                {
                    id = (int)info.data[i]._text;
                }
                else if (info.data[i]._type == 4)  //交任务
                {
                    id = info.data[i]._param_0;
                }
                string icon = string.Empty;

                // A quest status icon is chosen only when both _param_5 and _param_4 are nonzero:
                // no quest found gives Icon_0010, a quest in progress Icon_0011, a deliverable one
                // Icon_0012, and other states keep it empty.
                if (info.data[i]._param_5 == 0 || info.data[i]._param_4 == 0)
                {
                    icon = string.Empty;
                }
                else
                {
                    Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info.data[i]._param_5, info.data[i]._param_4);
                    if (pQuest == null)
                    {
                        icon = "Icon_0010";
                    }
                    else if (pQuest.mQuestState == EQuestState.QUEST_STATE_DOING)
                    {
                        icon = "Icon_0011";
                    }
                    else if (pQuest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                    {
                        icon = "Icon_0012";
                    }
                    pQuest = null;

                }

                // A nonzero explicit icon id overrides the quest status icon.
                if (info.data[i]._icon != 0)
                {
                    icon = UnitySingleton<DataManager>.Instance.GetIconName(info.data[i]._icon);
                }
                item[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = icon;
                item[i].transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(id);
                item[i].SetActive(true);

                btnList.Add(info.data[i]);
            }
        // SetScale receives the option count minus one, so three options give 2.
        if (info.data != null && info.data.Length > 0)
        {
            collier.SetActive(false);
            SetScale(info.data.Length - 1);
        }
        else
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
        }
        // Lets the UIGrid lay out the buttons that were just activated.
        grid.repositionNow = true;
    }
    /// <summary>
    /// Same flow as the other ShowTalk, except this message carries goods, which fill the reward
    /// row even when there are no options.
    /// </summary>
    public void ShowTalk(MSGS2C_OPENNEWTALKBOXEX info)
    {
        if (showWindow)
        {
            CancelSelect();
        }
        Show();
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;
        Helper.wantTalkSound((uint)info.nNpcID);

        bStatueTalk = false;
        bShowMain = true;
        bShowMain_ = true;

        OpenPos(info.nNpcID);
        
       SetData(info.nNpcID, info.nScriptID);
        SetTalkBottom((int)info._talk, info._talkParams);
        if (info.data == null)
        {
            // Rewards are shown before returning so a talk without options can still list them.
            _showRewards(info.goods);
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
            return;
        }
        transform.FindChild("Right").gameObject.SetActive(true);
        btnList.Clear();
        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }
        _showRewards(info.goods);
        for (int i = 0; i < info.data.Length; i++)
        {
            item[i].name = "NPCTalk" + i;
			int id = 0;

            if (info.data[i]._type == 1 ) {
                id = (int)info.data[i]._text;
            } else if ( info.data[i]._type == 4 ) { //交任务
                id = info.data[i]._param_0;
            }
            string icon = string.Empty;

			if ( info.data[i]._param_5 == 0 || info.data[i]._param_4 == 0 )            
			{               
				icon = string.Empty; 
			}
			else
			{
				Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info.data[i]._param_5, info.data[i]._param_4);
				if (pQuest == null)
				{
					icon = "Icon_0010";
				}
				else if (pQuest.mQuestState == EQuestState.QUEST_STATE_DOING)
				{
					icon = "Icon_0011";
				}
				else if (pQuest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
				{
					icon = "Icon_0012";
				}
				pQuest = null;

			}

			if (info.data[i]._icon != 0)
			{
				icon = UnitySingleton<DataManager>.Instance.GetIconName(info.data[i]._icon);
			}
			item[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = icon;
			item[i].transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(id);
			item[i].SetActive(true);

			btnList.Add(info.data[i]);
		}
        if (info.data.Length > 0)
        {
            collier.SetActive(false);
            SetScale(info.data.Length - 1);
        }
        else
        {
            transform.FindChild("Right").gameObject.SetActive(false);
            collier.SetActive(true);
        }
        grid.repositionNow = true;
    }

    private Item_Good[] itemGoods = new Item_Good[6];
    /// <summary>
    /// 展示奖励
    /// </summary>
    /// <param name="goods"></param>
    private void _showRewards(ServerShowGood[] goods)
    {
        // Does nothing until Show has created the bottom panel.
        if ( objBottom == null)
        {
            return;
        }
        if ( objGood == null && objBottom != null)
        {
            objGood = objBottom.transform.FindChild("ItemReward").gameObject;
            for (var i = 0; i < 6; i++)
            {
                itemGoods[i] = objGood.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
                itemGoods[i].Init(GoodsPosType.OtherDefault,true);
            }
        }

        // A null or empty goods array hides the whole reward row.
        if (goods != null && goods.Length > 0)
        {
            objGood.SetActive(true);

            for (int i = 0; i < 6; i++)
            {
                // Slots past the end of goods, or with goods index 0, are shown empty; two goods
                // fill slots 0 and 1 and empty slots 2 to 5, and goods past the sixth are not
                // shown.
                if ( i < goods.Length && goods[i].nGoodsIndex != 0)
                {
                    itemGoods[i].SetData(
                        UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].nGoodsIndex),
                        goods[i].nGoodsNum
                        );
                }
                else
                {
                    itemGoods[i].ShowEmpty();
                }
            }
        }
        else
        {
            objGood.SetActive(false);
        }
    }

    public void StatueTalk()
    {
        // Opens a fixed one-option talk for the arena statue; SetData(0, 0) makes a later cancel
        // send script 0 and NPC 0.
        Show();
        if (objGood != null)
        {
            objGood.SetActive(false);
        }
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;

        bShowMain = true;
        bShowMain_ = true;
        bStatueTalk = true;
        SetData(0, 0);
        bLeave = false;
        // The walk-away check is measured from the player's own position, since there is no NPC
        // here.
        openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();

        // bStatueTalk is set before this call so the text is formatted with the statue's name.
        SetTalkBottom(100010, string.Empty);
        for (int i = 0; i < 5; i++)
        {
            item[i].SetActive(false);
        }
        
        // The button name routes its click to the "StatueTalk" case in OnClick.
        item[0].name = "StatueTalk";
        item[0].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = string.Empty;
        item[0].transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150194);
        item[0].SetActive(true);
       
        
        grid.repositionNow = true;
        collier.SetActive(false);
        // SetScale(1) sizes the background to 180 + 80 = 260.
        SetScale(1);
    }

    void SetTalkBottom(int talkID,string str)
    {
        // Talk ids without a movie leave the bottom text and model as they were.
        if (UnitySingleton<DataManager>.Instance.HasThisTalkMovie(talkID))
        {
            List<TalkChat> list = new List<TalkChat>(UnitySingleton<DataManager>.Instance.GetTalkMovie(talkID));
            // Exactly one TalkChat entry is expected; any other count logs and returns without
            // updating the panel.
            if (list.Count != 1)
            {
                if (LOG.LogError)
                    Debug.LogError("NPC对白配置错误 id:" + talkID);
                return;
            }

            if (objBottom != null)
            {
                UILabel labes = objBottom.transform.FindChild("Label_Tip").GetComponent<UILabel>();
                if (!bStatueTalk)
                {
                    // When str is given, GetStringFormat fills the configured template with it;
                    // otherwise the plain string is used.
                    labes.text = !string.IsNullOrEmpty(str) ?
                                                UnitySingleton<DataManager>.Instance.GetStringFormat((uint)list[0].stringID, str)
                                                : UnitySingleton<DataManager>.Instance.GetString((uint)list[0].stringID);
                    objBottom.transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString((uint)list[0].nameID);
                }
                else
                {
                    labes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString((uint)list[0].stringID), UnitySingleton<PlayerManager>.Instance.ArenaStatue.DisName);
                    objBottom.transform.FindChild("Label_Name").GetComponent<UILabel>().text = UnitySingleton<PlayerManager>.Instance.ArenaStatue.DisName;
                }
                // The finger sits 30 units right of the label's computed size and is lowered by
                // its height.
                if (list[0].HaveFinger == 1)
                {
                    finger.SetActive(true);
                    Vector2 fingerSize = Helper.GetPosLabel(labes);
                    Vector3 fingerLocalPos = labes.transform.localPosition;
                    Vector2 fingerRealPos = new Vector2(fingerLocalPos.x, labes.transform.localPosition.y);
                    finger.transform.localPosition = new Vector3(fingerRealPos.x + fingerSize.x+30, fingerRealPos.y - fingerSize.y, 0);
                }
                else
                {
                    finger.SetActive(false);
                }

                // For a known monster its GraphicsID is the default model, replaced by the texture
                // field when that matches the numeric pattern; text that matches but is not an
                // integer, such as "1.5", makes TryParse set the id to 0, the player model.
                Monster curMonster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)curNpcID);
                if (curMonster != null)
                {
                    int showModelID = curMonster.GraphicsID;
                    if (Regex.IsMatch(list[0].texture, @"^[+-]?\d*[.]?\d*$"))
                    {
                        int.TryParse(list[0].texture, out showModelID);
                    }
                    SetModel(showModelID, list[0].fScale, list[0].fMPosY);
                    if (LOG.LogError)
                        Debug.LogError("怪物ID：" + curNpcID + "    显示模型" + curMonster.GraphicsID + "    fScale:" + list[0].fScale + "     fMPosY:" + list[0].fMPosY);
                }
                else
                {
                    // Without a monster the default id is 0, which SetModel shows as the player
                    // clone unless the texture parses to another id.
                    int showModelId = 0;
                    if (Regex.IsMatch(list[0].texture, @"^[+-]?\d*[.]?\d*$"))
                    {
                        int.TryParse(list[0].texture, out showModelId);
                    }
                    else
                    {
                        Debug.LogError("uinpctalk--string转换int错误:" + list[0].texture);
                    }
                    SetModel(showModelId, list[0].fScale, list[0].fMPosY);
                    if (LOG.LogError)
                        Debug.LogError("主角显示：" + curNpcID + "    fScale:" + list[0].fScale + "     fMPosY:" + list[0].fMPosY);
                }
            }
        }
    }

    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        // Used as an asset-load callback; the texture it sets is cleared again by each ShowTalk
        // and StatueTalk.
        Texture tex = request.GetAsset<Texture>();
        objBottom.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = tex;
    }

    private void ShowPlayerModel(GameObject parent,float fs,float fy)
    {
        // Any earlier clone is destroyed first so at most one exists.
        ClearModel();

        Global.MainCreateType = CreateType.NormalUse;

        pMainModel = UnitySingleton<PlayerManager>.Instance.CreateMainPlayerClone(777, RoleState.STATE_PEACE,false, ModelSpecialType.Type_UIRole);
        pMainModel.transform.parent = parent.transform.FindChild("Mpos/modelpos");
        pMainModel.gameObject.SetActive(true);
        pMainModel.name = "UI_001";
        pMainModel.transform.localScale = Vector3.one * fs;
        pMainModel.transform.localPosition = new Vector3(0, fy, 0);
        // The parent is turned 180 degrees around Y and the clone's own rotation is reset, so only
        // the parent's turn applies.
        pMainModel.transform.parent.transform.localRotation = Quaternion.Euler(0, 180, 0);
        pMainModel.transform.localRotation = Quaternion.identity;

        SZUIRenderQueueToWidget cxss = pMainModel.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        cxss.renderoffset = 1;
        cxss.CHangeWIthNew();
    }

    private void ClearModel()
    {
        if (pMainModel != null)
        {
            GameObject.DestroyObject(pMainModel.gameObject);
            pMainModel = null;
        }
    }

    public void SetModel(int modeid,float fs,float posy)
    {
        // A Y offset within 0.1 of zero counts as unset and becomes -1.3; 0 turns into -1.3 while
        // 0.5 is kept.
        if ( posy >=-0.1f&&posy <=0.1f )
        {
            posy = -1.3f;
        }
        // Id 0 clears the Item_UIModelShow model and shows the player clone; any other id removes
        // the clone and shows that model, so only one is visible.
        if (modeid == 0)
        {
            models.ClearModel();
            ShowPlayerModel(objBottom, fs, posy);
        }
        else
        {
            ClearModel();
            models.ShowModel(modeid, posy, fs);
        }
    }

    private void SetData(int npcID,int nScriptID)
    {   
        curNpcID = npcID;
        curScriptID = nScriptID;
    }

    private void OpenPos(int npcid)
    {
        bLeave = false;
        // The distance anchor is the NPC's position when the monster is found, else the player's;
        // bLeave is reset so the check runs again.
        Monster m = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)npcid);
        if (m != null) {
            openPos = m.GetPosition();
        }
        else
        {
            openPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        }
    }

    private void SetScale(int num)
    {
        transform.FindChild("Right").gameObject.SetActive(true);
        // The background grows 80 per extra option, 180 for num 0 up to 500 for num 4, and the
        // label and name backdrop move up by the same steps from -30.
        bg.height = 180 + 80 * num;
        lab.localPosition = new Vector3(lab.localPosition.x, -30 + 80 * num, lab.localPosition.z);
        transform.FindChild("Right/name_bg").localPosition = lab.localPosition;
    }

    private void Click(NewQuestInfo info)
    {
        curState = info._param_3;
        curGroup = info._param_4;
        curQuset = info._param_5;

        // A selection packet is sent for type 1 options, and for any option while the conversation
        // has a script; it echoes the option value and puts the NPC id in para[2].
        if ( info._type == 1 || curScriptID !=0)
        {
            MSGC2S_TALKBOXSELECT ms = new MSGC2S_TALKBOXSELECT();
            ms.nScriptID = curScriptID;
            ms.nSelectRet = (int)info._value;
            ms.cmd = (short)info._type;
            ms.para[0] = 0;
            ms.para[1] = 0;
            ms.para[2] = curNpcID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ms));
        }
        // Options that are not type 1 then branch on _param_3: 2 and 3 queue quest talk movies, 4
        // asks the server to check the quest submission, and 1 queues the accept talk with the
        // quest and NPC ids.
        if ( info._type != 1 )
            if (info._param_3 == 2) //不满足条件 任务未达成
            {
                Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info._param_5, info._param_4);
                if (pQuest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(pQuest.m_nQuestCanFailedTalk, 0, 0, 0, 0, false);

                    // A nonzero movie id clears bShowMain, so ShowMainUI below leaves the main UI
                    // hidden.
                    bShowMain = (pQuest.m_nQuestCanFailedTalk == 0);
                }
            }
            else if (info._param_3 == 3)   //条件刚好 达成未完成任务
            {
                Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info._param_5, info._param_4);
                if (pQuest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(pQuest.m_nQuestCanDoingTalk, 0, 0, 0, 0, false);

                    bShowMain = (pQuest.m_nQuestCanDoingTalk == 0);
                }
            }
            else if (info._param_3 == 4) //交任务
            {
                //submit quest to NPC
                MSGC2S_QUERYQUESTDETAIL ms = new MSGC2S_QUERYQUESTDETAIL();//转换为检查任务包，由服务器检查并反馈
                ms.groupID = (uint)curGroup;
                ms.questID = (uint)curQuset;
                ms.npcID = 0;
                ms.nType = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ms));
                // The group, quest and NPC ids are also stored on NetManager, and bShowMain_ is
                // cleared so this click does not bring the main UI back.
                UnitySingleton<NetManager>.Instance.n_gid = curGroup;
                UnitySingleton<NetManager>.Instance.n_qid = curQuset;
                UnitySingleton<NetManager>.Instance.n_npcid = curNpcID;
                UnitySingleton<UIManager>.Instance.showMainTime = 2;
                bShowMain_ = false;
            }
            else if (info._param_3 == 1) //接任务
            {
                Quest pQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(info._param_5, info._param_4);
                if (pQuest != null)
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(pQuest.m_nQuestCanShellTalk, info._param_4, info._param_5, 1, curNpcID, false);
                    bShowMain = (pQuest.m_nQuestCanShellTalk == 0);
                }
            }
        ShowMainUI();
        // Closes without a cancel packet because a selection was already made.
        Hide(false);
    }

    public void OnClick(string name)
    {
        if (name.StartsWith("NPCTalk"))
        {
            // The text after "NPCTalk" is parsed back into the option index into btnList.
            int num = int.Parse(name.Replace("NPCTalk", ""));
            NewQuestInfo info = btnList[num];
            Click(info);
        }
        // Option names fall through this switch without matching a case.
        switch (name)
        {
            case "Collider":
                ShowMainAndHide();
                break;
            case "StatueTalk":
                ShowMainAndHide();
                UIOtherInfo.CheckInfo(UnitySingleton<PlayerManager>.Instance.ArenaStatue.ID);
                break;
            default:
                break;
        }
    }

    private void ShowMainAndHide()
    {
        ShowMainUI();
        Hide();
    }

    public void CancelSelect()
    {
        MSGC2S_TALKBOXSELECT ms = new MSGC2S_TALKBOXSELECT();
        ms.nScriptID = curScriptID;
        // A select result of -1 is sent with the current script and NPC ids, and cmd is not set.
        ms.nSelectRet = -1;
        ms.para[0] = 0;
        ms.para[1] = 0;
        ms.para[2] = curNpcID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(ms));
    }

    void FixedUpdate()
    {
        if (openPos != Vector3.zero && !bLeave)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            {
                // Fires once per opening when the player moves more than 4 units from openPos;
                // Hide then sends the cancel.
                if (Vector3.Distance(openPos, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 4)
                {
                    bLeave = true;
                    ShowMainAndHide();
                }
            }
        }
    }

    public void Hide(bool bCancel = true)
    {
        if (objBottom != null)
        {
            objBottom.SetActive(false);
        }
        // bCancel defaults to true so ordinary closes tell the server; Click passes false.
        if (bCancel)
        {
            CancelSelect();
        }
        base.Hide();
    }

    public override void InitUI()
    {
        // Binds the children up front and keeps the window inactive until Show.
        Init();
        gameObject.SetActive(false);
        base.InitUI();
    }
}
