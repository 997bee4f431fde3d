/*
 * Shows the wing chosen for refining. ShowWing fills the icon, the quality frame and an info
 * label, or shows the empty marker when there is no wing or no data. Clicking a filled slot shows
 * the wing's tip; clicking an empty slot opens choice list operation 3 with the player's refinable
 * wings.
 */
using UnityEngine;

public class Item_WingRefine : MonoBehaviour
{
    Goods gs = null;
    bool bInit = false;

    UILabel labInfo;
    UISprite sprIcon;
    UISprite sprQuan;

    GameObject objNoG;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        objNoG = transform.FindChild("objNoG").gameObject;
    }

    /// <summary>
    /// gs is left as the caller set it, so a wing with no GoodsData still opens its tip on click.
    /// </summary>
    void ShowEmpty()
    {
        InitComponent();
        labInfo.text = string.Empty;
        sprIcon.enabled = sprQuan.enabled = false;
        objNoG.SetActive(true);
    }

    public void ShowWing(Goods good)
    {
        InitComponent();
        gs = good;
        if (gs == null)
        {
            ShowEmpty();
            return;
        }
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (data == null)
        {
            ShowEmpty();
            return;
        }
        objNoG.SetActive(false);
        sprIcon.enabled = sprQuan.enabled = true;
        sprIcon.spriteName = data.IconName;

        // The item's own quality addon is used first; a value of 0 falls back to the base quality
        // from GoodsData.
        int quality = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        if (quality == 0)
        {
            quality = data.Quality;
        }
        Helper.SetGoodQualityName(sprQuan, quality);

        // Builds three lines from format strings: the level limit, the class name from OccLimit
        // and OccStagelimit, and the step level with no trailing newline.
        string strInfo = string.Empty;
        strInfo += string.Format(UnitySingleton<DataManager>.Instance.GetString(100061), data.LevelLimit) + "\n";
        strInfo += string.Format(UnitySingleton<DataManager>.Instance.GetString(100062), Occupation.GetOccName(data.OccLimit, data.OccStagelimit)) + "\n";
        strInfo += string.Format(UnitySingleton<DataManager>.Instance.GetString(501702), data.StepLv);
        labInfo.text = strInfo;
    }

    void OnClick()
    {
        if (gs != null) 
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs, GoodsPosType.OtherDefault);
        else
            UIWingSystem.ShowOperate(3, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyWingToRefine(), 0);
    }
}
