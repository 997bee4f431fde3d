/*
 * Runs a post-room card draw over four face-down chests. A player pick sends a 1-based position;
 * the server's reply lands in the static openOneMsg, and the next FixedUpdate flips that card.
 * curStage moves from 1 (first pick) to 2 (later picks, with the cost of the next pick shown) to 3
 * (everything revealed, then the window closes). Each stage's timer runs from stageTime. When it
 * expires, stage 1 picks a random position, stage 2 sends a query, and stage 3 hides.
 * ShowAllReward flips every card whose position is not in OpenPosList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class UIRoomResult : UIWindow
{
    private bool bInit = false;
    /// <summary>
    /// Set from outside and consumed and cleared in FixedUpdate, so each reply flips exactly one
    /// card.
    /// </summary>
    public static MSGS2C_ROOMSTATISSELECT openOneMsg;

    private GameObject effectScore;
    private GameObject effectCard;
    private GameObject[] chestList = new GameObject[4];
	private Item_Good[] goodsList = new Item_Good[4];
    private UILabel[] labName = new UILabel[4];

    private GameObject tongguan;// 组队副本通关标示
    private GameObject objCost;
    private GameObject objJump;
    private UISprite sprCost;
    private UILabel labCost;
    private string strTimeBase = string.Empty;
    private UILabel labTime;
    private UILabel labTip;

    private GameObject ui;
    private TweenScale ts;
    private MoneyCost[] moneyCost;
    /// <summary>
    /// 1-based positions already opened by the player. ShowAllReward and _OnClick use it to skip
    /// those cards.
    /// </summary>
    private List<int> OpenPosList = new List<int>();
    /// <summary>
    /// Countdown lengths in seconds, indexed by stage minus one. Index 1 is used for stage 2 and
    /// index 2 for stage 3.
    /// </summary>
    private uint[] stageTime = new uint[3];
    private int curStage = 0;
    private float updatetime = 1f;
    /// <summary>
    /// A uint, so FixedUpdate decrements it only while it is above zero.
    /// </summary>
    private uint time = 10;
    private bool TimeGo = false;
    private string jumpKey = "roomJump_key";

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        ui = this.transform.FindChild("UI").gameObject;
        labTime = ui.transform.FindChild("Lab_shengyushijian").GetComponent<UILabel>();
        effectScore = ui.transform.FindChild("effect00").gameObject;
        effectCard = ui.transform.FindChild("effect01").gameObject;
        tongguan = transform.FindChild("spr_Tongguan").gameObject;
        ts = ui.transform.FindChild("spr_Score").GetComponent<TweenScale>();
        objCost = ui.transform.FindChild("ObjCost").gameObject;
        labTip = ui.transform.FindChild("Lab_CardTip").GetComponent<UILabel>();
        labCost = objCost.transform.FindChild("LabCost").GetComponent<UILabel>();
        sprCost = objCost.transform.FindChild("Sprite").GetComponent<UISprite>();
		for (int i = 0; i < 4; i++)
		{
			chestList[i] = this.transform.FindChild("UI/Unknown/goods" + i).gameObject;
            goodsList[i] = this.transform.FindChild("UI/Reward/Item_Goods" + i).GetComponent<Item_Good>();
            labName[i] = this.transform.FindChild("UI/Reward/Item_Goods" + i + "/Lab_Name").GetComponent<UILabel>();
		}
    }

    /// <summary>
    /// Ignored once stage 3 is reached, so a repeated reveal message does nothing. Each reward's
    /// nPos is 1-based and is shifted to a 0-based slot. Cards the player opened are skipped, and
    /// the rest are shown without the check mark.
    /// </summary>
    public void ShowAllReward(MSGS2C_ROOMSTATISS_ALLGOODS msg)
    {
        if (curStage == 3)
        {
            return;
        }
        curStage = 3;
        time = stageTime[2];
        objCost.SetActive(false);
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101706);
        labTime.text = string.Format(strTimeBase, time);
        for (int i = 0; i < msg.rewards.Length; i++)
        {
            if (!OpenPosList.Contains((int)msg.rewards[i].nPos))
            {
				_ShowOneCard((int)msg.rewards[i].nPos - 1, (int)msg.rewards[i].nGoodsIndex, msg.rewards[i].nNumber, false);
            }
        }
    }

    /// <summary>
    /// Spins the chest for 0.5 s, swaps it for the goods card, and spins that card for 0.5 s. Then
    /// it stops the spin and shows the check mark only for the player's own picks. The this == null
    /// checks after each wait stop the coroutine if the window was destroyed in the meantime.
    /// </summary>
    private IEnumerator GoodsEffect(int index, bool isCheck)
    {
        if (this == null)
        {
            yield break;
        }
        effectCard.transform.localPosition = chestList[index].transform.localPosition;
        effectCard.SetActive(true);
		chestList[index].GetComponent<Spin>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        
        if (this == null)
        {
            yield break;
        }
		chestList[index].gameObject.SetActive(false);
		goodsList[index].gameObject.SetActive(true);
		goodsList[index].GetComponent<Spin>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        if (this == null)
        {
            yield break;
        }
        
		chestList[index].gameObject.SetActive(false);
		goodsList[index].gameObject.SetActive(true);
		goodsList[index].GetComponent<Spin>().enabled = false;
		goodsList[index].transform.FindChild("check").gameObject.SetActive(isCheck);
    }

    private void SendOpenMsg(int pos)
    {
        MSGC2S_ROOMSTATISSELECT Select = new MSGC2S_ROOMSTATISSELECT();
        Select.nPos = pos;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(Select));
    }


    /// <summary>
    /// count is the number of cards opened so far. When it reaches 4, everything is open and the
    /// draw jumps to stage 3. Otherwise moneyCost[count] is the price of the next pick; for
    /// example, after the second pick it shows moneyCost[2]. A price of 0 hides the cost widget.
    /// </summary>
    private void ShowOneCard()
    {
        labTip.text = string.Empty;
        objCost.SetActive(true);
        _ShowOneCard(openOneMsg.ucPos - 1, (int)openOneMsg.nGoodsIndex, openOneMsg.nGoodsNumber, true);
        OpenPosList.Add((int)openOneMsg.ucPos);

        if (openOneMsg.count == 4)
        {
            curStage = 3;
            time = stageTime[2];
            objCost.SetActive(false);
            strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101706);
            labTime.text = string.Format(strTimeBase, time);
        }
		else
        {
            if (moneyCost[openOneMsg.count].costValue > 0)
            {
                sprCost.spriteName = GameCurrency.GetCurrencyIcon(moneyCost[openOneMsg.count].costType);
                labCost.text = moneyCost[openOneMsg.count].costValue.ToString();
                labTip.text = string.Empty;
            }
            else
            {
                objCost.SetActive(false);
                labTime.text = UnitySingleton<DataManager>.Instance.GetString(101707);
            }
            // Only the first pick moves stage 1 to stage 2 and restarts the timer. Later picks
            // leave the stage timer running.
            if (curStage == 1)
            {
                curStage = 2;
                time = stageTime[1];
                strTimeBase = UnitySingleton<DataManager>.Instance.GetString(101705);
                labTime.text = string.Format(strTimeBase, time);
            }
        }
        
    }

    /// <summary>
    /// pos is a 0-based slot. If the goods lookup fails, the card still flips but keeps its old
    /// contents.
    /// </summary>
    private void _ShowOneCard(int pos, int GoodID, uint goodNum, bool isCheck)
    {
		chestList[pos].gameObject.SetActive(true);
        GoodsData good = UnitySingleton<GoodsManager>.Instance.GetGoods(GoodID);
		if (good != null)
		{
			goodsList[pos].SetData(good, goodNum);
            labName[pos].text = good.GetName(true);
		}
        StartCoroutine(GoodsEffect(pos, isCheck));

    }

    /// <summary>
    /// Waits for Init, because the card widgets come from there. A pending reply is handled before
    /// the timer step.
    /// </summary>
    private void FixedUpdate()
    {
        if (!bInit)
        {
            return;
        }

        if (openOneMsg != null)
        {
            ShowOneCard();
            openOneMsg = null;
        }
        if (TimeGo)
        {
            // Every second, time drops by one until it reaches 0. While it stays at 0, the stage
            // action repeats every second; in stage 2, for example, a query is sent each second
            // until the stage changes.
            updatetime -= Time.fixedDeltaTime;

            if (updatetime <= 0.01f)
            {
                updatetime = 1f;
                if (time > 0)
                {
                    time--;
                }
				labTime.text = string.Format(strTimeBase, time);

                if (time <= 0)
                {
                    if (curStage == 1)
                    {
                        // Random.Range on ints leaves out the upper bound, so the automatic pick
                        // is position 1, 2 or 3.
                        SendOpenMsg(UnityEngine.Random.Range(1, 4));
                    }
                    else if (curStage == 2)
                    {
                        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ROOMSTATISQUERY>();
                    }
                    else if (curStage == 3)
                    {
                        TimeGo = false;
                        Hide();
                    }
                }
            }
        }
    }

    // 玩家点跳关键
    public void JumpStageAll()
    {
        if (curStage == 1)
        {
            // 设定全部跳关
            if (LocalSetting.GetOnlineSetting(jumpKey) > 0)
            {
                SendOpenMsg(UnityEngine.Random.Range(1, 4));
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, 150861, MessageDisposType.RoomJump, OnMessageEvent);
                return;
            }
        }
        Hide();
    }

    /// <summary>
    /// Confirming the skip dialog makes a random pick and closes the window. If the dialog's
    /// checkbox was ticked, it saves the setting so later skips make the pick without asking.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.RoomJump:
                    SendOpenMsg(UnityEngine.Random.Range(1, 4));
                    Hide();
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(jumpKey, 1);
                    }
                    break;
            }
        }
    }

    private void ScoreEffect()
    {
        // Switching the effect off and then on makes it play again from the start.
        effectScore.SetActive(false);
        effectScore.SetActive(true);
        effectCard.SetActive(false);
        ts.ResetToBeginning();
        ts.enabled = true;
		UnitySingleton<SoundManager>.Instance.PlaySoundForce(26, false);
    }

    /// <summary>
    /// Button names look like "goods0" to "goods3". For example, "goods2" gives j = 2 and sends
    /// position 3, unless position 3 was already opened.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("goods"))
        {
            int j = int.Parse(name.Replace("goods", ""));
            if (!OpenPosList.Contains(j + 1))
            {
                SendOpenMsg(j + 1);
            }
        }
    }

    public override void InitUI()
    {
        base.InitUI();
    }
}
