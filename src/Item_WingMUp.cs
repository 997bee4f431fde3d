/*
 * Drives one upgrade slot that is empty, locked or holding a goods item. ShowEmpty and ShowLock
 * hide the icon, frame, star, bind mark and take-out button and reset quality and step level to 0;
 * SetGoods fills them from the item's GoodsData. PutOut passes the item's id to
 * UIWingMake.DelUpGood and then shows the slot empty. A click does nothing when locked; on an
 * empty slot it opens choice list operation 2, built from UIWingMake.UpGoodList; on a filled slot
 * it shows the item's tip.
 */
using UnityEngine;

public class Item_WingMUp : MonoBehaviour
{
    Goods gs = null;
    bool bInit = false;

    int itemPos = 0;
    UISprite sprIcon;
    UISprite sprQuan;
    UISprite sprStar;
    GameObject objTip;
    GameObject objBind;
    GameObject sprLock;
    GameObject btnPutOut;

    public int GoodStepLv = 0;
    public int GoodQuality = 0;
    /// <summary>
    /// Only ShowLock sets this to true and only ShowEmpty sets it back to false; while it is true,
    /// OnClick ignores clicks.
    /// </summary>
    bool isLock = false;

    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    void InitComopnent()
    {
        if (bInit)
            return;
        bInit = true;

        objTip = transform.FindChild("Lab_Tip").gameObject;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("SprTL").GetComponent<UISprite>();
        objBind = transform.FindChild("SprBL").gameObject;
        btnPutOut = transform.FindChild("PutEquipOut").gameObject;
        sprLock = transform.FindChild("sprLock").gameObject;
    }

    public void ShowEmpty()
    {
        InitComopnent();
        isLock = false;
        sprLock.SetActive(false);
        objTip.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = sprStar.enabled = false;
        objBind.SetActive(false);
        btnPutOut.SetActive(false);
        GoodQuality = GoodStepLv = 0;
        gs = null;
    }

    public void ShowLock()
    {
        InitComopnent();
        isLock = true;
        objTip.SetActive(false);
        sprLock.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = sprStar.enabled = false;
        objBind.SetActive(false);
        btnPutOut.SetActive(false);
        GoodQuality = GoodStepLv = 0;
        gs = null;
    }

    public void SetGoods(Goods good)
    {
        gs = good;
        // A null goods goes through ShowEmpty, which also resets quality and step level to 0.
        if (gs == null)
        {
            ShowEmpty();
            return;
        }
        objTip.SetActive(false);
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        // With no GoodsData the tip is already hidden, but the icon, star and quality keep their
        // earlier state.
        if (data == null)
            return;
        GoodQuality = data.Quality;
        GoodStepLv = data.StepLv;
        sprIcon.enabled = sprQuan.enabled = true;
        SetTLStar(data.StarLv);
        // The bind mark shows only when the bind-state addon value is above 0.
        objBind.SetActive(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) > 0);
        btnPutOut.SetActive(true);
        sprIcon.spriteName = data.IconName;
        Helper.SetGoodQualityName(sprQuan, data.Quality);
    }

    void SetTLStar(int star)
    {
        // Star levels 1 to 3 each pick a sprite; 0 or less hides the star.
        sprStar.enabled = star > 0;
        switch (star)
        {
            case 1:
                sprStar.spriteName = "Icon_0206";
                break;
            case 2:
                sprStar.spriteName = "Icon_0207";
                break;
            case 3:
                sprStar.spriteName = "Icon_0208";
                break;
        }
        if (star > 0)
            sprStar.MakePixelPerfect();
    }

    public void PutOut()
    {
        if (gs != null)
        {
            // UIWingMake gets the item's id before the slot drops its reference.
            UIWingMake.DelUpGood(gs.ID);
            gs = null;
        }
        if (gs == null)
        {
            ShowEmpty();
            return;
        }
    }

    void OnClick()
    {
        if (isLock)
            return;
        if (gs == null)
            UIWingSystem.ShowOperate(2, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingUpEquipList(UIWingMake.UpGoodList), itemPos);
        else
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs, GoodsPosType.OtherDefault);
    }
}
