/*
 * Drives one slot of the wing-making panel in the mode kept in curType. ShowLock, ShowWingInfo and
 * ShowGoodStuff switch the mode and reset the shared fields. A material slot compares the player's
 * stock with the needed count. A wing slot starts with a prompt and is filled by PutWingIn, either
 * through AutoPutIn, which takes the first matching owned wing, or from the choice list opened on
 * click. isEnough tells callers whether the slot is satisfied, ShowNoGoods shows why it is not,
 * and GetWingID returns the placed wing's id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Item_WingMake : MonoBehaviour
{
    bool bInit = false;
    int curType = 0;        //0 空，1 锁定，2 材料，3 翅膀
    int itemPos = 0;

    /// <summary>
    /// Wing indices allowed in a wing slot; ShowLock and ShowGoodStuff set it to null.
    /// </summary>
    List<int> wingIndex = new List<int>();
    /// <summary>
    /// Material goods id in a material slot and 0 otherwise; AutoPutIn and ShowNoGoods use it to
    /// tell the modes apart.
    /// </summary>
    int goodIndex = 0;

    UILabel labNum;
    public Goods gs = null;

    UISprite sprIcon;
    UISprite sprQuan;

    string strWingTip;
    GameObject objLock;
    UILabel labNeedName;
    GameObject btnPutOut;

    /// <summary>
    /// True when the slot needs nothing more: it is locked, the material stock is sufficient, or a
    /// wing has been placed.
    /// </summary>
    public bool isEnough = false;
    public int Type = 0;

    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labNeedName = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        objLock = transform.FindChild("SprLock").gameObject;
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        btnPutOut = transform.FindChild("PutEquipOut").gameObject;
    }

    public void ShowLock()
    {
        InitComponent();
        curType = 1;
        // A locked slot reports enough, so ShowNoGoods shows nothing for it.
        isEnough = true;
        objLock.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = labNum.enabled = labNeedName.enabled = false;
        btnPutOut.SetActive(false);
        goodIndex = 0;
        gs = null;
        wingIndex = null;
    }

    public void ShowWingInfo(int generation, List<int> wingList)
    {
        InitComponent();
        curType = 3;
        gs = null;
        goodIndex = 0;
        objLock.SetActive(false);
        wingIndex = wingList;
        labNum.enabled = false;
        btnPutOut.SetActive(false);

        // The format string gets the generation number; the result is kept in strWingTip for the
        // message in ShowNoGoods.
        strWingTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501717), generation);
        sprIcon.enabled = sprQuan.enabled = false;
        labNeedName.enabled = true;
        labNeedName.text = strWingTip;

        isEnough = false;
    }

    public void ShowNoGoods()
    {
        // A satisfied slot shows nothing; a material slot's tip comes before the wing message.
        if (isEnough)
            return;
        if (goodIndex > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(goodIndex);
        }
        else if (wingIndex!=null && wingIndex.Count>0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 
                string.Format(UnitySingleton<DataManager>.Instance.GetString(501731), strWingTip));
        }
    }

    public void ShowGoodStuff(int StuffID, int stuffCount)
    {
        InitComponent();
        curType = 2;
        gs = null;
        objLock.SetActive(false);
        btnPutOut.SetActive(false);
        labNeedName.enabled = false;
        wingIndex = null;
        isEnough = false;

        goodIndex = StuffID;
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex);
        if (data != null)
        {
            labNum.enabled = sprIcon.enabled = sprQuan.enabled = true;
            uint haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(StuffID);
            sprIcon.spriteName = data.IconName;
            Helper.SetGoodQualityName(sprQuan, data.Quality);
            // Example: holding 3 with 5 needed sets isEnough false and shows 3 in red color markup
            // before "/5"; holding 5 or more shows plain text such as "5/5".
            isEnough = haveNum >= stuffCount;
            if (haveNum < stuffCount)
                labNum.text = "[ff0000]" + haveNum + "[-]/" + stuffCount;
            else
                labNum.text = haveNum + "/" + stuffCount;
        }
    }

    public void PutOut()    //取出翅膀材料
    {
        InitComponent();
        // Clears the placed wing but keeps wingIndex, so the prompt label comes back and the slot
        // can be filled again; it also raises UIWingMake's bRefreshRatio flag.
        gs = null;
        goodIndex = 0;
        labNum.enabled = false;
        btnPutOut.SetActive(false);
        sprIcon.enabled = sprQuan.enabled = false;
        labNeedName.enabled = true;
        isEnough = false;
        UIWingMake.bRefreshRatio = true;
    }

    public void AutoPutIn()//检测已存在翅膀，自动放入
    {
        // A material slot never takes a wing.
        if (goodIndex > 0)
            return;
        if (wingIndex != null && wingIndex.Count > 0)
        {
            List<Goods> list = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingMakeNeedW(wingIndex);
            if (list.Count > 0)
            {
                // Only the first wing in the player's matching list is placed.
                PutWingIn(list[0]);
                return;
            }
        }
    }

    public void PutWingIn(Goods good)   //把翅膀放进去
    {
        if (good == null)
            return;
        gs = good;
        // Any non-null wing marks the slot as enough; curType stays as ShowWingInfo set it, and
        // GetWingID depends on that.
        isEnough = true;
        btnPutOut.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = true;
        labNeedName.enabled = false;
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (data == null)
            return;
        sprIcon.spriteName = data.IconName;
        Helper.SetGoodQualityName(sprQuan, data.Quality);
    }

    public UInt32 GetWingID()
    {
        // Returns 0 for a slot that is not in wing mode or has no wing placed.
        if (curType == 3 && gs != null)
            return gs.ID;
        return 0;
    }

    void OnClick()
    {
        // A material slot shows the material's tip. A wing slot shows the placed wing's tip, or
        // opens choice list operation 1 for this slot's position.
        if (curType == 2)
        {
            if (goodIndex > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex), GoodsPosType.OtherDefault);
            }
        }
        if(curType == 3)
        {
            if (gs != null)//翅膀
            {
                UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs, GoodsPosType.OtherDefault);
            }
            else if (wingIndex != null)//翅膀选择
            {
                UIWingSystem.ShowOperate(1, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingMakeNeedW(wingIndex), itemPos);
            }
        }
    }
}
