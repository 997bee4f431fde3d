/*
 * Shows an SSEquipServer item in the simple layout: its name and description come from its
 * GoodsData, and its icon is drawn through Item_SSGoods with ID, base index and enhancement level.
 * _Hide sets UISSGoodTip.HideMe, so the tip window hides on its next FixedUpdate.
 */
using UnityEngine;

public class UISSNormal : MonoBehaviour
{
    bool bInit = false;
    UILabel iName;
    UILabel iDesc;
    SSEquipServer SSeq;
    Item_SSGoods curgood;
    GoodsData myData = new GoodsData();
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        iName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        iDesc = transform.FindChild("Lab_Desc").GetComponent<UILabel>();
        curgood = transform.FindChild("Item_eq").GetComponent<Item_SSGoods>();
        curgood.myGoodType(0);
    }

    public void SetData(SSEquipServer mySSeq)
    {
        Init();
        SSeq = mySSeq;
        myData = GoodsManager.Instance.GetGoods((int)mySSeq.baseIndex);
        iName.text = DataManager.Instance.GetString(myData.TextName);
        iDesc.text = DataManager.Instance.GetString(myData.DescID);
        curgood.SetData(mySSeq.EquipID, (int)mySSeq.baseIndex, (int)mySSeq.intensifyLevel);
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _Hide()
    {
        UISSGoodTip.HideMe = true;
    }
}
