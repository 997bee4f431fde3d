/*
 * Shows one upgrade material as an icon, a quality frame, an owned/needed count and a bonus-ratio
 * text. SetData fills the entry from an ElderUpGood row and keeps the good index and the required
 * count. RefreshCount later re-reads only the owned count from those kept values. Hide sets the
 * index back to 0, so RefreshCount does nothing until SetData runs again.
 */
using UnityEngine;

public class ItemElderChoseBook : MonoBehaviour
{
    private bool bInit = false;
    private UILabel labNum;
    public int mPos;
    private UILabel labRadio;
    private UISprite sprIcon;
    private UISprite sprQuan;
    int NeedCount;
    public bool isEnough;
    public int curGoodIndex;

    /// <summary>
    /// Looks up the child widgets once; each public entry point that touches widgets reaches them
    /// through SetData first.
    /// </summary>
    private void InitComponet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        labRadio = transform.FindChild("LabRadio").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
    }

    public void SetData(ElderUpGood eug)
    {
        InitComponet();
        curGoodIndex = eug.GoodIndex;
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(eug.GoodIndex);
        if (goods != null)
        {
            sprIcon.spriteName = goods.IconName;
            Helper.SetGoodQualityName(sprQuan, goods.Quality);
        }
        uint nCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
        NeedCount = eug.UpStuffCount;
        // The uint owned count and the int requirement are compared after both are widened to
        // long, so the count is enough when it equals the requirement.
        isEnough = (nCount >= NeedCount);
        labNum.text = nCount + "/" + NeedCount;
        labNum.color = isEnough ? Color.white : Color.red;
        // The ratio is divided by 100 and truncated, so an UpaDDStuffRatio of 2550 shows as 25.
        labRadio.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501044), (int)((float)eug.UpaDDStuffRatio / 100f));

        gameObject.SetActive(true);
    }

    public void RefreshCount()
    {
        // Index 0 marks a hidden or never-filled entry, which keeps this method from touching
        // labNum before InitComponet has run.
        if (curGoodIndex == 0)
        {
            return;
        }
        uint nCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
        isEnough = nCount >= NeedCount;
        labNum.text = nCount + "/" + NeedCount;
        labNum.color = isEnough ? Color.white : Color.red;
    }

    public void Hide()
    {
        curGoodIndex = 0;
        gameObject.SetActive(false);
    }
}
