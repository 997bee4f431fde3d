/*
 * Shows one position entry: the goods icon, its name coloured by quality, and the level of the
 * position it belongs to. A check mark appears when its position equals the static
 * UIMoyinQH.ChoisePos. SetCheck can be called on its own to redraw the mark after ChoisePos
 * changes.
 */
using UnityEngine;

public class Item_MoyinQH : MonoBehaviour
{
    UILabel lab;

    bool bInit = false;
    Item_Good item_Good;
    GameObject objCheck;
    public int CurrPos = 0;

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        item_Good = transform.FindChild("Item_Good").GetComponent<Item_Good>();

        lab = transform.FindChild("lab").GetComponent<UILabel>();

        objCheck = transform.FindChild("Check").gameObject;
    }

    public void Show(Goods gs)
    {
        Init();

        // A null goods leaves the entry's previous contents and active state as they were.
        if (gs == null)
        {
            return;
        }

        CurrPos = (int)gs.GetMoYinPos();

        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.GoodIndex);

        item_Good.SetData(goodData);
		
		if (goodData == null)
        {
            return;
        }
		

		int quality = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        string strName = string.Empty;
        // A quality add-on of zero or less falls back to the plain name.
        if (quality <= 0)
        {
            strName = goodData.GetName();
        }
        else
        {
            strName = goodData.GetNameWithColor(quality);
        }

        // The level is looked up by the goods data's position type, while CurrPos comes from the
        // goods instance.
        uint lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMoYinPosLvByPos((uint)goodData.MoYinPosType);
        lab.text = string.Format("{0}\nLv.{1}", strName, lv);

        SetCheck();

        gameObject.SetActive(true);
    }


    /// <summary>
    /// 选中
    /// </summary>
    public void SetCheck()
    {
        Init();
        objCheck.SetActive(CurrPos == UIMoyinQH.ChoisePos);
    }

    //ButtonFunciton-------
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }

    public void Hide()
    {
        Init();
        // Setting CurrPos to 0 removes the match against ChoisePos unless ChoisePos is also 0.
        CurrPos = 0;
        gameObject.SetActive(false);
    }
}
