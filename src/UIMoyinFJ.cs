/*
 * Runs the decompose panel: it lists every goods in the main player's MoYin package in rows of
 * eight, preselects those at or below a chosen quality, and sends the selected IDs to the server
 * for decomposition. The selection and its running currency total are static (wantFJList,
 * allAddCurrency), so cells can change them through AddThisGoods and DeleteThisGoods. Only five
 * row objects exist; UIMyWrapContent recycles them while scrolling, and OnInitializeItem refills
 * each one with the line it now shows. Other code asks for refreshes by setting the static Is*
 * flags, which FixedUpdate consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class UIMoyinFJ : MonoBehaviour
{
    /// <summary>
    /// Size of the row pool, and also the smallest number of lines shown.
    /// </summary>
    private const int MaxItemNum = 5;
    private bool bInit = false;

    private UILabel labCurrency;
    private GameObject objStage;
    private UILabel labCurQ;
    private UISprite sprQ;
    private UISprite sprCurrency;
    private GameObject objGou;
    /// <summary>
    /// Sum of MoYinFJNum over the selected goods; shown in green after the owned total.
    /// </summary>
    public static int allAddCurrency = 0;

    public static bool IsCheckAutoSell = false;
    public static bool IsRefreshCurrency = false;
    public static bool IsRefreshUI = false;
    public static bool IsRefreshGou = false;
    public static bool IsRefreshType = false;

    List<Goods> myMoYinShowList = new List<Goods>();

    private int MaxItemLine = 0;

    private UIScrollView panelViewGoods;
    private UIMyWrapContent myWrapGoods;
    private UIPanel uiPanelGoods;
    private SpringPanel springPGoods;

    Item_MoyinFJList[] itemsMoyinFJList = new Item_MoyinFJList[MaxItemNum];

    /// <summary>
    /// Goods per line; each row gets this many slots.
    /// </summary>
    private int OneLineCount = 8;

    public static List<uint> wantFJList = new List<uint>();//储存可能需要被分解的装备
    public static int CurrChoiseQuality = 0;//当前标记分解的品级

    public static bool HaveThisGoodID(uint ID)
    {
        return wantFJList.Contains(ID);
    }


    /// <summary>
    /// 明 界面添加分解Item分解数
    /// </summary>
    /// <param name="ID"></param>
    public static void AddThisGoods(uint ID, Goods gds)
    {
        // Duplicate IDs are ignored, so one goods is never counted twice in the total.
        if (wantFJList.Contains(ID))
        {
            return;
        }
        GoodsData DecGoods = UnitySingleton<GoodsManager>.Instance.GetGoods(gds.GoodIndex);
        allAddCurrency += DecGoods.MoYinFJNum;
        wantFJList.Add(ID);
    }
    public static void DeleteThisGoods(uint ID,Goods gds)
    {
        // Removing an ID that is not selected does nothing, which keeps the total in step with the
        // list.
        if (!wantFJList.Contains(ID))
        {
            return;
        }
        GoodsData DecGoods = UnitySingleton<GoodsManager>.Instance.GetGoods(gds.GoodIndex);
        allAddCurrency -= DecGoods.MoYinFJNum;
        wantFJList.Remove(ID);
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        panelViewGoods = this.transform.FindChild("Panel").GetComponent<UIScrollView>();

        uiPanelGoods = panelViewGoods.GetComponent<UIPanel>();
        springPGoods = panelViewGoods.GetComponent<SpringPanel>();
        myWrapGoods = panelViewGoods.GetComponent<UIMyWrapContent>();
        myWrapGoods.InitThis();
        myWrapGoods.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; ++i)
        {
            // Rows must be named Item_MoyinFJList_1 to _5, because OnInitializeItem parses that
            // suffix back into an array index.
            itemsMoyinFJList[i] = myWrapGoods.transform.FindChild("Item_MoyinFJList_" + (i + 1)).GetComponent<Item_MoyinFJList>();
            itemsMoyinFJList[i].InitMaxNum(OneLineCount, GoodsPosType.UIMoYinFJ);
        }

        labCurrency = transform.FindChild("Item_Currency/Label_Num").GetComponent<UILabel>();
        objStage = transform.FindChild("ObjStage").gameObject;
        labCurQ = transform.FindChild("ItemChoseStage/LabStage").GetComponent<UILabel>();
        sprQ = transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();
        sprCurrency = transform.FindChild("Item_Currency/sprIcon").GetComponent<UISprite>();
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(25);
        objGou = transform.FindChild("BtnChoise/Gou").gameObject;

    }

    public void Show()
    {
        Init();
        // SetMyUIData runs before SetBaseData because it recomputes allAddCurrency, which the
        // currency label then shows.
        SetMyUIData();
        SetBaseData();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置UI基本上设置
    /// </summary>
    private void SetBaseData()   
    {
        //--总分解获得(紫白)金币总数量--
        UInt32 totalCurr = GameCurrency.GetCurrency(EMoneyList.ECOIN_MOYIN_GOLD);
        // With 1200 owned and 300 selected the label reads 1200 followed by a green +300; with
        // nothing selected it reads just 1200.
        if (allAddCurrency > 0)
        {
            labCurrency.text = totalCurr + MyColor.SetColor("+" + allAddCurrency,EMyColor.Green);
        }
        else
        {
            labCurrency.text = totalCurr.ToString();
        }

        //--标记品质名字
        SetCheckQualityByBtnIndex(CurrChoiseQuality);

        //--是否自动勾选--
        objGou.SetActive(IsCheckAutoSell);
    }

    private void SetCheckQualityByBtnIndex(int index)
    {
        // Only qualities 3 to 6 have a name; any other value leaves the label text unchanged.
        switch (index)
        {
            case 3:
                labCurQ.text = UnitySingleton<DataManager>.Instance.GetString(532624);
                break;
            case 4:
                labCurQ.text = UnitySingleton<DataManager>.Instance.GetString(532625);
                break;
            case 5:
                labCurQ.text = UnitySingleton<DataManager>.Instance.GetString(532626);
                break;
            case 6:
                labCurQ.text = UnitySingleton<DataManager>.Instance.GetString(532627);
                break;
            default:
                break;
        }
    }


    private void CheckFJGoodsList()
    {
        // Rebuilds the selection from scratch, so choices made by hand are replaced by the quality
        // rule.
        wantFJList.Clear();
        allAddCurrency = 0;
        for (int i = 0; i < myMoYinShowList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(myMoYinShowList[i].GoodIndex);

            // Goods at or below the chosen quality are selected, e.g. choice 4 selects quality 4
            // and lower and skips 5 and above.
            if (CurrChoiseQuality >= gd.Quality)
            {
                allAddCurrency += gd.MoYinFJNum;
                wantFJList.Add(myMoYinShowList[i].ID);
            }
        }
    }

    private void SetMyUIData()
    {
        CheckShowGoodsList();
        CheckFJGoodsList();

        // Lines are the goods count divided by eight, rounded up: 17 goods give 2 full lines plus
        // 1, so 3.
        MaxItemLine = myMoYinShowList.Count % OneLineCount == 0 ? myMoYinShowList.Count / OneLineCount : myMoYinShowList.Count / OneLineCount + 1;

        //--如果显示背包没满，默认显示5行空背包
        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }

        ShowUIListData();
    }


    void CheckShowGoodsList()
    {//检查要显示的列表信息
        myMoYinShowList.Clear();

        myMoYinShowList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageMoYin);
    }

    

     void ShowUIListData()
    {
        myWrapGoods.maxIndex = 0;
        // The scroll range runs from realIndex 0 down to 1 - MaxItemLine, e.g. 0 to -6 for 7
        // lines.
        myWrapGoods.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            myWrapGoods.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemsMoyinFJList[i].gameObject.SetActive(true);
                SetItemData(i, i);
                itemsMoyinFJList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                itemsMoyinFJList[i].transform.localPosition = new Vector3(0, -myWrapGoods.itemSize * i, 0);
                // Rows beyond the line count are still positioned, then hidden.
                if (i >= MaxItemLine)
                {
                    itemsMoyinFJList[i].Hide();
                    continue;
                }
                SetItemData(i, i);
            }
        }

        // Stops any running spring and returns the panel to its start position and clip, so a
        // refreshed list opens at the top.
        springPGoods.enabled = false;
        uiPanelGoods.transform.localPosition = new Vector3(-364, 178, 0);
        uiPanelGoods.clipOffset = Vector2.zero;
        panelViewGoods.ResetPosition();
    }

    void SetItemData(int itemPos, int LinePos)
    {
        List<Goods> oneLineGoodsList = new List<Goods>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if ((OneLineCount * LinePos + i) < myMoYinShowList.Count)
            {
                oneLineGoodsList.Add(myMoYinShowList[OneLineCount * LinePos + i]);
            }
        }

        itemsMoyinFJList[itemPos].SetData(oneLineGoodsList);
    }

     void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With 5 or fewer lines every line already has a fixed row, so wrap events are ignored.
        if (MaxItemLine < 6)
        {
            return;
        }

        if (!bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_MoyinFJList_"))
        {
            int posIndex = 0;
            // Item_MoyinFJList_3 gives posIndex 3, which is array slot 2.
            int.TryParse(go.name.Replace("Item_MoyinFJList_", string.Empty), out posIndex);
            // A positive realIndex lies above the first line, so that row is hidden; otherwise
            // line |realIndex| is drawn if it exists.
            if (realIndex > 0)
            {
                itemsMoyinFJList[posIndex - 1].gameObject.SetActive(false);
            }
            else
            {
                int i = Mathf.Abs(realIndex);
                if (MaxItemLine > i)
                {
                    SetItemData(posIndex - 1, i);
                }
            }
        }
    }



    public void Hide()
    {
        // Only the total is reset here; wantFJList is rebuilt by CheckFJGoodsList on the next
        // Show.
        allAddCurrency = 0;
        Init();
        gameObject.SetActive(false);
        UIMoyinSystem.intEquipList = 1;
        UIMoyinSystem.bRefreshCurr = true;
    }

    //ButtonFunciton-------
    public void _OnClick(string btnName)
    {
        //--自动分解设定品质---
        if (btnName.StartsWith("Btn_S"))
        {
            // Btn_S4 sends quality 4; a suffix that does not parse or is not positive sends
            // nothing. CurrChoiseQuality is not changed here, and the list is rebuilt only when
            // IsRefreshType is set.
            int quality = 0;
            int.TryParse(btnName.Replace("Btn_S",string.Empty), out quality);
            if (quality > 0)
            {
                MSGC2S_MOYIN_SAVEAUTOCOLOR msg = new MSGC2S_MOYIN_SAVEAUTOCOLOR();
                msg.color = quality;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
            return;
        }

        switch (btnName)
        {
            case "ItemChoseStage":
                sprQ.flip = UIBasicSprite.Flip.Horizontally;
                objStage.SetActive(true);
                break;
            case "BtnChoise":
                // Sends the opposite of the shown check state; the check mark itself changes only
                // when IsRefreshGou is set.
                if (objGou.activeSelf)
                {
                    SendGouMSG(0);
                }
                else
                {
                    SendGouMSG(1);
                }
                break;
            case "SpriteClose":
                sprQ.flip = UIBasicSprite.Flip.Nothing;
                objStage.SetActive(false);
                break;
            case "Btn_Up":
                // An empty selection shows a tip instead of sending.
                if(wantFJList.Count == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532628));
                    return;
                }
                _SendMsg();
                break;
            case "BtnClose":
                Hide();
                break;

            default:
                break;
        }
    }

    private void _SendMsg()
    {
        MSGC2S_MOYIN_AUTO_DECOMPOSITIOND msg = new MSGC2S_MOYIN_AUTO_DECOMPOSITIOND();
        // The ID array has one entry per selected goods, in selection order.
        msg.sum = wantFJList.Count;

        UInt32[] IDs = new UInt32[msg.sum];
        for (int i = 0; i < wantFJList.Count; i++)
        {
            if (wantFJList[i] > 0)
            {
                IDs[i] = wantFJList[i];
            }
        }
        msg.data = IDs;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    private void SendGouMSG(int gou)
    {
        MSGC2S_MOYIN_SAVEISAUTODEC msg = new MSGC2S_MOYIN_SAVEISAUTODEC();
        msg.isSave = gou;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }



    void FixedUpdate()
    {
        // Each flag is cleared before its work, so one request leads to one refresh.
        if (IsRefreshCurrency)
        {
            IsRefreshCurrency = false;
            SetBaseData();
        }

        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            Hide();
        }

        if (IsRefreshGou)
        {
            IsRefreshGou = false;
            objGou.SetActive(IsCheckAutoSell);
        }

        if (IsRefreshType)
        {
            IsRefreshType = false;
            sprQ.flip = UIBasicSprite.Flip.Nothing;
            objStage.SetActive(false);
            // Set after the currency check above, so the currency label is redrawn on the next
            // FixedUpdate, after SetMyUIData has recomputed allAddCurrency.
            IsRefreshCurrency = true;
            SetMyUIData();
        }
    }
}
