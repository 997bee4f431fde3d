/*
 * One entry in the wing choice list. ShowGoods fills the icon and name and activates the entry. A
 * click passes the goods to UIWingSystem.GoodOperate, using the operation type and slot position
 * held statically in UIWingOpera, and then sets bHideMe.
 */
using UnityEngine;

public class Item_WingOpera : MonoBehaviour
{
    Goods gs = null;
    int type = 0;
    bool bInit = false;

    Item_Good itemG;
    UILabel labname;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        labname = transform.FindChild("LabName").GetComponent<UILabel>();
    }

    public void ShowGoods(Goods good) 
    {
        InitComponent();
        gs = good;
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);
        // Without GoodsData the entry keeps its goods reference but is neither filled nor
        // activated.
        if (data == null)
            return;
        itemG.SetData(good, 0, false);
        labname.text = data.GetName(true);
        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        if(gs != null)
            UIWingSystem.GoodOperate(UIWingOpera.curShowType, gs, UIWingOpera.itemPos);
        UIWingSystem.bHideMe = true;
    }

    public void Hide()
    {
        gs = null;
        gameObject.SetActive(false);
    }
}
